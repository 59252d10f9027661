// Digging the blocks of a cave room: the tool in hand, hits that use up the parts, what a broken
// block gives, hunger, tools that wear out, the layout kept in the save, and completed sets.
using System.Linq;
using Xunit;

namespace Game.Tests
{
    public class DigTests
    {
        /// <summary>
        /// None, as -1, fills the item kind and item id of a block tuple that holds no item. Fossil
        /// and Ore are the two item kinds these tests place.
        /// </summary>
        const int Fossil = (int)ExcavationParam.ITEM_KIND.FOSSIL, Ore = (int)ExcavationParam.ITEM_KIND.ORE, None = -1;

        [Fact]
        public void ANewGameTakesTheWoodRodOutThenDigsAtTheStomachsCost()
        {
            // The prefs file starts with no save, so Scenes.NewGame starts from nothing, and the
            // keys read back after the session show what the game saved.
            string prefs = Scenes.FreshPrefs();
            using (var game = new Scenes.Session(prefs))
            {
                game.View(Scenes.NewGame);
                string taken = game.Touch("loc_00", "wait 3");
                Assert.Contains("EquipImageFace [f_004_01]", taken);
                Assert.Contains("STAND", Scenes.Last(taken, "player:"));
                Assert.Contains("stomach 1", taken);
                string digging = game.Touch("loc_00", "wait 1.5");
                Assert.Contains("EXCAVATION_02 playing dig_rod", Scenes.Last(digging, "player:"));
                Assert.Contains("EmotionGauge", Scenes.Last(digging, "gauges:"));
                Assert.Contains("stomach 0", game.View("wait 6"));
            }
            var saved = Scenes.Prefs(prefs);
            // Once the session is disposed, its prefs are read back under keys that carry the
            // 9999_ prefix.
            Assert.Equal("1", saved["9999_CAVE_0_INIT"]);
            Assert.True(saved.ContainsKey("9999_CAVE_0_PARAM_6_ITEM_NUMBER"));
        }

        [Fact]
        public void HitsUseUpThePartsInTurnAndTheLastCreditsTheFossil()
        {
            // With 11 as the first argument, the first hit is expected to show stomach 10, and
            // each later hit one less. The second block, loc_01, has 3 parts and holds fossil part
            // 6.
            string prefs = Scenes.SavedPrefs(Scenes.InRoomZero(11, (1, None, None), (3, Fossil, 6)).ToArray());
            using (var game = new Scenes.Session(prefs))
            {
                game.View(Scenes.Resume);
                string first = game.Touch("loc_01", "wait 2.5");
                Assert.Contains("exp 1/20  stomach 10", first);
                Assert.Contains("p_BreakParticle", Scenes.Last(first, "effects:"));
                Assert.Contains("exp 2/20  stomach 9", game.Touch("loc_01", "wait 2.5"));
                string found = game.Touch("loc_01", "wait 3.5");
                // The third hit on loc_01 uses up its last part, and the prize text is expected to
                // name part 6.
                Assert.Contains("GetPrizeNameText \"TREX 0 LEG L\"", found);
                Assert.Contains("exp 3/20  stomach 8", game.View("wait 4"));
                // The block that gave up its item is expected to be gone from the screen.
                Assert.DoesNotContain("loc_01 ", Scenes.Last(game.View(), "on screen:"));
                // After three hits the wood rod is still listed with hp -1. The shovel test below
                // expects that tool's hp to fall by one each dig.
                Assert.Contains("WOOD_ROD x1 hp -1", game.View());
                // A block that breaks with no item still gives the EXP of its parts.
                Assert.Contains("exp 6/20  stomach 7", game.Touch("loc_00", "wait 4"));
            }
            var saved = Scenes.Prefs(prefs);
            Assert.Equal("1", saved["9999_FOSSIL_PARTS_6"]);
            Assert.Equal("1", saved["9999_TUTORIAL_FLAG_" + (int)sTutorialManager.FLAG.BLOCK_BREAK_1]);
            Assert.Equal("1", saved["9999_TUTORIAL_FLAG_" + (int)sTutorialManager.FLAG.FISHING_START]);
        }

        [Fact]
        public void AnEmptyStomachShowsHungerAndDoesNotDig()
        {
            // A save whose first argument is 0 starts the player with an empty stomach.
            string prefs = Scenes.SavedPrefs(Scenes.InRoomZero(0).ToArray());
            using (var game = new Scenes.Session(prefs))
            {
                game.View(Scenes.Resume);
                string hungry = game.Touch("loc_01", "wait 0.5");
                Assert.Contains("Emotion(Clone) [emt_03]", hungry);
                // The player is expected to stand at the same spot three seconds later, so no dig
                // began.
                Assert.StartsWith("player: (250, 0.6138, -10) facing 180 STAND", Scenes.Last(game.View("wait 3"), "player:"));
            }
            // Block 1's saved part value is still 1, so the hungry touch used none of it.
            Assert.Equal("1", Scenes.Prefs(prefs)["9999_CAVE_0_PARAM_1_DP_0"]);
        }

