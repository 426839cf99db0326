using System;
using System.IO;
using Player;
using Selrolor.Zombicide;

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
    }
}
