// A start of the game: the title, the opening and a new game.
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void TitlePicturesComeInOrderAndATapEndsTheTitle()
        {
            // Splitting on "state: " gives views[1] at 0.5 s, views[2] at 5.5 s and views[3] after
            // the taps. views[0] is whatever was printed before the first show.
            string output = Scenes.Play(Scenes.FreshPrefs(), "wait 0.5", "show", "wait 5", "show",
                "tap TitleTouch", "tap TitleTouch", "wait 2", "show");
            string[] views = output.Split("state: ");
            Assert.Contains("LOGO", views[1]);
            Assert.DoesNotContain("KUMA", views[1]);
            // Matches needs LOGO, KUMA, DINO and BUTTON in that order within the 5.5 s view.
            Assert.Matches("LOGO.*, KUMA.*, DINO.*, BUTTON", views[2]);
            Assert.DoesNotContain("tutorial:", views[2]);
            // The test expects OPENING after two quick taps, with the title pictures gone.
            Assert.StartsWith("OPENING", views[3]);
            Assert.DoesNotContain("LOGO", views[3]);
        }

        [Fact]
        public void ANewGameStartsInCaveARoomZeroWithBothRods()
        {
            string prefs = Scenes.FreshPrefs();
            string output = Scenes.Play(prefs, Scenes.NewGame.Then("show", "quit"));
            // Any exception text in the printed output fails the test.
            Assert.DoesNotContain("Exception", output);
            Assert.Equal("state: GAME", Scenes.Last(output, "state:"));
            Assert.Equal("field: CAVE_A_00 cave 0 branch CAVE_A, blocks 7", Scenes.Last(output, "field:"));
            // A new game places the bear at (250, 0.6138, -10), facing 180 and standing.
            Assert.StartsWith("player: (250, 0.6138, -10) facing 180 STAND", Scenes.Last(output, "player:"));
            var saved = Scenes.Prefs(prefs);
            // Keys use the ID enum's int, so the check is one fishing rod and one wood rod saved.
            Assert.Equal("1", saved["9999_EQUIP_COUNT_" + (int)EquipmentParam.ID.FISHING_ROD]);
            Assert.Equal("1", saved["9999_EQUIP_COUNT_" + (int)EquipmentParam.ID.WOOD_ROD]);
        }
    }
}
