/*
 * Passes the first story mission, boots again from the same folder and waits for the daily reward
 * popup, then closes it with the back key. The popup has no close button, so the key is the route
 * checked here. It must pay the day one reward of 100 money and record day 1 as the last claim.
 */
using Selrolor.Zombicide.UI;
using UnityEngine.StandIn;
using Xunit;

namespace Zombicide.Tests.CampUI
{
    [Collection("Engine")]
    public class PeriodicRewardTests
    {
        [Fact]
        public void DailyRewardClaimedAtStartIsShownAndItsCollectOrTheBackKeyFreesTheReward()
        {
            var folder = TestPlayer.NewDataFolder();
            TestPlayer.Boot(folder).Missions["ms_story_1_1_1"].CompleteMission().Done();
            // The condition is never true, so this always runs the full limit before the second
            // boot reads the folder.
            Runtime.RunUntil(() => false, 30); // the completion is saved

            var data = TestPlayer.Boot(folder);
            var shown = Runtime.RunUntil(() => UIWindowsManager.Instance.IsOpened(UIWindowID.daily_rewards), 100);
            Runtime.RunFrame();
            var money = data.Currencies["mn_money"].Count;
            var popup = UIWindowsManager.Instance.GetWindow(UIWindowID.daily_rewards);
            // it closes by its collect only, which frees the reward; the back key collects too
            Assert.DoesNotContain(popup.GetComponentsInChildren<UnityEngine.UI.Button>(), button => button.name == "CloseButton");
            Runtime.PressKey(UnityEngine.KeyCode.Escape);
            Runtime.RunUntil(() => data.Currencies["mn_money"].Count != money, 100);

            Assert.True(shown);
            Assert.Equal(1, data.PeriodicReward.GetCurrentPeriodicReward().GetPeriodicRewardState().LastClaimDay);
            Assert.Equal(money + 100, data.Currencies["mn_money"].Count);
            Assert.False(UIWindowsManager.Instance.IsOpened(UIWindowID.daily_rewards));
        }
    }
}
