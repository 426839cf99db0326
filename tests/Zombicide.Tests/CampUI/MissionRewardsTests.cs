using System.Linq;
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.UI.Missions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

namespace Zombicide.Tests.CampUI
{
    [Collection("Engine")]
    public class MissionRewardsTests
    {
        [Fact]
        public void NextStartDuringAPassShowsTheRewardSceneWhoseCardOpensAndShowsARewardAndWhoseEndLoadsTheCamp()
        {
            var folder = TestPlayer.NewDataFolder();
            TestPlayer.Boot(folder).Missions["ms_story_1_1_1"].BeginMissionPassTransaction(new BackendMissionPassSettings()).Done();
            Runtime.RunFrame();

            var player = TestPlayer.Create(folder);
            var mission = TestPlayer.Boot(player).Missions["ms_story_1_1_1"];
            Assert.Equal("RewardScene", player.LoadedScene);
            var zombies = Object.FindObjectOfType<UIMissionRewardZombiesController>();
            Runtime.RunUntil(() => zombies.Data != null, 100);
            var remain = mission.GetMissionPassTransactionState().RemainRewardsCount;
            var cards = zombies.GetComponentsInChildren<UIMissionPassOpenRewardPromisedAction>();
            Assert.Equal(System.Math.Min(remain, zombies.ZombieFrontPositions.Length), cards.Length);
            var opened = false;
            cards[0].OnResolvedEvent.AddListener(() => opened = true);

            var holder = zombies.transform.parent.Find("Cards");
            Assert.Equal(0, holder.childCount);

            cards[0].GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            Runtime.RunUntil(() => opened, 100);
            Assert.Equal(remain - 1, mission.GetMissionPassTransactionState().RemainRewardsCount);
            Assert.Single(mission.GetMissionPassTransactionState().RewardsOpenings);
            // the opened reward's card, shown in the cards' holder
            Assert.Equal(1, holder.childCount);

            var end = Object.FindObjectsOfType<UnityEngine.UI.Button>().Single(button => button.name == "EndButton");
            end.onClick.Invoke();
            Runtime.RunUntil(() => SceneManager.GetActiveScene().name == "OutGameScene", 200);

            Assert.False(mission.IsMissionPassTransactionActive);
            Assert.Equal("OutGameScene", SceneManager.GetActiveScene().name);
        }
    }
}
