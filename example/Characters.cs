/*
 * Builds the characters and clothing, and the bedroom and toilet rooms that use them. Person
 * assembles a pickable character from a body sprite and child holders for uniform, mask, hat,
 * hands, mouth and blanket, plus three poses made by Pose; other rooms call it too. The tags in
 * CharacterTargets and ToddlerTargets name the drop spots a character may land on, and the rooms
 * create holders carrying those tags. Clothing makes a folded garment whose target is a uniform
 * holder or the wardrobe rail.
 */
using UnityEngine;

namespace Zalmera.Example
{
    /// <summary>The characters, their clothes and the spots they sit, sleep and ride on.</summary>
    public partial class World
    {
        /// <summary>The holders a character may be dropped on; the toddler also takes the potty and a nanny's hands.</summary>
        public const string CharacterTargets = "MatressPlaceHolder,HorsePlaceHolder,CarPlaceHolder,CarDirectionPlaceHolder,WCNannyPlaceHolder,Navigator,"
            + "DrumsPlaceHolder,KeyboardPlaceHolder,GuitarPlaceHolder,KidPlaceHolder,SwingPlaceHolder,SeesawPlaceHolder,DuckPlaceHolder,"
            + "SliderPlaceHolder,RockingChairPlaceHolder";
        /// <summary>
        /// Toddlers get every character target, plus both toilet holders and the hand holders that
        /// every Person carries.
        /// </summary>
        public const string ToddlerTargets = CharacterTargets + ",WCToddlerPlaceHolder,PottyToddlerPlaceHolder,LeftHandPlaceHolder,RightHandPlaceHolder";

        static CharacterPositions Pose(string body, float width, float height, float dy)
        {
            // Offsets are measured from the pose's centre shifted by dy. For a standing adult (1.2
            // × 3, dy 0), h is 1.5, so the mask goes to 1.125, the hat to 1.425, the mouth to 0.9,
            // and the hands to x ±0.6.
            float h = height / 2;
            return new CharacterPositions
            {
                body = new Sprite(body, width, height),
                uniformPos = new Vector2(0, dy),
                maskPos = new Vector2(0, h * 0.75f + dy),
                hatPos = new Vector2(0, h * 0.95f + dy),
                leftHandPos = new Vector2(-width / 2, dy),
                rightHandPos = new Vector2(width / 2, dy),
                mouthPos = new Vector2(0, h * 0.6f + dy),
            };
        }

        /// <summary>A character: body sprite, its placeholders, its three poses, PickController and Character.</summary>
        public static Character Person(string name, Transform parent, float x, float y, CharacterType type, string tag, string uniformTag)
        {
            // Toddlers are 0.8 × 1.6 and every other type 1.2 × 3. These sizes drive the sprite,
            // the poses and the holder boxes below.
            float w = type == CharacterType.Toddler ? 0.8f : 1.2f, h = type == CharacterType.Toddler ? 1.6f : 3;
            GameObject go = Build.Obj(name, parent, x, y, tag, Build.Pick);
            SpriteRenderer body = Build.Sprite(go, name + "Stand", w, h);
            go.AddComponent<PolygonCollider2D>();
            PickController pc = go.AddComponent<PickController>();
            // As in Build.Prop, the box is made a trigger while the polygon stays the solid shape.
            go.GetComponent<BoxCollider2D>().isTrigger = true;
            pc.isCharacter = true;
            pc.MainSprite = body;
            pc.targetTag = type == CharacterType.Toddler ? ToddlerTargets : CharacterTargets;
            // These are the same interact layers Build.Prop uses: the default layer and Freeze.
            pc.interactLayers = (1 << 0) | (1 << Build.Freeze);
            pc.setOrderAtStart = true;

            Character c = go.AddComponent<Character>();
            c.Type = type;
            c.srBody = body;
            c.StandUpPosition = Pose(name + "Stand", w, h, 0);
            // The sitting pose is 80 percent as tall and lowered by 0.2. For an adult, h becomes
            // 1.2, so the mask goes to 0.7 and the mouth to 0.52.
            c.SitDownPosition = Pose(name + "Sit", w, h * 0.8f, -0.2f);
            c.SleepPosition = Pose(name + "Sleep", w, h, 0);
            // The holders are placed from the standing pose only, at its mask, hat and mouth
            // heights.
            CharacterPositions p = c.StandUpPosition;
            // The uniform, mask and hat holders pass acceptMultiObjs true; the hand, mouth and
            // blanket holders keep the default of one object.
            c.phUniform = Build.Holder(name + "Uniform", go.transform, 0, 0, w, h / 2, uniformTag, true, true).transform;
            c.phMask = Build.Holder(name + "Mask", go.transform, 0, p.maskPos.y, 0.5f, 0.4f, "MaskPlaceHolder", true, true).transform;
            c.phHat = Build.Holder(name + "HatSpot", go.transform, 0, p.hatPos.y, 0.6f, 0.4f, "HatPlaceHolder", true, true).transform;
            c.phLeftHand = Build.Holder(name + "LeftHand", go.transform, -w / 2, 0, 0.4f, 0.4f, "LeftHandPlaceHolder").transform;
            c.phRightHand = Build.Holder(name + "RightHand", go.transform, w / 2, 0, 0.4f, 0.4f, "RightHandPlaceHolder").transform;
            // Each hand's pivot sits 0.3 further out than its holder, which itself sits at the
            // body's edge, w/2 from centre.
            c.phLeftHand.GetComponent<PlaceHolder>().pivot.localPosition = new Vector3(-0.3f, 0, 0);
            c.phRightHand.GetComponent<PlaceHolder>().pivot.localPosition = new Vector3(0.3f, 0, 0);
            c.phMouth = Build.Holder(name + "Mouth", go.transform, 0, p.mouthPos.y, 0.3f, 0.3f, "MouthPlaceHolder").transform;
            Build.Sprite(c.phMouth.gameObject, name + "Mouth", 0.3f, 0.1f);
            // The mouth holder gets its own thin 0.3 × 0.1 sprite and has setSortingOrder turned
            // on.
            c.phMouth.GetComponent<PlaceHolder>().setSortingOrder = true;
            c.phBlanket = Build.Holder(name + "BlanketSpot", go.transform, 0, 0, w, h / 2, "BlanketPlaceHolder").transform;
            // The blanket holder's collider starts disabled.
            c.phBlanket.GetComponent<Collider2D>().enabled = false;
            // CharacterClothing is handed the same uniform holder transform as Character.
            go.AddComponent<CharacterClothing>().phUniform = c.phUniform;
            return c;
        }

