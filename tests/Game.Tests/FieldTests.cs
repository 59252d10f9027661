// The bear walks where the ground is touched and changes field through the doors, as the unlock
// rules allow; a quit on another field resumes there.
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Plays command scripts against fresh or island saves and checks the player, field and sounds
    /// lines of the output, then the saved field kind. Two of the tests play twice on the same
    /// prefs string, so what the first run saved on quit is what the second run resumes from. The
    /// island saves come from OnTheIsland, whose first argument is the player level.
    /// </summary>
    public class FieldTests
    {
        [Fact]
        public void ATouchOnTheGroundWalksTheBearAndATouchOnAHudButtonDoesNot()
        {
            // The first touch, at 896 64, is meant to land on a HUD button and the later touch, at
            // 300 200, on the ground, with a view after each and a third view 4 seconds on.
            string output = Scenes.Play(Scenes.FreshPrefs(), Scenes.NewGame.Then(
                "touch 896 64", "wait 1", "show", "touch 300 200", "wait 0.2", "show", "wait 4", "show"));
            // Piece 0 is the text before the first player line, so pieces 1 to 3 are the three
            // views in order.
            string[] players = output.Split("player: ");
            // After the HUD touch the bear is still at its start and standing.
            Assert.StartsWith("(250, 0.6138, -10) facing 180 STAND", players[1]);
            Assert.Contains("MOVE playing idle walk", players[2]);
            // Four seconds later the bear has left the start and stopped.
            Assert.DoesNotContain("(250, 0.6138, -10)", players[3]);
            Assert.Contains("STAND playing idle", players[3]);
        }

        [Fact]
        public void ANewGameWalksThroughTheDoorsToTheBranchAndTheIsland()
        {
            string prefs = Scenes.FreshPrefs();
            // The first touch walks to the branch door; the hold and the second touch lead back
            // out onto the island.
            string output = Scenes.Play(prefs, Scenes.NewGame.Then("touch 696 183", "wait 8", "show",
                "hold 480 20 1", "wait 0.5", "touch 177 172", "wait 8", "show", "quit"));
            // The last two pieces are taken as the branch view and then the island view.
            string[] views = output.Split("state: ");
            Assert.Contains("field: CAVE_BRANCH cave -1 branch CAVE_A", views[views.Length - 2]);
            // The map button is grey on the branch and enabled again on the island.
            Assert.Contains("MapButton (grey)", views[views.Length - 2]);
            Assert.Contains("player: (156, 0.6138, 22) facing 180", views[views.Length - 2]);
            Assert.Contains("field: MAIN cave -1 branch NONE", views[views.Length - 1]);
            Assert.Contains("MapButton, ", views[views.Length - 1]);
            Assert.Contains("BGM_00 (loop)", Scenes.Last(output, "sounds:"));
            // The saved field kind is compared with the enum's int value.
            Assert.Equal(((int)sFiledManager.FILED_KIND.MAIN).ToString(), Scenes.Prefs(prefs)["9999_FILED_KIND"]);
        }

        [Fact]
        public void ACaveDoorOnTheIslandOpensOnlyAtItsUnlockLevel()
        {
            // Entrance001, the door to cave B (unlocked at level 5), lies 4 units south of the bear.
            string locked = Scenes.Play(Scenes.SavedPrefs(Scenes.OnTheIsland(1, 20, -32, (0, 0)).ToArray()), Scenes.Resume.Then("touch 480 37", "wait 5", "show"));
            // At level 1 the field stays the island and no blocks are loaded.
            Assert.Equal("field: MAIN cave -1 branch NONE, blocks 0", Scenes.Last(locked, "field:"));
            // The bear stops at about z -36, short of the locked door.
            Assert.StartsWith("player: (20, 23.5718, -36", Scenes.Last(locked, "player:"));

            // Cave B also wants the first T-Rex revived.
            var level5 = Scenes.OnTheIsland(5, 20, -32, (0, 0), (0, 1), (0, 2), (0, 3), (1, 0));
            // Together with level 5 and the four room pairs given above, this revival satisfies
            // the door.
            level5.Add(("DINO_REVIVAL_0", 1));
            // The same touch now walks the bear through to cave B's branch.
            string open = Scenes.Play(Scenes.SavedPrefs(level5.ToArray()), Scenes.Resume.Then("touch 480 37", "wait 5", "show"));
            Assert.Equal("field: CAVE_BRANCH cave -1 branch CAVE_B, blocks 0", Scenes.Last(open, "field:"));
        }

        [Fact]
        public void TheWaterfallIsHeardAgainWhenTheBearComesBackToTheIsland()
        {
            using (var game = new Scenes.Session(Scenes.SavedPrefs(Scenes.OnTheIsland(1, 20, -32, (0, 0)).ToArray())))
            {
                game.View(Scenes.Resume);
                // Through the branch door and back out of it by holding at the top of the screen.
                game.Touch("Entrance000", "wait 8", "hold 480 20 1", "wait 1");
                Assert.Contains("field: MAIN", game.Touch("Entrance005", "wait 8"));
                // Within 30 of the waterfall its ambience comes in turn with the island's, frame by frame.
                string near = game.View("touch 700 200", "wait 6") + game.View("wait 0.5");
                Assert.Contains("ENV_11", near);
            }
        }

        [Fact]
        public void AQuitOnTheBranchResumesThereWithTheBearWhereItWas()
        {
            string prefs = Scenes.FreshPrefs();
            // Walks into the branch, holds to move the bear away from its arrival point, and quits
            // there.
            Scenes.Play(prefs, Scenes.NewGame.Then("touch 696 183", "wait 8", "hold 480 300 1", "wait 1", "quit"));
            string output = Scenes.Play(prefs, Scenes.Resume.Then("show"));
            Assert.Equal("field: CAVE_BRANCH cave -1 branch CAVE_A, blocks 0", Scenes.Last(output, "field:"));
            // The resumed position is not the arrival point, so the bear's spot on the branch was
            // saved.
            Assert.DoesNotContain("(156, 0.6138, 22)", Scenes.Last(output, "player:"));
            // ENV_12 is the ambience heard on the branch after the resume.
            Assert.Contains("ENV_12", Scenes.Last(output, "sounds:"));
        }
    }
}
