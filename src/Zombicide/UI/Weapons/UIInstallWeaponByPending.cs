/*
 * Chooses one weapon to install into the children: the first whose level-update trade is
 * Delivered, or failing that, the first whose level update is Pending. It installs the weapon, its
 * level and its static info, then stops; if none matches, nothing is installed.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.UI.DB.Trading;
using Tools = Selrolor.Zombicide.Tools;

namespace Selrolor.Zombicide.UI.Weapons
{
    public sealed class UIInstallWeaponByPending : UIInstallerByBackend
    {
        public UIInstallWeaponByPending() { }

        public override void Refresh()
        {
            foreach (var data in Backend.BackendManager.Instance.Data.Weapons.Values)
            {
                var state = UIDbTradeHelpers.GetTradeState(data.Level, TradeOperation.Update).Status;
                if (state == TradeStatus.Delivered)
                {
                    UIContainer<IWeapon>.InstallInChildren(this, data);
                    UIContainer<IWeaponLevel>.InstallInChildren(this, data?.Level);
                    UIContainer<IWeaponStaticInfo>.InstallInChildren(this, data?.StaticInfo);
                    return;
                }
            }
            // The second pass runs only when no weapon has a Delivered level update.
            foreach (var data in Backend.BackendManager.Instance.Data.Weapons.Values)
            {
                var state = UIDbTradeHelpers.GetTradeState(data.Level, TradeOperation.Update).Status;
                if (state == TradeStatus.Pending)
                {
                    UIContainer<IWeapon>.InstallInChildren(this, data);
                    UIContainer<IWeaponLevel>.InstallInChildren(this, data?.Level);
                    UIContainer<IWeaponStaticInfo>.InstallInChildren(this, data?.StaticInfo);
                    return;
                }
            }
        }
    }
}
