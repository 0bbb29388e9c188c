/*
 * Tests the hearts and the save. A heart is shown by EventsManager.TriggerShowHeart or by tapping
 * in the room, and is collected by tapping its sprite. Collected hearts are counted in
 * world.game.HeartsCollected and drawn as HeartSlot objects in the bar. Game.Restart starts a new
 * World on the same save folder, so values that survive it were saved. Shown tells whether a
 * heart's sprite renderer is enabled.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Zalmera.Example;

namespace Zalmera.Tests
{
    public class HeartTests
    {
        static bool Shown(string heart) { return Game.Find(heart + "Sprite").GetComponent<SpriteRenderer>().enabled; }

        [Fact]
        public void ACollectedHeartFliesIntoTheBarAndIsSaved()
        {
            using (Game g = Game.Inside())
            {
                // Tapping at (83, 4.3) makes the clock heart show within 3.2 s.
                Player.Tap(83, 4.3f);
                Player.Wait(3.2f);
                Assert.True(Shown("HeartClock"));

                Player.Tap(84.5f, 4.3f);
                Assert.Equal(1, g.world.game.HeartsCollected);
                Assert.Contains("Get Heart", g.Sounds());
                // On collection the heart's Animator is in its "scale" state.
                Assert.Equal("scale", Game.Find("HeartClock").GetComponent<Animator>().state);
                int frames = 0;
                for (; !Game.Find("HeartSlot1").activeSelf; frames++) Player.Step();
                // 0.5 s (30 frames) after the press: the release frame, then 29 more.
                Assert.Equal(29, frames);
                // The slot is active at once, but its image stays disabled for 19 more frames and
                // is enabled on the 20th, when the clock heart is also hidden.
                Player.Step(19);
                Assert.False(Game.Find("HeartSlot1").GetComponent<UnityEngine.UI.Image>().enabled);
                Player.Step();
                Assert.True(Game.Find("HeartSlot1").GetComponent<UnityEngine.UI.Image>().enabled);
                Assert.False(Shown("HeartClock"));
                Assert.False(Game.Find("HeartSlot2").activeSelf);

                // The count of 1 survives a restart, and one frame later the bar shows exactly one
                // slot.
                Assert.Equal(1, g.Restart().game.HeartsCollected);
                Player.Step();
                Assert.True(Game.Find("HeartSlot1").activeSelf);
                Assert.False(Game.Find("HeartSlot2").activeSelf);
            }
        }

        [Fact]
        public void AHeartShowsAgainOnlyFiveMinutesAfterItWasCollected()
        {
            using (Game g = Game.Inside())
            {
                // The heart is collected almost at once. Triggers 1 s and 300 s after the tap
                // leave it hidden, and only the one at 301 s shows it, so exactly 300 s is still
                // too soon.
                EventsManager.Instance.TriggerShowHeart(HeartType.Clock);
                Player.Tap(84.5f, 4.3f);
                Player.Wait(1);
                EventsManager.Instance.TriggerShowHeart(HeartType.Clock);
                Assert.False(Shown("HeartClock"));
                Player.Wait(299);
                EventsManager.Instance.TriggerShowHeart(HeartType.Clock);
                Assert.False(Shown("HeartClock"));
                Player.Wait(1);
                EventsManager.Instance.TriggerShowHeart(HeartType.Clock);
                Assert.True(Shown("HeartClock"));
                // The heart shows again at its own spot, at z -2.
                Assert.Equal(new Vector3(84.5f, 4.3f, -2), Game.At("HeartClock"));
            }
        }

        [Fact]
        public void AFullBarCountsNoMoreUntilTheGiftEmptiesIt()
        {
            using (Game g = Game.Inside())
            {
                // Setting the count to 8 and activating the first eight slots by hand matches the
                // bar to the count without collecting eight hearts.
                g.world.game.HeartsCollected = 8;
                foreach (GameObject slot in Game.Find("HeartsBar").GetComponent<UIHeartBar>().hearts.Take(8)) slot.SetActive(true);
                // Collecting the cookie-box heart as the ninth logs "Win Gift Effect" and fills
                // the bar.
                EventsManager.Instance.TriggerShowHeart(HeartType.CookieBox);
                Player.Tap(79.2f, 1.3f);
                Player.Wait(1);
                Assert.Contains("Win Gift Effect", g.Sounds());
                Assert.True(g.world.game.HeartsBarIsFull);

                EventsManager.Instance.TriggerShowHeart(HeartType.Clock);
                // With the bar full, the tap leaves the count at 9 and the clock heart stays
                // shown, so nothing is collected.
                Player.Tap(84.5f, 4.3f);
                Assert.Equal(9, g.world.game.HeartsCollected);
                Assert.True(Shown("HeartClock"));

                // Clicking the gift sets the count to 0 and hides slot 9. The clock heart still
                // shown is then collected as 1, and the 1 survives a restart.
                Assert.True(Player.Click("gift"));
                Assert.Equal(0, g.world.game.HeartsCollected);
                Assert.False(Game.Find("HeartSlot9").activeSelf);
                Player.Tap(84.5f, 4.3f);
                Assert.Equal(1, g.world.game.HeartsCollected);
                Assert.Equal(1, g.Restart().game.HeartsCollected);
            }
        }

        [Fact]
        public void ARestartPutsSavedObjectsWhereTheyWereLeft()
        {
            using (Game g = Game.Inside())
            {
                // The ball and the teddy are dragged up, and the ball, a second later, rests above
                // KidMask.
                Player.Drag(83, -3, 87.6f, -0.8f);
                Player.Drag(78, -2.3f, 80.5f, -1.2f);
                Player.Wait(1);
                Vector3 ball = Game.At("Ball"), teddy = Game.At("Teddy");
                Assert.True(ball.y > Game.At("KidMask").y);

                // After a restart both are at exactly the same positions, and FirstLaunchDone is
                // set.
                g.Restart();
                Assert.Equal(ball, Game.At("Ball"));
                Assert.Equal(teddy, Game.At("Teddy"));
                Assert.True(g.world.game.FirstLaunchDone);
            }
        }
    }
}
