using System.Collections.Generic;
using UnityEngine;

namespace Zalmera.Example
{
    /// <summary>
    /// The scene the game's Unity scenes would hold, built in code: the managers, the camera and one
    /// builder a room. Everything is made under an inactive root, then woken at once, as a scene loads.
    /// </summary>
    public class World
    {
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
            w.sound.audioEffs = w.build.Clips;
            w.sound.audioBgs = new AudioClip[0];
            w.sound.audioVoices = new AudioClip[0];
            w.root.SetActive(true);
            return w;
        }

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
            game = managers.AddComponent<GameManager>();
            managers.AddComponent<SaveManager>();
            sound = managers.AddComponent<SoundManager>();
            build.AddClips(1, "General Pickup Sound 1", "Generic Item Drop Sound v2", "Menu Button Press", "Outdoor Rain Loop",
                "Get Heart", "Win Gift Effect");

            GameObject cam = Build.Obj("Camera", root.transform, 0, 0, "MainCamera");
            cam.transform.position = new Vector3(0, 0, -10);
            camera = cam.AddComponent<Camera>();
            cam.AddComponent<Camera2D>();
            input = cam.AddComponent<InputManager>();
            screen = cam.GetComponent<ScreenManager>();
            screen.SelectedScene = Scene.Title;
            input.pickLayer = 1 << Build.Pick;
            input.clickLayer = 1 << Build.Click;
            input.heartsLayer = 1 << Build.Hearts;
            input.IgnoreUILayer = 1 << Build.UI;
        }

        /// <summary>A room: its limits and navigator (the limits array), and a floor tagged Collider.</summary>
        GameObject Room(string name, float left, float right)
        {
            GameObject room = Build.Obj(name, root.transform, 0, 0);
            Transform[] limits =
            {
                Build.Obj(name + "LeftLimit", room.transform, left, 0).transform,
                Build.Obj(name + "RightLimit", room.transform, right, 0).transform,
                Build.Obj(name + "Navigator", room.transform, left, 0).transform,
            };
            switch (name)
            {
                case "Title": screen.limitsTitle = limits; break;
                case "Bathroom": screen.limitsBathroom = limits; break;
                case "Inside": screen.limitsInside = limits; break;
                case "Yard": screen.limitsOutside = limits; break;
                case "Aquarium": screen.limitsAquarium = limits; break;
            }
            GameObject floor = Build.Obj(name + "Floor", room.transform, (left + right) / 2, -4.5f, "Collider", Build.Freeze);
            Build.Box(floor, right - left, 1);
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
        }

        void Inside()
        {
            GameObject room = Room("Inside", 50, 100);
            SceneButton("InsideToBathroom", room.transform, 77, 4, Scene.Bathroom);
            SceneButton("InsideToTitle", room.transform, 91, 4, Scene.Title);
            GoToSceneButton("DoorToYard", room.transform, 90, -2, Scene.Yard);
        }

        void Yard()
        {
            GameObject room = Room("Yard", 130, 190);
            SceneButton("YardToAquarium", room.transform, 146, 4, Scene.Aquarium);
            GoToSceneButton("DoorToInside", room.transform, 132, -2, Scene.Inside);

            GameObject seasons = Build.Obj("Seasons", room.transform, 140, 2);
            seasons.AddComponent<Seasons>();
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
        }
    }
}
