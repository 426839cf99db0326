/*
 * Two availability checks for a single achievement: one is true when it is achieved, the other
 * when its reward is received. With no data, a newly constructed BackendInventoryAchievementState
 * is read instead.
 */
using Selrolor.Zombicide.Backend.Achivements;
using Selrolor.Zombicide.Backend.Inventories.Achievements;

namespace Selrolor.Zombicide.UI
{
	public class UIAchievementAchievedAvailability : UIAvailability<IBackendAchievement>
	{
		protected override bool GetAvailability()
		{
			var state = (Data == null)
				? new BackendInventoryAchievementState()
				: Data.GetAchievementState();
			return state.IsAchieved;
		}
	}

	public class UIAchievementAcomplishedAvailability : UIAvailability<IBackendAchievement>
	{
		protected override bool GetAvailability()
		{
			var state = (Data == null)
				? new BackendInventoryAchievementState()
				: Data.GetAchievementState();
			return state.IsReceived;
		}
	}
}
