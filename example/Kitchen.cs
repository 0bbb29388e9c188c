/*
 * Builds the kitchen side of the inside room and the mattress closet, with one helper per kind of
 * kitchen prop. Kitchen lays out the counter, sink, drinks, cake, cereals, plates, bin, fridge and
 * baby items, calling Tap, Glass, Bottle, Bowl, CerealsBox, Plate, Throwaway and Bin. Objects that
 * can be made again are built twice: once in the room, and once under a prefab holder that an
 * ObjectsContainer or CakeSpoon keeps as a template. Mattresses looks up the WCNanny object that
 * Toilets creates under the same root, so Toilets has to run first.
 */
using UnityEngine;

namespace Zalmera.Example
{
    /// <summary>Food and drink on the inside room's kitchen side; bins, respawn and storage.</summary>
    public partial class World
    {
        /// <summary>
        /// These are shared targets for glasses and the spoon: the sink, a mouth, a bin and either
        /// hand.
        /// </summary>
        const string DrinkTargets = "SinkPlaceHolder,MouthPlaceHolder,GarbagePlaceHolder,LeftHandPlaceHolder,RightHandPlaceHolder";

        /// <summary>
        /// Makes a child named name at x, y under go and gives it a sprite of the same name.
        /// </summary>
        static SpriteRenderer Child(GameObject go, string name, float x, float y, float width, float height, int order = 0)
        {
            return Build.Sprite(Build.Obj(name, go.transform, x, y), name, width, height, order);
        }

