/*
 * Chooses one character to install into the children: the first whose level-update trade is
 * Delivered, or failing that, the first whose level update is Pending. It installs that character,
 * its static info and its level; if none matches, nothing is installed and earlier data stays.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.UI.DB.Trading;
using Tools = Selrolor.Zombicide.Tools;

namespace Selrolor.Zombicide.UI
{
    public class UIInstallCharacterByPending : UIInstallerByBackend
    {
        public UIInstallCharacterByPending() { }

        public override void Refresh()
        {
            // Reads the backend singleton directly, relying on the base class to call Refresh only
            // after the backend is initialized.
            var list = Backend.BackendManager.Instance.Data.Characters.Values;
            for (var i = 0; i < list.Count; i++)
            {
                var state = UIDbTradeHelpers.GetTradeState(list[i].Level, TradeOperation.Update).Status;
                if (state == TradeStatus.Delivered)
                {
                    UIContainer<ICharacter>.InstallInChildren(this, list[i]);
                    UIContainer<ICharacterStaticInfo>.InstallInChildren(this, list[i].StaticInfo);
                    UIContainer<ICharacterLevel>.InstallInChildren(this, list[i].Level);
                    // Returning here lets a delivered upgrade win over any pending one, even an
                    // earlier one: for [A pending, B delivered], B is installed.
                    return;
                }
            }
            for (var i = 0; i < list.Count; i++)
            {
                var state = UIDbTradeHelpers.GetTradeState(list[i].Level, TradeOperation.Update).Status;
                if (state == TradeStatus.Pending)
                {
                    UIContainer<ICharacter>.InstallInChildren(this, list[i]);
                    UIContainer<ICharacterStaticInfo>.InstallInChildren(this, list[i].StaticInfo);
                    UIContainer<ICharacterLevel>.InstallInChildren(this, list[i].Level);
                    return;
                }
            }
        }
    }
}
