// The shop's purchase requests, sound through the sound slots, the options, and the debug menu
// of a development build.
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace Game.Tests
{
    public class ShopSoundDebugTests
    {
        /// <summary>
        /// The island save is level 1, with room (0, 0) of cave 0 announced and the tutorial ended.
        /// Fish and insect times are set to now, so no whole ten minutes have passed and none
        /// arrive on resume.
        /// </summary>
        static List<(string, object)> Island()
        {
            var save = Scenes.OnTheIsland(1, 40, -10, (0, 0));
            save.AddRange(new[] { Scenes.TutorialEnded, Scenes.Time("FISH_TIME", 0), Scenes.Time("INSECT_TIME", 0) });
            return save;
        }

        [Fact]
        public void TheShopListsItsRowsAndATapOnlyRequestsThePurchase()
        {
            // One Session keeps a single process across every View. Disposing it sends "quit" and
            // waits for the process to exit.
            using (var game = new Scenes.Session(Scenes.SavedPrefs(Island().ToArray())))
            {
                // The Resume view is thrown away; it only brings the game from the title into
                // play.
                game.View(Scenes.Resume);
                string shop = game.View("tap MenuButton", "wait 1", "tap ShopButton", "wait 1");
                Assert.Contains("java: setShopMode True", shop);
                Assert.Contains("LabelName \"SHOVEL_LOW\"", shop);
                Assert.Contains("LabelName \"HONEY\", LabelDetail \"HONEY_1\", LabelItemName0 \"HONEY_1\", LabelItemName1 \"HONEY_5\", LabelItemName2 \"HONEY_10\", LabelPieces0 \"x3\", LabelPieces1 \"x9\", LabelPieces2 \"x18\"", shop);
                Assert.Contains("ThumbItem1 [f_005_01]", shop);
                // Each tap should only call requestMarket with a product index. The items line
                // checked next must stay exactly as saved.
                string asked = game.View("tap ThumbItem1", "wait 1", "tap ThumbItem2#7", "wait 1");
                Assert.Contains("java: requestMarket 0", asked);
                Assert.Contains("java: requestMarket 10", asked);
                // The trailing newline pins the end of the items line, so no extra item may follow
                // the two rods.
                Assert.Contains("items: drink 0, honey 0, fish food 0, FISHING_ROD x1 hp -1, WOOD_ROD x1 hp -1\n", asked);
                Assert.Contains("java: setShopMode False", game.View("tap ShopBack", "wait 1"));
            }
        }

        [Fact]
        public void AFieldsMusicFadesInAfterTheTitlesEnds()
        {
            // The first show happens one second into the title. Resume's first wait is skipped,
            // and its tap and wait 8 lead to the cave view.
            string output = Scenes.Play(Scenes.SavedPrefs(Scenes.InRoomZero(1).ToArray()), "wait 1", "show", Scenes.Resume[1], Scenes.Resume[2], "show");
            // Splitting on "state: " puts the title view at index 1, before the field's view.
            Assert.Contains("BGM_00 (loop)", output.Split("state: ")[1]);
            string cave = Scenes.Last(output, "sounds:");
            Assert.Contains("BGM_01 (loop)", cave);
            Assert.Contains("ENV_12 (loop)", cave);
            // The title's music must have stopped once the cave's loop and ambience play.
            Assert.DoesNotContain("BGM_00", cave);
        }

        [Fact]
        public void TheOptionsFollowTheSaveSwitchSoundAndScreenLockAndAreKept()
        {
            var save = Island();
            // The saved SE_ENABLE of 0 must start the game with sound effects off.
            save.Add(("SE_ENABLE", 0));
            string prefs = Scenes.SavedPrefs(save.ToArray());
            using (var game = new Scenes.Session(prefs))
            {
                game.View(Scenes.Resume);
                string options = game.View("tap MenuButton", "wait 0.3");
                // SE_15 does not appear after a menu tap, because effects are off.
                Assert.DoesNotContain("SE_15", Scenes.Last(options, "sounds:"));
                options = game.View("tap OptionButton", "wait 1");
                Assert.Contains("OptionSEButton (Off), OptionBGMButton (On), OptionVibeButton (On), OptionWakeLockButton (On)", options);
                // With BGM switched off, the sounds line has nothing after its label.
                Assert.Equal("sounds:", Scenes.Last(game.View("tap OptionBGMButton", "wait 1"), "sounds:"));
                string back = game.View("tap OptionBGMButton", "wait 1");
                Assert.Contains("BGM_00 (loop)", Scenes.Last(back, "sounds:"));
                string locked = game.View("tap OptionSEButton", "wait 1", "tap OptionWakeLockButton", "wait 1");
                Assert.Contains("java: setScreenLockMode false", locked);
                Assert.Contains("OptionSEButton (On), OptionBGMButton (On), OptionVibeButton (On), OptionWakeLockButton (Off)", locked);
            }
            // A second process on the same prefs file must show the options that the first session
            // changed before it quit.
            using (var game = new Scenes.Session(prefs))
            {
                string options = game.View(Scenes.Resume.Then("tap MenuButton", "wait 1", "tap OptionButton", "wait 1"));
                Assert.Contains("OptionSEButton (On), OptionBGMButton (On), OptionVibeButton (On), OptionWakeLockButton (Off)", options);
            }
        }

        [Fact]
        public void OnlyADevelopmentBuildOpensTheDebugMenuAndTakesTheDebugKeys()
        {
            // A development build keeps its saves under the editor's version, 31.
            string prefs = Scenes.SavedPrefs(Island().ToArray());
            // Replace rewrites only the key prefixes, leaving types and values as saved.
            File.WriteAllText(prefs, File.ReadAllText(prefs).Replace("9999_", "31_"));
            using (var game = new Scenes.Session(prefs, debug: true))
            {
                game.View(Scenes.Resume);
                // In the debug build, Escape opens MENU_DEBUG instead of nothing.
                string menu = game.View("key Escape", "wait 1");
                Assert.Contains("menu: MENU_DEBUG", menu);
                Assert.Contains("DebugMoney \"0\", DebugLevel \"1\", DebugExp \"0 / 20\"", menu);
                // A tap on 02_Coinright1 raises the money shown from 0 to 100.
                Assert.Contains("DebugMoney \"100\"", game.View("tap 02_Coinright1", "wait 1"));
                // The first Escape closes the debug menu; Q then gives 10 drinks.
                Assert.Contains("items: drink 10,", game.View("key Escape", "wait 1", "key Q", "wait 1"));
                Assert.Contains("DialogMessage \"Dialog_PresentItem: HONEY\"", game.View("key G", "wait 1"));
            }
            // A release start uses the unchanged save prefix and no --debug. The same keys must
            // open no menu and leave drinks at 0.
            using (var game = new Scenes.Session(Scenes.SavedPrefs(Island().ToArray())))
            {
                game.View(Scenes.Resume);
                string release = game.View("key Escape", "wait 1", "key Q", "wait 1");
                Assert.DoesNotContain("menu:", release);
                Assert.Contains("items: drink 0,", release);
            }
        }
    }
}