        public Cloth Clothing(string name, Transform parent, float x, float y, Cloth.ClothType type, string tag)
        {
            // The garment can go onto the holder named by tag or onto the wardrobe rail, whose
            // WardrobePlaceHolder tag Bedroom sets.
            PickController pc = Build.Prop(name, parent, x, y, 0.8f, 0.5f, tag + ",WardrobePlaceHolder");
            Cloth cloth = pc.gameObject.AddComponent<Cloth>();
            cloth.type = type;
            cloth.Tag = tag;
            // The folded sprite is the prop's own sprite. The stand, sit, sleep and hang shapes
            // are new sprites named after the garment.
            cloth.folded = pc.MainSprite.sprite;
            cloth.stand = new Sprite(name + "Stand", 1, 1.4f);
            cloth.sit = new Sprite(name + "Sit", 1, 1.1f);
            cloth.sleep = new Sprite(name + "Sleep", 1.4f, 1);
            cloth.hang = new Sprite(name + "Hang", 1, 1.6f);
            // Each pair puts a zero or offset vector first and a size second. The folded pair
            // repeats the prop's 0.8 × 0.5 box, and the hang pair is 1 × 1.6 with -0.6 on y.
            cloth.foldedBoxColl = new[] { Vector2.zero, new Vector2(0.8f, 0.5f) };
            cloth.standBoxColl = new[] { Vector2.zero, new Vector2(1, 1.4f) };
            cloth.hangBoxColl = new[] { new Vector2(0, -0.6f), new Vector2(1, 1.6f) };
            return cloth;
        }

        void Bedroom(Transform r)
        {
            Person("Nanny", r, 58, -2, CharacterType.Nanny, "Nanny", "NannyUniformPlaceHolder");
            Person("Toddler", r, 66, -2.7f, CharacterType.Toddler, "Toddler", "ToddlerUniformPlaceHolder");
            Person("Dad", r, 73, -2, CharacterType.Male, "Male", "MaleUniformPlaceHolder");

            // The mattress and horse holders carry character target tags. Their pivots at 0.3 and
            // 0.8 set how high a dropped character rests.
            PlaceHolder matress = Build.Holder("Matress", r, 60.5f, -2.5f, 3, 1, "MatressPlaceHolder", true);
            matress.pivot.localPosition = new Vector3(0, 0.3f, 0);
            PlaceHolder horse = Build.Holder("Horse", r, 63.5f, -2, 1.5f, 1.5f, "HorsePlaceHolder", true);
            horse.pivot.localPosition = new Vector3(0, 0.8f, 0);

            // The car takes no collider itself. Its seat and the tall 1 × 3 CarDirection box 2
            // above it both carry tags from CharacterTargets.
            GameObject car = Build.Obj("Car", r, 70, -3.2f, "Untagged");
            Build.Sprite(car, "Car", 3, 1.5f, 300);
            car.AddComponent<ShopCar>();
            PlaceHolder seat = Build.Holder("CarSeat", car.transform, -0.5f, 0.3f, 1, 1, "CarPlaceHolder", true);
            seat.pivot.localPosition = new Vector3(0, 0.8f, 0);
            Build.Holder("CarDirection", car.transform, 0, 2, 1, 3, "CarDirectionPlaceHolder", true);

            // The rail carries the WardrobePlaceHolder tag on the Interact layer that every
            // Clothing prop lists, with a pivot 0.7 above it.
            GameObject rail = Build.Obj("WardrobeRail", r, 68.25f, 2.5f, "WardrobePlaceHolder", Build.Interact);
            Build.Box(rail, 3, 1.5f, true);
            Build.Obj("RailPivot", rail.transform, 0, 0.7f);

            Clothing("Shirt", r, 61, -3, Cloth.ClothType.Male, "MaleUniformPlaceHolder");
            Clothing("Dress", r, 62.5f, -3, Cloth.ClothType.Female, "MaleUniformPlaceHolder");

            PickController mask = Build.Prop("bobMask", r, 64.5f, -3.2f, 0.5f, 0.4f, "MaskPlaceHolder");
            // build.Clip adds "Mask Put On" to build's list, or returns the existing clip of that
            // name.
            mask.gameObject.AddComponent<CharacterMask>().clip = build.Clip("Mask Put On");
            Build.Prop("Cap", r, 65.5f, -3.2f, 0.6f, 0.4f, "HatPlaceHolder").gameObject.AddComponent<Hat>();
            PickController blanket = Build.Prop("Blanket3", r, 68, -3.2f, 1, 0.4f, "BlanketPlaceHolder");
            Blanket b = blanket.gameObject.AddComponent<Blanket>();
            b.sr = blanket.MainSprite;
            // State 0 is the folded prop sprite; state 1 is a wider 2.4 × 1 laid-out sprite.
            b.stateSprites = new[] { blanket.MainSprite.sprite, new Sprite("BlanketLaid", 2.4f, 1) };

            build.AddClips(1, "Baby Sleep 1", "Baby Sleep 2", "Baby Sleep 3", "Clothes Drop 1", "Clothes Drop 2",
                "Fart - 1", "Fart - 2", "Fart - 3", "Blanket Put On", "Toilet Stall Door Open", "Toilet Stall Door Close");
        }

