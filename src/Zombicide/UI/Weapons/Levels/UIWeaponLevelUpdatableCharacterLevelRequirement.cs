/*
 * Fills the text format with two arguments: {0} is the character level required by the weapon's
 * level, and {1} is the localized name of the weapon's class.
 */
namespace Selrolor.Zombicide.UI.Weapons.Levels
{
    using Selrolor.Zombicide.Backend;
    using Selrolor.Zombicide.Backend.Types;
    using Selrolor.Zombicide.Localization;

    public class UIWeaponLevelUpdatableCharacterLevelRequirement : UITextView<IWeapon>
    {
        public override void Refresh()
        {
            if (Data == null)
            {
                return;
            }

            if (UIText != null)
            {
                var classStaticInfo = Data.StaticInfo.Class;
                var weaponLevel = Data.Level as IWeaponLevelUpdatable;
                // A level that is not updatable gives 0 for {0}, and a missing class gives an
                // empty {1}.
                UIText.Format(
                    weaponLevel != null ? weaponLevel.CharacterLevel : 0,
                    classStaticInfo != null ? LocalizationManager.Localize(BackendHelpers.GetStringSafely(classStaticInfo.Properties, "loc_name"), null) : string.Empty);
            }
        }
    }
}
