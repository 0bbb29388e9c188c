/*
 * xUnit tests that check toy behaviour in the aquarium and yard scenes: the hamster on its wheel,
 * holders, food bowl, trampoline and slides, the yard tunnel slide, seesaw, swing, rocking chair,
 * bubbles, rattle and beach ball. Each test opens a room in a using block so it is disposed when
 * the test ends. Objects are moved with Game.Carry or with pointer calls on Player, and time
 * passes through Player.Wait or Player.Step. The tests then read animator states, transforms,
 * renderer flags and the sound names from g.Sounds(). Many asserts depend on the elapsed time, so
 * changing a wait changes which state is seen.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Zalmera.Example;

namespace Zalmera.Tests
{
    public class ToyTests
    {
        /// <summary>
        /// Returns the state string of the named object's Animator, which the tests compare with
        /// names such as "run", "idle" or "play".
        /// </summary>
        static string State(string name) { return Game.Find(name).GetComponent<Animator>().state; }

        [Fact]
        public void TheHamsterRunsInTheWheelWhichSpinsThenCoastsToAStop()
        {
            using (Game g = Game.Room(Scene.Aquarium, 215))
            {
                Transform spokes = Game.Find("WheelSpokes").transform;
                Game.Carry("Hamster", Game.At("WheelHolder"));
                Assert.Equal("run", State("Hamster"));
                Assert.Equal("WheelHolder", Game.Find("Hamster").transform.parent.name);
                Assert.Contains("Hamster Wheel Loop", g.Sounds());
                // The effect object for the sound is named "eff_" plus the sound name, and its
                // AudioSource must be set to loop.
                Assert.True(Game.Find("eff_Hamster Wheel Loop").GetComponent<AudioSource>().loop);
                float angle = spokes.localEulerAngles.z;
                Player.Step();
                // Adding 360 before the modulo handles the wrap past zero: if z goes from 2 to
                // 357, the result is (2 - 357 + 360) % 360 = 5. So each step turns the spokes 5
                // degrees toward lower z, checked to one decimal place.
                Assert.Equal(5f, (angle - spokes.localEulerAngles.z + 360) % 360, 1);

                Game.Carry("Hamster", new Vector3(210, 0.5f, 0));
                Assert.Equal("idle", State("Hamster"));
                // Seven seconds after the hamster leaves the wheel, it must have coasted to a full
                // stop, so one more step leaves the angle unchanged.
                Player.Wait(7);
                angle = spokes.localEulerAngles.z;
                Player.Step();
                Assert.Equal(angle, spokes.localEulerAngles.z);
            }
        }

        [Fact]
        public void TheHamstersStateFollowsTheHolderItIsHeldOver()
        {
            using (Game g = Game.Room(Scene.Aquarium, 215))
            {
                Vector3 from = Game.At("Hamster");
                // Pressing at the hamster's position starts a drag that stays held through the
                // loop. Each Move then hovers one unit below a spot, and the hamster's state is
                // recorded there.
                Player.Down(from.x, from.y);
                Dictionary<string, string> states = new Dictionary<string, string>();
                foreach (string spot in new[] { "HamsterHouse", "HamsterBed", "TubeSliderTop", "AquariumTop" })
                {
                    Vector3 at = Game.At(spot);
                    Player.Move(at.x, at.y - 1);
                    states[spot] = State("Hamster");
                }
                Assert.Equal("watch", states["HamsterHouse"]);
                Assert.Equal("sleep", states["HamsterBed"]);
                Assert.Equal("idle", states["TubeSliderTop"]);
                Assert.Equal("idle", states["AquariumTop"]);

                SpriteRenderer food = Game.Find("HamsterFood").GetComponent<SpriteRenderer>();
                Vector3 bowl = Game.At("HamsterBowlSpot");
                Player.Move(bowl.x, bowl.y - 1);
                // While the hamster is held over the bowl, the food is still shown at 0.7 s and
                // hidden by 1.2 s.
                Player.Wait(0.7f);
                Assert.True(food.enabled);
                Player.Wait(0.5f);
                Assert.False(food.enabled);
                Player.Up();
                // After release the food stays hidden for 29 s and is back, fully opaque, by 30.5
                // s.
                Player.Wait(29);
                Assert.False(food.enabled);
                Player.Wait(1.5f);
                Assert.True(food.enabled);
                Assert.Equal(1f, food.color.a, 1);
            }
        }

        [Fact]
        public void TheHamsterBouncesOnTheTrampolineAndWalksTheGroundAfterLanding()
        {
            using (Game g = Game.Room(Scene.Aquarium, 215))
            {
                Transform hamster = Game.Find("Hamster").transform;
                Game.Carry("Hamster", Game.At("TrampolineHolder"));
                Assert.Contains("Hamster Trampoline Loop", g.Sounds());
                float y = hamster.position.y;
                Player.Wait(0.2f);
                // Within 0.2 s on the trampoline the hamster has risen more than one unit above
                // where it was placed.
                Assert.True(hamster.position.y > y + 1);

                // When the hamster is dropped at y = 1, it must play a sound starting with
                // "Hamster Drop " within a second, switch to walking and sit at ground height
                // -1.7.
                Game.Carry("Hamster", new Vector3(222, 1, 0));
                Player.Wait(1);
                Assert.Contains(g.Sounds(), s => s.StartsWith("Hamster Drop "));
                Assert.Equal("walk", State("Hamster"));
                Assert.Equal(-1.7f, hamster.position.y, 2);
                Player.Wait(6);
                // After six seconds of walking the sprite is mirrored (x scale -1), and the
                // hamster has moved from 222 to between 225 and 227.
                Assert.Equal(-1f, hamster.localScale.x);
                Assert.InRange(hamster.position.x, 225, 227);
            }
        }

        [Fact]
        public void SlidesLetTheirRiderGoWhenTheirAnimationEnds()
        {
            using (Game g = Game.Room(Scene.Aquarium, 212))
            {
                Transform hamster = Game.Find("Hamster").transform;
                Game.Carry("Hamster", Game.At("TubeSliderTop"));
                Assert.Equal("TubeSliderTop", hamster.parent.name);
                // Putting the hamster on the top of the tube slider parents it there and sets the
                // slider's animator to "play". About 1.1 s later the hamster is unparented.
                Assert.Equal("play", State("TubeSlider"));
                Player.Wait(0.2f);
                Assert.Contains("Hamster Slide Down", g.Sounds());
                Player.Wait(0.9f);
                Assert.Null(hamster.parent);

                Game.Carry("Hamster", Game.At("GreenSlider"));
                Assert.Equal("GreenSlider", hamster.parent.name);
                Player.Wait(1.1f);
                Assert.Null(hamster.parent);

                Game.Carry("Ladder", Game.At("AquariumTop"));
                // A ladder dropped at the aquarium top is tilted to 30 degrees, and one step later
                // its main sprite is drawn at sorting order 350.
                Assert.Equal(30f, Game.Find("Ladder").transform.localEulerAngles.z, 1);
                Player.Step();
                Assert.Equal(350, Game.Find("Ladder").GetComponent<PickController>().MainSprite.sortingOrder);
            }
        }

        [Fact]
        public void TheYardTunnelSlideCarriesACharacterAndShowsItsHeart()
        {
            using (Game g = Game.Room(Scene.Yard, 146))
            {
                // Summer is only a starting value unlike the expected one, so the later assert
                // proves the heart event fired with YardTubeSlider.
                HeartType shown = HeartType.Summer;
                EventsManager.Instance.OnShowHeart += t => shown = t;
                Transform twin = Game.Find("Twin").transform;
                Game.Carry("Twin", Game.At("TunnelSlideTop"));
                Assert.Equal("TunnelSlideTop", twin.parent.name);
                // While riding the slide, the character's rigidbody is kinematic and its box
                // collider is off. Both are restored once it is let go after 1.6 s.
                Assert.True(twin.GetComponent<PickController>().RigidbodyObj.isKinematic);
                Assert.False(twin.GetComponent<BoxCollider2D>().enabled);
                Player.Wait(1.6f);
                Assert.Null(twin.parent);
                Assert.Equal(HeartType.YardTubeSlider, shown);
                Assert.True(twin.GetComponent<BoxCollider2D>().enabled);
            }
        }

        [Fact]
        public void ACharacterOnTheSeesawTipsItAndTwoRockIt()
        {
            using (Game g = Game.Room(Scene.Yard, 143))
            {
                Transform seesaw = Game.Find("Seesaw").transform;
                Game.Carry("Twin", Game.At("SeesawLeft"));
                Assert.Equal("SeesawLeft", Game.Find("Twin").transform.parent.name);
                Assert.Contains("Seesaw Tip", g.Sounds());
                Player.Wait(0.5f);
                // One rider on the left tips the seesaw to 190 degrees within half a second.
                Assert.Equal(190f, seesaw.localEulerAngles.z, 1);

                Game.Find("Boy").transform.position = new Vector3(144, -2.7f, 0);
                Game.Carry("Boy", Game.At("SeesawRight"));
                Assert.Contains("Seesaw Loop", g.Sounds());
                // localEulerAngles are in [0, 360), so starting low at 360 and high at 0 lets the
                // first reading replace each.
                float low = 360, high = 0;
                for (int frame = 0; frame < 120; frame++)
                {
                    Player.Step();
                    low = System.Math.Min(low, seesaw.localEulerAngles.z);
                    // Frames up to 70 give 0 to the maximum, so the 190 from the first tip does
                    // not count. Only a later swing back up to 190 can pass the high assert, which
                    // shows two riders rock the seesaw between 170 and 190.
                    high = System.Math.Max(high, frame > 70 ? seesaw.localEulerAngles.z : 0);
                }
                Assert.Equal(170f, low, 1);
                Assert.Equal(190f, high, 1);
            }
        }

        [Fact]
        public void TheSwingRidesARiderAndTheRockingChairHangsFromTheBar()
        {
            using (Game g = Game.Room(Scene.Yard, 143))
            {
                // Tapping the swing frame toggles it: the first tap starts it with a loop sound
                // whose name starts with "Garden Swing Loop ", and the second tap stops it.
                Player.Tap(136, -1.5f);
                Assert.Equal("start", State("SwingFrame"));
                Assert.Contains(g.Sounds(), s => s.StartsWith("Garden Swing Loop "));
                Player.Tap(136, -1.5f);
                Assert.Equal("stop", State("SwingFrame"));

                Game.Carry("Twin", Game.At("SwingSeat"));
                Assert.Equal("start", State("SwingFrame"));
                // A seated rider starts the swing and turns off the Swing collider. Both are
                // undone within 1.1 s of the rider being carried off.
                Assert.False(Game.Find("Swing").GetComponent<Collider2D>().enabled);
                Player.Wait(0.2f);
                Game.Carry("Twin", new Vector3(139, -2.7f, 0));
                Player.Wait(1.1f);
                Assert.Equal("stop", State("SwingFrame"));
                Assert.True(Game.Find("Swing").GetComponent<Collider2D>().enabled);

                g.world.screen.ScreenScroll(new Vector3(Game.CameraX - 152, 0, 0));
                Transform chair = Game.Find("RockingChair").transform;
                Player.Down(155, -2.5f);
                Player.Move(150, -1);
                // The left rope is shown while the chair is dragged near the bar at x 150.
                Assert.True(Game.Find("RopeLeft").activeSelf);
                Player.Move(157, -1);
                Player.Up();
                // Released at x 157, the chair hangs from SwingBar at that x with a kinematic
                // rigidbody.
                Assert.Equal("SwingBar", chair.parent.name);
                Assert.Equal(157f, chair.position.x, 1);
                Assert.True(chair.GetComponent<PickController>().RigidbodyObj.isKinematic);
            }
        }

        [Fact]
        public void BubblesNeedAColourTheRattleStopsAfterItsLastShakeAndTheBallBouncesToRest()
        {
            using (Game g = Game.Room(Scene.Yard, 156))
            {
                EllipsoidParticleEmitter emitter = Game.Find("Bubbles").GetComponent<EllipsoidParticleEmitter>();
                Player.Tap(156.5f, -2.5f);
                // Without soap in the holder, a tap does not start the emitter.
                Assert.False(emitter.emit);
                Player.Tap(156.5f, -2.5f);

                Game.Carry("BlueSoap", Game.At("BubblesHolder"));
                Player.Wait(0.3f);
                Player.Tap(156.5f, -2.5f);
                Assert.True(emitter.emit);
                // Color(0, 0, 1, 1).b is 1, so this checks that the bubble material's blue channel
                // is full after blue soap is added.
                Assert.Equal(new Color(0, 0, 1, 1).b, Game.Find("Bubbles").GetComponent<Renderer>().material.color.b);
                Assert.Contains("Bubbles Loop", g.Sounds());
                Player.Tap(156.5f, -2.5f);
                Assert.False(emitter.emit);

                Transform rattle = Game.Find("RattleSprite").transform;
                Player.Down(160, -2.8f);
                Player.Move(161, -1, 2);
                Player.Move(160, 0, 2);
                Assert.Contains(g.Sounds(), s => s.StartsWith("Rattle "));
                float tilt = rattle.localEulerAngles.z;
                // Each further shake changes the rattle's tilt. The tilt is still off zero one
                // second later and back to exactly 0 by 2.6 s, while the pointer is still held.
                Player.Move(161, -1, 1);
                Assert.NotEqual(tilt, rattle.localEulerAngles.z);
                Player.Wait(1);
                Assert.NotEqual(0f, rattle.localEulerAngles.z);
                Player.Wait(1.6f);
                Assert.Equal(0f, rattle.localEulerAngles.z);
                Player.Up();

                // The result is discarded. Both the count of drops and the final Assert.Empty
                // depend on each call returning only sounds since the previous one.
                g.Sounds();
                Game.Carry("BeachBall", new Vector3(160.8f, 4.5f, 0));
                Player.Wait(3);
                // A ball dropped from y 4.5 bounces with more than two drop sounds in three
                // seconds. Then it must stay in place for a second and make no further sound.
                Assert.True(g.Sounds().Count(s => s == "Beach Ball - Drop") > 2);
                Vector3 rest = Game.At("BeachBall");
                Player.Wait(1);
                Assert.Equal(rest, Game.At("BeachBall"));
                Assert.Empty(g.Sounds());
            }
        }
    }
}
