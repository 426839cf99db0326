/*
 * Writes the number of one update-limit entry into the text template.
 */
namespace Selrolor.Zombicide.UI.Weapons
{
    public class UIWeaponLevelUpdateLimitNumber : UITextView<UIWeaponLevelUpdateLimitData>
    {
        public override void Refresh()
        {
            UIText.Format(Data.Number);
        }
    }
}