        void Kitchen(Transform r)
        {
            // The counter is a solid surface tagged Collider, 7.4 wide around x 96.3, so it spans
            // about 92.6 to 100.
            Build.Sprite(Build.Surface("Counter", r, 96.3f, -0.1f, 7.4f, 0.2f), "Counter", 7.4f, 0.2f, 100);

            GameObject sink = Build.Obj("Sink", r, 97.5f, 0.4f);
            // This is the SinkPlaceHolder trigger, with its point child 0.3 up. Glasses, bottles
            // and the spoon list it as a target.
            Build.Spot("SinkHolder", sink.transform, 0, 0, 1.6f, 1, "SinkPlaceHolder", 0.3f);
            SinkTap hot = Tap("TapHot", sink.transform, -0.9f), cold = Tap("TapCold", sink.transform, 0.9f);
            // The taps point at each other, one 0.9 either side of the sink.
            hot.other = cold;
            cold.other = hot;

            Glass("Glass1", r, 93.2f);
            Glass("Glass2", r, 94);
            Bottle("MilkBottle", r, 95, LiquidType.Milk);
            Bottle("WaterBottle", r, 95.7f, LiquidType.Water);

            GameObject cake = Build.Obj("Cake", r, 99, 0.4f);
            Cake c = cake.AddComponent<Cake>();
            // Build.Sprites names the sprites Cake0 and Cake1. The renderer is then set to
            // sprites[0] so it holds the array's own instance rather than its separate Cake0.
            c.sprites = Build.Sprites("Cake", 2, 1, 0.8f);
            c.sr = Build.Sprite(cake, "Cake0", 1, 0.8f, 120);
            c.sr.sprite = c.sprites[0];
            // This CakePlaceHolder spot over the cake is what the cake spoon targets.
            Build.Spot("CakeHolder", cake.transform, 0, 0, 1, 0.8f, "CakePlaceHolder");

            Bowl("Bowl1", r, 93);
            Bowl("Bowl2", r, 94.2f);
            CerealsBox("CornFlakesBox", r, 95.4f, CerealsType.CornFlakes);
            CerealsBox("CircleFlakesBox", r, 96.2f, CerealsType.CircleFlakes);
            // With childSprite true, the sprite lives on a child, so srCereals is a grandchild
            // under that sprite object. It starts hidden.
            PickController spoon = Build.Prop("Spoon", r, 96.9f, -2.85f, 0.6f, 0.3f, "CerealsPlaceHolder," + DrinkTargets, true);
            Spoon sp = spoon.gameObject.AddComponent<Spoon>();
            sp.sr = spoon.MainSprite;
            sp.srCereals = Child(spoon.MainSprite.gameObject, "SpoonCereals", 0.2f, 0.05f, 0.3f, 0.1f);
            sp.srCereals.gameObject.SetActive(false);
            // The spoon's cereal sprites are in the same order as the two boxes: corn flakes, then
            // circle flakes.
            sp.cereals = new[] { new Sprite("SpoonCornFlakes", 0.3f, 0.1f), new Sprite("SpoonCircleFlakes", 0.3f, 0.1f) };

            GameObject prefabs = new GameObject("KitchenPrefabs");
            // Templates are kept under this object, flagged as a prefab and apart from r.
            prefabs.isPrefab = true;
            PickController slice = Build.Prop("CakeSlice", prefabs.transform, 0, 0, 0.4f, 0.6f, "PlatePlaceHolder,MouthPlaceHolder", true);
            // The slice template cannot be dragged, and both its colliders start disabled.
            slice.disableMove = true;
            EdibleFood sliceFood = slice.gameObject.AddComponent<EdibleFood>();
            sliceFood.sr = slice.MainSprite;
            sliceFood.sprites = Build.Sprites("CakeSlice", 3, 0.4f, 0.6f);
            sliceFood.sr.sprite = sliceFood.sprites[0];
            // One array of three crunch clips is shared by the cake slice and the apple.
            AudioClip[] bites = { build.Clip("Crunch 1"), build.Clip("Crunch 2"), build.Clip("Crunch 3") };
            sliceFood.clips = bites;
            slice.GetComponent<BoxCollider2D>().enabled = false;
            slice.GetComponent<PolygonCollider2D>().enabled = false;
            PickController cakeSpoon = Build.Prop("CakeSpoon", r, 97.6f, -2.85f, 0.6f, 0.3f, "CakePlaceHolder,PlatePlaceHolder,LeftHandPlaceHolder,RightHandPlaceHolder");
            CakeSpoon cs = cakeSpoon.gameObject.AddComponent<CakeSpoon>();
            cs.sr = cakeSpoon.MainSprite;
            // The cake spoon keeps the slice template's transform.
            cs.cakeSlicePrefab = slice.transform;

            GameObject dishes = Build.Obj("Dishes", r, 0, 0);
            // The room plates carry indexes 0 and 1, and the container's two templates carry the
            // same two indexes.
            Plate("Plate1", dishes.transform, 98.4f, -2.85f, 0);
            Plate("Plate2", dishes.transform, 92.6f, 0.15f, 1);
            dishes.AddComponent<ObjectsContainer>().childrenPrefabs = new[] { Plate("Plate", prefabs.transform, 0, 0, 0).transform,
                Plate("Plate", prefabs.transform, 0, 0, 1).transform };
            GameObject closet = Build.Obj("PlateCloset", dishes.transform, 93.5f, 2.5f, "ClosetPlatesPlaceHolder", Build.Interact);
            // The closet's world z is set to -1, as the mattress closet's is.
            closet.transform.position = new Vector3(93.5f, 2.5f, -1);
            Build.Box(closet, 1.6f, 1.2f, true);
            ClosetPlates cp = closet.AddComponent<ClosetPlates>();
            // Only objects tagged Plate, which Plate sets, are listed. The three pivots stack 0.4
            // apart.
            cp.tags = new[] { "Plate" };
            cp.pivots = new[] { Build.Obj("PlatePivot0", closet.transform, 0, -0.4f).transform,
                Build.Obj("PlatePivot1", closet.transform, 0, 0).transform, Build.Obj("PlatePivot2", closet.transform, 0, 0.4f).transform };
            PlaceHolder cph = closet.AddComponent<PlaceHolder>();
            cph.attach = true;
            cph.acceptMultiObjs = true;
            // The closet's own PlaceHolder accepts several objects and attaches them at the lowest
            // pivot.
            cph.pivot = cp.pivots[0];

            // This kitchen bin gets a sprite and lids, since isWC is false.
            Bin("Bin", r, 99.4f, -2.2f, false);
            Throwaway("Trash", "BananaPeel", r, prefabs.transform, 89.6f, 0.5f);

            // The fridge door is on the Pick layer and can be picked, but not moved.
            GameObject fridge = Build.Obj("FridgeDoor", r, 96.5f, 2.8f, "Untagged", Build.Pick);
            Build.Sprite(fridge, "FridgeDoor", 1.4f, 2.2f, 60);
            Build.Box(fridge, 1.4f, 2.2f, true);
            fridge.AddComponent<PickController>().disableMove = true;
            fridge.AddComponent<Animator>();
            // The inside sprite at order 50 lies under the door's 60.
            Child(fridge, "FridgeInside", 0, 0, 1.2f, 2, 50);
            GameObject shelf = Build.Surface("KitchenFridgeShelf", r, 96.5f, 2, 1.2f, 0.1f);
            FridgeShelf fridgeShelf = shelf.AddComponent<FridgeShelf>();
            fridgeShelf.parentGameObject = fridge.transform;
            fridgeShelf.defSortingOrder = 70;
            DoorFridge door = fridge.AddComponent<DoorFridge>();
            door.clips = new[] { build.Clip("Fridge Open"), build.Clip("Fridge Close") };
            door.shelfColliders = new[] { shelf.GetComponent<Collider2D>() };
            // The popsicle is a child of the door, nudged to z -0.01 and given order 70, the
            // shelf's defSortingOrder. setOrderAtStart is turned off after Prop turned it on.
            PickController pop = Build.Prop("Popsicle", fridge.transform, 0, -0.4f, 0.3f, 0.8f, "MouthPlaceHolder", true);
            pop.transform.localPosition += new Vector3(0, 0, -0.01f);
            pop.MainSprite.sortingOrder = 70;
            pop.setOrderAtStart = false;
            pop.gameObject.AddComponent<Popsticle>();

            PickController baby = Build.Prop("BabyBottle", r, 89.5f, -2.6f, 0.4f, 0.8f, "MouthPlaceHolder");
            MilkBootle mb = baby.gameObject.AddComponent<MilkBootle>();
            // The full sprite comes first and the empty one second.
            mb.sprites = new[] { baby.MainSprite.sprite, new Sprite("BabyBottleEmpty", 0.4f, 0.8f) };
            // The drinking clips ask for length 3. Clip uses a length only when it first creates a
            // name; if the name exists, the earlier length stays.
            mb.clips = new[] { build.Clip("Baby Drink 1", 3), build.Clip("Baby Drink 2", 3), build.Clip("Baby Drink 3", 3) };
            PickController pacifier = Build.Prop("Pacifier", r, 91, -2.85f, 0.3f, 0.3f, "MouthPlaceHolder", true);
            Pacifier pa = pacifier.gameObject.AddComponent<Pacifier>();
            pa.sr = pacifier.MainSprite;
            pa.stateSprites = new[] { pacifier.MainSprite.sprite, new Sprite("PacifierInMouth", 0.3f, 0.3f) };
            // The suck clips ask for 0.5; the others take Clip's default length of 1.
            pa.clips = new[] { build.Clip("Pacifier Drop"), build.Clip("Pacifier Pick"), build.Clip("Pacifier Suck 1", 0.5f), build.Clip("Pacifier Suck 2", 0.5f) };
            PickController napkin = Build.Prop("Napkin", r, 91.6f, -2.9f, 0.4f, 0.2f, "MouthPlaceHolder", true);
            Napkin n = napkin.gameObject.AddComponent<Napkin>();
            n.sr = napkin.MainSprite;
            // The napkin has three states: its prop sprite, a held sprite and a sprite for the
            // toddler.
            n.sprites = new[] { napkin.MainSprite.sprite, new Sprite("NapkinHeld", 0.4f, 0.4f), new Sprite("NapkinToddler", 0.4f, 0.4f) };
            PickController apple = Build.Prop("Apple", r, 92.2f, -2.75f, 0.5f, 0.5f, "MouthPlaceHolder,PlatePlaceHolder", true);
            EdibleFood food = apple.gameObject.AddComponent<EdibleFood>();
            food.sr = apple.MainSprite;
            food.sprites = Build.Sprites("Apple", 3, 0.5f, 0.5f);
            food.sr.sprite = food.sprites[0];
            food.clips = bites;

            Person("Kid", r, 87.8f, -2.2f, CharacterType.Toddler, "Toddler", "ToddlerUniformPlaceHolder");
            // "Water Running" was already made by Tap with length 1, so this call finds that clip
            // and adds nothing.
            build.AddClips(1, "Kitchen - Pour Drink", "Drinking from Container", "Kitchen - Pour Cereal", "Bathroom - Toilet Flush",
                "Bathroom Bin Open", "Bathroom Bin Close", "Bed Place on Floor", "Water Running");
        }

