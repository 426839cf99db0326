/*
 * Loads the background image for a character's class.
 */
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI
{
    public class UICharacterClassImage : UIResourcesImageView<ICharacterStaticInfo>
    {
        protected override string GetImagePath()
        {
		    if (Data == null)
                return string.Empty;

            // The resource path is keyed by the class value of the character's class.
            return Constants.UICharactersConstants.GetCharacterClassBackgroundUri(Data.Class.Class);
        }
    }
}
