/*
 * Shared harness for the board tests. It boots a test player, loads the board scene for a mission
 * and offers steps that press the game's own UI controls and wait for the game to settle. Load
 * hooks Unity's log so each error, exception or assert message lands in Errors, and AssertNoErrors
 * fails a test with all of them joined. Play adds a wait for the first action buttons, while Act,
 * Attack and RollDice each wait for the turn or the dice roller to be ready before or after
 * acting.
 */
using System.Collections.Generic;
using System.Linq;
using Player;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide;
using Selrolor.Zombicide.Ingame;
using Selrolor.Zombicide.Ingame.UI;
using Selrolor.Zombicide.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Zombicide.Tests.Board
{
    public static class BoardGame
    {
        /// <summary>
        /// Static and shared by every test, which is one reason the tests sit in one serial
        /// collection; Load clears it at each start.
        /// </summary>
        public static readonly List<string> Errors = new List<string>();

        // Loads the mission as the camp does, or from a new player's start
        public static BoardGameSetuper Load(string folder = null, System.Action<BackendData> inCamp = null, string missionId = null, bool firstStart = false)
        {
            Errors.Clear();
            Application.logMessageReceived += Collect;
            // The first-start path loads its own mission, so inCamp and missionId are not used
            // there.
            if (firstStart)
            {
                // a new player's start loads the first story mission by itself
                TestPlayer.Boot(folder, firstStart: true);
            }
            else
            {
                var data = TestPlayer.Boot(folder);
                inCamp?.Invoke(data);
                // Cleared again after the camp callback, so messages logged while the data was
                // prepared don't fail the test.
                Errors.Clear();
                // Without a mission id, the first mission of the first story chapter is played.
                var mission = missionId ?? ((IId)data.Chapters.GetChaptersOfType(ConstantsChapters.Group.story).First().Missions.First()).Id;
                GamePlayer.ProjectLoader.LoadSceneAsync("BoardGameScene", LoadSceneMode.Single, container =>
                {
                    // The mission id is bound only for injection into BoardGameSetuper in the
                    // loaded scene.
                    container.BindInstance(mission).WhenInjectedInto<BoardGameSetuper>();
                });
            }
            // Loading counts as done only once a setuper exists, reports IsSetUp and the window
            // manager is initialized; the result of the wait isn't checked here.
            Runtime.RunUntil(() => Object.FindObjectOfType<BoardGameSetuper>() != null && Object.FindObjectOfType<BoardGameSetuper>().IsSetUp && UIWindowsManager.Instance.IsInitialized, 200);
            return Object.FindObjectOfType<BoardGameSetuper>();
        }

        public static BoardGameController Play(string folder = null, System.Action<BackendData> inCamp = null, string missionId = null, bool firstStart = false)
        {
            Load(folder, inCamp, missionId, firstStart);
            // The board counts as playable once the UI shows at least one action.
            Runtime.RunUntil(() => OnBoardUIManager.Instance.ShownActions.Count > 0, 300);
            return BoardGameController.Instance;
        }

        // given in the camp what the shipped levels lack, as a level designer would
        public static GameObject Level(BackendData data)
        {
            // Finds the level prefab of the first story mission by its configured level name under
            // the setuper's resources path.
            var mission = data.Chapters.GetChaptersOfType(ConstantsChapters.Group.story).First().Missions.First();
            return Resources.Load<GameObject>(BoardGameSetuper.LEVELS_RESOURCES_PATH + mission.StaticInfo.IngameSettings.Level);
        }

        public static OnBoardAction Act(BoardGamePlayerTurn turn, ActionType type)
        {
            // Waits until the turn is idle and the type is offered, so a click is never sent
            // during a running action; if it never appears, First throws.
            Runtime.RunUntil(() => !turn.IsWorking && OnBoardUIManager.Instance.ShownActions.Any(x => x.ActionType == type), 600);
            return OnBoardUIManager.Instance.ShownActions.First(x => x.ActionType == type);
        }

        public static void EndTurn()
        {
            // Ending a turn takes two clicks: the button opens an overlay with a confirmation,
            // confirming closes it, and the asserts check both states.
            var endTurn = UIManager.Instance.CharacterUI.EndTurn.transform;
            endTurn.Find("EndTurnButton").GetComponent<Button>().onClick.Invoke();
            Assert.True(endTurn.Find("ScreenOverlay").gameObject.activeSelf);
            endTurn.Find("Confirmation/ConfirmButton").GetComponent<Button>().onClick.Invoke();
            Assert.False(endTurn.Find("ScreenOverlay").gameObject.activeSelf);
        }

        public static DiceRollerUI Attack(BoardGamePlayerTurn turn)
        {
            // Combat mode uses the left-hand weapon; the combat action is then clicked and the
            // dice rolled.
            turn.EnterCombatMode((IBoardWeapon)turn.CurrentCharacter.Hands.LeftHandWeapon);
            OnBoardUIManager.Instance.ShownActions.First(x => x.ActionType == ActionType.Combat).OnClicked();
            var roller = RollDice();
            Runtime.RunUntil(() => !turn.IsWorking, 600);
            return roller;
        }

        public static DiceRollerUI RollDice()
        {
            // FindObjectsOfTypeAll also finds inactive objects, so the roller is found before it
            // is displayed.
            var roller = Resources.FindObjectsOfTypeAll<DiceRollerUI>().First();
            Runtime.RunUntil(() => roller.IsDisplayed, 300);
            // A right swipe throws the dice.
            InputManager.Swipe(SwipeDirection.Right);
            Runtime.RunUntil(() => roller.LastResults != null && !roller.IsRolling, 300);
            // When reroll buttons are offered, the roll is confirmed as it stands.
            if (roller.RerollButtonsDisplayed) roller.ConfirmClicked();
            return roller;
        }

        public static void AssertNoErrors()
        {
            Assert.True(Errors.Count == 0, string.Join("\n", Errors));
        }

        public static void Collect(string message, string stack, LogType type)
        {
            // Warnings and plain log messages are ignored.
            if (type == LogType.Error || type == LogType.Exception || type == LogType.Assert)
            {
                Errors.Add(message + "\n" + stack);
            }
        }
    }
}