        SinkTap Tap(string name, Transform sink, float x)
        {
            // The tap is on the Pick layer and cannot be moved. Its water child sits 0.4 below at
            // order 131, just over the tap's 130, and starts hidden.
            GameObject tap = Build.Obj(name, sink, x, 0.5f, "Untagged", Build.Pick);
            Build.Sprite(tap, name, 0.3f, 0.3f, 130);
            Build.Box(tap, 0.3f, 0.3f, true);
            tap.AddComponent<PickController>().disableMove = true;
            SinkTap t = tap.AddComponent<SinkTap>();
            t.clip = build.Clip("Water Running");
            t.srWater = Child(tap, name + "Water", 0, -0.4f, 0.2f, 1, 131);
            t.srWater.gameObject.SetActive(false);
            // The water's width and height values are both set to 1.
            t.wWater = 1;
            t.hWater = 1;
            return t;
        }

        static void Glass(string name, Transform r, float x)
        {
            PickController pc = Build.Prop(name, r, x, 0.35f, 0.5f, 0.7f, DrinkTargets, true);
            Glass g = pc.gameObject.AddComponent<Glass>();
            g.sr = pc.MainSprite;
            g.sprites = new[] { pc.MainSprite.sprite, new Sprite(name + "Water", 0.5f, 0.7f), new Sprite(name + "Milk", 0.5f, 0.7f) };
            // Each glass carries a GlassPlaceHolder spot 0.6 above it, with a point 0.3 up, and
            // bottles target that tag.
            Build.Spot(name + "Holder", pc.transform, 0, 0.6f, 0.6f, 0.4f, "GlassPlaceHolder", 0.3f);
        }

