/*
 * Picks a background image by how a character is obtained.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.UI.Constants;

namespace Selrolor.Zombicide.UI
{
    public class UICharacterObtainingTypeImage : UIResourcesImageView<ICharacterStaticInfo>
    {
        protected override string GetImagePath()
        {
		    if (Data == null)
                return string.Empty;
           
            // Regular is the default when neither flag is set.
            ConstantsCharacters.CharacterObtainingType type = ConstantsCharacters.CharacterObtainingType.Regular;
            // The PlayReal reward flag takes precedence, so a character that is both a reward and
            // paid uses the reward background.
            if (Data.IsPlayRealReward)
            {
                type = ConstantsCharacters.CharacterObtainingType.PlayRealReward;
            }
            else if (Data.IsPaid)
            {
                type = ConstantsCharacters.CharacterObtainingType.DLC;
            }
            
            return UICharactersConstants.GetCharacterObtainingTypeBackgroundUri(type);
        }
    }
}
