/*
 * Shows the name of the bound achievement, taken from the view state built by the injected
 * AchivementsManager. With no data the text is left unchanged.
 */
using Selrolor.Zombicide.Achivements;
using Selrolor.Zombicide.Backend.Achivements;
using Zenject;

namespace Selrolor.Zombicide.UI
{
	public class UIAchievementName : UITextView<IBackendAchievement>
	{
		[Inject]
		private AchivementsManager _achievementManager;

		public override void Refresh()
		{
			if (Data == null)
			{
				return;
			}

			UIText.Format(_achievementManager.GetAchivementViewState(Data).Name);
		}
	}
}