        static void Bottle(string name, Transform r, float x, LiquidType type)
        {
            PickController pc = Build.Prop(name, r, x, 0.5f, 0.5f, 1, "GlassPlaceHolder,SinkPlaceHolder,GarbagePlaceHolder", true);
            Bottle b = pc.gameObject.AddComponent<Bottle>();
            b.Type = type;
            b.sr = pc.MainSprite;
            b.sprites = new[] { new Sprite(name + "Empty", 0.5f, 1), new Sprite(name + "Full", 0.5f, 1) };
            // The bottle starts full: sprites[1] is the full sprite.
            b.sr.sprite = b.sprites[1];
            // Because Prop used a child sprite, b.sr.transform is that child. The neck point 0.5
            // above its centre marks the top of the 1-tall bottle.
            Build.Obj(name + "Neck", b.sr.transform, 0, 0.5f);
            // The pour stream hangs off the prop root at order 5 and starts hidden.
            b.srLiquid = Child(pc.gameObject, name + "Pour", 0, 0, 0.1f, 0.6f, 5);
            b.srLiquid.gameObject.SetActive(false);
        }

        static void Bowl(string name, Transform r, float x)
        {
            PickController pc = Build.Prop(name, r, x, -2.7f, 0.8f, 0.6f, "GarbagePlaceHolder", true);
            Bowl b = pc.gameObject.AddComponent<Bowl>();
            b.srCereals = Child(pc.MainSprite.gameObject, name + "Cereals", 0, 0.2f, 0.7f, 0.2f, 1);
            b.srCereals.gameObject.SetActive(false);
            // There are two sets of three fill levels, corn flakes and circle flakes, each named
            // with an index 0 to 2.
            b.cereals1 = Build.Sprites("CornFlakesLevel", 3, 0.7f, 0.2f);
            b.cereals2 = Build.Sprites("CircleFlakesLevel", 3, 0.7f, 0.2f);
            // The CerealsPlaceHolder spot above the bowl is what cereal boxes and the spoon
            // target.
            Build.Spot(name + "Holder", pc.transform, 0, 0.5f, 0.8f, 0.4f, "CerealsPlaceHolder");
        }

