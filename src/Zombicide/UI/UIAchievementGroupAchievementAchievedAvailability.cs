/*
 * Two availability checks like the single-achievement ones, but they read the achievement from a
 * UIAchievementGroupAchievement wrapper. Each registers the wrapped achievement through AddSender
 * on install and removes it with RemoveSender on uninstall, keeping the two calls paired.
 */
using Selrolor.Zombicide.Backend.Inventories.Achievements;

namespace Selrolor.Zombicide.UI
{
	public class UIAchievementGroupAchievementAchievedAvailability : UIAvailability<UIAchievementGroupAchievement>
	{
		protected override bool GetAvailability()
		{
			// Only the wrapped achievement is null-checked. Data itself is dereferenced, so a
			// wrapper must be installed before this runs.
			var state = (Data.Achievement == null)
				? new BackendInventoryAchievementState()
				: Data.Achievement.GetAchievementState();
			return state.IsAchieved;
		}

		protected override void OnInstall(UIAchievementGroupAchievement value)
		{
			base.OnInstall(value);
			AddSender(value.Achievement);
		}

		protected override void OnUninstall(UIAchievementGroupAchievement value)
		{
			base.OnUninstall(value);
			RemoveSender(value.Achievement);
		}
	}

	public class UIAchievementGroupAchievementAcomplishedAvailability : UIAvailability<UIAchievementGroupAchievement>
	{
		protected override bool GetAvailability()
		{
			// Same precondition as the achieved check: Data must be set, and only its achievement
			// may be null.
			var state = (Data.Achievement == null)
				? new BackendInventoryAchievementState()
				: Data.Achievement.GetAchievementState();
			return state.IsReceived;
		}

		protected override void OnInstall(UIAchievementGroupAchievement value)
		{
			base.OnInstall(value);
			AddSender(value.Achievement);
		}

		protected override void OnUninstall(UIAchievementGroupAchievement value)
		{
			base.OnUninstall(value);
			RemoveSender(value.Achievement);
		}
	}
}
