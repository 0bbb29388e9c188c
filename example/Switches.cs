/*
 * Builds the fixtures that the player switches by tapping: lights, curtain, music player, clock,
 * doors, the wardrobe with its seasonal clothes, the Christmas tree and the characters panel. It
 * also builds the fan, the hand dryer and the tree house. Switch gives most fixtures the same base
 * of an object on the pick layer with a sprite, a box and a PickController. A behaviour component
 * is then added on top and handed its clips, sprites, children and any shared objects. The
 * chandelier and the curtain are handed one and the same Shadow overlay.
 */
using UnityEngine;

namespace Zalmera.Example
{
    /// <summary>Lights, machines, doors, the wardrobe and seasons; the characters panel.</summary>
    public partial class World
    {
        /// <summary>Something the player switches by tapping: a pickable that does not move.</summary>
        static GameObject Switch(string name, Transform parent, float x, float y, float width, float height, int order = 100)
        {
            // Placed on the Build.Pick layer with no tag; the sprite is drawn at sorting order 100
            // unless the caller passes another.
            GameObject go = Build.Obj(name, parent, x, y, "Untagged", Build.Pick);
            SpriteRenderer sr = Build.Sprite(go, name, width, height, order);
            Build.Box(go, width, height, true);
            // MainSprite starts as the switch's own sprite; Machines later points the fan's
            // MainSprite at its blade child instead.
            PickController pc = go.AddComponent<PickController>();
            pc.disableMove = true;
            pc.MainSprite = sr;
            return go;
        }

        static Shadow Overlay(string name, Transform parent)
        {
            // A 50 by 10 sprite at x 75 on sorting order 950; its colour starts at alpha zero, so
            // it shows nothing until the Shadow changes it.
            GameObject go = Build.Obj(name, parent, 75, 0);
            Shadow shadow = go.AddComponent<Shadow>();
            shadow.sr = Build.Sprite(go, name, 50, 10, 950);
            shadow.sr.color = new Color(0, 0, 0, 0);
            return shadow;
        }

        AudioClip[] Clips(string name, int count, float length = 1)
        {
            // Names are numbered from 1, so Clips("Lobby Light", 4) yields "Lobby Light 1" through
            // "Lobby Light 4", each of the given length.
            AudioClip[] list = new AudioClip[count];
            for (int i = 0; i < count; i++) list[i] = build.Clip(name + " " + (i + 1), length);
            return list;
        }