        void CerealsBox(string name, Transform r, float x, CerealsType type)
        {
            // A cereal box targets only CerealsPlaceHolder, the bowl spot.
            PickController pc = Build.Prop(name, r, x, -2.4f, 0.6f, 1.2f, "CerealsPlaceHolder", true);
            CerealsBox box = pc.gameObject.AddComponent<CerealsBox>();
            box.Type = type;
            box.sr = pc.MainSprite;
        }

        /// <summary>A plate: a throwable prop with a PlatePlaceHolder that the closet hides.</summary>
        static PickController Plate(string name, Transform dishes, float x, float y, int index)
        {
            PickController pc = Build.Prop(name, dishes, x, y, 0.9f, 0.3f, "ClosetPlatesPlaceHolder,GarbagePlaceHolder");
            // The Plate tag matches ClosetPlates.tags, and the ClosetPlatesPlaceHolder target
            // matches the closet's tag.
            pc.gameObject.tag = "Plate";
            pc.ParentObj = dishes;
            pc.gameObject.AddComponent<ThrowableObject>().Index = index;
            // This holder sits 0.3 above the plate with attach false, and the Plate component gets
            // its collider.
            PlaceHolder ph = Build.Holder(name + "Holder", pc.transform, 0, 0.3f, 0.8f, 0.4f, "PlatePlaceHolder", false);
            pc.gameObject.AddComponent<Plate>().ph = ph.GetComponent<Collider2D>();
            return pc;
        }

        /// <summary>A prop for the bin, on the floor at x, that its container makes again once thrown away.</summary>
        static void Throwaway(string container, string name, Transform r, Transform prefabs, float x, float width)
        {
            // The container sits at r's origin, so the prop's x is r's x; y -2.85 is the floor
            // line used by the other props.
            GameObject trash = Build.Obj(container, r, 0, 0);
            PickController pc = Build.Prop(name, trash.transform, x, -2.85f, width, 0.3f, "GarbagePlaceHolder");
            pc.ParentObj = trash.transform;
            pc.gameObject.AddComponent<ThrowableObject>().NeedToBeDestroyed = true;
            // The template has the same name, size and target and is also marked
            // NeedToBeDestroyed. It is the container's one template.
            PickController prefab = Build.Prop(name, prefabs, 0, 0, width, 0.3f, "GarbagePlaceHolder");
            prefab.gameObject.AddComponent<ThrowableObject>().NeedToBeDestroyed = true;
            trash.AddComponent<ObjectsContainer>().childrenPrefabs = new[] { prefab.transform };
        }

        /// <summary>A bin: a drop spot that swallows throwable props; the toilet is one with isWC and no lid.</summary>
        static Garbage Bin(string name, Transform parent, float x, float y, bool isWC)
        {
            // The GarbagePlaceHolder tag here is the one drinks, bowls, plates and litter target.
            // The holder accepts many objects.
            GameObject go = Build.Obj(name, parent, x, y, "GarbagePlaceHolder", Build.Interact);
            Build.Box(go, 1, 1.6f, true);
            PlaceHolder ph = go.AddComponent<PlaceHolder>();
            ph.acceptMultiObjs = true;
            Garbage bin = go.AddComponent<Garbage>();
            bin.isWC = isWC;
            // The top point is 1 above centre and the bottom point 0.4 below it.
            bin.points = new[] { Build.Obj(name + "Top", go.transform, 0, 1).transform, Build.Obj(name + "Bottom", go.transform, 0, -0.4f).transform };
            // The WC version stops here, with no sprite, sprite order or covers.
            if (isWC) return bin;
            bin.sr = Build.Sprite(go, name, 1, 1.6f, 200);
            // The spriteOrder is one below the bin sprite's 200.
            bin.spriteOrder = 199;
            // covers[0] is the closed lid at 0.8, the bin's top edge. covers[1] is the open lid
            // 1.1 up, and it starts hidden.
            bin.covers = new[] { Child(go, name + "Closed", 0, 0.8f, 1, 0.2f, 201).gameObject, Child(go, name + "Open", 0, 1.1f, 1, 0.2f, 201).gameObject };
            bin.covers[1].SetActive(false);
            return bin;
        }

