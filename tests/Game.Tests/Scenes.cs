// The tests drive the scene that play/ builds. A game start is a process of its own, as on a
// phone: the game keeps its state in statics.
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    static class Scenes
    {
        // A start of the game inside the test process, for what needs no second start.
        public static Play.Game Start(string prefs = null)
        {
            return new Play.Game(prefs ?? FreshPrefs(), 0, null);
        }

        // A start of play/ on the prefs file, given the commands; returns what it printed.
        public static string Play(string prefs, params string[] commands)
        {
            var start = new ProcessStartInfo("dotnet")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false,
            };
            start.ArgumentList.Add(Path.Combine(System.AppContext.BaseDirectory, "play.dll"));
            start.ArgumentList.Add("--prefs");
            start.ArgumentList.Add(prefs);
            using (Process p = Process.Start(start))
            {
                p.StandardInput.Write(string.Join("\n", commands) + "\n");
                p.StandardInput.Close();
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output;
            }
        }

        // Title, opening and a new game, up to GAME with the first tutorial message answered.
        public static readonly string[] NewGame = {
            "wait 5", "tap TitleTouch", "wait 2", "tap OpeningTouch", "wait 0.5", "tap OpeningTouch", "wait 6",
            "tap MsgDialogOK", "wait 2" };

        public static string[] Then(this string[] first, params string[] more) { return first.Concat(more).ToArray(); }

        // The last line of the text view that starts so.
        public static string Last(string output, string start)
        {
            return output.Split('\n').Last(l => l.StartsWith(start)).TrimEnd();
        }

        // The saved values: key, type letter, value on each line.
        public static Dictionary<string, string> Prefs(string path)
        {
            return File.ReadAllLines(path).Select(l => l.Split('\t')).ToDictionary(f => f[0], f => f[2]);
        }

        // A save written as the game writes it: each key with the save version's prefix; ints,
        // floats and strings keep their type.
        public static string SavedPrefs(params (string key, object value)[] values)
        {
            string path = FreshPrefs();
            File.WriteAllLines(path, values.Select(v => "9999_" + v.key + "\t" + (v.value is int ? "i" : v.value is float ? "f" : "s")
                + "\t" + System.Convert.ToString(v.value, System.Globalization.CultureInfo.InvariantCulture)));
            return path;
        }

        // A game saved on the main island at the given level, the bear at (x, z), both rods owned
        // and the given cave rooms (kind, room) already announced.
        public static string OnTheIsland(int level, float x, float z, params (int kind, int room)[] announced)
        {
            var values = new List<(string, object)> {
                ("GAME_INIT", 1), ("FILED_KIND", (int)sFiledManager.FILED_KIND.MAIN), ("FILED_CAVE_NUMBER", -1),
                ("FILED_BRANCH_NUMBER", -1), ("PLAYER_LEVEL", level), ("PLAYER_POSITION_X", x), ("PLAYER_POSITION_Y", 23.57184f),
                ("PLAYER_POSITION_Z", z), ("EQUIP_COUNT_0", 1), ("EQUIP_COUNT_1", 1), ("EQUIP_HP_0", -1), ("EQUIP_HP_1", -1) };
            values.AddRange(announced.Select(r => ("FIRST_CAVE_" + r.kind + "_ROOM_" + r.room, (object)1)));
            return SavedPrefs(values.ToArray());
        }

        // A resumed game, from the title up to play.
        public static readonly string[] Resume = { "wait 5", "tap TitleTouch", "wait 8" };

        public static string FreshPrefs()
        {
            string path = Path.Combine(Path.GetTempPath(), "game-tests-" + Path.GetRandomFileName() + ".prefs");
            File.Delete(path);
            return path;
        }
    }
}
