/*
 * When periodic rewards are unlocked and the current reward's state is Delivered, claims it,
 * blocks in the inventory the first reward of the next claim day and queues the daily rewards
 * window. The step completes once that chain finishes, or at once when there is nothing to show; a
 * failure in the chain requests a project restart.
 */
using System;
using System.Linq;
using UnityEngine;
using Selrolor.Zombicide.UI;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Inventories.PeriodicRewards;
using RSG;
using Selrolor.Zombicide.Constants;

namespace Selrolor.Zombicide.Loading {
	public class UIPeriodicRewardShowPopupLoaderHandler : LoaderHandler {

		private const int PERIODIC_REWARDS_TRIAL_DAYS_COUNT = 7;

		#region Inspector

		[Zenject.Inject]
		private Backend.BackendManager backend;

		#endregion

		protected override void Execution() {

			if (backend == null) {
				// Without an injected backend it returns before Done.
				return;
			}

			var currentPeriodicReward = backend.Data.UnlockingLevels.IsUnlockingLevelAvailable(ConstantsUnlockingLevels.Type.periodic_rewards) ? backend.Data.PeriodicReward.GetCurrentPeriodicReward() : null;
			var currentPeriodicRewardState = currentPeriodicReward?.GetPeriodicRewardState();

			var shouldShowTrialPage = currentPeriodicRewardState != null && currentPeriodicRewardState.Status == BackendPeriodicRewardsStatus.Delivered;

			if (shouldShowTrialPage) {

				currentPeriodicReward.ClaimPeriodicRewardReward()
					.Then((r) => {

						var nextClaimDay = currentPeriodicReward.Days.FirstOrDefault(x => x.Day == currentPeriodicRewardState.NextClaimDay);
						var currency = nextClaimDay.GetRewards().FirstOrDefault();

						// Blocks that reward's full count under its item id.
						return backend.Data.Inventory.Blocking.BlockInInventory(currency.Item.Id, (uint)currency.Count, null);
					})
					.Then((r) => {
						var windowsManager = UIWindowsManager.Instance;
						if (windowsManager != null) {
							// A reward with more than 7 days, for example 14, queues
							// daily_rewards_trial; one with 7 or fewer queues daily_rewards.
							windowsManager.Enqueue(currentPeriodicReward.Days.Count > PERIODIC_REWARDS_TRIAL_DAYS_COUNT ? UIWindowID.daily_rewards_trial : UIWindowID.daily_rewards);
						}
					})
					.Done((r) => {
						Done();
					}, ProjectRestarter.RequestRestart);

			} else {

				Done();

			}

		}

	}
}