        void Mattresses(Transform r)
        {
            // The toilet bin is made inside WCNanny at y 0.3, then its box is shrunk from 1 × 1.6
            // to 0.8 × 0.6.
            Bin("WCBin", r.FindChild("WCNanny"), 0, 0.3f, true).GetComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.6f);

            // The closet's ClosetMatress tag is the target every mattress lists.
            GameObject closet = Build.Obj("MatressCloset", r, 24, 1, "ClosetMatress", Build.Interact);
            closet.transform.position = new Vector3(24, 1, -1);
            Build.Sprite(closet, "MatressCloset", 2.4f, 2.4f, 0);
            Build.Box(closet, 2.4f, 2.4f, true);
            ClosetMatress cm = closet.AddComponent<ClosetMatress>();
            cm.pivots = new[] { Build.Obj("ClosetPivot0", closet.transform, 0, -0.6f).transform,
                Build.Obj("ClosetPivot1", closet.transform, 0, 0).transform, Build.Obj("ClosetPivot2", closet.transform, 0, 0.6f).transform };

            GameObject slots = Build.Obj("MatressSlots", r, 0, 0);
            Transform[] slot = new Transform[3];
            // The slots sit at x 28, 31 and 34, 3 apart for 2.4-wide mattresses. Their hints start
            // fully transparent, and their sorting orders are 10, 11 and 12.
            for (int i = 0; i < 3; i++)
            {
                slot[i] = Build.Obj("Slot" + i, slots.transform, 28 + 3 * i, -3.4f).transform;
                SpriteRenderer hint = Build.Sprite(slot[i].gameObject, "SlotHint", 2.4f, 0.6f, 2);
                hint.color = new Color(1, 1, 1, 0);
                slot[i].gameObject.AddComponent<SlotMatress>().sortingOrder = 10 + i;
            }
            Mattress("Bed1", slot[0], slots.transform, closet);
            // Bed2 starts inside the closet at its lowest pivot. Its lastSlot is moved from that
            // pivot to slot[1], and its colliders are off at start.
            Matress bed2 = Mattress("Bed2", cm.pivots[0], slots.transform, closet);
            bed2.lastSlot = slot[1];
            bed2.DisableCollidersAtStart = true;
        }

        static Matress Mattress(string name, Transform at, Transform slots, GameObject closet)
        {
            // The mattress is a child of at, placed at its origin.
            PickController pc = Build.Prop(name, at, 0, 0, 2.4f, 0.6f, "ClosetMatress");
            pc.setOrderAtStart = false;
            Matress m = pc.gameObject.AddComponent<Matress>();
            m.outside = pc.MainSprite.sprite;
            m.inside = new Sprite(name + "Rolled", 1.2f, 0.5f);
            m.parentSlots = slots;
            m.closetCollider = closet.GetComponent<Collider2D>();
            // lastSlot defaults to the starting parent; Mattresses overrides it for the bed that
            // starts in the closet.
            m.lastSlot = at;
            m.EnableKinematicAtStart = true;
            // The sleep spot sits 0.3 up with its pivot a further 0.3. Its MatressPlaceHolder tag
            // is a character target.
            PlaceHolder spot = Build.Holder(name + "Spot", pc.transform, 0, 0.3f, 2.4f, 0.8f, "MatressPlaceHolder");
            spot.pivot.localPosition = new Vector3(0, 0.3f, 0);
            m.sleepCollider = spot.GetComponent<Collider2D>();
            return m;
        }
    }
}
