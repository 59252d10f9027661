// Leaving the game saves it and reports statistics; the next start resumes where it was.
using System.IO;
using Xunit;

namespace Game.Tests
{
    public class SaveTests
    {
        [Fact]
        public void SuspendWritesTheSaveAndSendsThePageViews()
        {
            // FreshPrefs returns a temp path whose file it has just deleted, so this run starts
            // with no save at all.
            string prefs = Scenes.FreshPrefs();
            // The test expects "pause" after a new game to do two things: write the save and print
            // the trackPageView calls.
            string output = Scenes.Play(prefs, Scenes.NewGame.Then("pause"));
            var saved = Scenes.Prefs(prefs);
            Assert.Equal("1", saved["9999_GAME_INIT"]);
            Assert.Equal(((int)sFiledManager.FILED_KIND.CAVE_A_00).ToString(), saved["9999_FILED_KIND"]);
            // 250 is the x of the starting spot in cave A room zero, so the save holds the place
            // reached by the new game.
            Assert.Equal("250", saved["9999_PLAYER_POSITION_X"]);
            // Contains matches substrings, so "/T/" is met by a tutorial page view with any number
            // after it.
            foreach (string page in new[] { "/L/1", "/D/0", "/F/0", "/I/0", "/T/" })
                Assert.Contains("java: trackPageView " + page, output);
        }

        [Fact]
        public void ASecondStartResumesOnTheSavedFieldAndPlace()
        {
            string prefs = Scenes.FreshPrefs();
            string first = Scenes.Play(prefs, Scenes.NewGame.Then("hold 480 250 1", "wait 1", "show", "quit"));
            string walked = Scenes.Last(first, "player:");
            // The first run must leave the bear somewhere other than the new-game spot. Otherwise
            // a resume that ignored the save would still pass.
            Assert.DoesNotContain("(250, 0.6138, -10)", walked);

            // The second start reuses the same prefs file and taps only the title. If it resumed
            // wrongly, the OPENING state would show up in its output.
            string second = Scenes.Play(prefs, "wait 5", "tap TitleTouch", "wait 1", "show", "wait 5", "show");
            Assert.DoesNotContain("OPENING", second);
            Assert.Equal("state: GAME", Scenes.Last(second, "state:"));
            Assert.Equal("field: CAVE_A_00 cave 0 branch CAVE_A, blocks 7", Scenes.Last(second, "field:"));
            // Only the position before " facing" is compared. The resumed bear must face 180,
            // whatever way it faced when the first run quit.
            string place = walked.Substring(0, walked.IndexOf(" facing"));
            Assert.StartsWith(place + " facing 180", Scenes.Last(second, "player:"));
        }

        [Fact]
        public void AnEmptySaveGivesTheOpeningAgain()
        {
            string prefs = Scenes.FreshPrefs();
            // An empty file has no keys at all, and the test expects that to count as no save.
            File.WriteAllText(prefs, "");
            string output = Scenes.Play(prefs, "wait 5", "tap TitleTouch", "wait 2", "show");
            Assert.Equal("state: OPENING", Scenes.Last(output, "state:"));
        }
    }
}