        void Switches(Transform r)
        {
            // One overlay is shared by the chandelier and the curtain, which carry their own light
            // values, 0.25 and 0.1; the lobby chandelier gets a separate overlay.
            Shadow shadow = Overlay("InsideShadow", r);
            Chandelier chandelier = Switch("Chandelier", r, 62, 4.3f, 1.2f, 0.8f).AddComponent<Chandelier>();
            chandelier.clips = Clips("Chandelier", 3);
            chandelier.shadow = shadow;
            chandelier.lightValue = 0.25f;
            LobbyChandelier lobby = Switch("LobbyChandelier", r, 72, 4.3f, 1.2f, 0.8f).AddComponent<LobbyChandelier>();
            lobby.clips = Clips("Lobby Light", 4);
            lobby.shadow = Overlay("LobbyShadow", r);
            Curtain curtain = Switch("Curtain", r, 58.5f, 2.5f, 2, 2).AddComponent<Curtain>();
            curtain.clips = new[] { build.Clip("Curtain Close"), build.Clip("Curtain Open") };
            curtain.sprites = Build.Sprites("Curtain", 5, 2, 2);
            // This is the renderer Switch added; it has to be fetched before its sprite is set to
            // the first of the five curtain frames.
            curtain.sr = curtain.GetComponent<SpriteRenderer>();
            curtain.sr.sprite = curtain.sprites[0];
            curtain.shadow = shadow;
            curtain.lightValue = 0.1f;

            GameObject cd = Switch("CDPlayer", r, 74.5f, 0.3f, 0.8f, 0.5f);
            CDPlayer player = cd.AddComponent<CDPlayer>();
            // Three songs of length 60; the button sprites are off at index 0 and on at index 1,
            // and the button child sits at order 101, just above the switch's 100.
            player.clips = new[] { build.Song("Song 1", 60), build.Song("Song 2", 60), build.Song("Song 3", 60) };
            player.btnSprites = new[] { new Sprite("CDButtonOff", 0.2f, 0.2f), new Sprite("CDButtonOn", 0.2f, 0.2f) };
            player.srBtn = Child(cd, "CDButton", 0.2f, 0.1f, 0.2f, 0.2f, 101);

            Clock clock = Switch("Clock", r, 83, 4.3f, 0.8f, 0.8f).AddComponent<Clock>();
            clock.srClock = clock.GetComponent<SpriteRenderer>();
            clock.frames = Build.Sprites("Clock", 3, 0.8f, 0.8f);
            clock.srClock.sprite = clock.frames[0];
            // Both hands are children at the clock's centre, drawn at order 101 over the face.
            clock.needles = new[] { Child(clock.gameObject, "HourHand", 0, 0, 0.05f, 0.2f, 101), Child(clock.gameObject, "MinuteHand", 0, 0, 0.05f, 0.3f, 101) };
            build.AddClips(1, "Crazy Clock Loop", "Clock Winding");

            GameObject cupboard = Switch("CupboardDoor", r, 74.5f, 3, 1, 1.5f);
            Child(cupboard, "CupboardCup", 0, 0, 0.4f, 0.4f, 101);
            Door door = cupboard.AddComponent<Door>();
            door.anim = cupboard.AddComponent<Animator>();
            // Cupboard clips are ordered close then open, while the lobby door's clips below are
            // ordered open then close.
            door.clips = new[] { build.Clip("Cupboard Close"), build.Clip("Cupboard Open") };
            GameObject lobbyDoor = Switch("LobbyDoor", r, 53, -0.5f, 1.5f, 3);
            lobbyDoor.AddComponent<Animator>();
            lobbyDoor.AddComponent<LobbyDoor>().clips = new[] { build.Clip("Lobby Door Open"), build.Clip("Lobby Door Close") };

            Wardrobe(r);

            GameObject christmas = Build.Obj("ChristmasTree", r, 55, -1);
            Build.Sprite(christmas, "ChristmasTree", 2, 3, 40);
            for (int i = 0; i < 5; i++)
            {
                // Lights step 0.3 apart from x -0.6 to 0.6, alternating between y 0 and 0.3; each
                // gets its own Animator before the ChristmasTree component is added.
                Child(christmas, "TreeLight" + i, -0.6f + 0.3f * i, 0.3f * (i % 2), 0.1f, 0.1f, 41).gameObject.AddComponent<Animator>();
            }
            christmas.AddComponent<ChristmasTree>();

            // Panel and button hang from root rather than from the room, on the UI layer, so
            // Player lists them without a position; the panel starts inactive and the button holds
            // its UICharactersPanel.
            GameObject panel = Build.Obj("CharactersPanel", root.transform, 0, 0, "Untagged", Build.UI);
            panel.AddComponent<UnityEngine.UI.Image>();
            panel.SetActive(false);
            GameObject button = Build.Obj("CharactersButton", root.transform, 0, 0, "Untagged", Build.UI);
            button.AddComponent<UnityEngine.UI.Image>();
            button.AddComponent<UIButtonShowPanel>().panel = panel.AddComponent<UICharactersPanel>();
        }

