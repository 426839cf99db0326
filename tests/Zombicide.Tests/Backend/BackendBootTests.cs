using System.IO;
using Player;
using Selrolor.Zombicide.Authentication;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Tools;
using Xunit;
using Zenject;

namespace Zombicide.Tests.Backend
{
    [Collection("Engine")]
    public class BackendBootTests
    {
        [Fact]
        public void BootFillsTheCatalogsFromTheShippedData()
        {
            var data = TestPlayer.Boot();

            Assert.True(data.Currencies.ContainsKey("mn_gold"));
            Assert.True(data.Characters.ContainsKey("ch_doug"));
            Assert.Equal(4, data.Missions.Count);
            Assert.True(data.Buildings.ContainsKey("bu_hospital"));
        }

        [Fact]
        public void SecondStartLogsIntoTheSameAccountAndFindsTheSavedInventory()
        {
            var folder = TestPlayer.NewDataFolder();
            var data = TestPlayer.Boot(folder);
            var account = ZenjectLocator.Container.Resolve<AuthenticationLogin>().AccountId;
            var gold = data.Currencies["mn_gold"];
            var count = gold.Count;
            gold.Add(25).Done();

            data = TestPlayer.Boot(folder);

            Assert.Equal(account, ZenjectLocator.Container.Resolve<AuthenticationLogin>().AccountId);
            Assert.Equal(count + 25, data.Currencies["mn_gold"].Count);
        }

        [Fact]
        public void BrokenEntityFileEndsInRestartError()
        {
            var resources = Path.Combine(TestPlayer.NewDataFolder(), "Resources");
            CopyDirectory(Path.Combine(TestPlayer.Repository, "src", "Resources"), resources);
            File.WriteAllText(Path.Combine(resources, "NoPlaylive", "DB", "Entities", "currencies.json"), "[ { \"resource_type\": \"Currency\", ");
            var player = TestPlayer.Create(resourcesRoot: resources);
            player.Start();

            Assert.Equal(2, player.Run(3000));
            Assert.NotNull(GamePlayer.ProjectRestarter.LastExecption);
            Assert.False(Singleton<BackendManager>.Instance.IsInitialized);
        }

        private static void CopyDirectory(string source, string target)
        {
            foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                var copy = Path.Combine(target, Path.GetRelativePath(source, file));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
        }
    }
}
