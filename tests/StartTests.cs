/*
 * Checks that the comic sequence turns pages as frames pass and then hands control to the main
 * menu with the page index back at zero.
 */
using Bomberman_vs.Zombies;
using Xunit;

namespace BombermanVsZombies.Tests
{
    /// <summary>
    /// Tests in this collection share one game fixture and the static Consts.GameState, so they are
    /// not run in parallel.
    /// </summary>
    [Collection("Game")]
    public class StartTests
    {
        readonly GameFixture f;
        public StartTests(GameFixture fixture) { f = fixture; }

        [Fact]
        public void ComicsPagesAdvanceByTimeAndEndOnTheMainMenu()
        {
            Consts.GameState = GameState.Comics;
            f.Game.comics.cur_com = 0;
            f.Frames(12, 400);
            Assert.Equal(1, f.Game.comics.cur_com);
            // Thirty more frames take the comic past its last page.
            f.Frames(30, 400);
            Assert.Equal(GameState.Menu_Main, Consts.GameState);
            Assert.Equal(0, f.Game.comics.cur_com);
        }
    }
}
