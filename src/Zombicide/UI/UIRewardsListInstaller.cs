/*
 * Installs the reward list of the bound rewardable into the child views, or null when nothing is
 * bound.
 */
using Selrolor.Zombicide.Backend.Generic;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.UI.DataSets;

namespace Selrolor.Zombicide.UI
{
    public class UIRewardsListInstaller : UIInstaller<IRewardable>
    {
		#region Overrides of UIInstaller

		public override void Refresh()
		{
            InstallInChildren(Data != null ? Data.GetRewards() : null);
		}

		#endregion
    }
}
