using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Tools;
using Selrolor.Zombicide.UI;
using UnityEngine.StandIn;
using Xunit;

namespace Zombicide.Tests.CampUI
{
    [Collection("Engine")]
    public class PeriodicRewardTests
    {
        [Fact]
        public void DailyRewardClaimedAtStartIsShownAndItsCollectButtonFreesTheReward()
        {
            var folder = TestPlayer.NewDataFolder();
            var player = TestPlayer.Create(folder);
            player.Start();
            Assert.Equal(0, player.Run(3000));
            Singleton<BackendManager>.Instance.Data.Missions["ms_story_1_1_1"].CompleteMission().Done();
            Runtime.RunUntil(() => false, 30); // the completion is saved

            player = TestPlayer.Create(folder);
            player.Start();
            Assert.Equal(0, player.Run(3000));
            var data = Singleton<BackendManager>.Instance.Data;
            var shown = Runtime.RunUntil(() => UIWindowsManager.Instance.IsOpened(UIWindowID.daily_rewards), 100);
            Runtime.RunFrame();
            var money = data.Currencies["mn_money"].Count;
            CampScreensTests.Click(UIWindowsManager.Instance.GetWindow(UIWindowID.daily_rewards), "CollectButton");
            Runtime.RunUntil(() => data.Currencies["mn_money"].Count != money, 100);

            Assert.True(shown);
            Assert.Equal(1, data.PeriodicReward.GetCurrentPeriodicReward().GetPeriodicRewardState().LastClaimDay);
            Assert.Equal(money + 100, data.Currencies["mn_money"].Count);
        }
    }
}
