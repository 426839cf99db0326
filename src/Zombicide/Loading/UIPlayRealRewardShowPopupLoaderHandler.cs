/*
 * Loading step that unlocks a character when the connect reward is flagged as envisaged but not
 * yet as received.
 */
using Selrolor.Zombicide.Services.PlayRealSDK;
using Selrolor.Zombicide.UI;
using UnityEngine;
using Zenject;

namespace Selrolor.Zombicide.Loading
{
	public class UIPlayRealRewardShowPopupLoaderHandler : LoaderHandler
	{
		[Inject]
		private PlayRealUserInfo playRealUserInfo;

		protected override void Execution()
		{
			// When a dependency is missing, the method returns without calling Done. The step
			// stays unfinished and runs again on the next Execute.
			if (playRealUserInfo == null)
				return;

			var uiWindowsManager = UIWindowsManager.Instance;
			if (uiWindowsManager == null)
				return;

			var rewardsStatus = playRealUserInfo.GetConnectRewardsStatus();
			// Both checks are bitmask tests: Envisaged must be set and Received must be clear.
			if ((rewardsStatus & Backend.Inventories.Achievements.BackendInventoryAchievementRewardStatus.Envisaged) == Backend.Inventories.Achievements.BackendInventoryAchievementRewardStatus.Envisaged
			    && (rewardsStatus & Backend.Inventories.Achievements.BackendInventoryAchievementRewardStatus.Received) != Backend.Inventories.Achievements.BackendInventoryAchievementRewardStatus.Received)
			{
				GameAssets.Scripts.Backend.Characters.BackendCharacterHelper.UnlockCharacter(Constants.ConstantsCharacters.Character.josh, Services.AmplitudeSDK.Events.AmplitudeContentUnlockReason.PlayrealReward, false);
			}
			

			Done();
		}
	}
}
