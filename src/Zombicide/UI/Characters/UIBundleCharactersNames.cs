/*
 * Shows the names of both characters in a bundle.
 */
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI.Characters
{
    public class UIBundleCharactersNames : UITextView<ICharactersBundle>
    {
        public override void Refresh()
        {
            base.Refresh();
            if (UIText != null && Data != null)
            {
                // The first character's name is the first format argument and the second
                // character's name is the second.
                FormatText(Data.FirstCharacter.StaticInfo.Name, Data.SecondCharacter.StaticInfo.Name);
            }
        }
    }
}
