// Dinosaurs: the revival and its summon scene, the companion slots, life on the island, a poke
// and its present; the caves that open by level and dinosaur; the review prompt.
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Drives the game through Scenes sessions started from prepared saves, and checks both the
    /// text views they return and the prefs written back. Island builds a save list that each test
    /// adjusts, by adding a fossil or a level or by removing the review flag, before it becomes a
    /// prefs string. A Session then replays taps, touches and waits, and the prefs are read back
    /// once its using block ends, with keys carrying a 9999_ prefix. Poke is shared by the present
    /// test: it finds the T-Rex on screen and touches it until the roar particle shows.
    /// </summary>
    public class DinosaurTests
    {
        // On the main island after the tutorial with the given dinosaurs revived (their fossils
        // complete) and the slots as given; the review already asked.
        static List<(string, object)> Island(float x, float z, int[] revived, params int[] slots)
        {
            // The first argument is the player level, as the cave tests show by passing 5 for a
            // level-5 save.
            var save = Scenes.OnTheIsland(1, x, z, (0, 0));
            // Both timers are set to 0 minutes ago, so nothing is owed. REVIEW_CHECK set to 1
            // keeps the review prompt out of every test except the one that removes it.
            save.AddRange(new[] { Scenes.TutorialEnded, Scenes.Time("FISH_TIME", 0), Scenes.Time("INSECT_TIME", 0), ("REVIEW_CHECK", (object)1) });
            // A revived id gets both flags. An id with only FOSSIL_COMPLETE is one the summon
            // scene can still revive, which is how the first test sets up its fossil.
            foreach (int id in revived) save.AddRange(new (string, object)[] { ("FOSSIL_COMPLETE_" + id, 1), ("DINO_REVIVAL_" + id, 1) });
            // All three slot keys are always written, and slots not given get -1, which the menu
            // shows as "None". For example, slots {0} gives DINO_SLOT0=0, DINO_SLOT1=-1 and
            // DINO_SLOT2=-1.
            for (int i = 0; i < 3; i++) save.Add(("DINO_SLOT" + i, i < slots.Length ? slots[i] : -1));
            return save;
        }

        [Fact]
        public void ACompletedFossilIsRevivedThroughTheSummonSceneAndTheGameReloads()
        {
            // No dinosaur is revived, but the single complete fossil makes the dinosaur list show
            // the new icon and the Reborn button.
            var save = Island(20, -20, new int[0]);
            save.Add(("FOSSIL_COMPLETE_0", 1));
            string prefs = Scenes.SavedPrefs(save.ToArray());
            using (var game = new Scenes.Session(prefs))
            {
                game.View(Scenes.Resume);
                string list = game.View("tap MenuButton", "wait 1", "tap CollectionMenu", "wait 1", "tap DinoMenu", "wait 1");
                Assert.Contains("NewIconDino", list);
                Assert.Contains("Reborn", list);
                // The scene is gathered as one tap and then 23 waits of half a second, about 11.5
                // seconds in all. The views are joined so the ordered match below can run across
                // all of them.
                string scene = string.Join("\n", Enumerable.Range(0, 24).Select(i => game.View(i == 0 ? "tap Reborn" : "wait 0.5")));
                Assert.Contains("field: SAMON_DINOSAUR", scene);
                // (?s) lets "." cross line breaks, so this checks only that these sounds and
                // effects occur in this order somewhere in the scene.
                Assert.Matches("(?s)SE_60.*p_EffectStarCore.*SE_62.*p_EffectGuardSphere.*p_EffectSparkels.*TRexBarksParticle1", scene);
                string back = game.View("wait 5");
                Assert.Contains("state: GAME", back);
                Assert.Contains("field: MAIN", back);
                Assert.Contains("TextDinoCollectPer \"5%\"", back);
                Assert.DoesNotContain("NewIconDino", back);
                // Only the last on-screen listing counts, so the T-Rex must be present on the
                // reloaded island and not just during the scene.
                Assert.Contains("TRex(Clone)", Scenes.Last(back, "on screen:"));
            }
            var saved = Scenes.Prefs(prefs);
            Assert.Equal("1", saved["9999_DINO_REVIVAL_0"]);
            // Slot 0 was -1 from Island, so the revived dinosaur went into the empty first slot.
            Assert.Equal("0", saved["9999_DINO_SLOT0"]);
        }

        [Fact]
        public void TheSlotsStepThroughTheRevivedAndTheSlotDialogFillsOne()
        {
            // Dinosaurs 0 and 4 are revived, and all three slots are left at -1.
            string prefs = Scenes.SavedPrefs(Island(20, -20, new[] { 0, 4 }).ToArray());
            using (var game = new Scenes.Session(prefs))
            {
                game.View(Scenes.Resume.Then("tap MenuButton", "wait 1", "tap CollectionMenu", "wait 1", "tap DinoMenu", "wait 1"));
                // Each tap on the first slot steps to the next revived dinosaur: from None to 0,
                // then to 4, then back round to 0.
                Assert.Contains("DinosaurSlot01Text \"Dinosaur 0\"", game.View("tap DinosaurSlot01", "wait 0.5"));
                Assert.Contains("DinosaurSlot01Text \"Dinosaur 4\"", game.View("tap DinosaurSlot01", "wait 0.5"));
                Assert.Contains("DinosaurSlot01Text \"Dinosaur 0\"", game.View("tap DinosaurSlot01", "wait 0.5"));
                // The prefs checked below show that this dialog's button put dinosaur 4, a
                // Triceratops, into the second slot, while the stepped slot kept 0.
                Assert.Contains("DialogPrizeNameText \"DINOSAUR_TRICERATOPS_0\"", game.View("tap SetMap#2", "wait 1"));
                string island = game.View("tap DinoSlot02Button", "wait 1", "tap DinoBack", "wait 1", "tap CollectionBack", "wait 1", "tap MenuBack", "wait 2");
                Assert.Contains("Triceratops(Clone)", Scenes.Last(island, "on screen:"));
                // Both filled slots show their icons on the island HUD.
                Assert.Contains("IconDino0, IconDino1", island);
            }
            var saved = Scenes.Prefs(prefs);
            Assert.Equal("0", saved["9999_DINO_SLOT0"]);
            Assert.Equal("4", saved["9999_DINO_SLOT1"]);
        }

        [Fact]
        public void AnOnlyDinosaurInItsSlotStepsToNone()
        {
            string prefs = Scenes.SavedPrefs(Island(20, -20, new[] { 0 }, 0).ToArray());
            using (var game = new Scenes.Session(prefs))
            {
                game.View(Scenes.Resume.Then("tap MenuButton", "wait 1", "tap CollectionMenu", "wait 1", "tap DinoMenu", "wait 1"));
                // With dinosaur 0 as the only one revived and already in the slot, a tap goes to
                // None and not back to 0.
                Assert.Contains("DinosaurSlot01Text \"None\"", game.View("tap DinosaurSlot01", "wait 0.5"));
            }
            // None is saved as -1, the same value Island writes for an empty slot.
            Assert.Equal("-1", Scenes.Prefs(prefs)["9999_DINO_SLOT0"]);
        }

        [Fact]
        public void ADinosaurWandersItsArea()
        {
            // Three dinosaurs, revived and placed in all three slots, near the bear's start.
            using (var game = new Scenes.Session(Scenes.SavedPrefs(Island(28, -16, new[] { 0, 8, 4 }, 0, 8, 4).ToArray())))
            {
                string first = Scenes.OnScreen(game.View(Scenes.Resume), "TRex(Clone)");
                // An on-screen entry carries the position, so a changed string after 20 seconds
                // means the T-Rex moved.
                Assert.NotEqual(first, Scenes.OnScreen(game.View("wait 20"), "TRex(Clone)"));

                // However long they have wandered, each walk ends in a rest of 5 to 10 seconds: in
                // views half a second apart, a dinosaur seen standing between two walks stands for ten.
                var views = Enumerable.Range(0, 200).Select(i => Scenes.Last(game.View("wait 0.5"), "on screen:")).ToList();
                foreach (string name in new[] { "TRex(Clone)", "ApatoSaurus(Clone)", "Triceratops(Clone)" })
                {
                    // Each entry is "name x y", or the empty string in a view where that dinosaur
                    // is not on screen.
                    string[] at = views.Select(v => Regex.Match(v, Regex.Escape(name) + " [0-9]+ [0-9]+").Value).ToArray();
                    // start marks the first view of the current run of identical positions, so
                    // when the position changes at view i, the run lasted i - start views.
                    for (int i = 1, start = 0; i < at.Length; i++)
                    {
                        if (at[i] == at[i - 1]) continue;
                        // A run is judged only if it did not begin at the first view, if the
                        // dinosaur was seen before it, during it and after it, and if it spans
                        // more than one view. For example, start=40 and i=60 gives 20 views, which
                        // is 10 seconds and passes, while a run of 6 views (3 s) fails.
                        if (start > 0 && at[start - 1] != "" && at[start] != "" && at[i] != "" && i - start > 1)
                            Assert.True(i - start >= 10, name + " rested " + (i - start) * 0.5f + " s before view " + i);
                        start = i;
                    }
                }
            }
        }

        [Fact]
        public void APokedDinosaurRoarsAndGivesItsPresentOnlyTheFirstTime()
        {
            // The bear starts near the T-Rex placed in slot 0.
            string prefs = Scenes.SavedPrefs(Island(28, -16, new[] { 0 }, 0).ToArray());
            using (var game = new Scenes.Session(prefs))
            {
                game.View(Scenes.Resume);
                string present = Poke(game);
                // The present adds a shovel to the tools, with this count and durability.
                Assert.Contains("SHOVEL_LOW x1 hp 30", present);
                Assert.Contains("DialogMessage \"Dialog_PresentItem: SHOVEL_LOW\"", present);
                Assert.Contains("DialogPrizeImage [f_005_01]", present);
                game.View("tap DialogOK", "wait 12");
                string again = Poke(game);
                // The tool line is unchanged after the second poke, so no second shovel was given.
                Assert.Contains("SHOVEL_LOW x1 hp 30", again);
                Assert.DoesNotContain("Dialog_PresentItem", again);
            }
            // This flag records the first roar of dinosaur 0, and it is what keeps the present to
            // a single time.
            Assert.Equal("1", Scenes.Prefs(prefs)["9999_FIRST_BARKS_0"]);
        }

        // Walks up to the T-Rex and touches it until it roars; returns the view after its roar.
        static string Poke(Scenes.Session game)
        {
            // Tries up to 20 times. Each try either waits a second while the T-Rex is off screen,
            // or touches it and then watches 4 seconds for the roar.
            for (int attempt = 0; attempt < 20; attempt++)
            {
                string view = game.View();
                if (!Scenes.Last(view, "on screen:").Contains("TRex(Clone)")) { game.View("wait 1"); continue; }
                // The entry splits as name, x and y, so xy[1] and xy[2] are the screen point that
                // gets touched.
                string[] xy = Scenes.OnScreen(view, "TRex(Clone)").Split(' ');
                game.View("touch " + xy[1] + " " + xy[2]);
                string touched = string.Join("\n", Enumerable.Range(0, 8).Select(i => game.View("wait 0.5")));
                if (touched.Contains("TRexBarksParticle")) return touched;
                // On a miss it touches 60 less in y from the dinosaur's point and waits 2 seconds
                // before looking again.
                game.View("touch " + xy[1] + " " + (int.Parse(xy[2]) - 60), "wait 2");
            }
            // Twenty tries without a roar fail the test.
            throw new Xunit.Sdk.XunitException("the T-Rex never roared");
        }

        [Fact]
        public void ANewlyOpenCaveIsShownOnTheMapOnceAndItsSignTellsWhatItNeeds()
        {
            // Level 5, the first T-Rex revived and all three rooms of cave 0 visited are what this
            // save brings together before the cave prompt appears.
            var save = Island(20, -30, new[] { 0 });
            save.AddRange(new (string, object)[] { ("PLAYER_LEVEL", 5), ("FIRST_CAVE_0_ROOM_1", 1), ("FIRST_CAVE_0_ROOM_2", 1), ("FIRST_CAVE_0_ROOM_3", 1) });
            string prefs = Scenes.SavedPrefs(save.ToArray());
            // The first view shows the prompt, the OK opens the map with its target circle, and
            // the quit saves.
            string opened = Scenes.Play(prefs, Scenes.Resume.Then("show", "tap MsgDialogOK", "wait 1", "quit"));
            Assert.Contains("MsgDialogText \"Dialog_NextCave\"", opened);
            Assert.Contains("menu: MENU_MAP", opened);
            Assert.Contains("MapTargetCircle", opened);
            // The flag for the new cave's first room is saved, and it keeps the prompt from
            // showing on the next resume.
            Assert.Equal("1", Scenes.Prefs(prefs)["9999_FIRST_CAVE_1_ROOM_0"]);
            Assert.DoesNotContain("Dialog_NextCave", Scenes.Play(prefs, Scenes.Resume.Then("show")));

            // At level 1 the "?" signs of caves A (open, so its sign is gone) and B stand as near.
            using (var game = new Scenes.Session(Scenes.SavedPrefs(Island(18, -32, new int[0]).ToArray())))
            {
                game.View(Scenes.Resume);
                // Sign b states both conditions, level 5 and one dinosaur, even at level 1 with
                // none revived.
                Assert.Contains("MsgDialogText \"Dialog_TouchSignboard: level 5, dinosaurs 1\"", game.Touch("hatena_kanban_b", "wait 1"));
            }
        }

        [Fact]
        public void TheFifthDinosaursRevivalAsksForAReviewOnce()
        {
            var save = Island(20, -20, new[] { 4 });
            // ValueTuple equality compares the boxed 1 by value, so this removes the entry that
            // Island added.
            save.Remove(("REVIEW_CHECK", 1));
            string prefs = Scenes.SavedPrefs(save.ToArray());
            // Dinosaur 4 revived with the flag unset sends the review call on resume.
            Assert.Contains("java: goReview", Scenes.Play(prefs, Scenes.Resume.Then("quit")));
            Assert.Equal("1", Scenes.Prefs(prefs)["9999_REVIEW_CHECK"]);
            // The saved flag stops the call on the next run.
            Assert.DoesNotContain("java: goReview", Scenes.Play(prefs, Scenes.Resume.Then("quit")));
        }
    }
}
