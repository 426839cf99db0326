using Selrolor.Zombicide.Backend.Achivements;

namespace Selrolor.Zombicide.UI.Achievements
{
	public sealed class UIAchievementGroupInstaller : UIView<IBackendAchievementGroup>
	{
		public override void Refresh()
		{
			base.Refresh();

			// the group's first achievement not received, else its last one, as the notification shows the group
			IBackendAchievement achievement = null;
			if (Data != null)
			{
				foreach (var item in Data.Achievements)
				{
					achievement = item;
					if (!item.GetAchievementState().IsReceived)
					{
						break;
					}
				}
			}

			UIContainer<IBackendAchievement>.InstallInChildren(this, achievement);
		}
	}
}
