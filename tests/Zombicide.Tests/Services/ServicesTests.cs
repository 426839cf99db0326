/*
 * Checks the services the game boots with, each against a fresh or reused data folder. These are
 * the auto-save that resumes an active mission pass on the board, localization, asset path
 * resolution, spreadsheet loading, the music setting, push notifications, analytics, support pages
 * and debug console actions. Many tests change a setting, reboot the same folder with
 * TestPlayer.Boot and check that the value was read back. Several read static state on
 * Amplitude.Instance, OneSignalStandIn or MasterAudioStandIn, so they clear or reset it first.
 */
using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio.StandIn;
using OneSignalPush.StandIn;
using Player;
using Selrolor.Zombicide.AssetBundles;
using Selrolor.Zombicide.Audio;
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.Loading;
using Selrolor.Zombicide.Loading.Spreadsheets;
using Selrolor.Zombicide.Localization;
using Selrolor.Zombicide.PushNotifications;
using Selrolor.Zombicide.Support;
using Selrolor.Zombicide.UI;
using TMPro;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using Zenject;

namespace Zombicide.Tests.Services
{
    [Collection("Engine")]
    public class ServicesTests
    {
        [Fact]
        public void AutoSaveLeadsToBoardGameSceneBeforeAnActivePass()
        {
            var folder = TestPlayer.NewDataFolder();
            var data = TestPlayer.Boot(folder);
            // An active pass saved by the auto-save makes the next start load BoardGameScene;
            // RunUntil with a false condition runs the engine for the full 30 without stopping
            // early, giving the pending saves that time.
            data.Missions.Values.First().BeginMissionPassTransaction(new BackendMissionPassSettings()).Done();
            data.AutoSave.SaveData(new byte[] { 1, 2, 3 }).Done();
            Runtime.RunUntil(() => false, 30);

            var player = TestPlayer.Create(folder);
            player.Start();
            player.Run(3000);
            Assert.Contains("[scene] BoardGameScene loaded", player.Finished);
        }

        [Fact]
        public void LocalizationReadsTheShippedFileAndFallsBackToTheTextGiven()
        {
            TestPlayer.Boot();
            var label = new GameObject("Label");
            var text = label.AddComponent<TextMeshProUGUI>();
            // A label with a known key gets its English text; one with an untranslated key keeps
            // the text it already has.
            label.AddComponent<LocalizeTextMeshPro>().Key = "lo_ig_phase_player_turn";
            var missing = new GameObject("Missing");
            var missingText = missing.AddComponent<TextMeshProUGUI>();
            missingText.text = "as designed";
            missing.AddComponent<LocalizeTextMeshPro>().Key = "lo_not_translated";
            Runtime.RunUntil(() => false, 2);

            Assert.Equal("Survivors' turn", text.text);
            Assert.Equal("as designed", missingText.text);
            Assert.Equal("Fallback", LocalizationManager.Localize("lo_not_translated", "Fallback"));
            // Localize returns the fallback for an unknown key and null for a null key.
            Assert.Null(LocalizationManager.Localize(null));
        }

        [Fact]
        public void AssetPathsResolveThroughCacheResourcesAndBundles()
        {
            var player = TestPlayer.Create();
            // Prepare before Launch lets the test register a resource pack and point the preloader
            // at it before the chain reads them.
            player.Prepare();
            var icon = Runtime.CreateAsset("icon");
            var pack = ScriptableObject.CreateInstance<AssetPack>();
            TestPlayer.Set(pack, "path", "ui");
            TestPlayer.Set(pack, "assets", new Object[] { icon });
            Runtime.RegisterResource("Packs/ui", pack);
            var handler = Resources.Load<GameObject>("ProjectContext").GetComponentInChildren<AssetPackPreloaderLoaderHandler>(true);
            TestPlayer.Set(handler, "assetPacksPaths", new[] { "Packs/ui" });
            player.Launch();
            Assert.Equal(0, player.Run(3000));
            var warnings = new List<string>();
            // Subscribed after the run, so only messages from the lookups below are collected.
            Application.logMessageReceived += (message, stack, type) => warnings.Add(message);

            Assert.Same(icon, AssetBundleHelpers.LoadAsset<GameObject>("res://ui/icon"));
            Assert.Same(icon, AssetBundleHelpers.LoadAsset<GameObject>("ui/icon"));
            Assert.Contains("Survivors' turn", AssetBundleHelpers.LoadAsset<TextAsset>("res://Localization").text);
            Assert.Null(AssetBundleHelpers.LoadAsset<GameObject>("bundle://characters/doug"));
            Assert.Contains(warnings, warning => warning.Contains("Asset bundle {characters} not found"));
            Assert.Null(AssetBundleHelpers.LoadAsset<GameObject>("http://example.com/doug"));
            Assert.Contains(warnings, warning => warning.Contains("unsupported loading scheme"));
        }

        [Fact]
        public void SpreadsheetsLoadedByTheChainAreReadByLabelAndAMissingOneRestarts()
        {
            var data = TestPlayer.Boot();

            // Buildings' static info comes from the db_buildings sheet read by label; after the
            // boot the safe loader returns null for it.
            Assert.Equal("lo_building_hospital_name", data.Buildings["bu_hospital"].StaticInfo.Properties["loc_name"]);
            Assert.Null(SpreadsheetsHelper.LoadDictionariesSpreadsheetSafely("db_buildings"));

            var player = TestPlayer.Create();
            player.Prepare();
            var handler = Resources.Load<GameObject>("ProjectContext").GetComponentInChildren<ResourcesSpreadsheetDataLoaderHandler>(true);
            // Adding a name with no sheet behind it makes the chain end with 2 and an exception
            // naming that sheet.
            TestPlayer.Set(handler, "names", new[] { "db_buildings", "db_missing" });
            player.Launch();
            Assert.Equal(2, player.Run(3000));
            Assert.Contains("db_missing", GamePlayer.ProjectRestarter.LastExecption.Message);
        }

