/*
 * Builds the whole game scene in code and returns it as a World whose fields hand callers the main
 * managers and the camera. Create makes an inactive root and runs the builders in order: managers
 * and camera first, since Room writes each room's limits into the ScreenManager taken from the
 * camera, then one builder per room and the hearts. The rooms sit side by side along x without
 * overlapping: Title -30 to -10, Bathroom 0 to 40, Inside 50 to 100, Yard 130 to 190, Aquarium 200
 * to 230.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Zalmera.Example
{
    /// <summary>
    /// The scene the game's Unity scenes would hold, built in code: the managers, the camera and one
    /// builder a room. Everything is made under an inactive root, then woken at once, as a scene loads.
    /// </summary>
    public partial class World
    {
        /// <summary>
        /// Collects the clips and music named while building; Create hands its Clips and Music to
        /// the SoundManager at the end.
        /// </summary>
        public readonly Build build = new Build();
        public GameObject root;
        public Camera camera;
        public SoundManager sound;
        public ScreenManager screen;
        public InputManager input;
        public GameManager game;

        public static World Create()
        {
            PlayerLoop.Reset();
            Screen.width = 1920;
            Screen.height = 1080;
            Build.Layers();

            World w = new World();
            w.root = new GameObject("Scene");
            w.root.SetActive(false);
            w.Managers();
            w.Title();
            w.Bathroom();
            w.Inside();
            w.Yard();
            w.Aquarium();
            w.Hearts();
            // Set after every room builder has run and while the root is still inactive, so the
            // lists hold whatever the builders added before the managers wake on SetActive(true).
            w.sound.audioEffs = w.build.Clips;
            w.sound.audioBgs = w.build.Music;
            w.sound.audioVoices = new AudioClip[0];
            w.root.SetActive(true);
            return w;
        }

        /// <summary>
        /// Returns the first object in PlayerLoop.sceneObjects whose name matches exactly, or null
        /// when none does. Names are not unique: PickAndDrop makes two objects named Tissue, so
        /// Find gives whichever of them comes first in that collection.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in PlayerLoop.sceneObjects)
                if (go.name == name) return go;
            return null;
        }

        void Managers()
        {
            GameObject managers = Build.Obj("Managers", root.transform, 0, 0);
            managers.AddComponent<EventsManager>();
            // GameManager is added before SaveManager, as SaveManager's Awake writes the loaded
            // hearts and first-launch flag into GameManager.Instance.
            game = managers.AddComponent<GameManager>();
            managers.AddComponent<SaveManager>();
            sound = managers.AddComponent<SoundManager>();
            build.AddClips(1, "General Pickup Sound 1", "Generic Item Drop Sound v2", "Menu Button Press", "Outdoor Rain Loop",
                "Get Heart", "Win Gift Effect");

            // The camera stands at z -10, in front of the rooms built at z 0, and is tagged
            // MainCamera.
            GameObject cam = Build.Obj("Camera", root.transform, 0, 0, "MainCamera");
            cam.transform.position = new Vector3(0, 0, -10);
            camera = cam.AddComponent<Camera>();
            cam.AddComponent<Camera2D>();
            input = cam.AddComponent<InputManager>();
            screen = cam.GetComponent<ScreenManager>();
            screen.SelectedScene = Scene.Title;
            // Masks are built from layer indices by shifting one bit: a layer index of 3 would
            // give 1 << 3 = 8.
            input.pickLayer = 1 << Build.Pick;
            input.clickLayer = 1 << Build.Click;
            input.heartsLayer = 1 << Build.Hearts;
            input.IgnoreUILayer = 1 << Build.UI;
        }

        /// <summary>A room: its limits and navigator (the limits array), and a floor band on L_FREEZE tagged Collider.</summary>
        GameObject Room(string name, float left, float right, float floorRight = float.NaN)
        {
            GameObject room = Build.Obj(name, root.transform, 0, 0);
            // Element order is left limit, right limit, navigator; the navigator starts at the
            // left limit's x.
            Transform[] limits =
            {
                Build.Obj(name + "LeftLimit", room.transform, left, 0).transform,
                Build.Obj(name + "RightLimit", room.transform, right, 0).transform,
                Build.Obj(name + "Navigator", room.transform, left, 0).transform,
            };
            // The Yard's limits go to limitsOutside; a name other than these five sets no limits
            // but still gets its floor.
            switch (name)
            {
                case "Title": screen.limitsTitle = limits; break;
                case "Bathroom": screen.limitsBathroom = limits; break;
                case "Inside": screen.limitsInside = limits; break;
                case "Yard": screen.limitsOutside = limits; break;
                case "Aquarium": screen.limitsAquarium = limits; break;
            }
            // NaN marks an omitted floorRight, since any real number could be a coordinate; IsNaN
            // is needed because NaN never equals itself. The floor then spans the whole room.
            if (float.IsNaN(floorRight)) floorRight = right;
            // The floor is centred between left and floorRight with that width, so it covers
            // exactly left to floorRight: for Inside, 50 and 86 give centre 68 and width 36,
            // stopping short of the right limit at 100.
            Build.Surface(name + "Floor", room.transform, (left + floorRight) / 2, -3.5f, floorRight - left, 3, Build.Freeze);
            return room;
        }

        /// <summary>A button on the click layer that changes room on press.</summary>
        GameObject SceneButton(string name, Transform room, float x, float y, Scene to)
        {
            GameObject button = Build.Obj(name, room, x, y, "Untagged", Build.Click);
            Build.Sprite(button, name, 1, 1, 900);
            Build.Box(button, 1, 1, true);
            button.AddComponent<ButtonScene>().GoToScene = to;
            return button;
        }

        /// <summary>A pickable that does not move and changes room on release.</summary>
        GameObject GoToSceneButton(string name, Transform room, float x, float y, Scene to)
        {
            GameObject door = Build.Obj(name, room, x, y, "Untagged", Build.Pick);
            Build.Sprite(door, name, 1.5f, 3, 100);
            Build.Box(door, 1.5f, 3, true);
            // disableMove keeps the door in place while it is still picked like any other
            // pickable.
            door.AddComponent<PickController>().disableMove = true;
            door.AddComponent<ButtonGoToScene>().GoToScene = to;
            return door;
        }

        void Title()
        {
            GameObject room = Room("Title", -30, -10);
            GameObject play = SceneButton("PlayButton", room.transform, -20, -1, Scene.Inside);
            play.AddComponent<PlayButton>();
        }

        void Bathroom()
        {
            GameObject room = Room("Bathroom", 0, 40);
            SceneButton("BathroomToInside", room.transform, 16, 4, Scene.Inside);
            Toilets(room.transform);
            Mattresses(room.transform);
            Machines(room.transform);
        }

        void Inside()
        {
            GameObject room = Room("Inside", 50, 100, 86);
            Transform r = room.transform;
            SceneButton("InsideToBathroom", r, 77, 4, Scene.Bathroom);
            SceneButton("InsideToTitle", r, 91, 4, Scene.Title);
            GameObject door = GoToSceneButton("DoorToYard", r, 91.5f, 0.5f, Scene.Yard);
            // A child on the Interact layer, tagged Navigator, at the door's centre with the
            // door's own 1.5 by 3 box.
            Build.Box(Build.Obj("DoorToYardNavigator", door.transform, 0, 0, "Navigator", Build.Interact), 1.5f, 3, true);
            PickAndDrop(r);
            Bedroom(r);
            Kitchen(r);
            Switches(r);
            Train(r);
        }

        /// <summary>Surfaces, drop spots and props of the inside room.</summary>
        void PickAndDrop(Transform r)
        {
            // Centred at 93 and 14 wide, the hall spans 86 to 100, carrying on where the Inside
            // floor ends at 86.
            Build.Surface("Hall", r, 93, -4, 14, 2).AddComponent<OverriderSortOrder>().sortingOrder = 5;
            GameObject table = Build.Surface("Table", r, 81.5f, -0.1f, 3, 0.2f);
            Build.Sprite(table, "Table", 3, 0.2f, 200);
            TableCollider tc = table.AddComponent<TableCollider>();
            tc.parentGameObject = table.transform;
            tc.defSortingOrder = 400;
            GameObject fridge = Build.Surface("FridgeShelf", r, 88.5f, 0.9f, 1.4f, 0.2f);
            FridgeShelf fs = fridge.AddComponent<FridgeShelf>();
            fs.parentGameObject = fridge.transform;
            fs.defSortingOrder = 300;
            GameObject wardrobe = Build.Surface("WardrobeShelf", r, 90.5f, 0.9f, 1.4f, 0.2f);
            wardrobe.AddComponent<WardrobeShelf>().parentGameObject = wardrobe.transform;

            Build.Holder("Shelf", r, 80, 2.5f, 3, 1, "ShelfPlaceHolder", true, true).gameObject.AddComponent<ShelfItems>();
            PlaceHolder chair = Build.Holder("Chair", r, 85, -1, 1.5f, 1.5f, "ChairPlaceHolder", true, true);
            chair.pivot.localPosition = new Vector3(0, 0.3f, 0);
            chair.gameObject.AddComponent<DetachObject>();
            Build.Holder("Wall", r, 86, 3.2f, 3, 1.6f, "PaintingsPlaceHolder");
            // Window and VaseSpot are plain colliders on the Interact layer rather than Holders;
            // they are the two listed in the room's PlaceHoldersManager below.
            GameObject window = Build.Obj("Window", r, 89, 3.5f, "NoPlaceHolder", Build.Interact);
            Build.Box(window, 1.5f, 1.5f, true);
            GameObject vaseSpot = Build.Obj("VaseSpot", r, 82.5f, 0.6f, "VasePlaceHolder", Build.Interact);
            Build.Box(vaseSpot, 1, 1, true);
            Build.Obj("VaseSpotPivot", vaseSpot.transform, 0, 0.2f, "Pivot");
            r.gameObject.AddComponent<PlaceHoldersManager>().placeholders =
                new Collider2D[] { window.GetComponent<Collider2D>(), vaseSpot.GetComponent<Collider2D>() };

            // Each prop's last string lists, comma-separated, the spot tags it goes with; the
            // Ball's is the only one with NoPlaceHolder, the Window's tag.
            PickController teddy = Build.Prop("Teddy", r, 78, -2.3f, 1, 1.4f, "ShelfPlaceHolder,ChairPlaceHolder");
            // Save IDs must differ, since SaveManager finds each saved place by ID: Teddy is 2,
            // Ball is 3.
            teddy.gameObject.AddComponent<SaveObject>().ID = 2;
            teddy.gameObject.AddComponent<TeddyBear>().ignoreCollider = table.GetComponent<Collider2D>();
            teddy.gameObject.AddComponent<IgnoreColliders>().ignoreColliders = new[] { fridge.GetComponent<Collider2D>() };
            PickController hat = Build.Prop("Hat", r, 79.5f, -3, 1, 0.6f, "ShelfPlaceHolder");
            hat.transform.eulerAngles = new Vector3(0, 0, 20);
            hat.gameObject.AddComponent<Hat>();
            Build.Prop("Painting", r, 81, -3, 1.6f, 1.2f, "PaintingsPlaceHolder").gameObject.AddComponent<Paintings>();
            PickController ball = Build.Prop("Ball", r, 83, -3, 0.8f, 0.8f, "NoPlaceHolder,ShelfPlaceHolder,ChairPlaceHolder");
            ball.gameObject.AddComponent<MovableItem>();
            ball.gameObject.AddComponent<SaveObject>().ID = 3;
            Build.Prop("Vase", r, 87, -2.5f, 0.6f, 1, "VasePlaceHolder").gameObject.AddComponent<AttachObject>();
            Build.Prop("CookieLid", r, 84.5f, -3, 1, 0.3f, "CookieBoxPlaceHolder");

            // Prefabs is made outside the root and marked as a prefab; the Cookie and a Tissue
            // built under it serve as the spawners' templates.
            GameObject prefabs = new GameObject("Prefabs");
            prefabs.isPrefab = true;
            PlaceHolder box = Build.Holder("CookieBox", r, 81, 0.5f, 1.2f, 1, "CookieBoxPlaceHolder");
            // z -1 puts the box nearer the camera at z -10 than the objects left at z 0.
            box.transform.position = new Vector3(81, 0.5f, -1);
            box.pivot.localPosition = new Vector3(0, 0.5f, 0);
            SpawnerPlaceHolder spawner = box.gameObject.AddComponent<SpawnerPlaceHolder>();
            spawner.spriteStates = Build.Sprites("CookieBox", 4, 1.2f, 1);
            spawner.sr = Build.Sprite(box.gameObject, "CookieBox", 1.2f, 1, 410);
            // The cookie box starts on the last of its four states, index 3; the tissue box below
            // starts at index 0 of three.
            spawner.sr.sprite = spawner.spriteStates[3];
            spawner.prefab = Build.Prop("Cookie", prefabs.transform, 0, 0, 0.5f, 0.5f, "").transform;
            box.gameObject.AddComponent<CookieTop>().box = spawner.sr;

            GameObject tissues = Build.Obj("TissueBox", r, 90.5f, -2.5f, "TissuePlaceHolder", Build.Interact);
            tissues.transform.position = new Vector3(90.5f, -2.5f, -1);
            Build.Box(tissues, 1, 1, true);
            SpawnerPlaceHolder tissueSpawner = tissues.AddComponent<SpawnerPlaceHolder>();
            tissueSpawner.spriteStates = Build.Sprites("TissueBox", 3, 1, 1);
            tissueSpawner.sr = Build.Sprite(tissues, "TissueBox", 1, 1, 300);
            tissueSpawner.sr.sprite = tissueSpawner.spriteStates[0];
            // Centred 0.45 above the box's centre and 0.1 tall, the shelf spans 0.40 to 0.50, just
            // under the top edge of the 1 by 1 box.
            Build.Surface("Tissue Shelf", tissues.transform, 0, 0.45f, 1, 0.1f);
            tissueSpawner.prefab = Tissue("Tissue", prefabs.transform, 0, 0).transform;
            Tissue("Tissue", r, 88.5f, -2.7f);
        }

        /// <summary>
        /// Shared by the spawner's template and the loose tissue, so both get the same two sprites:
        /// the prop's own first, then a TissueOver sprite of the same 0.6 size.
        /// </summary>
        static Tissue Tissue(string name, Transform parent, float x, float y)
        {
            PickController pc = Build.Prop(name, parent, x, y, 0.6f, 0.6f, "TissuePlaceHolder");
            Tissue tissue = pc.gameObject.AddComponent<Tissue>();
            tissue.sprites = new[] { pc.MainSprite.sprite, new Sprite("TissueOver", 0.6f, 0.6f) };
            return tissue;
        }

        void Yard()
        {
            GameObject room = Room("Yard", 130, 190);
            SceneButton("YardToAquarium", room.transform, 146, 4, Scene.Aquarium);
            TreeHouse(room.transform);
            Band(room.transform);
            YardToys(room.transform);
            // The door back inside stands at x 132, just past the Yard's left limit of 130.
            GoToSceneButton("DoorToInside", room.transform, 132, -2, Scene.Inside);

            GameObject seasons = Build.Obj("Seasons", room.transform, 140, 2);
            seasons.AddComponent<Seasons>();
            // The four season children share the Seasons parent and all start inactive; this
            // builder turns none of them on.
            foreach (string season in new[] { "Summer", "Spring", "Winter", "Autumn" })
            {
                GameObject s = Build.Obj(season, seasons.transform, 0, 0);
                Build.Sprite(s, season, 18, 6, -10);
                s.SetActive(false);
            }
        }

        void Aquarium()
        {
            GameObject room = Room("Aquarium", 200, 230);
            SceneButton("AquariumToYard", room.transform, 208, 4, Scene.Yard);
            HamsterCage(room.transform);
        }
    }
}
