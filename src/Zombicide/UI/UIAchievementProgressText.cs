/*
 * Shows an achievement's progress against its requirement, both passed through UINumbersConverter
 * into the text's format, and reads the view state from the injected AchivementsManager.
 */
using Selrolor.Zombicide.Achivements;
using Selrolor.Zombicide.Backend.Achivements;
using Selrolor.Zombicide.Backend.Types;
using UnityEngine;
using Zenject;

namespace Selrolor.Zombicide.UI
{
	public class UIAchievementProgressText : UITextView<IBackendAchievement>
	{
        [Inject]
        private AchivementsManager _achievementManager;

        public UIAchievementProgressText() { }

        protected override bool IsRefreshableOnEnable()
        {
            return true;
        }

        public override void Refresh()
        {
            // Nothing is written until an achievement is installed, so the text keeps whatever it
            // showed before.
            if (Data == null)
            {
                return;
            }

            var achiemvenetViewState = _achievementManager.GetAchivementViewState(Data);
            UIText.Format(UINumbersConverter.Convert(achiemvenetViewState.Progress), UINumbersConverter.Convert(achiemvenetViewState.Requirement));
        }
	}
}
