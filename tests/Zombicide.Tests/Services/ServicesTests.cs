using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio.StandIn;
using OneSignalPush.StandIn;
using Player;
using Selrolor.Zombicide.AssetBundles;
using Selrolor.Zombicide.Audio;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.Loading;
using Selrolor.Zombicide.Loading.Spreadsheets;
using Selrolor.Zombicide.Localization;
using Selrolor.Zombicide.PushNotifications;
using Selrolor.Zombicide.Support;
using Selrolor.Zombicide.Services.HelpshiftSDK;
using Selrolor.Zombicide.Tools;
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
        private static BackendData Boot(GamePlayer player)
        {
            player.Start();
            Assert.Equal(0, player.Run(3000));
            return Singleton<BackendManager>.Instance.Data;
        }

        private static void Settle(int frames = 30)
        {
            for (var i = 0; i < frames; i++)
            {
                Runtime.RunFrame();
            }
        }

        [Fact]
        public void ActivePassLeadsToRewardSceneAndAutoSaveToBoardGameScene()
        {
            var folder = TestPlayer.NewDataFolder();
            var data = Boot(TestPlayer.Create(folder));
            data.Missions.Values.First().BeginMissionPassTransaction(new BackendMissionPassSettings()).Done();
            Settle();

            var player = TestPlayer.Create(folder);
            data = Boot(player);
            Assert.Equal("RewardScene", player.LoadedScene);

            data.AutoSave.SaveData(new byte[] { 1, 2, 3 }).Done();
            Settle();
            player = TestPlayer.Create(folder);
            player.Start();
            player.Run(3000);
            Assert.Contains("[scene] BoardGameScene loaded", player.Finished);
        }

        [Fact]
        public void LocalizationReadsTheShippedFileAndFallsBackToTheTextGiven()
        {
            Boot(TestPlayer.Create());
            var label = new GameObject("Label");
            var text = label.AddComponent<TextMeshProUGUI>();
            label.AddComponent<LocalizeTextMeshPro>().Key = "lo_ig_phase_player_turn";
            var missing = new GameObject("Missing");
            var missingText = missing.AddComponent<TextMeshProUGUI>();
            missingText.text = "as designed";
            missing.AddComponent<LocalizeTextMeshPro>().Key = "lo_not_translated";
            Settle(2);

            Assert.Equal("Survivors' turn", text.text);
            Assert.Equal("as designed", missingText.text);
            Assert.Equal("Fallback", LocalizationManager.Localize("lo_not_translated", "Fallback"));
            Assert.Null(LocalizationManager.Localize(null));
        }

        [Fact]
        public void AssetPathsResolveThroughCacheResourcesAndBundles()
        {
            var player = TestPlayer.Create();
            player.Prepare();
            var icon = Runtime.CreateAsset("icon");
            var pack = ScriptableObject.CreateInstance<AssetPack>();
            Set(pack, "path", "ui");
            Set(pack, "assets", new Object[] { icon });
            Runtime.RegisterResource("Packs/ui", pack);
            var handler = Resources.Load<GameObject>("ProjectContext").GetComponentInChildren<AssetPackPreloaderLoaderHandler>(true);
            Set(handler, "assetPacksPaths", new[] { "Packs/ui" });
            player.Launch();
            Assert.Equal(0, player.Run(3000));
            var warnings = new List<string>();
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
            var data = Boot(TestPlayer.Create());

            Assert.Equal("lo_building_hospital_name", data.Buildings["bu_hospital"].StaticInfo.Properties["loc_name"]);
            Assert.Null(SpreadsheetsHelper.LoadDictionariesSpreadsheetSafely("db_buildings"));

            var player = TestPlayer.Create();
            player.Prepare();
            var handler = Resources.Load<GameObject>("ProjectContext").GetComponentInChildren<ResourcesSpreadsheetDataLoaderHandler>(true);
            Set(handler, "names", new[] { "db_buildings", "db_missing" });
            player.Launch();
            Assert.Equal(2, player.Run(3000));
            Assert.Contains("db_missing", GamePlayer.ProjectRestarter.LastExecption.Message);
        }

        [Fact]
        public void SettingsMusicToggleMutesPlaylistsAndIsKeptForTheNextStart()
        {
            var folder = TestPlayer.NewDataFolder();
            CampUI.CampScreensTests.Boot(folder);
            var window = UIWindowsManager.Instance.Open(UIWindowID.settings);
            Settle(2);

            CampUI.CampScreensTests.Click(window, "MusicToggle");
            Assert.True(MasterAudioStandIn.PlaylistsMuted);
            Assert.DoesNotContain("UI", MasterAudioStandIn.MutedBuses);

            MasterAudioStandIn.Reset();
            Boot(TestPlayer.Create(folder));
            Assert.False(ZenjectLocator.Container.Resolve<AudioManager>().MusicEnabled);
            Assert.True(MasterAudioStandIn.PlaylistsMuted);
        }

        [Fact]
        public void PushNotificationKeepsOnePerAliasAndTheBuildingsHandlerRemovesAStaleOneOnTheNextStart()
        {
            OneSignalStandIn.Reset();
            var folder = TestPlayer.NewDataFolder();
            Boot(TestPlayer.Create(folder));
            var pushes = ZenjectLocator.Container.Resolve<IPushNotificationService>();

            pushes.RegisterNotification("building_upgrade", "Hospital is ready", 600f);
            pushes.RegisterNotification("building_upgrade", "Farm is ready", 900f);
            Assert.True(Runtime.RunUntil(() => OneSignalStandIn.Notifications.Count == 1, 300));
            var contents = (Dictionary<string, string>)OneSignalStandIn.Notifications[0].Data["contents"];
            Assert.Equal("Farm is ready", contents["en"]);

            Boot(TestPlayer.Create(folder));
            Assert.True(Runtime.RunUntil(() => OneSignalStandIn.Notifications.Count == 0, 300));
        }

        [Fact]
        public void AnalyticsLogsTheBootWithHeaderAndBuildingProperty()
        {
            Amplitude.Instance.LoggedEvents.Clear();
            var folder = TestPlayer.NewDataFolder();
            Boot(TestPlayer.Create(folder));

            var boot = Assert.Single(Amplitude.Instance.LoggedEvents, e => e.Key == "APP_BOOT").Value;
            Assert.Equal("cold_start", boot["launch_method"]);
            Assert.Equal(ZenjectLocator.Container.Resolve<Selrolor.Zombicide.Authentication.AuthenticationLogin>().AccountId, boot["playlive_id"]);
            Assert.True(Amplitude.Instance.UserProperties.ContainsKey("stat_progress_hq_level"));
        }

        [Fact]
        public void SupportOpensItsPagesAndHelpshiftIsNotAvailable()
        {
            Amplitude.Instance.LoggedEvents.Clear();
            CampUI.CampScreensTests.Boot();
            var warnings = new List<string>();
            Application.logMessageReceived += (message, stack, type) => warnings.Add(message);
            var settings = UIWindowsManager.Instance.Open(UIWindowID.settings);
            Settle(2);
            var store = new GameObject("UpdateButton").AddComponent<AppStoreUpdateAppAction>();

            CampUI.CampScreensTests.Click(settings, "SupportButton");
            CampUI.CampScreensTests.Click(settings, "FaqButton");
            store.Execute();

            Assert.Equal(new[] { "https://support.example/a/zombicide", "https://play.google.com/store/apps/details?id=com.rentabex.zombicide" }, Runtime.OpenedUrls);
            Assert.True(Runtime.QuitRequested);
            Assert.Contains("[Helpshift] FAQs not available", warnings);
            Assert.Contains(Amplitude.Instance.LoggedEvents, e => e.Key == "CUSTOMER_SUPPORT_DISPLAYED");
        }

        [Fact]
        public void DebugConsoleAddsCurrenciesToTheInventory()
        {
            var data = Boot(TestPlayer.Create());
            var food = data.Currencies["mn_food"].Count;
            SROptions.Current.FoodAmount = 40;

            SROptions.Current.AddFood();
            Settle(2);

            Assert.Equal(food + 40, data.Currencies["mn_food"].Count);
        }

        /// <summary>The console's language is the next start's; a text missing in it is read in English</summary>
        [Fact]
        public void DebugConsoleLanguageIsReadOnTheNextStart()
        {
            var folder = TestPlayer.NewDataFolder();
            Boot(TestPlayer.Create(folder));
            SROptions.Current.LanguageName = SROptions.Language.french;

            SROptions.Current.ChangeLanguage();
            Assert.True(Runtime.QuitRequested);
            Boot(TestPlayer.Create(folder));

            Assert.Equal("french", LocalizationManager.CurrentLanguage);
            Assert.Equal("Survivors' turn", LocalizationManager.Localize("lo_ig_phase_player_turn"));
        }

        private static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(target, value);
        }
    }
}
