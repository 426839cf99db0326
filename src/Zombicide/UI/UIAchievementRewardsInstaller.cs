/*
 * Passes the installed achievement's rewards on to the children as an IList of currency counts;
 * when no achievement is installed, the children receive null.
 */
using Selrolor.Zombicide.Backend.Achivements;
using Selrolor.Zombicide.Backend.Types;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Security.Cryptography;
using UnityEngine;

namespace Selrolor.Zombicide.UI
{
    public class UIAchievementRewardsInstaller : UIView<IBackendAchievement>
    {
        public UIAchievementRewardsInstaller() { }

        public override void Refresh()
        {
            base.Refresh();
            UIContainer<System.Collections.Generic.IList<Backend.Generic.BackendItemCount<Backend.Types.ICurrency>>>.InstallInChildren(this.gameObject, Data != null ? Data.GetRewards() : null);
        }
    }
}
