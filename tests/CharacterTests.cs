/*
 * Exercises characters and PickController in the inside rooms: sleeping and standing, dressing,
 * the toilet and its stall, kids held in hands, seats and the car, changing room through a
 * navigator, and blankets and masks. Most tests start from Game.Bedroom or Game.Bathroom, press
 * and drag at fixed world coordinates with Player, then check parents, sprite names, rotations,
 * scales, collider states and logged sounds. Game.Sounds returns the log and also clears it, so a
 * bare g.Sounds() call throws away earlier sounds and later asserts see only new ones.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Zalmera.Example;

namespace Zalmera.Tests
{
    public class CharacterTests
    {
        /// <summary>The inside room, scrolled to the bedroom.</summary>
        static Character Person(string name) { return Game.Find(name).GetComponent<Character>(); }

        [Fact]
        public void ACharacterSleepsOnTheMattressStandsUpAndIsDressed()
        {
            using (Game g = Game.Bedroom())
            {
                Character dad = Person("Dad");
                // The asserts on dad show that a press at (73, -2) picks up Dad; he is dropped on
                // the mattress at (60.5, -2.5).
                Player.Drag(73, -2, 60.5f, -2.5f);

                Assert.Equal("Matress", dad.transform.parent.name);
                Assert.Equal("DadSleep", dad.srBody.sprite.name);
                // Lying down is a 90° z turn of the whole character, compared to two decimals.
                Assert.Equal(90f, dad.transform.eulerAngles.z, 2);
                Assert.Contains(g.Sounds(), s => s.StartsWith("Baby Sleep "));
                // After 0.2 s on the mattress the blanket's collider is on, the uniform's collider
                // is off and the left hand is inactive, so a sleeper accepts a blanket but no
                // clothes or held objects.
                Player.Wait(0.2f);
                Assert.True(dad.phBlanket.GetComponent<Collider2D>().enabled);
                Assert.False(dad.phUniform.GetComponent<Collider2D>().enabled);
                Assert.False(dad.phLeftHand.gameObject.activeSelf);

                // Pressing just above the mattress at (60.5, -2.2) lifts Dad again. Standing gives
                // back the DadStand sprite, a 0° rotation and the uniform collider.
                Player.Drag(60.5f, -2.2f, 66, -2);
                Player.Wait(0.2f);
                Assert.Equal("DadStand", dad.srBody.sprite.name);
                Assert.Equal(0f, dad.transform.eulerAngles.z, 2);
                Assert.True(dad.phUniform.GetComponent<Collider2D>().enabled);

                // Starting at None makes the Cloth check below prove that OnAttached fired for the
                // shirt.
                AttachedObjType worn = AttachedObjType.None;
                dad.OnAttached += (type, sprite) => worn = type;
                Vector3 at = dad.phUniform.position;
                // The shirt lying at (61, -3) is dropped one unit below the uniform point.
                Player.Drag(61, -3, at.x, at.y - 1);

                Cloth shirt = Game.Find("Shirt").GetComponent<Cloth>();
                Assert.Equal("DadUniform", shirt.transform.parent.name);
                // Once worn, the shirt switches to its ShirtStand sprite and keeps a unit local
                // scale on Dad.
                Assert.Equal("ShirtStand", shirt.GetComponent<SpriteRenderer>().sprite.name);
                Assert.Equal(AttachedObjType.Cloth, worn);
                Assert.Equal(Vector3.one, shirt.transform.localScale);
            }
        }

        [Fact]
        public void ASecondClothInTheSlotDropsTheFirstToTheFeetAndScalesByWearer()
        {
            using (Game g = Game.Bedroom())
            {
                Character dad = Person("Dad");
                Vector3 at = dad.phUniform.position;
                Player.Drag(61, -3, at.x, at.y - 1);
                // Discards the sounds of the first dressing, so the "Clothes Drop " check sees
                // only the swap.
                g.Sounds();
                Player.Drag(62.5f, -3, at.x, at.y - 1);

                Transform dress = Game.Find("Dress").transform, shirt = Game.Find("Shirt").transform;
                Assert.Equal("DadUniform", dress.parent.name);
                // The dress on Dad is scaled 1.05, against 1 for the shirt in the first test, so
                // the scale depends on the cloth as well as the wearer.
                Assert.Equal(1.05f, dress.localScale.x, 3);
                // The replaced shirt loses its parent.
                Assert.Null(shirt.parent);
                Assert.Contains(g.Sounds(), s => s.StartsWith("Clothes Drop "));
                // Within 0.5 s the dropped shirt has its loose "Shirt" sprite and lies at Dad's
                // GetYPosAtBottom height, to one decimal.
                Player.Wait(0.5f);
                Assert.Equal("Shirt", shirt.GetComponent<SpriteRenderer>().sprite.name);
                Assert.Equal(dad.GetComponent<PickController>().GetYPosAtBottom, shirt.position.y, 1);

                Player.Drag(73, -1, 64.8f, -1);
                // With Dad moved to x 64.8 and typed MALE, the same shirt put back in the slot is
                // scaled 0.93 instead of 1.
                Person("Dad").Type = CharacterType.MALE;
                Player.Drag(shirt.position.x, shirt.position.y, 64.8f, -3);
                Assert.Equal("DadUniform", shirt.parent.name);
                Assert.Equal(0.93f, shirt.localScale.x, 3);
            }
        }

        [Fact]
        public void TheToiletSitsAndShrinksMaleThenFartsUnlessPickedUp()
        {
            using (Game g = Game.Bathroom())
            {
                Character grandpa = Person("Grandpa");
                // Grandpa, dragged from (15, -2) onto the toilet, sits on WCNannyHolder with the
                // GrandpaSit sprite and shrinks to 0.89.
                Player.Drag(15, -2, 6, -2.2f);
                Assert.Equal("WCNannyHolder", grandpa.transform.parent.name);
                Assert.Equal("GrandpaSit", grandpa.srBody.sprite.name);
                Assert.Equal(0.89f, grandpa.transform.localScale.x, 3);
                g.Sounds();

                // The waits bracket the fart: none in the first 1.4 s on the seat, and exactly one
                // "Fart - " sound by 1.6 s.
                Player.Wait(1.4f);
                Assert.Empty(g.Sounds());
                Player.Wait(0.2f);
                Assert.Single(g.Sounds(), s => s.StartsWith("Fart - "));

                // Grandpa is lifted off and seated again. A press after 1 s, held for one more
                // second, spans the 1.6 s mark, and no fart is logged. While he is held his scale
                // is back to 1.
                Player.Drag(6, -2, 15, -2);
                Player.Drag(15, -2, 6, -2.2f);
                Player.Wait(1);
                Player.Down(6, -2);
                Player.Wait(1);
                Player.Up();
                Assert.DoesNotContain(g.Sounds(), s => s.StartsWith("Fart"));
                Assert.Equal(1f, grandpa.transform.localScale.x, 3);
            }
        }

        [Fact]
        public void TheClosedStallHidesTheToiletAndWhoSitsOnIt()
        {
            using (Game g = Game.Bathroom())
            {
                Player.Drag(15, -2, 6, -2.2f);
                // Tapping at (4, -1.5) closes the stall. The toilet, its holder, the tissue box
                // and the sitter's BoxCollider2D are all disabled.
                Player.Tap(4, -1.5f);
                Assert.Contains("Toilet Stall Door Close", g.Sounds());
                Assert.False(Game.Find("WCNanny").GetComponent<Collider2D>().enabled);
                Assert.False(Game.Find("WCNannyHolder").GetComponent<Collider2D>().enabled);
                Assert.False(Game.Find("WCTissueBox").GetComponent<Collider2D>().enabled);
                Assert.False(Game.Find("Grandpa").GetComponent<BoxCollider2D>().enabled);
                Player.Wait(0.5f);
                Assert.False(Game.Find("StallDoorOpen").activeSelf);
                // A drag from the toilet while the stall is shut leaves Grandpa where he is,
                // because his collider is off.
                Player.Drag(6, -1.5f, 15, -1.5f);
                Assert.Equal("WCNannyHolder", Game.Find("Grandpa").transform.parent.name);

                // Tapping again opens the stall, turns Grandpa's collider back on and shows
                // StallDoorOpen.
                Player.Tap(4, -1.5f);
                Assert.Contains("Toilet Stall Door Open", g.Sounds());
                Assert.True(Game.Find("Grandpa").GetComponent<BoxCollider2D>().enabled);
                Assert.True(Game.Find("StallDoorOpen").activeSelf);
                // After the stall reopens, the same drag reaches Grandpa again, and his left hand
                // then takes the baby.
                Player.Drag(6, -1.5f, 15, -1.5f);
                Player.Wait(0.5f);
                Game.Carry("Baby", Game.At("GrandpaLeftHand"));
                Assert.Equal("GrandpaLeftHand", Game.Find("Baby").transform.parent.name);
            }
        }

        [Fact]
        public void AToddlerLeansTowardANannysHandAndSitsInHerArmButNotInAToddlers()
        {
            using (Game g = Game.Bedroom())
            {
                Transform toddler = Game.Find("Toddler").transform;
                Vector3 hand = Game.Find("NannyRightHand").transform.position;
                // While held over the Nanny's right hand, before release, the toddler leans by 15°
                // of z rotation.
                Player.Down(66, -2.7f);
                Player.Move(hand.x, hand.y);
                Assert.Equal(15f, toddler.eulerAngles.z, 2);
                Player.Up();

                Assert.Equal("NannyRightHand", toddler.parent.name);
                // Seated in the hand, the toddler sits 0.3 above the hand's pivot in local space.
                Assert.Equal(0.3f, toddler.localPosition.y, 2);

                Transform baby = Game.Find("Baby").transform;
                // The baby is placed by setting its position directly, with no drag.
                baby.position = new Vector3(68, -2.7f, 0);
                Player.Drag(toddler.position.x, toddler.position.y, 64, -2.7f);
                Vector3 other = Game.Find("ToddlerLeftHand").transform.position;
                // A baby dropped on a toddler's hand stays unparented, so toddlers' hands do not
                // hold.
                Player.Drag(68, -2.7f, other.x, other.y);
                Assert.Null(baby.parent);
                Player.Wait(0.2f);
                Vector3 left = Game.Find("NannyLeftHand").transform.position;
                // Aimed 0.1 right of the Nanny's left hand, the baby sits in it with a local z of
                // 345°, which is -15° modulo 360.
                Player.Drag(other.x, other.y, left.x + 0.1f, left.y);
                Assert.Equal("NannyLeftHand", baby.parent.name);
                Assert.Equal(345f, baby.localEulerAngles.z, 2);
            }
        }

        [Fact]
        public void SeatsSitAndTheCarIsPushedFromAbove()
        {
            using (Game g = Game.Bedroom())
            {
                Character toddler = Person("Toddler");
                // Dropped at (63.5, -2), the toddler sits on the Horse with the ToddlerSit sprite.
                Player.Drag(66, -2.7f, 63.5f, -2);
                Assert.Equal("ToddlerSit", toddler.srBody.sprite.name);
                Assert.Equal("Horse", toddler.transform.parent.name);
                Player.Wait(0.2f);

                Transform car = Game.Find("Car").transform;
                Vector3 seat = Game.Find("CarSeat").transform.position;
                // Picked from the horse's top at (63.5, -1.2), the toddler moves to CarSeat and
                // still sits.
                Player.Drag(63.5f, -1.2f, seat.x, seat.y);
                Assert.Equal("CarSeat", toddler.transform.parent.name);
                Assert.Equal("ToddlerSit", toddler.srBody.sprite.name);

                Vector3 spot = Game.Find("CarDirection").transform.position;
                // Dad is held just left of CarDirection at height -0.8, and over 0.2 s the car
                // moves right.
                Player.Down(73, -2);
                Player.Move(spot.x - 0.2f, -0.8f);
                float x = car.position.x;
                Player.Wait(0.2f);
                Assert.True(car.position.x > x);
                // Moved 0.3 to the right of the car, Dad makes it move left, so the push follows
                // the side he is on.
                Player.Move(car.position.x + 0.3f, -0.8f, 1);
                x = car.position.x;
                Player.Wait(0.2f);
                Assert.True(car.position.x < x);
                Player.Up();
                // Released after pushing, Dad is left with no parent.
                Assert.Null(Game.Find("Dad").transform.parent);
            }
        }

        [Fact]
        public void ACharacterHeldOverANavigatorForASecondChangesRoom()
        {
            using (Game g = Game.Inside())
            {
                // Dad is first placed at (88, -2) so that the press there picks him.
                Game.Find("Dad").transform.position = new Vector3(88, -2, 0);
                Player.Down(88, -2);
                Player.Move(91.5f, 0.5f);
                // The two waits bracket the switch: after 0.5 s of holding over the navigator the
                // scene is still Inside, and by 1.2 s it is Yard.
                Player.Wait(0.5f);
                Assert.Equal(Scene.Inside, g.world.screen.SelectedScene);
                Player.Wait(0.7f);
                Assert.Equal(Scene.Yard, g.world.screen.SelectedScene);
                Player.Up();
            }
        }

        [Fact]
        public void PickingASleeperTakesTheBlanketOffAndTheBobMaskShowsItsHeart()
        {
            using (Game g = Game.Bedroom())
            {
                // The toddler goes to the mattress and the blanket is dragged from (68, -3.2) onto
                // them, so it lies on ToddlerBlanketSpot with the BlanketLaid sprite.
                Player.Drag(66, -2.7f, 60.5f, -2.5f);
                Player.Wait(0.2f);
                Player.Drag(68, -3.2f, 60.5f, -3.2f);
                Player.Wait(0.2f);
                Blanket blanket = Game.Find("Blanket3").GetComponent<Blanket>();
                Assert.Equal("ToddlerBlanketSpot", blanket.transform.parent.name);
                Assert.Equal("BlanketLaid", blanket.sr.sprite.name);

                g.Sounds();
                // Pressing the sleeper is enough: before any release the blanket is unparented,
                // takes back its own sprite and logs a "Clothes Drop " sound.
                Player.Down(60.5f, -2.2f);
                Assert.Null(blanket.transform.parent);
                Assert.Equal("Blanket3", blanket.sr.sprite.name);
                Assert.Contains(g.Sounds(), s => s.StartsWith("Clothes Drop "));
                Player.Up();

                HeartType shown = HeartType.Summer;
                EventsManager.Instance.OnShowHeart += t => shown = t;
                Vector3 mask = Game.Find("DadMask").transform.position;
                // The bobMask, dragged from (64.5, -3.2) to one below DadMask, attaches there,
                // raises the BehindMask heart and logs "Mask Put On".
                Player.Drag(64.5f, -3.2f, mask.x, mask.y - 1);
                Assert.Equal(HeartType.BehindMask, shown);
                Assert.Equal("DadMask", Game.Find("bobMask").transform.parent.name);
                Assert.Contains("Mask Put On", g.Sounds());
            }
        }
    }
}
