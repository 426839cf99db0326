/*
 * Turns game events into tutorial triggers for a BoardTutorialManager. The constructor subscribes
 * to events from the board controller, the player turn, the danger level and the level-up
 * interstitial. It also subscribes to the PropertyChanged event of each step's custom trigger
 * object. Most events run CheckTriggers, which reads the current board state and fires every
 * trigger whose condition holds. The manager then decides which steps those triggers open or
 * close.
 */
namespace Selrolor.Zombicide.Ingame.Tutorial
{
    using Selrolor.Zombicide.Ingame.UI;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;

    public class TutorialTriggersChecker
    {
        private BoardTutorialManager _tutorialManager;

        public TutorialTriggersChecker(BoardTutorialManager tutorialManager)
        {
            _tutorialManager = tutorialManager;
            
            // BoardGameController.Instance and UIManager.Instance must already exist when the
            // checker is built, since their members are used here without checks.
            var boardGameController = BoardGameController.Instance;
            boardGameController.OnGameStart += GameStart;
            boardGameController.BoardDangerLevel.OnNewDangerLevel += () => {_tutorialManager.Trigger(TutorialTrigger.character_on_new_level); };
            boardGameController.OnPlayerTurnStart += CheckTriggersAfterFrame;
            boardGameController.OnPlayerTurnEnd += CheckTriggers;            
            boardGameController.BoardPlayerTurn.OnCharacterActionStart += CheckTriggers;
            boardGameController.BoardPlayerTurn.OnCharacterActionEnd += CheckTriggers;
            boardGameController.BoardPlayerTurn.OnNewCharacterSelected += CheckTriggers;

            UIManager.Instance.GeneralFrontUI.InstersitialsManager.LevelUpInterstitial.OnInterstitialShowed += () => { _tutorialManager.Trigger(TutorialTrigger.new_level_interstitial_showed); };

            // A listener is added only for steps whose enable or disable trigger is custom_trigger
            // and that have a custom trigger object. Any property change on that object raises the
            // generic custom_trigger, and the manager then checks IsTriggered on each step.
            if (_tutorialManager != null)
            {
                foreach (var tutorialStep in _tutorialManager.TutorialSteps)
                {
                    if (tutorialStep.enableTrigger == TutorialTrigger.custom_trigger && tutorialStep.enableCustomTrigger != null)
                    {
                        tutorialStep.enableCustomTrigger.PropertyChanged += OnTutorialStepPropertyChanged;
                    }

                    if (tutorialStep.disableTrigger == TutorialTrigger.custom_trigger && tutorialStep.disableCustomTrigger != null)
                    {
                        tutorialStep.disableCustomTrigger.PropertyChanged += OnTutorialStepPropertyChanged;
                    }
                }
            }
        }
        
        /// <summary>
        /// ingame_start fires only when the auto-save manager returns no saved session data.
        /// </summary>
        private void GameStart()
        {
            if (BoardGameController.Instance.AutoSaveManager.GetSavedSessionData() == null)
            {
                _tutorialManager.Trigger(TutorialTrigger.ingame_start);
            }
        }

        /// <summary>
        /// On player turn start, CheckTriggers runs one frame later instead of immediately, using
        /// the board controller as the coroutine host.
        /// </summary>
        private void CheckTriggersAfterFrame()
        {
            BoardGameController.Instance.StartCoroutine(WaitOneFrame());
        }

        private IEnumerator WaitOneFrame()
        {
            yield return null;
            CheckTriggers();
        }
        
        /// <summary>
        /// Checks the situation on the board and activates appropriate triggers.
        /// </summary>
        private void CheckTriggers()
        {
            // combat_started fires while the current character is still performing a combat
            // action; the switch below reports the last action already performed.
            var currentCharacter = BoardGameController.Instance.BoardPlayerTurn.CurrentCharacter;
            
            if (currentCharacter != null && currentCharacter.IsPerformingAction())
            {
                if (BoardGameController.Instance.BoardPlayerTurn.CurrentAction == ActionType.Combat)
                {
                    _tutorialManager.Trigger(TutorialTrigger.combat_started);
                }
            }

            var currentCharacter2 = BoardGameController.Instance.BoardPlayerTurn.CurrentCharacter;
            if (null != currentCharacter2) {
                // Only these four action types map to a performed trigger; any other last action
                // fires nothing.
                switch (BoardGameController.Instance.BoardPlayerTurn.LastPerformedAction){
                    case ActionType.Move:
                        _tutorialManager.Trigger (TutorialTrigger.move_performed);
                        break;
                    case ActionType.Combat:
                        _tutorialManager.Trigger (TutorialTrigger.combat_performed);
                        break;
                    case ActionType.OpenDoor:
                        _tutorialManager.Trigger (TutorialTrigger.open_door_performed);
                        break;
                    case ActionType.Noise:
                        _tutorialManager.Trigger (TutorialTrigger.make_moise_performed);
                        break;
                }
            }
            
            // Goal index 1, 2 or 3 fires the matching goal trigger (index 2 fires
            // second_mission_goal_achived); any other index fires none. The trigger fires again on
            // every check while the index stays the same.
            var achievedGoalIndex = BoardGameController.Instance.MissionManager.CurrentGoalIndex;
            if (achievedGoalIndex == 1)
            {
                _tutorialManager.Trigger(TutorialTrigger.first_mission_goal_achived);
            }
            else if (achievedGoalIndex == 2)
            {
                _tutorialManager.Trigger(TutorialTrigger.second_mission_goal_achived);
            }
            else if (achievedGoalIndex == 3)
            {
                _tutorialManager.Trigger(TutorialTrigger.third_mission_goal_achived);
            }

            // Each possible action is tested on its own, so several of these triggers can fire in
            // one check.
            if (CharacterActionsHelpers.IsActionPossibleToDo(ActionType.Move))
            {
                _tutorialManager.Trigger(TutorialTrigger.move_possible);
            }

            if(CharacterActionsHelpers.IsActionPossibleToDo(ActionType.Combat))
            {
                _tutorialManager.Trigger(TutorialTrigger.combat_possible);
            }

            if (CharacterActionsHelpers.IsActionPossibleToDo(ActionType.Collect))
            {
                _tutorialManager.Trigger(TutorialTrigger.collect_possible);
            }

            if (CharacterActionsHelpers.IsActionPossibleToDo(ActionType.OpenDoor))
            {
                _tutorialManager.Trigger(TutorialTrigger.open_door_possible);
            }

            // Fires once for each survivor standing in a zone with an objective, so two such
            // survivors fire the trigger twice in one check.
            var survivors = BoardGameController.Instance.BoardCharacters;
            for (var i = 0; i < survivors.Count; i++)
            {
                if(survivors[i].GetZone().HaveObjective())
                {
                     _tutorialManager.Trigger(TutorialTrigger.objective_in_any_survivor_zone);
                }
            }
        }
        
        /// <summary>
        /// The sender and the changed property name are not passed on; only the generic
        /// custom_trigger is fired.
        /// </summary>
        private void OnTutorialStepPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            _tutorialManager.Trigger(TutorialTrigger.custom_trigger);
        }
    }
}