        void Toilets(Transform r)
        {
            // Mattresses looks this object up by the name WCNanny under the same root to put the
            // toilet bin inside it.
            GameObject wc = Build.Obj("WCNanny", r, 6, -2.8f);
            Build.Sprite(wc, "WC", 1.2f, 1.4f, 100);
            BoxCollider2D wcBox = Build.Box(wc, 1.2f, 1.4f, true);
            // The nanny holder sits inside the WC with its pivot 0.6 up. The toddler WC and potty
            // below use tags that only ToddlerTargets lists.
            PlaceHolder wcHolder = Build.Holder("WCNannyHolder", wc.transform, 0, 0.2f, 1.2f, 1, "WCNannyPlaceHolder", true);
            wcHolder.pivot.localPosition = new Vector3(0, 0.6f, 0);
            PlaceHolder wcToddler = Build.Holder("WCToddler", r, 10, -3, 1, 0.8f, "WCToddlerPlaceHolder", true);
            wcToddler.pivot.localPosition = new Vector3(0, 0.4f, 0);
            PlaceHolder potty = Build.Holder("Potty", r, 13, -3.2f, 0.8f, 0.6f, "PottyToddlerPlaceHolder", true);
            potty.pivot.localPosition = new Vector3(0, 0.5f, 0);

            GameObject tissues = Build.Obj("WCTissueBox", r, 8, -1, "TissuePlaceHolder", Build.Interact);
            BoxCollider2D tissueBox = Build.Box(tissues, 0.6f, 0.6f, true);

            // The stall door is pickable, but disableMove keeps it in place. The Animator is added
            // before Door takes it through GetComponent.
            GameObject stall = Build.Obj("StallDoor", r, 4, -1.5f, "Untagged", Build.Pick);
            Build.Sprite(stall, "StallDoor", 1, 4, 150);
            Build.Box(stall, 1, 4, true);
            stall.AddComponent<PickController>().disableMove = true;
            stall.AddComponent<Animator>();
            Door door = stall.AddComponent<Door>();
            door.IsOpen = true;
            door.anim = stall.GetComponent<Animator>();
            // The open-door sprite is a child 0.8 to the left, one sorting step above the door's
            // 150.
            Build.Sprite(Build.Obj("StallDoorOpen", stall.transform, -0.8f, 0), "StallDoorOpen", 0.4f, 4, 151);
            WCDoor wcDoor = stall.AddComponent<WCDoor>();
            wcDoor.WC = wcBox;
            wcDoor.WCHolder = wcHolder.GetComponent<BoxCollider2D>();
            // WCDoor gets the WC's box, the nanny holder's box and the tissue box.
            wcDoor.tissueSpawner = tissueBox;

            Person("Grandpa", r, 15, -2, CharacterType.MALE, "Male", "MaleUniformPlaceHolder");
            Person("Baby", r, 11.5f, -2.7f, CharacterType.Toddler, "Toddler", "ToddlerUniformPlaceHolder");
            Clothing("Bathrobe", r, 2, -3, Cloth.ClothType.Male, "MaleUniformPlaceHolder");
            // This object holds the toilet paper template that Throwaway gives to the litter
            // container.
            GameObject prefabs = new GameObject("BathroomPrefabs");
            prefabs.isPrefab = true;
            Throwaway("BathroomLitter", "ToiletPaper", r, prefabs.transform, 8.5f, 0.4f);
        }
    }
}
