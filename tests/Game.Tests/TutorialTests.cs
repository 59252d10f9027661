// The tutorial: the guided path moves on as its steps are done, and a second start goes on from
// the step reached.
using Xunit;

namespace Game.Tests
{
    public class TutorialTests
    {
        [Fact]
        public void TheFirstBlocksBreakMovesTheArrowFromTheBlocksToTheDoor()
        {
            string prefs = Scenes.FreshPrefs();
            using (var game = new Scenes.Session(prefs))
            {
                string start = game.View(Scenes.NewGame);
                Assert.Contains("tutorial: arrow toward loc_", start);
                Assert.Contains("finger at (4, 4)", start);
                game.Touch("loc_00", "wait 3");
                string broken = game.Touch("loc_00", "wait 8");
                Assert.Contains("tutorial: arrow toward Entrance014", broken);
                Assert.Contains("java: trackPageView /T/" + (int)sTutorialManager.FLAG.FISHING_START, game.View("pause"));
            }
            var saved = Scenes.Prefs(prefs);
            Assert.Equal("1", saved["9999_TUTORIAL_FLAG_" + (int)sTutorialManager.FLAG.BLOCK_BREAK_0]);
            Assert.Equal("1", saved["9999_TUTORIAL_FLAG_" + (int)sTutorialManager.FLAG.FISHING_START]);
        }

        [Fact]
        public void ASecondStartGoesOnFromTheSavedStep()
        {
            // Saved on the island during the fishing step: the arrow leads to a lake fish.
            var save = Scenes.OnTheIsland(1, 40, -30, (0, 0));
            for (int flag = (int)sTutorialManager.FLAG.BLOCK_FIRST; flag <= (int)sTutorialManager.FLAG.FISHING_START; flag++)
                save.Add(("TUTORIAL_FLAG_" + flag, 1));
            string output = Scenes.Play(Scenes.SavedPrefs(save.ToArray()), Scenes.Resume.Then("show", "pause"));
            Assert.Contains("tutorial: arrow toward Fish", output);
            Assert.Contains("java: trackPageView /T/" + (int)sTutorialManager.FLAG.FISHING_START, output);
        }
    }
}