        [Fact]
        public void AShovelWearsByEachDigAndBreaksBackToTheWoodRod()
        {
            // EQUIP_HP_2 = 2 gives the shovel two digs. After the first it shows hp 1, and after
            // the second it breaks and EQUIP_COUNT_2 drops to 0.
            var save = Scenes.InRoomZero(11, (1, None, None), (3, None, None));
            save.AddRange(new (string, object)[] { ("EQUIP_COUNT_2", 1), ("EQUIP_HP_2", 2),
                ("PLAYER_EQUIP", (int)KumaControl.EQUIP_KIND.EXCAVATION_SHOVEL_LOW), ("EXCAVATION_EQUIP", (int)EquipmentParam.ID.SHOVEL_LOW) });
            string prefs = Scenes.SavedPrefs(save.ToArray());
            using (var game = new Scenes.Session(prefs))
            {
                game.View(Scenes.Resume);
                Assert.Contains("SHOVEL_LOW x1 hp 1", game.Touch("loc_01", "wait 4"));
                string broken = game.Touch("loc_01", "wait 4");
                Assert.DoesNotContain("SHOVEL_LOW", Scenes.Last(broken, "items:"));
                // With the shovel gone, the face image of the wood rod comes back.
                Assert.Contains("EquipImageFace [f_004_01]", broken);
                Assert.Contains("MsgDialogText \"Dialog_EquipBreak", broken);
            }
            Assert.Equal("0", Scenes.Prefs(prefs)["9999_EQUIP_COUNT_2"]);
        }

        [Fact]
        public void ABlockKeepsItsDamageAndAnEmptiedOneStaysGoneOnTheNextStart()
        {
            // Block loc_00 starts at 3 and loc_01 at 0. The test expects a block saved at 0 to be
            // absent from the screen, both now and after a restart.
            string prefs = Scenes.SavedPrefs(Scenes.InRoomZero(11, (3, None, None), (0, None, None)).ToArray());
            string hit;
            using (var game = new Scenes.Session(prefs))
            {
                Assert.DoesNotContain("loc_01 ", Scenes.Last(game.View(Scenes.Resume), "on screen:"));
                hit = game.Touch("loc_00", "wait 4");
            }
            var saved = Scenes.Prefs(prefs);
            // After one hit on loc_00, its three saved part values are expected as 0, 3 and 3.
            Assert.Equal(new[] { "0", "3", "3" }, Enumerable.Range(0, 3).Select(j => saved["9999_CAVE_0_PARAM_0_DP_" + j]));
            using (var game = new Scenes.Session(prefs))
            {
                string onScreen = Scenes.Last(game.View(Scenes.Resume), "on screen:");
                Assert.DoesNotContain("loc_01 ", onScreen);
                Assert.Contains("loc_00 ", onScreen);
            }
        }

        [Fact]
        public void TheLastPartOfASetCompletesTheFossilAndThreeOresMakeTheirUnion()
        {
            // Parts 0 to 5 are already owned, so the fossil part 6 in loc_00 is the last one, and
            // TREX_0 is expected to be complete.
            var save = Scenes.InRoomZero(11, (1, Fossil, 6), (1, Ore, (int)PreciousMetalsParam.ID.ORE_AQUA_MARINE));
            save.AddRange(Enumerable.Range(0, 6).Select(i => ("FOSSIL_PARTS_" + i, (object)1)));
            // Two aqua marine ores are already owned. The third, dug from loc_01, sets that ore
            // count to 0 and the AQUA_MARINE count to 1.
            save.Add(("ORE_" + (int)PreciousMetalsParam.ID.ORE_AQUA_MARINE, 2));
            string prefs = Scenes.SavedPrefs(save.ToArray());
            using (var game = new Scenes.Session(prefs))
            {
                game.View(Scenes.Resume);
                string complete = game.Touch("loc_00", "wait 7");
                Assert.Contains("CompFossilImage", complete);
                Assert.Contains("NewIconDino", complete);
                game.View("wait 2");
                game.Touch("loc_01", "wait 8");
            }
            var saved = Scenes.Prefs(prefs);
            Assert.Equal("1", saved["9999_FOSSIL_COMPLETE_" + (int)DinosaurParam.ID.DINOSAUR_TREX_0]);
            Assert.Equal("0", saved["9999_ORE_" + (int)PreciousMetalsParam.ID.ORE_AQUA_MARINE]);
            Assert.Equal("1", saved["9999_ORE_" + (int)PreciousMetalsParam.ID.AQUA_MARINE]);
        }
    }
}
