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
    /// <summary>The game's start as the player joins it, in a data folder of the test's own</summary>
    public static class TestPlayer
    {
        public static readonly string Repository = GamePlayer.FindRepositoryRoot(AppContext.BaseDirectory);

        public static string NewDataFolder()
        {
            var folder = Path.Combine(Path.GetTempPath(), "zombicide-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>A returning player's start (the camp) unless <paramref name="firstStart"/>: the debug parameter that
        /// disables the tutorial (as SROptions sets it) keeps a new player out of the first mission</summary>
        public static GamePlayer Create(string dataFolder = null, string resourcesRoot = null, bool firstStart = false)
        {
            Parameters.DisabledTutorial = !firstStart;
            return new GamePlayer(resourcesRoot ?? Path.Combine(Repository, "src", "Resources"), dataFolder ?? NewDataFolder(), TextWriter.Null);
        }

        /// <summary>Boots a player made by Create (see there) in that data folder, else a new one</summary>
        public static BackendData Boot(string dataFolder = null, bool firstStart = false)
        {
            return Boot(Create(dataFolder, firstStart: firstStart));
        }

        /// <summary>Starts the player and runs it until its scene is loaded and the scene's window manager, if it has one, has taken its windows; the backend it booted</summary>
        public static BackendData Boot(GamePlayer player)
        {
            player.Start();
            Assert.Equal(0, player.Run(3000));
            Runtime.RunUntil(() => UIWindowsManager.Instance == null || UIWindowsManager.Instance.IsInitialized, 100);
            return Singleton<BackendManager>.Instance.Data;
        }

        /// <summary>Sets a component's private serialized field, as the scene or prefab file would</summary>
        public static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(target, value);
        }
    }
}
