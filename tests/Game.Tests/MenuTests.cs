// The HUD, the menus, the collection lists, equipment, the map, and the message queue with its
// dialogs.
using System.Collections.Generic;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Checks the HUD labels, the menu chain, the collection and equipment screens, the map and the
    /// house tip by tapping named buttons and reading the view text. Most tests start from Island,
    /// a level-1 save near the middle of the island with nothing owed and a stomach of 5. The HUD
    /// and map tests use a room-zero save to stand in a cave.
    /// </summary>
    public class MenuTests
    {
        static List<(string, object)> Island(float x, float z)
        {
            var save = Scenes.OnTheIsland(1, x, z, (0, 0));
            save.AddRange(new[] { Scenes.TutorialEnded, Scenes.Time("FISH_TIME", 0), Scenes.Time("INSECT_TIME", 0), ("PLAYER_STOMACH", (object)5) });
            return save;
        }

        [Fact]
        public void TheHudFollowsTheStatusAndExpPastTheLevelRaisesIt()
        {
            // Level 1 in room zero with two room entries, and PLAYER_EXP at 20, the same amount
            // the fishing test's "exp 3/20" shows as level 1's need.
            var save = Scenes.InRoomZero(1, (1, -1, -1), (3, -1, -1));
            save.Add(("PLAYER_EXP", 20));
            using (var game = new Scenes.Session(Scenes.SavedPrefs(save.ToArray())))
            {
                string start = game.View(Scenes.Resume);
                // Money is shown against its cap and the stomach against 11, with 1 left.
                Assert.Contains("TextPlayerLevel \"1\", TextPlayerMoney \"0 / 50000\", TextPlayerStmach \"1 / 11\"", start);
                Assert.Contains("EquipImageFace [f_004_01]", start);
                // Digging loc_01 gives the EXP that raises the level to 2 and uses the last point
                // of stomach.
                string dug = game.Touch("loc_01", "wait 3.5");
                Assert.Contains("TextPlayerLevel \"2\"", dug);
                // The stomach at 0 brings up the empty-stomach label.
                Assert.Contains("TextPlayerStmach \"0 / 11\", TextDinoCollectPer \"0%\", TextEmptyStmach", dug);
                // The level-up message comes a second after the dig.
                Assert.Contains("MSG_LEVELUP", game.View("wait 1"));
            }
        }

        [Fact]
        public void MenusOpenOneFromAnotherAndCloseBackToPlay()
        {
            using (var game = new Scenes.Session(Scenes.SavedPrefs(Island(40, -10).ToArray())))
            {
                game.View(Scenes.Resume);
                string main = game.View("tap MenuButton", "wait 0.3");
                Assert.Contains("state: UI_MENU", main);
                Assert.Contains("menu: MENU_SYNTHE", main);
                // Opening the menu plays SE_15, and closing a submenu back to it plays SE_16.
                Assert.Contains("SE_15", Scenes.Last(main, "sounds:"));
                Assert.Contains("menu: MENU_COLLECTION_INSECT", game.View("tap CollectionMenu", "wait 1", "tap InsectMenu", "wait 1"));
                Assert.Contains("menu: MENU_COLLECTION", game.View("tap InsectBack", "wait 1"));
                string back = game.View("tap CollectionBack", "wait 0.3");
                Assert.Contains("menu: MENU_SYNTHE", back);
                Assert.Contains("SE_16", Scenes.Last(back, "sounds:"));
                Assert.Contains("menu: MENU_HELP_2", game.View("tap HelpButton", "wait 1", "tap Help2Button", "wait 1"));
                Assert.Contains("menu: MENU_OPTION", game.View("tap Help2Back", "wait 1", "tap HelpBack", "wait 1", "tap OptionButton", "wait 1"));
                // Escape from the options goes straight back to play, leaving no menu open.
                string play = game.View("key Escape", "wait 1");
                Assert.Contains("state: GAME", play);
                Assert.DoesNotContain("menu:", play);
            }
        }

        [Fact]
        public void ACaughtFishShowsItsCardAndDetailTheRestASilhouette()
        {
            var save = Island(40, -10);
            // Fish 4 is unlocked with a best size of 18.
            save.AddRange(new (string, object)[] { ("FISH_COL_4_UNLOCK", 1), ("FISH_COL_4_SIZE", 18) });
            using (var game = new Scenes.Session(Scenes.SavedPrefs(save.ToArray())))
            {
                game.View(Scenes.Resume);
                string list = game.View("tap MenuButton", "wait 1", "tap CollectionMenu", "wait 1", "tap FishMenu", "wait 1");
                Assert.Contains("FishCounter \"1 / 6\"", list);
                // Id 4 is listed as No.005.
                Assert.Contains("Label1 \"No.005\"", list);
                // Locked fish show a silhouette image, and the unlocked carp shows its own image.
                Assert.Contains("ThumbU0#2 [s_001_04] (silhouette), ThumbQ0#2, ThumbU1#2 [s_001_05], ThumbQ1#2 (clear)", list);
                // The carp: rarity 1 (one star), stomach 2 (two hearts).
                string detail = game.View("tap ThumbU1#2", "wait 1");
                Assert.Contains("DialogPrizeNameText \"Carp\"", detail);
                Assert.Contains("DialogPrizeImage [s_001_05]", detail);
                // One star and two hearts, with no second star.
                Assert.Contains("RateStar0, RateHeart0, RateHeart1, ", detail);
                Assert.DoesNotContain("RateStar1", detail);
            }
        }

        [Fact]
        public void AnOwnedOreShowsItsDetail()
        {
            var save = Island(40, -10);
            // The ore's flag key uses the enum's int id.
            save.Add(("ORE_FLAG_" + (int)PreciousMetalsParam.ID.ORE_EMERALD, 1));
            using (var game = new Scenes.Session(Scenes.SavedPrefs(save.ToArray())))
            {
                game.View(Scenes.Resume.Then("tap MenuButton", "wait 1", "tap CollectionMenu", "wait 1", "tap MetalMenu", "wait 1"));
                string detail = game.View("tap ThumbU2", "wait 1");
                Assert.Contains("DialogPrizeNameText \"ORE_EMERALD\"", detail);
                Assert.Contains("DialogPrizeImage [o_001_03]", detail);
            }
        }

        [Fact]
        public void ToolsAreEquippedAndBoughtForCoinsWhenThereAreEnough()
        {
            var save = Island(40, -10);
            // 200 coins, the wood rod equipped and no tool id, which resembles a quit during an
            // insect catch.
            save.AddRange(new (string, object)[] { ("PLAYER_MONEY", 200), ("PLAYER_EQUIP", (int)KumaControl.EQUIP_KIND.EXCAVATION_WOOD_ROD), ("EXCAVATION_EQUIP", -1) });
            string prefs = Scenes.SavedPrefs(save.ToArray());
            using (var game = new Scenes.Session(prefs))
            {
                // As a quit during an insect catch saves it: the wood rod in hand, no tool id.
                Assert.Contains("EquipImageFace [f_004_01]", game.View("wait 0.5"));
                game.View(Scenes.Resume);
                string menu = game.View("tap MenuButton", "wait 1", "tap EquipButton", "wait 1");
                Assert.Contains("LabelName \"WOOD_ROD\", LabelPower \"Menu_EquipAttack\", LabelDurable \"Menu_EquipDurability\", Price \"CoinPriceNone\"", menu);
                // Tapping the equipment offers a change to the fishing rod.
                Assert.Contains("MsgDialogText \"Dialog_EquipChange: FISHING_ROD\"", game.View("tap Equipment", "wait 1"));
                // The second offer costs more than the 200 coins held.
                Assert.Contains("DialogEquipMessageText0 \"Dialog_EquipNotEnoughCoin\"", game.View("tap MsgDialogOK", "wait 1", "tap GetEquip#2", "wait 1"));
                string offer = game.View("tap DialogOK", "wait 1", "tap GetEquip", "wait 1");
                // The first offer costs 100 of the 200 coins.
                Assert.Contains("DialogEquipMessageText1 \"Dialog_EquipAfterPurchase: coins 200 -> 100\"", offer);
                string bought = game.View("tap DialogBuyCoin", "wait 1");
                // The purchase is reported as a page view named after the shovel.
                Assert.Contains("java: trackPageView /C/SHOVEL_LOW", bought);
                Assert.Contains("money 100", bought);
                Assert.Contains("SHOVEL_LOW x1 hp 30", bought);
                Assert.Contains("EquipImageFace [f_005_01]", bought);
            }
        }

        [Fact]
        public void TheMapOpensOnTheIslandOnly()
        {
            using (var game = new Scenes.Session(Scenes.SavedPrefs(Island(40, -10).ToArray())))
            {
                // On the island the map opens with the bear's icon.
                string map = game.View(Scenes.Resume.Then("tap MapButton", "wait 1"));
                Assert.Contains("menu: MENU_MAP", map);
                Assert.Contains("MapBg, IconKuma, MapBack", map);
            }
            using (var game = new Scenes.Session(Scenes.SavedPrefs(Scenes.InRoomZero(1).ToArray())))
            {
                string cave = game.View(Scenes.Resume.Then("tap MapButton", "wait 1"));
                // In the cave the button is grey and a tap opens no menu.
                Assert.Contains("MapButton (grey)", cave);
                Assert.DoesNotContain("menu:", cave);
            }
        }

        [Fact]
        public void TheHouseGivesATipInADialogThatHoldsThePlayUntilClosed()
        {
            // The bear starts by the house at 4, 6.
            using (var game = new Scenes.Session(Scenes.SavedPrefs(Island(4, 6).ToArray())))
            {
                game.View(Scenes.Resume);
                string tip = game.Touch("house", "wait 1");
                Assert.Contains("state: UI_DIALOG", tip);
                // The tip is one of five, numbered 0 to 4.
                Assert.Matches("MsgDialogText \"Dialog_HomeTip[0-4]\"", tip);
                Assert.Contains("state: GAME", game.View("tap MsgDialogOK", "wait 1"));
                // After the dialog closes, the more-games button makes the developer-site call.
                Assert.Contains("java: goDeveloperSite", game.View("tap MoreGames", "wait 1"));
            }
        }
    }
}
