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
    // What the shipped levels lack is placed on the level's prefab, as the level editor would
    [Collection("Engine")]
    public class BoardExtrasTests
    {
        [Fact]
        public void TheLevelsTutorialStepShowsAtStartAndEndsWithTheFirstMove()
        {
            var shown = new List<string>();
            var ended = new List<string>();
            System.Action<UITutorialStep> onShown = step => shown.Add(step.Id), onEnded = step => ended.Add(step.Id);
            TutorialManager.OnTutorialStepEnabled += onShown;
            TutorialManager.OnTutorialStepDisabled += onEnded;
            try
            {
                var turn = BoardGame.Play(inCamp: data =>
                {
                    Parameters.DisabledTutorial = false;
                    var root = BoardGame.Level(data).GetComponent<Selrolor.Zombicide.LevelEditor.LevelSetter>()._tutorialRoot.gameObject;
                    var stepObject = Runtime.CreateAsset("MoveStep");
                    stepObject.transform.SetParent(root.transform);
                    var step = stepObject.AddComponent<UITutorialStep>();
                    TestPlayer.Set(step, "id", "tu_board_move");
                    step.enableTrigger = TutorialTrigger.ingame_start;
                    step.disableTrigger = TutorialTrigger.move_performed;
                    root.AddComponent<Selrolor.Zombicide.LevelEditor.BoardTutorialStepsSetter>();
                }).BoardPlayerTurn;
                Assert.Equal(new[] { "tu_board_move" }, shown);
                Assert.Empty(ended);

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

            move.OnClicked();
            new GameObject("Pause").AddComponent<StopBoardTimeAction>().Execute();
            Runtime.RunUntil(() => !turn.IsWorking, 300);
            Assert.Equal(0f, Time.timeScale);
            Assert.True(turn.IsWorking);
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
            Assert.Contains(bubble.GetComponentInChildren<TMPro.TextMeshPro>().text, new[] { "Got it!", "That's what we came for." });
            Assert.True(Runtime.RunUntil(() => doug.GetComponentInChildren<BoardCharacterSpeechesView>() == null, 300));
        }

        [Fact]
        public void AManholeOnASurvivorsTileIsOpen()
        {
            var game = BoardGame.Play(inCamp: data =>
            {
                var map = BoardGame.Level(data).GetComponent<Selrolor.Zombicide.LevelEditor.LevelSetter>()._mapRoot.gameObject;
                var setter = Runtime.CreateAsset("Manhole");
                setter.transform.SetParent(map.transform);
                setter.transform.localPosition = new Vector3(12f, 1.5f, 0f);
                setter.AddComponent<ManholeSetter>();
            });

            BoardGame.AssertNoErrors();
            var manhole = game.BoardInfoHolder.AllMapManholes.Single();
            Assert.True(manhole.IsOpen());
            Assert.Equal(new[] { manhole }, game.MannholeManager.GetAllActiveManholes());
        }
    }
}
