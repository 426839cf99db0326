using System.Linq;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.UI;
using Selrolor.Zombicide.Tools;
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
        public void MissionPassBeginsOpensARewardAndEnds()
        {
            var data = CampScreensTests.Boot();
            var mission = data.Missions["ms_story_1_1_1"];
            var screen = new GameObject("MissionReward");
            var begin = screen.AddComponent<UIMissionPassBeginTransactionPromisedAction>();
            var end = screen.AddComponent<UIMissionPassEndTransactionPromisedAction>();
            var zombie = new GameObject("Zombie");
            zombie.transform.SetParent(screen.transform, false);
            var open = zombie.AddComponent<UIMissionPassOpenRewardPromisedAction>();
            UIContainer<IBackendMission>.InstallInChildren(screen, mission);
            var resolved = 0;
            foreach (var action in new UIPromisedAction[] { begin, open, end })
            {
                action.OnResolvedEvent.AddListener(() => resolved++);
            }
            IBackendInventoryChanges changes = null;
            data.Inventory.InventoryChanged += c => changes = c;

            begin.Execute();
            Runtime.RunUntil(() => resolved == 1, 100);
            Assert.True(mission.IsMissionPassed);
            Assert.True(mission.IsMissionPassTransactionActive);
            var remain = mission.GetMissionPassTransactionState().RemainRewardsCount;
            // the zombies' controller installs its card item once the pass began
            UIContainer<UIMissionRewardZombiesItem>.InstallInChildren(zombie, new UIMissionRewardZombiesItem { Mission = mission, CardsHolder = screen.transform });
            changes = null;
            open.Execute();
            Runtime.RunUntil(() => resolved == 2, 100);
            Assert.NotNull(changes);
            Assert.Single(mission.GetMissionPassTransactionState().RewardsOpenings);
            Assert.Equal(remain - 1, mission.GetMissionPassTransactionState().RemainRewardsCount);
            end.Execute();
            Runtime.RunUntil(() => resolved == 3, 100);

            Assert.False(mission.IsMissionPassTransactionActive);
            Assert.True(mission.IsMissionPassed);
        }

        [Fact]
        public void NextStartDuringAPassShowsTheRewardSceneWhoseCardOpensARewardAndWhoseEndLoadsTheCamp()
        {
            var folder = TestPlayer.NewDataFolder();
            var player = TestPlayer.Create(folder);
            player.Start();
            Assert.Equal(0, player.Run(3000));
            Singleton<BackendManager>.Instance.Data.Missions["ms_story_1_1_1"].BeginMissionPassTransaction(new BackendMissionPassSettings()).Done();
            Runtime.RunFrame();

            player = TestPlayer.Create(folder);
            player.Start();
            Assert.Equal(0, player.Run(3000));
            Assert.Equal("RewardScene", player.LoadedScene);
            var mission = Singleton<BackendManager>.Instance.Data.Missions["ms_story_1_1_1"];
            var zombies = Object.FindObjectOfType<UIMissionRewardZombiesController>();
            Runtime.RunUntil(() => zombies.Data != null, 100);
            var remain = mission.GetMissionPassTransactionState().RemainRewardsCount;
            var cards = zombies.GetComponentsInChildren<UIMissionPassOpenRewardPromisedAction>();
            Assert.Equal(System.Math.Min(remain, zombies.ZombieFrontPositions.Length), cards.Length);
            var opened = false;
            cards[0].OnResolvedEvent.AddListener(() => opened = true);

            // the zombie card's button, as its persistent call executes it
            cards[0].Execute();
            Runtime.RunUntil(() => opened, 100);
            Assert.Equal(remain - 1, mission.GetMissionPassTransactionState().RemainRewardsCount);
            Assert.Single(mission.GetMissionPassTransactionState().RewardsOpenings);

            var end = Object.FindObjectsOfType<UnityEngine.UI.Button>().Single(button => button.name == "EndButton");
            end.onClick.Invoke();
            Runtime.RunUntil(() => SceneManager.GetActiveScene().name == "OutGameScene", 200);

            Assert.False(mission.IsMissionPassTransactionActive);
            Assert.Equal("OutGameScene", SceneManager.GetActiveScene().name);
        }
    }
}
