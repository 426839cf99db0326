/*
 * Writes the number of the next level update, not the current one. The update is skipped when no
 * level is bound, the level is not updatable, or it has no next update.
 */
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI.Weapons.Levels
{
    public class UIWeaponLevelNumberUpdate : UITextView<IWeaponLevel>
    {
        public override void Refresh()
        {
            if (Data == null)
                return;

            if (null != UIText)
            {
                IWeaponLevelUpdate nextUpdate = null;

                if (Data is IWeaponLevelUpdatable)
                {
                    nextUpdate = (Data as IWeaponLevelUpdatable).NextUpdate;
                }

                if (nextUpdate != null)
                {
                    UIText.Format(nextUpdate.Number);
                }
            }
        }
    }
}
