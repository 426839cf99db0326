/*
 * Shared helpers that create and boot a GamePlayer over the repository's resources and a data
 * folder, waiting for the UI window manager before handing back the backend data. They also set
 * private fields for tests that must change a component before the chain runs.
 */
using System;
using System.IO;
using Player;
using Selrolor.Zombicide;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Tools;
using Selrolor.Zombicide.UI;
using UnityEngine.StandIn;
using Xunit;

namespace Zombicide.Tests
{
    public static class TestPlayer
    {
        public static readonly string Repository = GamePlayer.FindRepositoryRoot(AppContext.BaseDirectory);

        public static string NewDataFolder()
        {
            // A fresh GUID in N format gives each call its own empty folder under the temp path.
            var folder = Path.Combine(Path.GetTempPath(), "zombicide-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        // The debug parameter that disables the tutorial (as SROptions sets it) keeps a returning player out of the first mission
        public static GamePlayer Create(string dataFolder = null, string resourcesRoot = null, bool firstStart = false)
        {
            Parameters.DisabledTutorial = !firstStart;
            // TextWriter.Null discards the player's output.
            return new GamePlayer(resourcesRoot ?? Path.Combine(Repository, "src", "Resources"), dataFolder ?? NewDataFolder(), TextWriter.Null);
        }

        public static BackendData Boot(string dataFolder = null, bool firstStart = false)
        {
            return Boot(Create(dataFolder, firstStart: firstStart));
        }

        public static BackendData Boot(GamePlayer player)
        {
            player.Start();
            // Fails the test unless the chain ends with 0 within the 3000 limit.
            Assert.Equal(0, player.Run(3000));
            Runtime.RunUntil(() => UIWindowsManager.Instance == null || UIWindowsManager.Instance.IsInitialized, 100);
            return Singleton<BackendManager>.Instance.Data;
        }

        public static void Set(object target, string field, object value)
        {
            // GetField returns null for a name not declared on the runtime type, including private
            // fields of base classes, and SetValue then throws NullReferenceException.
            target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(target, value);
        }
    }
}
