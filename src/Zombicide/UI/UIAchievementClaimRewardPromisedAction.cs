/*
 * Claims the reward of the bound achievement and exposes it as a plain promise that resolves once
 * the claim transaction resolves. With no achievement it returns null rather than a promise.
 */
using Selrolor.Zombicide.Backend.Achivements;
using Selrolor.Zombicide.Backend.Inventories.Achievements;
using Selrolor.Zombicide.UI.DB;
using RSG;

namespace Selrolor.Zombicide.UI
{
	public sealed class UIAchievementClaimRewardPromisedAction : UIDbPromisedAction<IBackendAchievement>
	{
		protected override IPromise GetPromise()
		{
			return (Data != null)
				? Data.ClaimAchievementReward().Then((IBackendUpdateAchievementProgressTransaction r) => Promise.Resolved())
				: null;
		}
	}
}
