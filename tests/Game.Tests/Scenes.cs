// The tests drive the scene that play/ builds, one at a time (the engine is static).
using System.IO;
using Play;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    static class Scenes
    {
        // A new start of the game on the given prefs file (a fresh one when none is given).
        public static Play.Game Start(string prefs = null)
        {
            return new Play.Game(prefs ?? FreshPrefs(), 0, null);
        }

        public static string FreshPrefs()
        {
            string path = Path.Combine(Path.GetTempPath(), "game-tests-" + Path.GetRandomFileName() + ".prefs");
            File.Delete(path);
            return path;
        }
    }
}
