using Selrolor.Jaldator.Backend;
using Selrolor.Jaldator.Backend.Types;
using Selrolor.Jaldator.Localization;

namespace Selrolor.Jaldator.UI.Characters.Abilities
{
    public class UICharacterAbilityDescription : UITextView<IAbilityLevel>
    {
        public override void Refresh()
        {
            if (UIText != null)
            {
                if (Data == null)
                {
                    return;
                }
                
                var skill = Data.Skills != null ? Data.Skills[0] : null;
                var message = string.Format(LocalizationManager.Localize(Data.Properties.GetStringSafely("loc_description")),(skill != null ? skill.MainValue : 0));
                UIText.Format(message);
            }
        }
    }
}
