// Stand-in for the Unity player: the console start (`dotnet run --project stubs/Player`). It sets the stand-in engine up,
// builds in code what the scenes would hold (Scenes.cs), loads the first scene and runs frames.
using System;
using System.IO;

namespace Player
{
    public static class Program
    {
        // 5 minutes of the 1/30 s clock, then the start is taken for a hang
        private const int FRAME_LIMIT = 30 * 60 * 5;

        public static int Main(string[] args)
        {
            var repository = GamePlayer.FindRepositoryRoot(AppContext.BaseDirectory) ?? GamePlayer.FindRepositoryRoot(Directory.GetCurrentDirectory());
            if (repository == null)
            {
                Console.Error.WriteLine("[player] src/Resources not found: run from the repository");
                return 4;
            }

            var dataPath = Environment.GetEnvironmentVariable("ZOMBICIDE_DATA");
            if (string.IsNullOrEmpty(dataPath))
            {
                dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Zombicide");
            }

            var player = new GamePlayer(Path.Combine(repository, "src", "Resources"), dataPath, Console.Out);
            player.Start();
            return player.Run(FRAME_LIMIT);
        }
    }
}