        /// <summary>The wardrobe: its door, the weather wheel, and a set of clothes and hanger spots for each season.</summary>
        void Wardrobe(Transform r)
        {
            GameObject go = Build.Obj("Wardrobe", r, 68.25f, 1.5f);
            // Sorting orders stack the wardrobe body (-120) under the clothes (-110), and the
            // clothes under the door switch (-100), which sits at the same spot.
            Build.Sprite(go, "Wardrobe", 3, 3, -120);
            Wardrobe w = go.AddComponent<Wardrobe>();
            Animator anim = go.AddComponent<Animator>();
            // Halfway through the open and close states, the animator calls ShowContent and
            // HideContent.
            anim.AddEvent("open", 0.5f, "ShowContent");
            anim.AddEvent("close", 0.5f, "HideContent");
            w.clips = new[] { build.Clip("Wardrobe Open"), build.Clip("Wardrobe Close") };
            w.seasonClips = Clips("Season", 4);
            w.bigBoxCollider = Build.Box(Build.Obj("WardrobeTop", go.transform, 0, 1.45f, "Collider"), 3, 0.1f);
            w.wardrobeContent = Build.Obj("WardrobeContent", go.transform, 0, 0);
            w.wardrobeColliders = Build.Obj("WardrobeColliders", go.transform, 0, 0).transform;
            // The index ties each name to seasons[i] and seasonsColliders[i]; only index 0,
            // Summer, starts active.
            string[] names = { "Summer", "Spring", "Winter", "Autumn" };
            w.seasons = new GameObject[4];
            w.seasonsColliders = new Transform[4];
            for (int i = 0; i < 4; i++)
            {
                w.seasons[i] = Build.Obj(names[i] + "Clothes", w.wardrobeContent.transform, 0, -0.5f);
                Build.Sprite(w.seasons[i], names[i] + "Clothes", 2.6f, 1, -110);
                w.seasons[i].SetActive(i == 0);
                w.seasonsColliders[i] = Build.Obj(names[i] + "Hangers", w.wardrobeColliders, 0, 0).transform;
                // Each season's hanger box is on the Interact layer and grouped under that
                // season's own transform in seasonsColliders.
                Build.Box(Build.Obj(names[i] + "Hanger", w.seasonsColliders[i], 0, -0.5f, "Untagged", Build.Interact), 2.6f, 1, true);
            }
            // The content is hidden after the loop, so the active Summer clothes are seen only
            // once the content object is shown.
            w.wardrobeContent.SetActive(false);

            GameObject door = Switch("WardrobeDoor", r, 68.25f, 1.5f, 3, 3, -100);
            door.AddComponent<WardrobeDoor>().wardrobe = w;
            // The wheel is drawn at order 120 and, like the door, is handed the same Wardrobe.
            GameObject wheel = Switch("WeatherWheel", r, 70.4f, 3.3f, 0.6f, 0.6f, 120);
            WeatherWheel ww = wheel.AddComponent<WeatherWheel>();
            ww.wardrobe = w;
            ww.sr = wheel.GetComponent<SpriteRenderer>();
            build.AddClips(1, "Weather Change Button 1", "Weather Change Button 2", "Weather Change Button 3", "Weather Change Button 4");
        }

        void Machines(Transform r)
        {
            GameObject fan = Switch("Fan", r, 12, 2.5f, 1.2f, 1.2f);
            // The fan's MainSprite is replaced by its blade child at order 101.
            fan.GetComponent<PickController>().MainSprite = Child(fan, "FanBlades", 0, 0, 1, 1, 101);
            Fan f = fan.AddComponent<Fan>();
            // Start, loop and stop clips have lengths 3.83, 2 and 2; the wind particles sit one
            // unit below the fan.
            f.clips = new[] { build.Clip("Fan Start", 3.83f), build.Clip("Fan Loop", 2), build.Clip("Fan Stop", 2) };
            f.ps = Build.Obj("FanWind", fan.transform, 0, -1).AddComponent<ParticleSystem>();
            GameObject dryer = Switch("HandDryer", r, 1.5f, 1.5f, 0.8f, 0.6f);
            HandDryer d = dryer.AddComponent<HandDryer>();
            d.clips = new[] { build.Clip("Hand Dryer Start", 2.62f), build.Clip("Hand Dryer Loop", 2), build.Clip("Hand Dryer Stop", 1) };
            d.ps = Build.Obj("DryerAir", dryer.transform, 0, -0.5f).AddComponent<ParticleSystem>();
        }

        void TreeHouse(Transform r)
        {
            GameObject tree = Build.Obj("Tree", r, 152, 0.5f);
            Build.Sprite(tree, "Tree", 3, 6, 20);
            GameObject treeDoor = Build.Obj("TreeDoor", tree.transform, 0, -1.5f);
            // Replaces the parented placement with the world position (152, -1, -1), which also
            // sets z to -1.
            treeDoor.transform.position = new Vector3(152, -1, -1);
            Build.Sprite(treeDoor, "TreeDoor", 0.8f, 1.2f, 21);
            Build.Box(treeDoor, 0.8f, 1.2f, true);
            treeDoor.AddComponent<Animator>();
            Tree t = tree.AddComponent<Tree>();
            t.door = treeDoor.AddComponent<DoorTree>();
            // This holder is tagged TreePlaceHolder, one of the hamster's targets in
            // HamsterTargets, and starts hidden.
            t.ph = Build.Holder("TreeHolder", tree.transform, 0, -1.2f, 1, 1.2f, "TreePlaceHolder");
            t.ph.gameObject.SetActive(false);
            build.AddClips(1, "Tree Door Open", "Tree Door Close");
        }
    }
}
