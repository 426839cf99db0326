using System;
using System.IO;
using Player;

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

        public static GamePlayer Create(string dataFolder = null, string resourcesRoot = null)
        {
            return new GamePlayer(resourcesRoot ?? Path.Combine(Repository, "src", "Resources"), dataFolder ?? NewDataFolder(), TextWriter.Null);
        }
    }
}
