/*
 * Shows a character's name.
 */
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI.Characters
{
    public class UICharacterName : UITextView<ICharacterStaticInfo>
	{
		public override void Refresh()
		{
            base.Refresh();

		    if (UIText != null)
		    {
                // A null name is passed when there is no data, unlike the sibling views, which
                // return early.
                FormatText(Data?.Name);
		    }
		}
	}
}
