/*
 * Checks board rules on the first story missions: move costs and blocked zones from the survivor
 * pathfinder, zombies heading toward a survivor they see or toward noise, and spawn cards drawn by
 * the danger level's weights. The tests load missions through BoardGame, change the state through
 * the shown action buttons or a turn's end, and then compare zones and draws.
 */
using System.Linq;
using Selrolor.Zombicide;
using Selrolor.Zombicide.Ingame;
using GameAssets.Scripts.Backend.Characters;
using Selrolor.Zombicide.Backend.Characters;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Ingame.Characters;
using Selrolor.Zombicide.Ingame.Map;
using Selrolor.Zombicide.Services.AmplitudeSDK.Events;
using Selrolor.Zombicide.Ingame.UI;
using UnityEngine.StandIn;
using Xunit;

namespace Zombicide.Tests.Board
{
    // The first mission's board: streets S0 (Doug) - S1 (walker) - S2 (zombie spawn), the closed door S0 - B0
    [Collection("Engine")]
    public class RulesTests
    {
        [Fact]
        public void MovingOutOfAZoneWithZombiesCostsMoreAndAClosedDoorBlocks()
        {
            BoardGame.Load();
            var board = BoardGameController.Instance.BoardInfoHolder;
            // Every move node for the one survivor, each with its total cost and whether it can be
            // visited.
            var nodes = new SurvivorPathFinder().GetAllMoveNodes(board.AllMapCharacters.Single());
            // Single throws unless the zone name appears in exactly one node.
            int Cost(string zone) => nodes.Single(x => x.zone.name == zone).cost;

            // Worked costs: 1 into S1; leaving S1 with its walker adds 2, giving 3 at S2; one more
            // step gives 4 at S3.
            Assert.Equal(1, Cost("S1"));
            Assert.Equal(3, Cost("S2"));
            Assert.Equal(4, Cost("S3"));
            // B0 lies behind the closed door, so it is listed but can't be visited.
            Assert.False(nodes.Single(x => x.zone.name == "B0").canBeVisited);
        }

        // ms_story_1_1_2: a walker in S1, another in the building behind a barricade
        [Fact]
        public void ZombiesMoveTowardTheSurvivorTheySeeAndBreakTheBarricadeInTheirWay()
        {
            var game = BoardGame.Play(missionId: "ms_story_1_1_2");
            var doug = game.BoardPlayerTurn.CurrentCharacter;
            var barricade = game.BoardInfoHolder.AllMapBarricades.Single();
            var walker = game.BoardInfoHolder.AllMapZombies.Single(x => x.GetZone().name == "S1");
            var inside = game.BoardInfoHolder.AllMapZombies.Single(x => x != walker);
            var building = inside.GetZone();
            // This mission's current goal is killing zombies.
            Assert.Equal(MissionGoalType.kill_n_zombies, game.MissionManager.CurrentGoal.GoalType);
            // Before the zombie phase the barricade keeps the building off the survivor's walk
            // neighbours.
            Assert.DoesNotContain(building, doug.GetZone().GetNeighborZones(BoardZone.ConnectionType.WALK));

            // Ending the turn with the survivor still in place lets the zombies take their move.
            BoardGame.EndTurn();
            Runtime.RunUntil(() => game.GameTurn == GameTurn.PlayerTurn, 3000);

            BoardGame.AssertNoErrors();
            // The walker in sight moved into the survivor's zone.
            Assert.Same(doug.GetZone(), walker.GetZone());
            Assert.Contains(walker, doug.GetZone().GetZoneZombies());
            Assert.False(barricade.IsAlife());
            // The barricade is gone while the zombie behind it is still in the building, which now
            // connects to the survivor's zone by walking.
            Assert.Same(building, inside.GetZone());
            Assert.Contains(building, doug.GetZone().GetNeighborZones(BoardZone.ConnectionType.WALK));
        }

        // Doug takes Amy's fire axe to open the door
        [Fact]
        public void AZombieThatSeesNoSurvivorMovesTowardTheNoise()
        {
            BoardGame.Load(inCamp: data =>
            {
                BackendCharacterHelper.UnlockCharacter(ConstantsCharacters.Character.amy, AmplitudeContentUnlockReason.Bought, false);
                ((IBackendCharacterHands)data.Characters["ch_doug"].Hands).LeftHand.SetItem(data.Characters["ch_amy"].Hands.LeftHandWeapon).Done();
            });
            var game = BoardGameController.Instance;
            var turn = game.BoardPlayerTurn;
            var walker = game.BoardInfoHolder.AllMapZombies.Single();
            var doug = game.BoardInfoHolder.AllMapCharacters.Single();
            var street = doug.GetZone();
            // The door is read from the action before it is clicked, to reach its building zones
            // later.
            var door = (BoardDoorToken)BoardGame.Act(turn, ActionType.OpenDoor).AssignedElement;
            BoardGame.Act(turn, ActionType.OpenDoor).OnClicked();
            BoardGame.RollDice();
            // Noise is made in the street before the survivor leaves it.
            BoardGame.Act(turn, ActionType.Noise).OnClicked();
            // Waits until a move into the first building zone behind the door is offered.
            Runtime.RunUntil(() => !turn.IsWorking && OnBoardUIManager.Instance.ShownActions.Any(x => x.AssignedElement == door.GetBuildingZones()[0]), 600);
            OnBoardUIManager.Instance.ShownActions.First(x => x.ActionType == ActionType.Move && x.AssignedElement == door.GetBuildingZones()[0]).OnClicked();
            // The move into the building ends the player turn, and the zombie phase runs before
            // the turn comes back.
            Runtime.RunUntil(() => game.GameTurn != GameTurn.PlayerTurn, 600);
            Runtime.RunUntil(() => game.GameTurn == GameTurn.PlayerTurn, 3000);

            BoardGame.AssertNoErrors();
            Assert.Same(door.GetBuildingZones()[0], doug.GetZone());
            // With no survivor in sight, the walker ends in the street where the noise was made.
            Assert.Same(street, walker.GetZone());
        }

        // The first spawn draws only walkers; blue never draws the toxic walkers (weight 0), red does
        [Fact]
        public void SpawnCardsAreDrawnByTheWeightsOfTheDangerLevel()
        {
            BoardGame.Load();
            var spawner = BoardGameController.Instance.BoardGameSpawnerManager;

            // The true flag draws as the first spawn, which the asserts expect to be walkers only.
            var first = Enumerable.Range(0, 100).Select(_ => spawner.GetRandomSpawnCard(DangerLevel.Blue, true)).ToList();
            var blue = Enumerable.Range(0, 100).Select(_ => spawner.GetRandomSpawnCard(DangerLevel.Blue)).ToList();
            var red = Enumerable.Range(0, 100).Select(_ => spawner.GetRandomSpawnCard(DangerLevel.Red)).ToList();

            Assert.All(first, x => Assert.Equal(ZombieType.WALKER, x.ZombieType));
            // No blue draw returns a card whose blue weight is 0.
            Assert.All(blue, x => Assert.True(x.WeightBlue > 0));
            // More than one zombie type across 100 blue draws shows blue isn't limited to walkers.
            Assert.True(blue.Select(x => x.ZombieType).Distinct().Count() > 1);
            // At least one of 100 red draws has a blue weight of 0, a card blue could never draw.
            Assert.Contains(red, x => x.WeightBlue == 0);
        }
    }
}
