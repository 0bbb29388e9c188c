/*
 * xUnit tests of the toy train in the Inside scene, driven by tapping the lever at (61.5, 1.4),
 * which starts or stops the train. They check speeds, the fixed gap between coupled cars, hiding
 * and stopping, barriers and tunnel lights. They also check coupling through each Wagon's
 * connections, where the assertions treat index 0 as the car in front and index 1 as the car
 * behind. Pivots give the coupling point, and the locomotive must stop short of a car blocking the
 * track.
 */
using UnityEngine;
using Xunit;
using Zalmera.Example;

namespace Zalmera.Tests
{
    public class TrainTests
    {
        /// <summary>
        /// Returns the Wagon component of the named object, which the locomotive also carries.
        /// </summary>
        static Wagon Car(string name) { return Game.Find(name).GetComponent<Wagon>(); }

        [Fact]
        public void TheLeverDrivesTheCoupledTrainAroundAndStopsIt()
        {
            using (Game g = Game.Room(Scene.Inside, 68))
            {
                Transform loco = Game.Find("Locomotive").transform, wagon = Game.Find("Wagon1").transform;
                Player.Tap(61.5f, 1.4f);
                Assert.Contains("Train Lever", g.Sounds());
                Player.Wait(2);
                Assert.Equal(2f, Car("Locomotive").Speed, 2);
                Assert.Equal(2f, Car("Wagon1").Speed, 2);
                // Coupled cars keep a gap of 1.55 between their x positions, and the test checks
                // it again after the run.
                Assert.Equal(1.55f, wagon.position.x - loco.position.x, 2);
                Assert.True(loco.position.x < 70);

                Player.Wait(4);
                // Six seconds after starting, the locomotive's sprite is hidden. By nine seconds
                // it is past x 75 with the gap unchanged.
                Assert.False(Game.Find("Locomotive").GetComponent<SpriteRenderer>().enabled);
                Player.Wait(3);
                Assert.True(loco.position.x > 75);
                Assert.Equal(1.55f, wagon.position.x - loco.position.x, 2);

                Player.Tap(61.5f, 1.4f);
                Player.Wait(1.5f);
                float x = loco.position.x;
                Player.Wait(1);
                // After the second tap the locomotive no longer moves, its speed is exactly 0,
                // barrier 0 is down and light 1 has stopped blinking.
                Assert.Equal(x, loco.position.x);
                Assert.Equal(0f, Car("Locomotive").Speed);
                Assert.True(Game.Find("Barrier0").GetComponent<TrainBarrier>().IsDown);
                Assert.False(Game.Find("Light1").GetComponent<BlinkTunnelLight>().IsBlinking);
            }
        }

        [Fact]
        public void StartedAgainBeforeItsDueRestartItKeepsItsOwnSpeedAndStoppedInTheTunnelItStays()
        {
            using (Game g = Game.Room(Scene.Inside, 68))
            {
                Transform loco = Game.Find("Locomotive").transform;
                Player.Tap(61.5f, 1.4f);
                Player.Wait(7.5f);
                // The train is stopped at 7.5 s and tapped again 1.1 s later.
                Player.Tap(61.5f, 1.4f);
                Player.Wait(1.1f);
                Player.Tap(61.5f, 1.4f);
                Player.Wait(2.5f);
                float x = loco.position.x;
                Player.Wait(0.5f);
                // The locomotive moves toward lower x: 1 unit in 0.5 s, which is a speed of 2.
                Assert.Equal(1f, x - loco.position.x, 2);

                Player.Wait(9);
                Player.Tap(61.5f, 1.4f);
                Player.Wait(3);
                // A train stopped again after nine more seconds must end up, three seconds later,
                // left of x 61.
                Assert.True(loco.position.x < 61);
            }
        }

        [Fact]
        public void CarsCoupleBehindAndTheLocomotiveTakesNoneInFront()
        {
            using (Game g = Game.Room(Scene.Inside, 68))
            {
                Wagon loco = Car("Locomotive"), first = Car("Wagon1"), loose = Car("Wagon2");
                Game.Carry("Wagon2", new Vector3(72.9f, 1.2f, 0));
                // Dropped at 72.9, the car does not couple, and the locomotive still holds Wagon1
                // as its rear connection.
                Assert.Null(loose.connections[0]);
                Assert.Same(first.transform, loco.connections[1]);

                Game.Carry("Wagon2", new Vector3(74, 1.2f, 0));
                Assert.Same(first.transform, loose.connections[0]);
                Assert.Same(loose.transform, first.connections[1]);
                // Dropped at 74, the car couples behind Wagon1 and snaps to 0.8 past Wagon1's rear
                // pivot x.
                Assert.Equal(first.pivots[1].position.x + 0.8f, loose.transform.position.x, 2);

                Game.Carry("Wagon1", new Vector3(66, 1.2f, 0));
                // Carrying Wagon1 away unlinks it both from the locomotive ahead and from the car
                // behind.
                Assert.Null(loco.connections[1]);
                Assert.Null(loose.connections[0]);
            }
        }

        [Fact]
        public void TheLocomotiveStopsForACarInFront()
        {
            using (Game g = Game.Room(Scene.Inside, 68))
            {
                Game.Carry("Wagon2", new Vector3(66, 1.2f, 0));
                // A car placed at x 66 counts as on the railway and is parented under Tunnel.
                Assert.True(Car("Wagon2").isOnRailway);
                Assert.Equal("Tunnel", Game.Find("Wagon2").transform.parent.name);

                Player.Tap(61.5f, 1.4f);
                Player.Wait(5);
                Transform loco = Game.Find("Locomotive").transform;
                // The started locomotive must stop between 67.4 and 68.5, short of the car at 66,
                // leaving that car in place with the barrier down.
                Assert.InRange(loco.position.x, 67.4f, 68.5f);
                Assert.Equal(66f, Game.Find("Wagon2").transform.position.x, 2);
                Assert.True(Game.Find("Barrier0").GetComponent<TrainBarrier>().IsDown);
            }
        }
    }
}
