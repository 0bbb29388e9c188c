/*
 * Tests the tap-driven switches in the house and yard: lights and their shadows, curtain, CD
 * player, fan, dryer, clock, doors, weather wheel and tree door. Each test taps world positions
 * through Player and waits for timers and animations to run. It then reads sprite names, shadow
 * alpha, animator states, particle systems, active objects, heart events and recorded sounds.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Zalmera.Example;

namespace Zalmera.Tests
{
    public class SwitchTests
    {
        /// <summary>
        /// Reads the alpha of the named object's SpriteRenderer colour, used to follow the shadows.
        /// </summary>
        static float Alpha(string name) { return Game.Find(name).GetComponent<SpriteRenderer>().color.a; }

        [Fact]
        public void TheChandelierSwitchesOnAndOffAndTheShadowFollows()
        {
            using (Game g = Game.Bedroom())
            {
                // Switching the chandelier on raises the inside shadow to alpha 0.25 within half a
                // second; the second tap brings it back to 0.
                Player.Tap(62, 4.3f);
                Player.Wait(0.5f);
                Assert.Equal(new[] { "General Pickup Sound 1", "Chandelier 3" }, g.Sounds());
                Assert.Equal(0.25f, Alpha("InsideShadow"), 2);

                Player.Tap(62, 4.3f);
                Player.Wait(0.5f);
                Assert.Contains("Chandelier 1", g.Sounds());
                Assert.Equal(0f, Alpha("InsideShadow"), 2);

                // The curtain darkens the shadow while the chandelier does; switched off again,
                // each lightens it by its own step, down to 0 and no further.
                Player.Tap(62, 4.3f);
                Player.Tap(58.5f, 2.5f);
                Player.Wait(1);
                Player.Tap(58.5f, 2.5f);
                Player.Wait(1);
                Player.Tap(62, 4.3f);
                Player.Wait(0.5f);
                Assert.Equal(0f, Alpha("InsideShadow"), 2);
                Assert.Equal(0f, Game.Find("InsideShadow").GetComponent<Shadow>().targetAlpha);

                // The lobby light acts on its own shadow: 0.2 seconds after the first tap its
                // alpha is 0.217, and after the second tap it is 0.
                Player.Tap(72, 4.3f);
                Player.Wait(0.2f);
                Assert.Equal(0.217f, Alpha("LobbyShadow"), 3);
                Player.Tap(72, 4.3f);
                Player.Wait(0.2f);
                Assert.Equal(0f, Alpha("LobbyShadow"), 2);
            }
        }

        [Fact]
        public void TheCurtainStepsItsFramesAndTheCDPlayerToggles()
        {
            using (Game g = Game.Bedroom())
            {
                SpriteRenderer curtain = Game.Find("Curtain").GetComponent<SpriteRenderer>();
                // The first tap reaches the Curtain2 frame within 0.25 seconds. The next tap plays
                // the close sound and is back at Curtain0 within 0.6 seconds.
                Player.Tap(58.5f, 2.5f);
                Player.Wait(0.25f);
                Assert.Equal("Curtain2", curtain.sprite.name);
                Player.Tap(58.5f, 2.5f);
                Assert.Contains("Curtain Close", g.Sounds());
                Player.Wait(0.6f);
                Assert.Equal("Curtain0", curtain.sprite.name);

                Player.Tap(74.5f, 0.3f);
                Assert.Contains(g.Sounds(), s => s.StartsWith("Song "));
                Assert.Equal("CDButtonOn", Game.Find("CDButton").GetComponent<SpriteRenderer>().sprite.name);
                Player.Tap(74.5f, 0.3f);
                Assert.Equal("CDButtonOff", Game.Find("CDButton").GetComponent<SpriteRenderer>().sprite.name);
            }
        }

        [Fact]
        public void TheFanAndDryerLoopOnlyWhenLeftOnLongEnough()
        {
            using (Game g = Game.Bathroom())
            {
                ParticleSystem wind = Game.Find("FanWind").GetComponent<ParticleSystem>();
                Player.Tap(12, 2.5f);
                Assert.Contains("Fan Start", g.Sounds());
                // The fan's loop sound and wind particles start only after it has been on for
                // about 3.9 seconds.
                Player.Wait(3.9f);
                Assert.Contains("Fan Loop", g.Sounds());
                Assert.True(wind.isPlaying);
                Transform blades = Game.Find("FanBlades").transform;
                Player.Wait(0.2f);
                float angle = blades.localEulerAngles.z;
                Player.Step();
                // One more frame turns the blades 20 degrees toward smaller z. Adding 360 before
                // the modulo keeps a wrap such as 10 to 350 at 20 rather than -340.
                Assert.Equal(20f, (angle - blades.localEulerAngles.z + 360) % 360, 1);

                Player.Tap(12, 2.5f);
                Assert.Contains("Fan Stop", g.Sounds());
                Assert.False(wind.isPlaying);

                ParticleSystem air = Game.Find("DryerAir").GetComponent<ParticleSystem>();
                // The dryer blows at once, but switched off after one second it plays only its
                // stop sound and never the loop.
                Player.Tap(1.5f, 1.5f);
                Assert.True(air.isPlaying);
                Player.Wait(1);
                Player.Tap(1.5f, 1.5f);
                Player.Wait(3);
                List<string> sounds = g.Sounds();
                Assert.Contains("Hand Dryer Stop", sounds);
                Assert.DoesNotContain("Hand Dryer Loop", sounds);
                Assert.False(air.isPlaying);
            }
        }

        [Fact]
        public void TheClockWindsThenShowsItsHeartAndStopsOnTheNextTap()
        {
            using (Game g = Game.Inside())
            {
                // Summer only marks that no heart has been shown yet; the handler overwrites it.
                HeartType shown = HeartType.Summer;
                EventsManager.Instance.OnShowHeart += t => shown = t;
                Transform hand = Game.Find("MinuteHand").transform;
                Player.Tap(83, 4.3f);
                Player.Wait(1);
                Assert.NotEqual(0f, hand.localEulerAngles.z);
                Assert.Contains("Clock Winding", g.Sounds());
                Assert.Equal(HeartType.Summer, shown);
                // The heart appears only after about 3.2 seconds in all, together with the crazy
                // loop, when the winding sound stops.
                Player.Wait(2.2f);
                Assert.Equal(HeartType.Clock, shown);
                List<string> sounds = g.Sounds();
                Assert.Contains("Crazy Clock Loop", sounds);
                Assert.Contains("Clock Winding stopped", sounds);

                // Another tap stops the clock: its rotation returns to 0 and it shows Clock0.
                Player.Tap(83, 4.3f);
                Player.Wait(0.3f);
                Assert.Equal(0f, Game.Find("Clock").transform.localEulerAngles.z);
                Assert.Equal("Clock0", Game.Find("Clock").GetComponent<SpriteRenderer>().sprite.name);
            }
        }

        [Fact]
        public void DoorsShowTheirInsideAtOnceAndHideItAfterClosing()
        {
            using (Game g = Game.Bedroom())
            {
                GameObject cup = Game.Find("CupboardCup");
                Assert.False(cup.activeSelf);
                Player.Tap(74.5f, 3);
                Assert.True(cup.activeSelf);
                Assert.Equal("open", Game.Find("CupboardDoor").GetComponent<Animator>().state);
                Assert.Contains("Cupboard Open", g.Sounds());

                // Closing keeps the cup shown briefly: still active at 0.25 seconds, hidden by
                // 0.35.
                Player.Tap(74.5f, 3);
                Player.Wait(0.25f);
                Assert.True(cup.activeSelf);
                Player.Wait(0.1f);
                Assert.False(cup.activeSelf);
                Assert.Contains("Cupboard Close", g.Sounds());

                // Opened again before the inside is hidden: it stays shown.
                Player.Tap(74.5f, 3);
                Player.Tap(74.5f, 3);
                Player.Tap(74.5f, 3);
                Player.Wait(0.5f);
                Assert.True(cup.activeSelf);

                g.world.screen.ScreenScroll(new Vector3(10, 0, 0));
                Player.Tap(53, -0.5f);
                Assert.Equal("open", Game.Find("LobbyDoor").GetComponent<Animator>().state);
                Assert.Contains("Lobby Door Open", g.Sounds());
            }
        }

        [Fact]
        public void TheWeatherWheelMovesTheWardrobeAndTheYardToTheNextSeason()
        {
            using (Game g = Game.Bedroom())
            {
                List<HeartType> hearts = new List<HeartType>();
                // Collects every heart shown, the first being Summer from opening the wardrobe.
                EventsManager.Instance.OnShowHeart += hearts.Add;
                Player.Tap(68.25f, 1.5f);
                Player.Wait(0.6f);
                Assert.True(Game.Find("WardrobeContent").activeSelf);
                Assert.True(Game.Find("SummerHanger").GetComponent<Collider2D>().enabled);
                Assert.Equal(new[] { HeartType.Summer }, hearts);

                for (int season = 1; season <= 4; season++)
                {
                    Player.Tap(70.4f, 3.3f);
                    Assert.Contains(g.Sounds(), s => s.StartsWith("Weather Change Button "));
                    // Past the last season, the door is opened again before the change is shown.
                    if (season == 4) Player.Tap(68.25f, 1.5f);
                    Player.Wait(1.2f);
                }
                // Four turns bring the season round to Summer again, and the list then holds
                // exactly these four hearts.
                Assert.Equal(new[] { HeartType.Summer, HeartType.Winter, HeartType.Summer, HeartType.Summer }, hearts);
                Assert.Equal(Season.Summer, g.world.game.selectedSeason);
                Assert.True(Game.Find("SummerClothes").activeSelf);
                Assert.False(Game.Find("AutumnClothes").activeSelf);

                // Two taps before a single wait count as two turns and end on Spring.
                Player.Tap(70.4f, 3.3f);
                Player.Tap(70.4f, 3.3f);
                Player.Wait(1.2f);
                Assert.Equal(Season.Spring, g.world.game.selectedSeason);
                Player.Tap(68.25f, 1.5f);
                Player.Wait(0.6f);
                Assert.False(Game.Find("WardrobeContent").activeSelf);

                // The yard opened afterwards shows the season chosen on the wheel.
                g.world.screen.GoToScene(Scene.Yard);
                Assert.True(Game.Find("Spring").activeSelf);
            }
        }

        [Fact]
        public void TheTreeDoorOpensItsHolderAndThePanelButtonTogglesThePanel()
        {
            using (Game g = new Game())
            {
                g.world.screen.GoToScene(Scene.Yard);
                g.world.screen.ScreenScroll(new Vector3(-10, 0, 0));
                // The tree door toggles: opening shows its holder with the animator in open, and
                // closing hides the holder, each with its own sound.
                Player.Tap(152, -1);
                Assert.Contains("Tree Door Open", g.Sounds());
                Assert.True(Game.Find("TreeHolder").activeSelf);
                Assert.Equal("open", Game.Find("TreeDoor").GetComponent<Animator>().state);
                Player.Tap(152, -1);
                Assert.Contains("Tree Door Close", g.Sounds());
                Assert.False(Game.Find("TreeHolder").activeSelf);

                // Clicking the characters button toggles its panel and plays the menu press sound.
                Player.Click("CharactersButton");
                Assert.True(Game.Find("CharactersPanel").activeSelf);
                Assert.Contains("Menu Button Press", g.Sounds());
                Player.Click("CharactersButton");
                Assert.False(Game.Find("CharactersPanel").activeSelf);
            }
        }
    }
}
