/*
 * Board variant of the tutorial manager. Its constructor loads the step list from the
 * BoardTutorialStepsSetter on the tutorial root of the object tagged Level. It also hooks turn
 * end, game over and new character selection so that shown steps are cleared. Triggers reach the
 * base resolver only during the player turn or at game over, and step states come from the
 * auto-save manager.
 */
using Selrolor.Zombicide.Tutorial;
using Selrolor.Zombicide.UI.Tutorial;
using UnityEngine;
using Selrolor.Zombicide.LevelEditor;

namespace Selrolor.Zombicide.Ingame.Tutorial
{
	public class BoardTutorialManager : TutorialManager
	{
		private TutorialTriggersChecker _triggersChecker;
		private readonly AutoSaveManager saveManager;

		public BoardTutorialManager(UITutorialLayerManager layerManager, AutoSaveManager saveManager) : base(layerManager)
		{
			this.saveManager = saveManager;

			// Each early return below skips the board event subscriptions at the end of the
			// constructor.
			if (Parameters.DisabledTutorial)
			{
				return;
			}

			Transform _tutorialRoot = GameObject.FindWithTag("Level").GetComponent<LevelSetter>()._tutorialRoot;

			if (_tutorialRoot == null)
			{
				return;
			}

			var tutorialStepsSetter = _tutorialRoot.GetComponent<BoardTutorialStepsSetter>();
			if (tutorialStepsSetter == null)
			{
				return;
			}

			_tutorialSteps = tutorialStepsSetter.TutorialSteps;

			if (_tutorialSteps == null)
			{
				return;
			}

			if (_tutorialSteps.Count > 0)
			{
				new TutorialTriggersChecker(this);
			}

			BoardGameController.Instance.OnPlayerTurnEnd		+= HideCurrentMessages;
			BoardGameController.Instance.OnGameOver				+= HideCurrentMessages;
			BoardGameController.Instance.BoardPlayerTurn.OnNewCharacterSelected += HideCurrentMessages;
		}

		/// <summary>
		/// Null when there is no save manager, so callers must handle a missing state store.
		/// </summary>
		public override ITutorialStepsState StepsStates => saveManager != null ? saveManager.BoardTutorialAutoSave : null;

		private BoardTutorialAutoSave TutorialState => saveManager.BoardTutorialAutoSave;

		// OVERRIDEN ------------------------------------------------------------------------------------

		protected override void ResolveTrigger(TutorialTrigger trigger)
		{
			if (GameTurn.GameOver == BoardGameController.Instance.GameTurn || GameTurn.PlayerTurn == BoardGameController.Instance.GameTurn)
			{
				base.ResolveTrigger(trigger);
			}
		}

		private void HideCurrentMessages()
		{
			var boardPlayerTurn = BoardGameController.Instance.BoardPlayerTurn;
			// Steps are cleared only when no character is selected at the moment the event fires.
			if (boardPlayerTurn.CurrentCharacter == null)
			{
				_activeSteps.Clear();
				DisableStep();
			}
		}
	}
}