        [Fact]
        public void SettingsMusicToggleMutesPlaylistsAndIsKeptForTheNextStart()
        {
            var folder = TestPlayer.NewDataFolder();
            TestPlayer.Boot(folder);
            var window = UIWindowsManager.Instance.Open(UIWindowID.settings);
            Runtime.RunUntil(() => false, 2);

            // The toggle mutes playlists only, leaving the UI bus playing.
            CampUI.CampScreensTests.Click(window, "MusicToggle");
            Assert.True(MasterAudioStandIn.PlaylistsMuted);
            Assert.DoesNotContain("UI", MasterAudioStandIn.MutedBuses);

            // Reset clears the audio state, so the reboot must reapply the mute from the saved
            // setting.
            MasterAudioStandIn.Reset();
            TestPlayer.Boot(folder);
            Assert.False(ZenjectLocator.Container.Resolve<AudioManager>().MusicEnabled);
            Assert.True(MasterAudioStandIn.PlaylistsMuted);
        }

        [Fact]
        public void PushNotificationKeepsOnePerAliasAndTheBuildingsHandlerRemovesAStaleOneOnTheNextStart()
        {
            OneSignalStandIn.Reset();
            var folder = TestPlayer.NewDataFolder();
            TestPlayer.Boot(folder);
            var pushes = ZenjectLocator.Container.Resolve<IPushNotificationService>();

            // Both use the same alias, so the second replaces the first and only the Farm text
            // remains.
            pushes.RegisterNotification("building_upgrade", "Hospital is ready", 600f);
            pushes.RegisterNotification("building_upgrade", "Farm is ready", 900f);
            Assert.True(Runtime.RunUntil(() => OneSignalStandIn.Notifications.Count == 1, 300));
            var contents = (Dictionary<string, string>)OneSignalStandIn.Notifications[0].Data["contents"];
            Assert.Equal("Farm is ready", contents["en"]);

            TestPlayer.Boot(folder);
            // The next start removes the scheduled notification left from before.
            Assert.True(Runtime.RunUntil(() => OneSignalStandIn.Notifications.Count == 0, 300));
        }

        [Fact]
        public void AnalyticsLogsTheBootWithHeaderAndBuildingProperty()
        {
            // Amplitude.Instance keeps events across tests, so they are cleared before the boot.
            Amplitude.Instance.LoggedEvents.Clear();
            TestPlayer.Boot();

            // Exactly one APP_BOOT event is logged, carrying the account id of the login.
            var boot = Assert.Single(Amplitude.Instance.LoggedEvents, e => e.Key == "APP_BOOT").Value;
            Assert.Equal("cold_start", boot["launch_method"]);
            Assert.Equal(ZenjectLocator.Container.Resolve<Selrolor.Zombicide.Authentication.AuthenticationLogin>().AccountId, boot["playlive_id"]);
            Assert.True(Amplitude.Instance.UserProperties.ContainsKey("stat_progress_hq_level"));
        }

        [Fact]
        public void SupportOpensItsPagesAndHelpshiftIsNotAvailable()
        {
            Amplitude.Instance.LoggedEvents.Clear();
            TestPlayer.Boot();
            var warnings = new List<string>();
            // Subscribed after the boot so only the support actions' warnings are collected.
            Application.logMessageReceived += (message, stack, type) => warnings.Add(message);
            var settings = UIWindowsManager.Instance.Open(UIWindowID.settings);
            Runtime.RunUntil(() => false, 2);
            var store = new GameObject("UpdateButton").AddComponent<AppStoreUpdateAppAction>();

            CampUI.CampScreensTests.Click(settings, "SupportButton");
            CampUI.CampScreensTests.Click(settings, "FaqButton");
            store.Execute();

            // Support and the store action each open a page, in that order; the FAQ button opens
            // none and logs the Helpshift warning instead.
            Assert.Equal(new[] { "https://support.example/a/zombicide", "https://play.google.com/store/apps/details?id=com.rentabex.zombicide" }, Runtime.OpenedUrls);
            Assert.True(Runtime.QuitRequested);
            Assert.Contains("[Helpshift] FAQs not available", warnings);
            Assert.Contains(Amplitude.Instance.LoggedEvents, e => e.Key == "CUSTOMER_SUPPORT_DISPLAYED");
        }

        [Fact]
        public void DebugConsoleAddsCurrenciesToTheInventory()
        {
            var data = TestPlayer.Boot();
            var food = data.Currencies["mn_food"].Count;
            // The amount is read when AddFood runs; the short run lets the change reach the
            // inventory.
            SROptions.Current.FoodAmount = 40;

            SROptions.Current.AddFood();
            Runtime.RunUntil(() => false, 2);

            Assert.Equal(food + 40, data.Currencies["mn_food"].Count);
        }

        // A text missing in French is read in English
        [Fact]
        public void DebugConsoleLanguageIsReadOnTheNextStart()
        {
            var folder = TestPlayer.NewDataFolder();
            TestPlayer.Boot(folder);
            SROptions.Current.LanguageName = SROptions.Language.french;

            SROptions.Current.ChangeLanguage();
            // Changing the language asks the app to quit; the next boot of the same folder reads
            // the saved language.
            Assert.True(Runtime.QuitRequested);
            TestPlayer.Boot(folder);

            Assert.Equal("french", LocalizationManager.CurrentLanguage);
            Assert.Equal("Survivors' turn", LocalizationManager.Localize("lo_ig_phase_player_turn"));
        }
    }
}
