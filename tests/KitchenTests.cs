/*
 * Exercises the kitchen and bathroom props. Most tests open the inside room scrolled by a drag
 * from x 84 to 70 with a 1 s glide. They carry bottles, glasses, cereal boxes, food, plates, trash
 * and mattresses to holders, a mouth, a bin or the floor, and check liquid types, sprite names,
 * counters, parents and logged sounds as Player time passes. Sprite reads the name of a named
 * object's current sprite. The mattress test enters the bathroom through Game.Room, and the toilet
 * test through Game.Bathroom.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Zalmera.Example;

namespace Zalmera.Tests
{
    public class KitchenTests
    {
        static string Sprite(string name) { return Game.Find(name).GetComponent<SpriteRenderer>().sprite.name; }

        [Fact]
        public void MilkPouredIntoAGlassIsDrunkAtAMouth()
        {
            using (Game g = Game.Inside(84, 70, 1))
            {
                // Carrying the bottle onto Glass1Holder sets the glass to Milk and logs the pour
                // at once, but the glass sprite changes to Glass1Milk only after 0.5 s.
                Game.Carry("MilkBottle", Game.At("Glass1Holder"));
                Assert.Equal(LiquidType.Milk, Game.Find("Glass1").GetComponent<Glass>().Type);
                Assert.Contains("Kitchen - Pour Drink", g.Sounds());
                Assert.Equal("Glass1", Sprite("Glass1Sprite"));
                Player.Wait(0.5f);
                Assert.Equal("Glass1Milk", Sprite("Glass1Sprite"));

                // Held 0.6 s at KidMouth, the glass is drunk empty: its type is None and its plain
                // sprite is back.
                Game.Carry("Glass1", Game.At("KidMouth"), 0.6f);
                Assert.Contains("Drinking from Container", g.Sounds());
                Assert.Equal(LiquidType.None, Game.Find("Glass1").GetComponent<Glass>().Type);
                Assert.Equal("Glass1", Sprite("Glass1Sprite"));
            }
        }

        [Fact]
        public void AMilkBottlePoursThreeTimesThenRefillsThirtySecondsAfterTheLast()
        {
            using (Game g = Game.Inside(84, 70, 1))
            {
                Bottle milk = Game.Find("MilkBottle").GetComponent<Bottle>();
                Game.Carry("MilkBottle", Game.At("Glass1Holder"));
                // A second pour into the already full glass is refused, so only one pour sound is
                // logged.
                Game.Carry("MilkBottle", Game.At("Glass1Holder"));
                Assert.Single(g.Sounds(), s => s == "Kitchen - Pour Drink");

                // Pours that count: Glass1, then Glass2, then Glass1 again after ClearGlass. The
                // refused pour does not count, so the third real pour empties the bottle.
                Game.Carry("MilkBottle", Game.At("Glass2Holder"));
                Game.Find("Glass1").GetComponent<Glass>().ClearGlass();
                Player.Wait(10);
                Game.Carry("MilkBottle", Game.At("Glass1Holder"));
                Assert.Equal(LiquidType.None, milk.Type);
                Assert.Equal("MilkBottleEmpty", milk.sr.sprite.name);

                // The refill lands between 29 s and 30.5 s after the last pour, and the full
                // sprite comes back with it.
                Player.Wait(29);
                Assert.Equal(LiquidType.None, milk.Type);
                Player.Wait(1.5f);
                Assert.Equal(LiquidType.Milk, milk.Type);
                Assert.Equal("MilkBottleFull", milk.sr.sprite.name);
            }
        }

        [Fact]
        public void TapsToggleOnReleaseOneAtATimeAndFillAGlassWithWater()
        {
            using (Game g = Game.Inside(84, 70, 1))
            {
                SinkTap hot = Game.Find("TapHot").GetComponent<SinkTap>(), cold = Game.Find("TapCold").GetComponent<SinkTap>();
                // A tap at (96.6, 0.9) turns the hot tap on. Five frames later its water sprite
                // has reached a y scale of 1.
                Player.Tap(96.6f, 0.9f);
                Assert.True(hot.IsOn);
                Assert.Contains("Water Running", g.Sounds());
                Player.Step(5);
                Assert.Equal(1f, hot.srWater.transform.localScale.y, 3);

                // While hot runs, tapping the cold tap leaves cold off.
                Player.Tap(98.4f, 0.9f);
                Assert.False(cold.IsOn);
                // Tapping hot again turns it off and hides its water.
                Player.Tap(96.6f, 0.9f);
                Assert.False(hot.IsOn);
                Assert.False(hot.srWater.gameObject.activeSelf);

                // Cold is tapped first this time, and tapping hot afterwards leaves hot off, so
                // only one tap runs at a time. The glass carried to the sink then fills with
                // water.
                Player.Tap(98.4f, 0.9f);
                Player.Tap(96.6f, 0.9f);
                Assert.False(hot.IsOn);
                Game.Carry("Glass1", Game.At("SinkHolder"));
                Assert.Equal(LiquidType.Water, Game.Find("Glass1").GetComponent<Glass>().Type);
            }
        }

        [Fact]
        public void CerealLevelsFollowTheBoxAndTheSpoonTakesTheBowlsCereal()
        {
            using (Game g = Game.Inside(84, 70, 1))
            {
                Bowl bowl = Game.Find("Bowl1").GetComponent<Bowl>();
                // Each pour adds one to CounterState. The level sprite is named after the last box
                // poured and the counter minus one: CircleFlakesLevel0 at 1, then CornFlakesLevel1
                // at 2.
                Game.Carry("CircleFlakesBox", Game.At("Bowl1Holder"));
                Assert.Equal(1, bowl.CounterState);
                Assert.Equal("CircleFlakesLevel0", bowl.srCereals.sprite.name);
                Assert.Contains("Kitchen - Pour Cereal", g.Sounds());
                Game.Carry("CornFlakesBox", Game.At("Bowl1Holder"));
                Assert.Equal(2, bowl.CounterState);
                Assert.Equal("CornFlakesLevel1", bowl.srCereals.sprite.name);

                Spoon spoon = Game.Find("Spoon").GetComponent<Spoon>();
                Vector3 rim = Game.At("Bowl1Holder"), mouth = Game.At("KidMouth");
                // The spoon is picked at (96.9, -2.85) and moved over the rim without a release.
                // It takes the top cereal, corn flakes, and the bowl's counter drops back to 1.
                Player.Down(96.9f, -2.85f);
                Player.Move(rim.x, rim.y - 1);
                Assert.False(spoon.IsEmpty);
                Assert.Equal("SpoonCornFlakes", spoon.srCereals.sprite.name);
                Assert.Equal(1, bowl.CounterState);

                // Still held, the spoon is emptied as it passes the mouth.
                Player.Move(mouth.x, mouth.y - 1);
                Assert.True(spoon.IsEmpty);
                Player.Up();
                // Within 0.4 s the bowl thrown in the bin is empty. A new pour then starts again
                // at counter 1 and level 0.
                Game.Carry("Bowl1", Game.At("Bin"));
                Player.Wait(0.4f);
                Assert.True(bowl.IsEmpty);
                Game.Carry("CornFlakesBox", Game.At("Bowl1Holder"));
                Assert.Equal(1, bowl.CounterState);
                Assert.Equal("CornFlakesLevel0", bowl.srCereals.sprite.name);
            }
        }

        [Fact]
        public void FoodIsBittenEveryThreeQuartersOfASecondAndGoneOnRelease()
        {
            using (Game g = Game.Inside(84, 70, 1))
            {
                EdibleFood apple = Game.Find("Apple").GetComponent<EdibleFood>();
                Vector3 mouth = Game.At("KidMouth");
                // The apple is held at the mouth. The first bite lands between 0.7 s and 0.8 s,
                // shown by the Apple1 sprite and "Crunch 1".
                Player.Down(92.2f, -2.75f);
                Player.Move(mouth.x, mouth.y - 1);
                g.Sounds();
                Player.Wait(0.7f);
                Assert.Equal("Apple0", apple.sr.sprite.name);
                Player.Wait(0.1f);
                Assert.Equal("Apple1", apple.sr.sprite.name);
                Assert.Equal(new[] { "Crunch 1" }, g.Sounds());
                Player.Wait(3);
                // Within 3 more seconds the second and third bites are logged and the sprite
                // object is inactive, but the Apple object lasts until release.
                Assert.Equal(new[] { "Crunch 2", "Crunch 3" }, g.Sounds());
                Assert.False(apple.sr.gameObject.activeSelf);
                Assert.NotNull(Game.Find("Apple"));
                Player.Up();
                Assert.Null(Game.Find("Apple"));

                // The cake spoon takes a slice at the cake and leaves a "CakeSlice(Clone)" object
                // on Plate1Holder.
                Game.Carry("CakeSpoon", Game.At("CakeHolder"));
                Player.Wait(1);
                Game.Carry("CakeSpoon", Game.At("Plate1Holder"));
                Transform plate = Game.Find("Plate1").transform, slice = Game.Find("CakeSlice(Clone)").transform;
                Assert.Equal("Plate1Holder", slice.parent.name);
                // Dropped at (87, 0.5), the plate falls. Its position is the same after 1.5 s and
                // after 2.5 s, with y below 0, so it has landed.
                Game.Carry("Plate1", new Vector3(87, 0.5f, 0));
                Player.Wait(1.5f);
                Vector3 landed = plate.position;
                Player.Wait(1);
                Assert.Equal(landed, plate.position);
                Assert.True(landed.y < 0);

                // The slice is picked 0.25 above its pivot and held 0.75 below the mouth. After
                // 2.5 s its third bite is logged, and it is destroyed on release.
                Player.Down(slice.position.x, slice.position.y + 0.25f);
                Player.Move(mouth.x, mouth.y - 0.75f);
                Player.Wait(2.5f);
                Assert.Contains("Crunch 3", g.Sounds());
                Player.Up();
                Assert.Null(Game.Find("CakeSlice(Clone)"));
            }
        }

        [Fact]
        public void APlateThrownInTheBinComesBackIntoTheCloset()
        {
            using (Game g = Game.Inside(84, 70, 1))
            {
                Transform plate = Game.Find("Plate1").transform;
                // The plate thrown in the bin logs the bin opening.
                Game.Carry("Plate1", Game.At("Bin"));
                Assert.Contains("Bathroom Bin Open", g.Sounds());
                Player.Wait(0.5f);

                // Within 0.5 s the plate is back on PlatePivot0 with full alpha and unit scale,
                // and the bin has closed.
                Assert.Equal("PlatePivot0", plate.parent.name);
                Assert.Equal(1f, plate.GetComponent<SpriteRenderer>().color.a);
                Assert.Equal(Vector3.one, plate.localScale);
                Assert.Contains("Bathroom Bin Close", g.Sounds());
                Player.Wait(25);
                // After 25 s no "Plate(Clone)" exists, so the same plate object is reused and no
                // new one is made.
                Assert.Null(Game.Find("Plate(Clone)"));

                // Pressing at (93.5, 2.1) takes the plate off its pivot, and releasing at x 95
                // leaves it free there.
                Player.Down(93.5f, 2.1f);
                Player.Move(95, 2.1f);
                Player.Up();
                Assert.Null(plate.parent);
                Assert.Equal(95f, plate.position.x, 1);
            }
        }

        [Fact]
        public void ThrowawaysAreDestroyedAndTheContainerMakesThemAgain()
        {
            using (Game g = Game.Inside(84, 70, 1))
            {
                Game.Carry("BananaPeel", Game.At("Bin"));
                Player.Wait(0.5f);
                // Within 0.5 s the peel is destroyed.
                Assert.Null(Game.Find("BananaPeel"));

                Player.Wait(25);
                // 25 s later a clone stands at (89.6, -2.85) under Trash with full alpha.
                GameObject again = Game.Find("BananaPeel(Clone)");
                Assert.Equal(new Vector3(89.6f, -2.85f, 0), again.transform.position);
                Assert.Equal("Trash", again.transform.parent.name);
                Assert.Equal(1f, again.GetComponent<SpriteRenderer>().color.a);
            }
        }

        [Fact]
        public void TheFridgeOpensWithItsHeartAndClosesALittleLater()
        {
            using (Game g = Game.Inside(84, 70, 1))
            {
                HeartType shown = HeartType.Summer;
                EventsManager.Instance.OnShowHeart += t => shown = t;
                // Tapping at (96.5, 3.6) opens the fridge: its inside is shown, the Fridge heart
                // is raised and the door Animator is in "open".
                Player.Tap(96.5f, 3.6f);
                Assert.True(Game.Find("FridgeInside").activeSelf);
                Assert.Equal(HeartType.Fridge, shown);
                Assert.Equal("open", Game.Find("FridgeDoor").GetComponent<Animator>().state);
                Assert.Contains("Fridge Open", g.Sounds());

                // A second tap does not close the fridge at once. Three frames later the inside is
                // hidden and the shelf collider is off.
                Player.Tap(96.5f, 3.6f);
                Assert.True(Game.Find("FridgeInside").activeSelf);
                Player.Step(3);
                Assert.False(Game.Find("FridgeInside").activeSelf);
                Assert.False(Game.Find("KitchenFridgeShelf").GetComponent<Collider2D>().enabled);
            }
        }
    
        [Fact]
        public void AMattressSnapsToAFreeSlotNearbyElseIsStackedInTheCloset()
        {
            using (Game g = Game.Room(Scene.Bathroom, 29.4f))
            {
                Transform bed = Game.Find("Bed1").transform;
                // Dropped near (31.5, -3.4), Bed1 snaps into Slot1 at x 31.
                Game.Carry("Bed1", new Vector3(31.5f, -3.4f, 0));
                Assert.Equal("Slot1", bed.parent.name);
                Assert.Equal(31f, bed.position.x, 2);
                Assert.Contains("Bed Place on Floor", g.Sounds());

                // Dropped at x 35.6, Bed1 goes to ClosetPivot1 instead, rolled up, and its
                // PickController is disabled.
                Game.Carry("Bed1", new Vector3(35.6f, -3.4f, 0));
                Assert.Equal("ClosetPivot1", bed.parent.name);
                Assert.True(bed.GetComponent<PickController>().Disabled);
                Assert.Equal("Bed1Rolled", bed.GetComponent<SpriteRenderer>().sprite.name);

                // A press at (24, 1) takes Bed1 back out before any move. Released at (34, -4.4),
                // it snaps into Slot2 while Bed2 stays on ClosetPivot0.
                Player.Down(24, 1);
                Assert.Null(bed.parent);
                Player.Move(34, -4.4f);
                Player.Up();
                Assert.Equal("Slot2", bed.parent.name);
                Assert.Equal("ClosetPivot0", Game.Find("Bed2").transform.parent.name);
            }
        }

        [Fact]
        public void TheToiletFlushesWhatIsThrownIn()
        {
            using (Game g = Game.Bathroom())
            {
                // Toilet paper carried to WCBin logs a flush and is destroyed within 0.5 s.
                Game.Carry("ToiletPaper", Game.At("WCBin"));
                Assert.Contains("Bathroom - Toilet Flush", g.Sounds());
                Player.Wait(0.5f);
                Assert.Null(Game.Find("ToiletPaper"));
            }
        }
    }
}
