/*
 * Drives one board turn through the search and collect actions by clicking the buttons the board
 * UI shows. Runtime.RunUntil steps the engine between clicks. The test then checks the search
 * result, the zone's state, the actions left and the mission goal. The "Engine" collection keeps
 * xUnit from running it in parallel with the other engine tests.
 */
using System.Linq;
using Selrolor.Zombicide;
using Selrolor.Zombicide.Ingame;
using Selrolor.Zombicide.Ingame.UI;
using Selrolor.Zombicide.UI;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Zombicide.Tests.Board
{
    [Collection("Engine")]
    public class SearchTests
    {
        // The weapon found is one of the search table's
        [Fact]
        public void SearchFindsAWeaponAndTheObjectiveIsCollected()
        {
            var game = BoardGame.Play();
            var turn = game.BoardPlayerTurn;
            var zone = turn.CurrentCharacter.GetZone();
            // Precondition: the starting zone holds an objective, or no Collect action would ever
            // be shown and the wait below would run to its limit.
            Assert.True(zone.HaveObjective());

            OnBoardUIManager.Instance.ShownActions.First(x => x.ActionType == ActionType.Search).OnClicked();
            // Both conditions are needed: the turn being idle alone could pass before the search
            // resolves, and Collect being shown marks that it has resolved.
            Runtime.RunUntil(() => !turn.IsWorking && OnBoardUIManager.Instance.ShownActions.Any(x => x.ActionType == ActionType.Collect), 600);
            var popup = UIWindowsManager.Instance.GetWindow(UIWindowID.mission_search_results);
            Assert.True(popup.gameObject.activeInHierarchy);
            // The results popup is closed through its own button's onClick, as a player would,
            // before the collect is clicked.
            popup.transform.Find("CloseButton").GetComponent<Button>().onClick.Invoke();
            OnBoardUIManager.Instance.ShownActions.First(x => x.ActionType == ActionType.Collect).OnClicked();
            Runtime.RunUntil(() => !turn.IsWorking, 600);

            BoardGame.AssertNoErrors();
            Assert.False(popup.gameObject.activeInHierarchy);
            Assert.Contains(game.ProgressManager.SearchResultsIngame, x => x == "wl_pistol_1" || x == "wl_fire_axe_1");
            // After the search and the collect, the zone can no longer be searched and its
            // objective is gone.
            Assert.False(zone.IsSearchPossible());
            Assert.False(zone.HaveObjective());
            Assert.Equal(1, turn.CurrentCharacter.ActionPoints.LeftActions);
            // Collecting the objective moves the mission on to its next goal, reaching the exit.
            Assert.Equal(MissionGoalType.reach_exit, game.MissionManager.CurrentGoal.GoalType);
        }
    }
}
