/*
 * Tests how props are picked, dragged and dropped in the house scenes, using simulated pointer
 * input. Each test starts a fresh game in a using block so it is disposed afterwards. It drives
 * presses, moves, drags and waits through Player, then checks camera x, parenting, sorting,
 * collider state and the recorded sound names. The coordinates passed to Player are world
 * positions of particular props and holders, so the asserted numbers depend on the scene layout.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Zalmera.Example;

namespace Zalmera.Tests
{
    public class PickTests
    {
        /// <summary>
        /// Finds a scene object by name and returns its PickController, for tests that need the
        /// component rather than only its transform.
        /// </summary>
        static PickController Pick(string name) { return Game.Find(name).GetComponent<PickController>(); }

        [Fact]
        public void DraggingGroundScrollsTheRoomWithinItsLimitsAndGlidesOn()
        {
            using (Game g = Game.Inside())
            {
                // Dragging the ground from x 84 to 80 leaves the camera at 88.07, and the
                // navigator object must follow it to the same x.
                Player.Drag(84, 1, 80, 1);
                Assert.Equal(88.07f, Game.CameraX, 2);
                Assert.Equal(88.07f, Game.Find("InsideNavigator").transform.position.x, 2);

                // After release the scroll keeps gliding a little, into 88.1 to 89. The second
                // wait shows the glide has already stopped within that first second.
                Player.Wait(1);
                float glided = Game.CameraX;
                Player.Wait(1);
                Assert.InRange(glided, 88.1f, 89f);
                Assert.Equal(glided, Game.CameraX, 3);

                // A 14-unit drag would carry the camera well past 91.10, so 91.10 is the room's
                // scroll limit on that side.
                Player.Drag(84, 1, 70, 1);
                Player.Wait(2);
                Assert.Equal(91.10f, Game.CameraX, 2);
            }
        }

        [Fact]
        public void APropHeldAtTheViewsEdgeScrollsTheRoom()
        {
            using (Game g = Game.Inside())
            {
                Player.Down(83, -3);
                Player.Move(84, -3);
                Player.Move(92.5f, -3);
                float before = Game.CameraX;
                Player.Wait(0.5f);
                Player.Up();

                // Holding the ball at x 92.5 near the right edge for half a second scrolls the
                // room about 5 units, roughly 10 units per second. The ball itself stays left of
                // the view's right edge.
                Assert.InRange(Game.CameraX - before, 4.9f, 5.1f);
                Assert.True(Game.Find("Ball").transform.position.x < Camera2D.Instance.TopRight.x);
            }
        }

        [Fact]
        public void APropDroppedOnAHolderAttachesAtItsPivotAndIsDetachedWhenPicked()
        {
            using (Game g = Game.Inside())
            {
                PickController ball = Pick("Ball");
                PlaceHolder detached = null;
                // Records the holder passed to OnWasDetached so the later drag can check which
                // holder let the ball go.
                ball.OnWasDetached += ph => detached = ph;

                Player.Down(83, -3);
                Assert.Equal("S_DRAG", ball.MainSprite.sortingLayerName);
                Player.Move(85, -1.8f);
                Player.Up();

                // Released at (85, -1.8), the ball is parented to the chair and snapped to its
                // pivot at (85, -0.7) rather than left at the release point. The pickup and drop
                // sounds are recorded in that order.
                Assert.Equal("Chair", ball.transform.parent.name);
                Assert.Equal(new Vector3(85, -0.7f, 0), ball.transform.position);
                Assert.Equal(new[] { "General Pickup Sound 1", "Generic Item Drop Sound v2" }, g.Sounds());

                Player.Drag(85, -0.7f, 83, -4);
                Assert.Equal("Chair", detached.name);
                Assert.Null(ball.transform.parent);
            }
        }

        [Fact]
        public void APropWithOnlyItsBoxColliderIsWornAndDroppedForTheNext()
        {
            using (Game g = Game.Bedroom())
            {
                // Builds a prop at run time with only a sprite, a PickController and its box
                // collider. It targets hat holders and interacts with layer 0 and the Build.Freeze
                // layer, one mask bit each.
                GameObject block = Build.Obj("Block", Game.Find("Inside").transform, 66.5f, 3.5f, "Untagged", Build.Pick);
                SpriteRenderer sr = Build.Sprite(block, "Block", 0.4f, 0.4f);
                PickController pc = block.AddComponent<PickController>();
                pc.MainSprite = sr;
                pc.BoxColliderObj.size = new Vector2(0.4f, 0.4f);
                pc.targetTag = "HatPlaceHolder";
                pc.interactLayers = (1 << 0) | (1 << Build.Freeze);
                // Runs one frame so the new component is set up before it is carried.
                Player.Step();

                Game.Carry("Block", Game.At("DadHatSpot"));
                Assert.Equal("DadHatSpot", block.transform.parent.name);
                // Carrying the cap to the same spot parents the cap there and leaves the block
                // with no parent.
                Game.Carry("Cap", Game.At("DadHatSpot"));
                Assert.Equal("DadHatSpot", Game.Find("Cap").transform.parent.name);
                Assert.Null(block.transform.parent);
            }
        }

        [Fact]
        public void APressTakesThePropWithTheHighestSortingOrder()
        {
            using (Game g = Game.Inside())
            {
                PickController teddy = Pick("Teddy"), hat = Pick("Hat");
                // Stacks the hat exactly on the teddy with a sorting order one higher, so only
                // sorting order can decide which one the press takes.
                hat.transform.position = teddy.transform.position;
                hat.MainSprite.sortingOrder = teddy.MainSprite.sortingOrder + 1;

                Player.Down(78, -2.3f);
                Assert.Same(hat, g.world.input.TopMost);
                Assert.Equal(Vector3.zero, hat.transform.eulerAngles);
                Player.Up();
            }
        }

        [Fact]
        public void AHolderInUseRefusesAnotherPropUnlessItTakesMany()
        {
            using (Game g = Game.Inside())
            {
                Player.Drag(81, -3, 85.5f, 2.2f);
                Assert.Equal("Wall", Game.Find("Painting").transform.parent.name);
                Assert.Equal(85.5f, Game.Find("Painting").transform.position.x, 2);

                Pick("Ball").targetTag = "PaintingsPlaceHolder";
                Player.Drag(83, -3, 86.5f, 2.2f);
                Assert.Null(Game.Find("Ball").transform.parent);

                // The teddy released at x 80 and the hat at x 79 are both accepted, but the holder
                // places them itself at 80.55 and 81.65.
                Player.Drag(78, -2.3f, 80, 1.5f);
                Player.Drag(79.5f, -3, 79, 1.5f);
                Assert.Equal(new[] { 80.55f, 81.65f }, new[] { "Teddy", "Hat" }.Select(n => (float)System.Math.Round(Game.Find(n).transform.position.x, 2)));
            }
        }

        [Fact]
        public void ReleasedOnTheFreezeFloorItStaysElseItFallsAndLandsOnce()
        {
            using (Game g = Game.Inside())
            {
                // Released on the freeze floor at (83.5, -4.3), the ball stays at that spot for a
                // second with a kinematic rigidbody.
                Player.Drag(83, -3, 83.5f, -4.3f);
                Vector3 kept = Game.Find("Ball").transform.position;
                Player.Wait(1);
                Assert.Equal(kept, Game.Find("Ball").transform.position);
                Assert.True(Pick("Ball").RigidbodyObj.isKinematic);

                // Drains the sounds recorded so far, so the count below covers only the hat's
                // fall.
                g.Sounds();
                Player.Drag(79.5f, -3, 81.5f, 3);
                Player.Wait(1.5f);
                Assert.Equal("Table", Game.Find("Hat").transform.parent.name);
                Assert.Equal(0.3f, Game.Find("Hat").transform.position.y, 2);
                Assert.Equal(400, Pick("Hat").MainSprite.sortingOrder);
                Assert.Equal(1, g.Sounds().Count(s => s == "Generic Item Drop Sound v2"));

                // Taken off the freeze floor and released at (86.6, 0), the ball falls instead, to
                // y -2.6, with sorting order 5.
                Player.Drag(kept.x, kept.y, 86.6f, 0);
                Player.Wait(1);
                Assert.Equal(-2.6f, Game.Find("Ball").transform.position.y, 2);
                Assert.Equal(5, Pick("Ball").MainSprite.sortingOrder);
            }
        }

        [Fact]
        public void OnlyTheTargetHoldersStayOnWhileAPropIsHeld()
        {
            using (Game g = Game.Inside())
            {
                Collider2D wall = Game.Find("Wall").GetComponent<Collider2D>(), shelf = Game.Find("Shelf").GetComponent<Collider2D>();
                Collider2D window = Game.Find("Window").GetComponent<Collider2D>(), vase = Game.Find("VaseSpot").GetComponent<Collider2D>();

                // Once the held ball moves, the wall and vase spot colliders are off while the
                // shelf and window stay on.
                Player.Down(83, -3);
                Player.Move(83, -2);
                Assert.False(wall.enabled);
                Assert.True(shelf.enabled);
                Assert.True(window.enabled);
                Assert.False(vase.enabled);
                Player.Up();

                Assert.True(wall.enabled && shelf.enabled && window.enabled && vase.enabled);
            }
        }

        [Fact]
        public void TheCookieBoxSpawnsUntilEmptyAndTheLidClosesIt()
        {
            using (Game g = Game.Inside())
            {
                SpawnerPlaceHolder box = Game.Find("CookieBox").GetComponent<SpawnerPlaceHolder>();
                // Four taps leave three cookie clones, a counter of 0 and the CookieBox0 sprite,
                // so the fourth tap finds the box empty.
                for (int i = 0; i < 4; i++) Player.Tap(81, 0.5f);

                Assert.Equal(3, PlayerLoop.sceneObjects.Count(o => o.name == "Cookie(Clone)"));
                Assert.Equal(0, box.counter);
                Assert.Equal("CookieBox0", box.sr.sprite.name);

                Player.Drag(88.5f, -2.7f, 90.5f, -3.5f);
                Assert.Null(Game.Find("Tissue"));
                Assert.Equal("TissueBox2", Game.Find("TissueBox").GetComponent<SpriteRenderer>().sprite.name);

                // Reset refills the box, but once the lid is dropped on it and parented to it, a
                // tap adds no cookie.
                box.Reset();
                Player.Drag(84.5f, -3, 81, -0.5f);
                Assert.Equal("CookieBox", Game.Find("CookieLid").transform.parent.name);
                Player.Tap(81, 0.5f);
                Assert.Equal(3, PlayerLoop.sceneObjects.Count(o => o.name == "Cookie(Clone)"));
            }
        }
    }
}
