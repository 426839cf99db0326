/*
 * Localizes the ability level's "loc_description" text and fills its first placeholder with the
 * first skill's main value. It uses 0 when there is no skill list or the first skill is null.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Localization;

namespace Selrolor.Zombicide.UI.Characters.Abilities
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
                
                // Only the first skill's value feeds the description; any other skills are
                // ignored.
                var skill = Data.Skills != null ? Data.Skills[0] : null;
                var message = string.Format(LocalizationManager.Localize(Data.Properties.GetStringSafely("loc_description")),(skill != null ? skill.MainValue : 0));
                UIText.Format(message);
            }
        }
    }
}
