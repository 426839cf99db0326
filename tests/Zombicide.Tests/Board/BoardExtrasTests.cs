/*
 * Checks board behaviour beside the core rules: the first-start tutorial step, pausing board time
 * in the middle of a move, the speech bubble after a collect, and the manhole on the first
 * mission. Each test starts a mission through BoardGame.Play, acts through the shown action
 * buttons and ends with BoardGame.AssertNoErrors, so any error logged along the way fails it.
 */
using System.Collections.Generic;
using System.Linq;
using Selrolor.Zombicide;
using Selrolor.Zombicide.Ingame;
using Selrolor.Zombicide.Ingame.CharacterSpeeches;
using Selrolor.Zombicide.Ingame.Map;
using Selrolor.Zombicide.Ingame.UI;
using Selrolor.Zombicide.UI.Tutorial;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Zombicide.Tests.Board
{
    [Collection("Engine")]
    public class BoardExtrasTests
    {
        // the first mission's tutorial step, shown on a new player's first start
        [Fact]
        public void TheLevelsTutorialStepShowsAtStartAndEndsWithTheFirstMove()
        {
            var shown = new List<string>();
            var ended = new List<string>();
            // Records step ids in the order the tutorial manager raises them.
            System.Action<UITutorialStep> onShown = step => shown.Add(step.Id), onEnded = step => ended.Add(step.Id);
            // The events are static, so the handlers are removed in finally; a handler left behind
            // would keep adding to the lists of a finished test.
            TutorialManager.OnTutorialStepEnabled += onShown;
            TutorialManager.OnTutorialStepDisabled += onEnded;
            try
            {
                // firstStart boots as a new player, which is the start that shows the tutorial
                // step.
                var turn = BoardGame.Play(firstStart: true).BoardPlayerTurn;
                Assert.Equal(new[] { "tu_board_move" }, shown);
                // The step must still be showing before the first move.
                Assert.Empty(ended);

                // Taking the first offered move is the action that ends the step.
                OnBoardUIManager.Instance.ShownActions.First(x => x.ActionType == ActionType.Move).OnClicked();
                Runtime.RunUntil(() => !turn.IsWorking, 600);

                BoardGame.AssertNoErrors();
                Assert.Equal(new[] { "tu_board_move" }, ended);
            }
            finally
            {
                TutorialManager.OnTutorialStepEnabled -= onShown;
                TutorialManager.OnTutorialStepDisabled -= onEnded;
            }
        }

        [Fact]
        public void StoppingTheBoardTimeHoldsAMoveUntilTheDefaultTimeScaleIsSet()
        {
            var turn = BoardGame.Play().BoardPlayerTurn;
            var move = OnBoardUIManager.Instance.ShownActions.First(x => x.ActionType == ActionType.Move);
            var target = (BoardZone)move.AssignedElement;

            // The move is started first, so the pause below catches it still running.
            move.OnClicked();
            // With Time.timeScale at 0 the move cannot finish, so this wait runs out its whole
            // bound and the turn is still working afterwards.
            new GameObject("Pause").AddComponent<StopBoardTimeAction>().Execute();
            Runtime.RunUntil(() => !turn.IsWorking, 300);
            Assert.Equal(0f, Time.timeScale);
            Assert.True(turn.IsWorking);
            // Restoring the default scale of 1 lets the held move finish within the next wait,
            // ending in the zone the move targeted.
            new GameObject("Resume").AddComponent<SetDefaultBoardTimeAction>().Execute();
            Runtime.RunUntil(() => !turn.IsWorking, 300);

            BoardGame.AssertNoErrors();
            Assert.Equal(1f, Time.timeScale);
            Assert.Same(target, turn.CurrentCharacter.GetZone());
        }

        // Doug's "db_speeches_objective_collected_ch_doug" lines, said always
        [Fact]
        public void CollectingTheObjectiveShowsTheSurvivorsSpeechBubble()
        {
            var turn = BoardGame.Play().BoardPlayerTurn;
            var doug = turn.CurrentCharacter;

            OnBoardUIManager.Instance.ShownActions.First(x => x.ActionType == ActionType.Collect).OnClicked();
            Runtime.RunUntil(() => !turn.IsWorking, 600);

            BoardGame.AssertNoErrors();
            var bubble = doug.GetComponentInChildren<BoardCharacterSpeechesView>();
            // Either of the two lines may be said, so the text is matched against both.
            Assert.Contains(bubble.GetComponentInChildren<TMPro.TextMeshPro>().text, new[] { "Got it!", "That's what we came for." });
            // The bubble removes itself; the true result of RunUntil shows it vanished within the
            // bound rather than the wait timing out.
            Assert.True(Runtime.RunUntil(() => doug.GetComponentInChildren<BoardCharacterSpeechesView>() == null, 300));
        }

        // the first mission's manhole, on the one tile
        [Fact]
        public void AManholeOnASurvivorsTileIsOpen()
        {
            var game = BoardGame.Play();

            BoardGame.AssertNoErrors();
            var manhole = game.BoardInfoHolder.AllMapManholes.Single();
            Assert.True(manhole.IsOpen());
            // The manager's active list must hold exactly this manhole and no other.
            Assert.Equal(new[] { manhole }, game.MannholeManager.GetAllActiveManholes());
        }
    }
}
