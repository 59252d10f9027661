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
            using (Process p = StartPlay(prefs, false))
            {
                p.StandardInput.Write(string.Join("\n", commands) + "\n");
                p.StandardInput.Close();
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output;
            }
        }

        static Process StartPlay(string prefs, bool debug)
        {
            var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false };
            start.ArgumentList.Add(Path.Combine(System.AppContext.BaseDirectory, "play.dll"));
            start.ArgumentList.Add("--prefs");
            start.ArgumentList.Add(prefs);
            if (debug) start.ArgumentList.Add("--debug");
            return Process.Start(start);
        }

        // The first thing on screen whose name starts so: its name and pixel ("TRex(Clone) 440 627").
        public static string OnScreen(string view, string name)
        {
            return Last(view, "on screen:").Substring(11).Split(", ").First(i => i.StartsWith(name));
        }

        // A start of play/ that a test talks to: each View sends commands and a show, and returns
        // what came back up to the end of that text view.
        public sealed class Session : System.IDisposable
        {
            readonly Process m_Process;

            public Session(string prefs, bool debug = false)
            {
                m_Process = StartPlay(prefs, debug);
            }

            public string View(params string[] commands)
            {
                foreach (string c in commands.Concat(new[] { "show" })) m_Process.StandardInput.WriteLine(c);
                var lines = new List<string>();
                string line;
                while ((line = m_Process.StandardOutput.ReadLine()) != null)
                {
                    lines.Add(line);
                    if (line.StartsWith("sounds:")) break;
                }
                return string.Join("\n", lines);
            }

            // A touch on the centre of the first thing on screen whose name starts so.
            public string Touch(string name, params string[] then)
            {
                string[] item = OnScreen(View(), name).Split(' ');
                return View(new[] { "touch " + item[item.Length - 2] + " " + item[item.Length - 1] }.Concat(then).ToArray());
            }

            public void Dispose()
            {
                m_Process.StandardInput.WriteLine("quit");
                m_Process.StandardInput.Close();
                m_Process.StandardOutput.ReadToEnd();
                m_Process.WaitForExit();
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
        public static List<(string, object)> OnTheIsland(int level, float x, float z, params (int kind, int room)[] announced)
        {
            var values = new List<(string, object)> {
                ("GAME_INIT", 1), ("FILED_KIND", (int)sFiledManager.FILED_KIND.MAIN), ("FILED_CAVE_NUMBER", -1),
                ("FILED_BRANCH_NUMBER", -1), ("PLAYER_LEVEL", level), ("PLAYER_POSITION_X", x), ("PLAYER_POSITION_Y", 23.57184f),
                ("PLAYER_POSITION_Z", z), ("EQUIP_COUNT_0", 1), ("EQUIP_COUNT_1", 1), ("EQUIP_HP_0", -1), ("EQUIP_HP_1", -1) };
            values.AddRange(announced.Select(r => ("FIRST_CAVE_" + r.kind + "_ROOM_" + r.room, (object)1)));
            return values;
        }

        // The tutorial's end flag: from then on fish and insects come by themselves.
        public static readonly (string, object) TutorialEnded = ("TUTORIAL_FLAG_" + (int)sTutorialManager.FLAG.END, 1);

        // A clock time as the game saves it (FISH_TIME, INSECT_TIME), minutes from now.
        public static (string, object) Time(string key, int minutes) { return (key, System.DateTime.Now.AddMinutes(minutes).ToString()); }

        // A game saved in room 0 of cave A with the bear at its start, the wood rod in hand and the
        // given stomach; the room's seven blocks are soft ground worth 1 EXP a part, and the first
        // ones as given (durability of each part, item kind and number), the rest 1 with no item.
        public static List<(string, object)> InRoomZero(int stomach, params (int dp, int itemKind, int item)[] blocks)
        {
            var values = new List<(string, object)> {
                ("GAME_INIT", 1), ("FILED_KIND", (int)sFiledManager.FILED_KIND.CAVE_A_00), ("FILED_CAVE_NUMBER", 0),
                ("FILED_BRANCH_NUMBER", 0), ("PLAYER_POSITION_X", 250f), ("PLAYER_POSITION_Y", 0.6138f), ("PLAYER_POSITION_Z", -10f),
                ("EQUIP_COUNT_0", 1), ("EQUIP_COUNT_1", 1), ("EQUIP_HP_0", -1), ("EQUIP_HP_1", -1),
                ("PLAYER_EQUIP", (int)KumaControl.EQUIP_KIND.EXCAVATION_WOOD_ROD), ("EXCAVATION_EQUIP", (int)EquipmentParam.ID.WOOD_ROD),
                ("PLAYER_STOMACH", stomach), ("CAVE_0_INIT", 1) };
            for (int i = 0; i < 7; i++)
            {
                var b = i < blocks.Length ? blocks[i] : (dp: 1, itemKind: -1, item: -1);
                string key = "CAVE_0_PARAM_" + i + "_";
                values.AddRange(new (string, object)[] { (key + "ID", 0), (key + "KIND", 0), (key + "ITEM_KIND", b.itemKind), (key + "ITEM_NUMBER", b.item) });
                for (int j = 0; j < 3; j++)
                    values.AddRange(new (string, object)[] { (key + "DP_" + j, b.dp), (key + "DPMAX_" + j, b.dp), (key + "EXP_" + j, 1), (key + "EXPMAX_" + j, 1) });
            }
            return values;
        }

        // Fish or insects ("FISH", "INSECT") saved 25 minutes ago: two come (one each whole ten
        // minutes) and the second start brings the same back; before the tutorial's end none come.
        public static void TwoComeInTwentyFiveMinutesAndStay(List<(string, object)> save, string kind)
        {
            string prefs = SavedPrefs(save.ToArray());
            Play(prefs, Resume.Then("quit"));
            var first = Prefs(prefs);
            Assert.Equal("2", first["9999_" + kind + "_COUNT"]);
            Play(prefs, Resume.Then("quit"));
            var second = Prefs(prefs);
            Assert.Equal("2", second["9999_" + kind + "_COUNT"]);
            Assert.Equal(first["9999_" + kind + "_KIND_0"] + first["9999_" + kind + "_KIND_1"], second["9999_" + kind + "_KIND_0"] + second["9999_" + kind + "_KIND_1"]);

            save.Remove(TutorialEnded);
            string during = SavedPrefs(save.ToArray());
            Play(during, Resume.Then("quit"));
            Assert.Equal("0", Prefs(during)["9999_" + kind + "_COUNT"]);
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
