/*
 * Checks the PlayReal connect reward. A user is saved, the reward popup's collect button is
 * clicked and the achievement awaited, and a reboot shows whether ch_josh is unlocked. The outcome
 * depends on whether the game's saved login credentials belong to the PlayReal account: when
 * linked, the account info survives and Josh unlocks; when unlinked, the info is reset and nothing
 * is unlocked.
 */
using RentaBex.Common.Plugin.Domain;
using Selrolor.Authentication;
using Selrolor.Playlive.Services;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Services.PlayliveSDK;
using Selrolor.Zombicide.Services.PlayRealSDK;
using Selrolor.Zombicide.UI;
using UnityEngine.StandIn;
using Xunit;
using Zenject;

namespace Zombicide.Tests.Services
{
    [Collection("Engine")]
    public class PlayRealTests
    {
        private const string ACHIEVEMENT = "ac_system_playreal_1";

        private static void ConnectAndCollect(BackendData data)
        {
            ZenjectLocator.Container.Resolve<PlayRealUserInfo>().Save(new ApiResponseUser { user_id = 42, login_name = "survivor" });
            var popup = UIWindowsManager.Instance.Open(UIWindowID.playreal_reward);
            CampUI.CampScreensTests.Click(popup, "CollectButton");
            // Waits up to 100 for the collect to mark the achievement achieved before the caller
            // checks it.
            Runtime.RunUntil(() => data.Inventory.Achievements.GetAchievementState(ACHIEVEMENT).IsAchieved, 100);
        }

        private static bool JoshUnlocked(BackendData data)
        {
            return ((IBackendCharacter)data.Characters["ch_josh"]).IsInInventory;
        }

        [Fact]
        public void CollectedConnectRewardsUnlockJoshOnTheNextStart()
        {
            var folder = TestPlayer.NewDataFolder();
            var data = TestPlayer.Boot(folder);
            // the game's login keeps the PlayReal account's credentials, as linking the account leaves them
            EmailPasswordLoginData credentials;
            new PlaylivePlayRealEmailPasswordCredentialSource(42, "password").Load(out credentials);
            new PlayerPrefsEmailPasswordCredentialSource(Registry.ApplicationId).Save(credentials);
            ConnectAndCollect(data);
            Assert.Equal(1, data.Inventory.Achievements.GetAchievementState(ACHIEVEMENT).Progress);
            // Josh is not unlocked until the next start.
            Assert.False(JoshUnlocked(data));

            data = TestPlayer.Boot(folder);

            Assert.Equal("survivor", ZenjectLocator.Container.Resolve<PlayRealUserInfo>().login_name);
            // The unlock arrives after the boot, so it is polled for.
            Assert.True(Runtime.RunUntil(() => JoshUnlocked(data), 100));
        }

        [Fact]
        public void AnAccountNotLinkedToTheLoginIsResetOnTheNextStartAndUnlocksNothing()
        {
            var folder = TestPlayer.NewDataFolder();
            ConnectAndCollect(TestPlayer.Boot(folder));

            var data = TestPlayer.Boot(folder);

            Assert.True(ZenjectLocator.Container.Resolve<PlayRealUserInfo>().IsEmpty);
            // The achievement stays achieved even though the account was reset.
            Assert.True(data.Inventory.Achievements.GetAchievementState(ACHIEVEMENT).IsAchieved);
            // Polls briefly; the test expects no unlock within 30.
            Assert.False(Runtime.RunUntil(() => JoshUnlocked(data), 30));
        }
    }
}
