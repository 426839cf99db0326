/*
 * Checks mission passes and the scavenge loop against the saved data, rebooting the same folder
 * between steps so each change must survive a restart. The first test walks one story mission
 * through begin, reward openings, end, repeat and reset while a second mission is failed, then
 * sums the currencies. The second test ties scavenge difficulty to the city hall level and checks
 * that a paid skip swaps the current mission.
 */
using System.Linq;
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using Xunit;
using static Zombicide.Tests.Economy.Backend;

namespace Zombicide.Tests.Economy
{
    [Collection("Engine")]
    public class MissionTests
    {
        private readonly string folder = TestPlayer.NewDataFolder();

        /// <summary>
        /// Pass settings reporting food found in the mission; the test counts these amounts in the
        /// final food total whether the pass succeeds or fails.
        /// </summary>
        private static BackendMissionPassSettings Found(int food)
        {
            var settings = new BackendMissionPassSettings();
            settings.AddedItems["mn_food"] = food;
            return settings;
        }

        [Fact]
        public void MissionIsPassedItsRewardsOpenedAcrossARestart_FailedRepeatedAndReset()
        {
            var data = TestPlayer.Boot(folder);
            var mission = data.Missions["ms_story_1_1_1"];
            Await(mission.BeginMissionPassTransaction(Found(3)));
            // A second begin while the first transaction is still active is refused.
            Refused(mission.BeginMissionPassTransaction(Found(3)));
            Await(mission.OpenNextMissionPassReward());

            data = TestPlayer.Boot(folder);
            mission = data.Missions["ms_story_1_1_1"];
            Assert.True(mission.IsMissionPassed);
            var state = mission.GetMissionPassTransactionState();
            // Two openings in all: one used before the restart and one left.
            Assert.Equal(1, state.RemainAvailableOpeningsCount);
            var first = state.RewardsOpenings.Single().Reward;
            Await(mission.OpenNextMissionPassReward());
            Refused(mission.OpenNextMissionPassReward());
            Await(mission.EndMissionPassTransaction());
            Await(mission.RepeatMissionPass(Found(3)));
            Await(data.Missions["ms_story_1_1_2"].FailMissionPass(Found(4)));
            Await(mission.ResetMission());

            data = TestPlayer.Boot(folder);
            mission = data.Missions["ms_story_1_1_1"];
            Assert.False(mission.IsMissionPassed);
            Assert.False(mission.IsMissionPassTransactionActive);
            Assert.False(data.Missions["ms_story_1_1_2"].IsMissionPassed);
            Assert.Equal(1, data.Currencies["cc_amy"].Count);
            // Only the first opened reward is recorded, so its item decides the bonus: if it was
            // mn_food, food ends at 100+3+3+4+10 = 120 and money at 1000+100 = 1100.
            Assert.Equal(1000 + 100 + (first.Item.Id == "mn_money" ? 50 : 0), data.Currencies["mn_money"].Count);
            Assert.Equal(100 + 3 + 3 + 4 + (first.Item.Id == "mn_food" ? 10 : 0), data.Currencies["mn_food"].Count);
        }

        [Fact]
        public void ScavengeDifficultyFollowsTheCityHall_SkipPaysAndDrawsAnotherMission_AllKept()
        {
            var data = TestPlayer.Boot(folder);
            var scavenge = data.Scavenge;
            scavenge.SetDifficulty(ConstantsDifficulties.Difficulty.hard);
            // Hard is refused before the city hall is upgraded, so the default normal stays.
            Assert.Equal(ConstantsDifficulties.Difficulty.normal, scavenge.Difficulty);
            Await(((IBackendBuildingLevelUpdatable)data.Buildings["bu_city_hall"].Level).Update());
            scavenge.SetDifficulty(ConstantsDifficulties.Difficulty.hard);
            var skipped = scavenge.CurrentMission;
            Await(scavenge.Buyable.Buy());

            data = TestPlayer.Boot(folder);
            scavenge = data.Scavenge;
            Assert.Equal(ConstantsDifficulties.Difficulty.hard, scavenge.Difficulty);
            var current = scavenge.CurrentMission;
            Assert.NotEqual(skipped.Id, current.Id);
            Assert.Equal(50 - 5, data.Currencies["mn_gold"].Count);

            // a scavenge mission passed gives its reward at the difficulty's rate and goes on to the other mission
            Await(current.BeginMissionPassTransaction(new BackendMissionPassSettings()));
            Await(current.EndMissionPassTransaction());
            // Passing the drawn mission brings back the one that was skipped.
            Assert.Equal(skipped.Id, scavenge.CurrentMission.Id);
            Assert.Equal(1000 - 500 + 64, data.Currencies["mn_money"].Count);
        }
    }
}
