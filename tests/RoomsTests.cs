/*
 * Tests moving between the title, the house rooms and the yard. Each test starts a new game, taps
 * the play and room buttons, and reads the camera x, the selected and previous scenes, the
 * recorded sounds and saved state.
 */
using UnityEngine;
using Xunit;
using Zalmera.Example;

namespace Zalmera.Tests
{
    public class RoomsTests
    {
        [Fact]
        public void PlayOpensTheHouseAndSavesTheFirstLaunch()
        {
            using (Game g = new Game())
            {
                Assert.Equal(-20f, Game.CameraX, 2);

                Player.Tap(-20, -1);

                Assert.Equal(new[] { "Menu Button Press" }, g.Sounds());
                Assert.Equal(Scene.Inside, g.world.screen.SelectedScene);
                Assert.Equal(Scene.Title, g.world.screen.PreviousScene);
                Assert.Equal(84.07f, Game.CameraX, 2);
                // The restarted game must still report FirstLaunchDone, so the first launch was
                // saved.
                Assert.True(g.Restart().game.FirstLaunchDone);
            }
        }

        [Fact]
        public void RoomsOpenAtTheirStartThenWhereTheyWereLeft()
        {
            using (Game g = new Game())
            {
                Player.Tap(-20, -1);
                g.Sounds();
                Player.Tap(77, 4);
                Assert.Equal(8.89f, Game.CameraX, 2);

                Player.Tap(16, 4);
                Assert.Equal(84.07f, Game.CameraX, 2);
                // Scrolling by +5 in x moves the camera 5 units left to 79.07. Leaving and
                // returning reopens the room there, and none of these room changes plays a sound.
                g.world.screen.ScreenScroll(new Vector3(5, 0, 0));
                Assert.Equal(79.07f, Game.CameraX, 2);

                Player.Tap(77, 4);
                Player.Tap(16, 4);
                Assert.Equal(79.07f, Game.CameraX, 2);
                Assert.Empty(g.Sounds());
            }
        }

        [Fact]
        public void ReleasingADoorOpensTheYardWithTheSelectedSeason()
        {
            using (Game g = new Game())
            {
                g.world.game.selectedSeason = Season.Winter;
                Player.Tap(-20, -1);
                g.Sounds();

                // Pressing the door leaves the scene unchanged; only the release opens the yard.
                Player.Down(91.5f, 0.5f);
                Assert.Equal(Scene.Inside, g.world.screen.SelectedScene);
                Player.Up();

                Assert.Equal(139.07f, Game.CameraX, 2);
                Assert.True(Game.Find("Winter").activeSelf);
                Assert.False(Game.Find("Summer").activeSelf);
                Assert.Equal(new[] { "General Pickup Sound 1", "Outdoor Rain Loop" }, g.Sounds());

                Player.Tap(146, 4);
                Assert.Equal(215f, Game.CameraX, 2);
                Assert.False(Game.Find("Winter").activeSelf);
                // The season is read each time the yard opens: after the change to Autumn the yard
                // shows Autumn, and the rain loop has been stopped.
                g.world.game.selectedSeason = Season.Autumn;
                Player.Tap(208, 4);
                Assert.True(Game.Find("Autumn").activeSelf);
                Assert.Equal(new[] { "Outdoor Rain Loop stopped" }, g.Sounds());
            }
        }
    }
}
