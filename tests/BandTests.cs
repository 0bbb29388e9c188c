/*
 * Checks the yard band: each test opens the yard through Game.Room with the camera at x 171.5,
 * then moves characters or props with Game.Carry and the Player helpers. It then reads the volume
 * of the looping AudioSource named "eff_Band - " plus the part, the logged sounds, object parents
 * or the LEDs' alpha. A volume of 0 means a part is silent while it still plays, and 1 means it is
 * heard. Leaving each using block disposes the Game, which asserts that the player loop logged no
 * errors.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Zalmera.Example;

namespace Zalmera.Tests
{
    public class BandTests
    {
        /// <summary>The volume of the looping part, as SoundManager named its controller.</summary>
        static float Volume(string part) { return Game.Find("eff_Band - " + part).GetComponent<AudioSource>().volume; }

        [Fact]
        public void ACharacterOnTheDrumKitMakesItHeardUntilTakenAway()
        {
            using (Game g = Game.Room(Scene.Yard, 171.5f))
            {
                // Summer is only a starting value that differs from DrumKit, so the later assert
                // proves that OnShowHeart really fired with DrumKit.
                HeartType shown = HeartType.Summer;
                EventsManager.Instance.OnShowHeart += t => shown = t;
                // The drum loop is already playing at volume 0 before anyone sits, so seating a
                // player only changes its volume and does not start it.
                Assert.Equal(0f, Volume("Drums"));
                Assert.True(Game.Find("eff_Band - Drums").GetComponent<AudioSource>().isPlaying);

                Game.Carry("Uncle", Game.At("DrumsSeat"));
                Assert.Equal("DrumsSeat", Game.Find("Uncle").transform.parent.name);
                Assert.Equal(1f, Volume("Drums"));
                Assert.Contains("Band - Drums (volume 1)", g.Sounds());
                Assert.Equal(HeartType.DrumKit, shown);

                Player.Wait(0.2f);
                // Carried to (176, -2), away from the seat, Uncle no longer plays, and the change
                // is logged with the new volume.
                Game.Carry("Uncle", new Vector3(176, -2, 0));
                Assert.Equal(0f, Volume("Drums"));
                Assert.Contains("Band - Drums (volume 0)", g.Sounds());

                // The keyboard follows the same rule as the drums for the Boy at its seat.
                Game.Carry("Boy", Game.At("KeyboardSeat"));
                Assert.Equal(1f, Volume("Keyboard"));
            }
        }

        [Fact]
        public void TheGuitarIsHeardInAHandMovesFromLeftToRightAndLiesDownWhenFree()
        {
            using (Game g = Game.Room(Scene.Yard, 171.5f))
            {
                Transform guitar = Game.Find("Guitar").transform;
                // The guitar is handed to Mom's left hand, yet two frames later it sits in her
                // right hand at that hand's exact position.
                Game.Carry("Guitar", Game.At("MomLeftHand"));
                Assert.Equal(1f, Volume("Guitar"));
                Player.Step(2);
                Assert.Equal("MomRightHand", guitar.parent.name);
                Assert.Equal(Game.At("MomRightHand"), guitar.position);

                // Pressing 0.3 to the right of the guitar's pivot picks it out of the hand, and it
                // goes silent on the press, before any release.
                Player.Down(guitar.position.x + 0.3f, guitar.position.y);
                Assert.Equal(0f, Volume("Guitar"));
                Player.Move(174, -2.5f);
                Player.Up();
                // Released free at (174, -2.5), the guitar lies with a z rotation of 265°, checked
                // to one decimal place.
                Assert.Equal(265f, guitar.eulerAngles.z, 1);

                // Uncle, carried to the stand spot, takes the free guitar into his right hand, and
                // it is heard again.
                Game.Carry("Uncle", Game.At("GuitarStandSpot"));
                Assert.Equal("UncleRightHand", guitar.parent.name);
                Assert.Equal(1f, Volume("Guitar"));
            }
        }

        [Fact]
        public void TheMicrophoneNeedsAFreeHandOrAKidAtItsStand()
        {
            using (Game g = Game.Room(Scene.Yard, 171.5f))
            {
                Assert.Equal(0f, Volume("Microphone"));
                // A kid at MicKidSpot makes the microphone heard while the microphone is still at
                // its stand.
                Game.Carry("Girl", Game.At("MicKidSpot"));
                Assert.Equal(1f, Volume("Microphone"));
                Player.Wait(0.2f);
                Game.Carry("Girl", new Vector3(174.9f, -2.7f, 0));
                Assert.Equal(0f, Volume("Microphone"));

                // In a free hand the microphone is heard wherever its holder is.
                Game.Carry("Microphone", Game.At("MomRightHand"));
                Assert.Equal("MomRightHand", Game.Find("Microphone").transform.parent.name);
                Assert.Equal(1f, Volume("Microphone"));

                Player.Wait(0.2f);
                // With the microphone dropped at (174, -1) and left a second, a kid back at
                // MicKidSpot no longer turns it up.
                Game.Carry("Microphone", new Vector3(174, -1, 0));
                Player.Wait(1);
                Assert.Equal(0f, Volume("Microphone"));
                Game.Carry("Girl", Game.At("MicKidSpot"));
                Assert.Equal(0f, Volume("Microphone"));
            }
        }

        [Fact]
        public void TheLEDsBlinkOnlyWithFourPlayersUnderTheBoard()
        {
            using (Game g = Game.Room(Scene.Yard, 171.5f))
            {
                SpriteRenderer leds = Game.Find("LEDs").GetComponent<SpriteRenderer>();
                // Only three players are placed here, so after 0.6 s the LEDs still show a steady
                // alpha of 0.5.
                Game.Carry("Uncle", Game.At("DrumsSeat"));
                Game.Carry("Boy", Game.At("KeyboardSeat"));
                Game.Carry("Mom", Game.At("GuitarStandSpot"));
                Player.Wait(0.6f);
                Assert.Equal(0.5f, leds.color.a);

                Game.Carry("Girl", Game.At("MicKidSpot"));
                // Once the Girl is the fourth player, four samples 0.5 s apart must include both 1
                // and 0.5. This proves the LEDs blink without fixing the phase of the blink.
                float[] seen = new float[4];
                for (int i = 0; i < 4; i++)
                {
                    Player.Wait(0.5f);
                    seen[i] = leds.color.a;
                }
                Assert.Contains(1f, seen);
                Assert.Contains(0.5f, seen);
            }
        }
    }
}
