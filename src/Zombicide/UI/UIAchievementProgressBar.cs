/*
 * Slider showing an achievement's progress as Progress out of Requirement from the manager's view
 * state, refreshed whenever it is enabled. ForceFullProgress switches to a full bar regardless of
 * data and refreshes immediately.
 */
using Selrolor.Zombicide.Achivements;
using Selrolor.Zombicide.Backend.Achivements;
using Zenject;

namespace Selrolor.Zombicide.UI
{
	public class UIAchievementProgressBar : UISliderView<IBackendAchievement>
	{
		[Inject]
		private AchivementsManager _achievementManager;
		private bool forceFull;

		protected override bool IsRefreshableOnEnable()
		{
			return true;
		}

		public override void Refresh()
		{
			base.Refresh();

			// The forced mode wins over real data, even when Data is null.
			if(forceFull)
			{
				ShowFullProgress();
				return;
			}
			ShowRealProgress();
		}

		public void ForceFullProgress(bool value)
		{
			forceFull = value;
			Refresh();
		}

		private void ShowRealProgress()
		{
			if (Data == null)
			{
				return;
			}

			AchivementViewState data = _achievementManager.GetAchivementViewState(Data);
			UISlider.maxValue = data.Requirement;
			UISlider.value = data.Progress;
		}

		private void ShowFullProgress()
		{
			// Any equal max and value fill the bar, and 1 of 1 avoids depending on the
			// requirement.
			UISlider.maxValue = 1;
			UISlider.value = 1;
		}
	}
}
