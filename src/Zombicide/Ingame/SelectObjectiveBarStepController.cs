/*
 * Tutorial step that waits for the player to click the button found under the manager's target UI.
 * On that click it shows the front UI locker, disables the tutorial layer and starts a coroutine
 * on the board controller that polls the camera mover each frame. Once the camera stops, the
 * coroutine hides the locker, unhooks the click listener and disables the step. If no button is
 * found, the step is disabled at once.
 */
using Selrolor.Zombicide.UI.Tutorial;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Selrolor.Zombicide.Tutorial;
using Selrolor.Zombicide.Ingame.UI;

namespace Selrolor.Zombicide.Ingame
{
	public class SelectObjectiveBarStepController : TutorialStepController
	{
		private TutorialManager _tutorialManager;
		private UITutorialStep _step;
		private GameObject _locker;
		private Button _button;

		public SelectObjectiveBarStepController() {}

		public override void OnStepEnable(TutorialManager manager, UITutorialStep step)
		{
			_tutorialManager = manager;
			_step = step;
			Transform target = _tutorialManager.TargetUI;
			_button = (target != null) ? target.GetComponentInChildren<Button>() : null;
			if (_button != null)
			{
				_button.onClick.AddListener(BarClicked);
			}
			if (null == _button)
			{
				_tutorialManager.DisableStep(_step);
				return;
			}
		}

		public override void OnStepDisable(TutorialManager manager)
		{
			if (_button != null)
			{
				_button.onClick.RemoveListener(BarClicked);
			}
		}

		private void BarClicked()
		{
			_locker = UIManager.Instance.GeneralFrontUI.UILocker;
			_locker.SetActive(true);
			_tutorialManager.TutorialLayerManager.Disable(true);
			BoardGameController.Instance.StartCoroutine(WaitForCamera());
		}

		private IEnumerator WaitForCamera()
		{
			CameraMover camerMover = CameraMover.Instance;
			if (null == camerMover) { yield break; }
			while (camerMover.IsMoving)
			{
				yield return null;
			}
			_locker.SetActive(false);
			_button.onClick.RemoveListener(BarClicked);
			_tutorialManager.DisableStep(_step);
		}
	}
}
