/*
 * Counts achievement groups that have a reward ready to claim, for a notification bubble. Null
 * data yields 0.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Backend.Achivements;
using Selrolor.Zombicide.Backend.Inventories.Achievements;

namespace Selrolor.Zombicide.UI
{
	public class UIAchievementCountView : UINotificationBubbleView<IBackendAchievementGroupsCatalog>
	{
		protected override int GetNotificationNumber()
		{
			int count = 0;
			if (Data == null)
			{
				return count;
			}

			IList<IBackendAchievementGroup> achievementGroups = Data.Values;
			for (int i = achievementGroups.Count - 1; i >= 0; i--)
			{
				IList<IBackendAchievement> achievements = achievementGroups[i].Achievements;

				// Each group is scanned in order and counted at most once. The scan stops at the
				// first unachieved achievement, and it counts the group at the first achieved but
				// unreceived one. Received, achieved-unclaimed counts 1, while unachieved,
				// achieved-unclaimed counts 0.
				for (int j = 0; j < achievements.Count; j++)
				{
					IBackendAchievement achievement = achievements[j];
					BackendInventoryAchievementState achievementState = achievement.GetAchievementState();
					if (!achievementState.IsAchieved)
					{
						break;
					}

					if (!achievementState.IsReceived)
					{
						count++;
						break;
					}
				}
			}

			return count;
		}
	}
}
