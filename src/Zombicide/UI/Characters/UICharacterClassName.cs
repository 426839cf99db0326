/*
 * Shows the localized name of a character's class.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Localization;
using Selrolor.Zombicide.Backend;

namespace Selrolor.Zombicide.UI.Characters
{
    public class UICharacterClassName : UITextView<ICharacterStaticInfo>
	{
		public override void Refresh()
		{
		    if (UIText != null)
		    {
		        if (Data == null)
		            return;

		        // Reads the "loc_name" property from the class properties and localizes it before
		        // formatting.
		        UIText.Format(Data.Class.Properties.GetStringSafely("loc_name").Localize());
		    }
		}
    }
}
