// Insects on the trees of the main island, and the drink, honey and fish feed of the item menu.
using System.Collections.Generic;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Catches an insect, checks the timed arrival of insects through a shared helper, and uses the
    /// three items of the item menu, checking views and saved counts. Every test starts from
    /// Island, with one of each item and a stomach of 5, except the honey-in-a-cave test, which
    /// builds a room-zero save with honey only.
    /// </summary>
    public class InsectItemTests
    {
        // On the main island after the tutorial, with nothing owed, a drink, a honey jar and a
        // bag of fish feed.
        static List<(string, object)> Island(float x, float z, int insectMinutesAgo)
        {
            var save = Scenes.OnTheIsland(1, x, z, (0, 0));
            // The insect time is set the given number of minutes back, for example 60 for the
            // catch and 25 for the arrival check. The fish time is 0, so no fish are owed.
            save.AddRange(new[] { Scenes.TutorialEnded, Scenes.Time("FISH_TIME", 0), Scenes.Time("INSECT_TIME", -insectMinutesAgo),
                ("DRINK_FOOD_COUNT", (object)1), ("INSECT_FOOD_COUNT", 1), ("FISH_FOOD_COUNT", 1), ("PLAYER_STOMACH", 5) });
            return save;
        }

        [Fact]
        public void ATouchedInsectIsCaughtAndCredited()
        {
            // The bear is near the trees, with the insect time an hour back.
            string prefs = Scenes.SavedPrefs(Island(50, -12, 60).ToArray());
            using (var game = new Scenes.Session(prefs))
            {
                game.View(Scenes.Resume);
                // Touching the insect plays the catch pose and then shows its prize card.
                string caught = game.Touch("Insect", "wait 5");
                Assert.Contains("GET_INSECT_04 playing insect_pause", caught);
                Assert.Contains("GetPrizeNameText", caught);
                Assert.Contains("STAND", Scenes.Last(game.View("wait 4"), "player:"));
            }
            var saved = Scenes.Prefs(prefs);
            Assert.Equal("1", saved["9999_INSECT_GET_COUNT"]);
            // This is the insect count left after the catch.
            Assert.Equal("4", saved["9999_INSECT_COUNT"]);
            // A caught insect pays, since the money is no longer 0.
            Assert.NotEqual("0", saved["9999_PLAYER_MONEY"]);
            // Which insect's collection flag is set is not fixed, only that one is set.
            Assert.Contains(saved, kv => kv.Key.StartsWith("9999_INSECT_COL_") && kv.Key.EndsWith("_UNLOCK") && kv.Value == "1");
        }

        [Fact]
        public void InsectsComeWithTimeOnlyAfterTheTutorialAndStayInTheSave()
        {
            Scenes.TwoComeInTwentyFiveMinutesAndStay(Island(40, -10, 25), "INSECT");
        }

        [Fact]
        public void TheItemMenuUsesADrinkHoneyAndFeedEachForOne()
        {
            string prefs = Scenes.SavedPrefs(Island(40, -10, 0).ToArray());
            using (var game = new Scenes.Session(prefs))
            {
                game.View(Scenes.Resume);
                string menu = game.View("tap ItemButton", "wait 1");
                // The three counts are shown in this order, one of each.
                Assert.Contains("ItemDrinkCount \"x1\", ItemHoneyCount \"x1\", ItemMakieCount \"x1\"", menu);
                Assert.Contains("DialogUse", game.View("tap ItemDrinkButton", "wait 1"));
                // The drink shows in the player line while it is used.
                Assert.Contains("DRINK_0", Scenes.Last(game.View("tap DialogUse", "wait 0.5"), "player:"));
                // After the drink the count shows 0.
                Assert.Contains("ItemDrinkCount \"x0\"", game.View("wait 6"));
                game.View("tap ItemHoneyButton", "wait 1", "tap DialogUse", "wait 6");
                string fed = game.View("tap ItemMakieButton", "wait 1", "tap DialogUse", "wait 6");
                Assert.Contains("ItemHoneyCount \"x0\", ItemMakieCount \"x0\"", fed);
            }
            var saved = Scenes.Prefs(prefs);
            // From a save with none owed, one honey jar leaves 5 insects and one bag of feed 3
            // fish.
            Assert.Equal("5", saved["9999_INSECT_COUNT"]);
            Assert.Equal("3", saved["9999_FISH_COUNT"]);
        }

        [Fact]
        public void HoneyWhereNoInsectsLiveIsNotUsed()
        {
            // Room zero of a cave, at level 5, where honey has no insects to draw.
            var save = Scenes.InRoomZero(5);
            save.Add(("INSECT_FOOD_COUNT", 1));
            string prefs = Scenes.SavedPrefs(save.ToArray());
            using (var game = new Scenes.Session(prefs))
            {
                game.View(Scenes.Resume);
                string tried = game.View("tap ItemButton", "wait 1", "tap ItemHoneyButton", "wait 1", "tap DialogUse", "wait 2");
                // The honey count is still 1 and the bear stands, so the use was refused.
                Assert.Contains("ItemHoneyCount \"x1\"", tried);
                Assert.Contains("STAND", Scenes.Last(tried, "player:"));
            }
        }
    }
}
