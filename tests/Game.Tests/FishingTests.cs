// Fishing on the main island: the cast and the reel-in, a bite and its catch, a fish that gets
// away, the river's current, and the fish that come with time.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Sets up fishing saves and checks the cast, the catch, a lost fish and the river current
    /// through views and saved prefs. AtTheLake builds the save, Cast resumes and takes the rod out
    /// and casts with two touches on a named water object, and UntilHooked polls until a bite
    /// shows. The tests then press fire or wait, and they read the saved counts and the collection
    /// key built from Carp.
    /// </summary>
    public class FishingTests
    {
        const int Carp = 4;   // FishPrm: a lake fish worth 3 EXP and 2 stomach

        // The bear on the lake's south shore after the tutorial, with the given fish in the lake
        // (carps of 29, near the largest of their sizes 10 to 30) and none owed.
        static List<(string, object)> AtTheLake(int fish)
        {
            // The bear stands on the lake's south shore at level 1.
            var save = Scenes.OnTheIsland(1, 43, -25.5f, (0, 0));
            // FISH_COUNT is the number of fish in the lake, and slot 0 holds one carp of size 29.
            // A stomach of 5 is why a caught carp shows 7.
            save.AddRange(new[] { Scenes.TutorialEnded, Scenes.Time("FISH_TIME", 0), Scenes.Time("INSECT_TIME", 0),
                ("FISH_COUNT", fish), ("FISH_KIND_0", Carp), ("FISH_SIZE_0", 29), ("PLAYER_STOMACH", 5) });
            return save;
        }

        // The rod taken out by the first touch on the water, cast by the second.
        static string Cast(Scenes.Session game, string water)
        {
            game.View(Scenes.Resume);
            // The face icon proves the first touch took the rod out rather than casting it.
            Assert.Contains("EquipImageFace [f_001_01]", game.Touch(water, "wait 2"));
            return game.Touch(water, "wait 4");
        }

        static string UntilHooked(Scenes.Session game)
        {
            // Polls for up to 30 seconds, in 60 steps of half a second.
            for (int i = 0; i < 60; i++)
            {
                string view = game.View("wait 0.5");
                // FISH_HOOK_00 in a view marks the bite.
                if (view.Contains("FISH_HOOK_00")) return view;
            }
            throw new Xunit.Sdk.XunitException("no fish bit");
        }

        [Fact]
        public void TheRodComesOutThenCastsTheFloatAndATouchReelsItIn()
        {
            using (var game = new Scenes.Session(Scenes.SavedPrefs(AtTheLake(0).ToArray())))
            {
                string cast = Cast(game, "ike");
                Assert.Contains("FISHING_NOW", cast);
                // The player line carries the float's position once it has landed.
                Assert.Contains(", float at (43", Scenes.Last(cast, "player:"));
                Assert.Contains("Ripple", Scenes.Last(cast, "effects:"));
                // Fire while fishing reels the float in, and the bear is back to standing 3
                // seconds later.
                string back = game.View("fire", "wait 3");
                Assert.Contains("STAND", Scenes.Last(back, "player:"));
                Assert.DoesNotContain("float at", Scenes.Last(back, "player:"));
            }
        }

        [Fact]
        public void ABitingFishCaughtByPressingIsEatenAndCreditedAndABigOneCrowned()
        {
            string prefs = Scenes.SavedPrefs(AtTheLake(1).ToArray());
            using (var game = new Scenes.Session(prefs))
            {
                Cast(game, "ike");
                UntilHooked(game);
                // The first fire after the bite starts the fight with its gauge.
                string fight = game.View("fire");
                Assert.Contains("FISH_BITES", fight);
                Assert.Contains("EmotionGauge", fight);
                // Fourteen more presses land the fish, and its prize card shows 3.5 seconds later.
                string prize = game.View("fire", "fire", "fire", "fire", "fire", "fire", "fire", "fire", "fire", "fire", "fire", "fire", "fire", "fire", "wait 3.5");
                Assert.Contains("GetPrizeSizeText \"Message_FishSize: 29\"", prize);
                // Size 29, near the carp's top size of 30, earns the crown.
                Assert.Contains("GetPrizeSizeCrown", prize);
                string caught = game.View("wait 8.5");
                // The carp adds 3 of the 20 EXP needed and 2 to the stomach: 5 + 2 = 7.
                Assert.Contains("exp 3/20  stomach 7", caught);
            }
            var saved = Scenes.Prefs(prefs);
            Assert.Equal("1", saved["9999_FISH_GET_COUNT"]);
            Assert.Equal("1", saved["9999_FISH_COL_" + Carp + "_UNLOCK"]);
            // The caught fish leaves the lake, so the count goes from 1 to 0.
            Assert.Equal("0", saved["9999_FISH_COUNT"]);
        }

        [Fact]
        public void AFishNotTakenInItsWindowGetsAwayAndNothingIsCredited()
        {
            string prefs = Scenes.SavedPrefs(AtTheLake(1).ToArray());
            using (var game = new Scenes.Session(prefs))
            {
                Cast(game, "ike");
                UntilHooked(game);
                // No fire within these 6 seconds lets the fish go, but the rod stays out.
                string after = game.View("wait 6");
                Assert.Contains("FISHING_NOW", Scenes.Last(after, "player:"));
                // EXP stays at 0 and the stomach at 5, so nothing was eaten.
                Assert.Contains("exp 0/20  stomach 5", after);
            }
            var saved = Scenes.Prefs(prefs);
            // The key is absent rather than 0.
            Assert.False(saved.ContainsKey("9999_FISH_GET_COUNT"));
            // The lost fish still leaves the lake.
            Assert.Equal("0", saved["9999_FISH_COUNT"]);
        }

        [Fact]
        public void TheRiversCurrentCarriesTheFloat()
        {
            // The bear is by the river at 14, -9, with no fish set.
            var save = Scenes.OnTheIsland(1, 14, -9, (0, 0));
            save.AddRange(new[] { Scenes.TutorialEnded, Scenes.Time("FISH_TIME", 0), Scenes.Time("INSECT_TIME", 0) });
            using (var game = new Scenes.Session(Scenes.SavedPrefs(save.ToArray())))
            {
                float landed = FloatZ(Cast(game, "river_03"));
                float carried = FloatZ(game.View("wait 1"));
                // The float's z falls by more than 1 unit in one second.
                Assert.True(carried < landed - 1, landed + " -> " + carried);
            }
        }

        static float FloatZ(string view)
        {
            // The group captures the third coordinate of "float at (x, y, z)".
            Match m = Regex.Match(Scenes.Last(view, "player:"), @"float at \([^,]+, [^,]+, ([^)]+)\)");
            // The invariant culture makes "." the decimal point whatever the machine's locale.
            return float.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
        }

        [Fact]
        public void FishComeWithTimeOnlyAfterTheTutorialAndStayInTheSave()
        {
            var save = Scenes.OnTheIsland(1, 43, -30, (0, 0));
            // -25 puts the last fish time 25 minutes back.
            save.AddRange(new[] { Scenes.TutorialEnded, Scenes.Time("FISH_TIME", -25) });
            Scenes.TwoComeInTwentyFiveMinutesAndStay(save, "FISH");
        }
    }
}
