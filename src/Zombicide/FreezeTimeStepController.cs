/*
 * Tutorial step that stops the board's time scale while the step is shown and restores the default
 * time scale when it is hidden; both hooks do nothing when no board controller instance exists.
 */
using Selrolor.Zombicide.UI.Tutorial;
using Selrolor.Zombicide.Ingame;
using Selrolor.Zombicide.Tutorial;

namespace Selrolor.Zombicide
{
	public class FreezeTimeStepController : TutorialStepController
	{
		public FreezeTimeStepController() {}

		public override void OnStepEnable(TutorialManager manager, UITutorialStep step)
		{
			BoardGameController boardGameController = BoardGameController.Instance;
			if (null == boardGameController)
			{
				return;
			}
			boardGameController.TimeManager.StopTimeScale();
		}

		public override void OnStepDisable(TutorialManager manager)
		{
			BoardGameController boardGameController = BoardGameController.Instance;
			if (null == boardGameController)
			{
				return;
			}
			boardGameController.TimeManager.SetDefaultTimeScale();
		}
	}
}
