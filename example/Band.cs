/*
 * Builds two set pieces under a given root: a stage with instruments and seats for characters, and
 * a train on a track with a lever, barriers and blinking lights. Each piece is made with the Build
 * helpers, and its components are then wired to one another by direct references. Its sound names
 * are registered through the shared build instance. The train wiring runs both ways: every car
 * holds the lever, lights and barriers, and the lever, each light and each barrier hold the
 * locomotive.
 */
using UnityEngine;

namespace Zalmera.Example
{
    /// <summary>The band on the yard's stage; the train on the inside room's track.</summary>
    public partial class World
    {
        void Band(Transform r)
        {
            // The board parents the stage props, so the drums, keyboard, guitar stand and mic
            // stand below are placed by offsets from the board's x of 171.5, not from r.
            GameObject board = Build.Obj("GangBoard", r, 171.5f, 0);
            Child(board, "Stage", 0, 3.5f, 14, 1, 10);
            LEDsLight leds = Build.Obj("LEDs", board.transform, 0, 4.2f).AddComponent<LEDsLight>();
            leds.sr = Build.Sprite(leds.gameObject, "LEDs", 12, 0.3f, 11);
            // The LED strip is drawn at half alpha, and GangBoard receives this LEDsLight as its
            // light.
            leds.sr.color = new Color(1, 1, 1, 0.5f);
            board.AddComponent<GangBoard>().light = leds;

            Drumset drums = Build.Obj("Drums", board.transform, -6.5f, -2.5f).AddComponent<Drumset>();
            Build.Sprite(drums.gameObject, "Drums", 1.6f, 1.2f, 300);
            // The seat's tag, DrumsPlaceHolder, is one of World.CharacterTargets, so a character
            // can be dropped here. Its pivot is raised 0.8 so a seated character rests above the
            // holder's origin; the keyboard seat does the same.
            drums.ph = Build.Holder("DrumsSeat", drums.transform, 0, 0.6f, 1.2f, 1.2f, "DrumsPlaceHolder");
            drums.ph.pivot.localPosition = new Vector3(0, 0.8f, 0);
            Piano piano = Build.Obj("Keyboard", board.transform, -4.3f, -2.5f).AddComponent<Piano>();
            Build.Sprite(piano.gameObject, "Keyboard", 1.6f, 1, 300);
            piano.ph = Build.Holder("KeyboardSeat", piano.transform, 0, 0.6f, 1.2f, 1.2f, "KeyboardPlaceHolder");
            piano.ph.pivot.localPosition = new Vector3(0, 0.8f, 0);

            // The guitar is a child of r rather than the board, at x 174, and starts turned to 265
            // degrees. It targets only the two hand holders; the stand's GuitarPlaceHolder below
            // is a character target.
            PickController guitar = Build.Prop("Guitar", r, 174, -2.6f, 0.5f, 1.2f, "LeftHandPlaceHolder,RightHandPlaceHolder");
            guitar.transform.eulerAngles = new Vector3(0, 0, 265);
            guitar.gameObject.AddComponent<Guitar>().inHandAndgle = new Vector3(0, 0, -90);
            GuitarSupport stand = Build.Obj("GuitarStand", board.transform, -2.1f, -3).AddComponent<GuitarSupport>();
            Build.Sprite(stand.gameObject, "GuitarStand", 0.6f, 1, 300);
            stand.ph = Build.Holder("GuitarStandSpot", stand.transform, 0, 1.5f, 1.2f, 1.4f, "GuitarPlaceHolder");
            // The stand is given the Guitar component added above, linking stand and instrument
            // directly.
            stand.guitarRef = guitar.GetComponent<Guitar>();

            MicrofonSupport mic = Build.Obj("MicStand", board.transform, 0.1f, -2.5f).AddComponent<MicrofonSupport>();
            Build.Sprite(mic.gameObject, "MicStand", 0.2f, 2, 300);
            mic.phKid = Build.Holder("MicKidSpot", mic.transform, 0.8f, 0, 1, 1.2f, "KidPlaceHolder");
            mic.phMicrofon = Build.Holder("MicHolder", mic.transform, 0, 1.1f, 0.4f, 0.4f, "MicrofonPlaceHolder");
            // The microphone is made as a child of the mic holder at its origin, so it starts on
            // the stand. MicrofonPlaceHolder in its targets lets it go back there as well as into
            // either hand.
            PickController microphone = Build.Prop("Microphone", mic.phMicrofon.transform, 0, 0, 0.2f, 0.4f,
                "LeftHandPlaceHolder,RightHandPlaceHolder,MicrofonPlaceHolder");
            mic.microfonRef = microphone.gameObject.AddComponent<Microfon>();

            // The four band members stand between x 174.9 and 178.8 on r, with toddlers at y -2.7
            // and adults at -2. Person picks size and targets from the type.
            Person("Mom", r, 176.2f, -2, CharacterType.Nanny, "Nanny", "NannyUniformPlaceHolder");
            Person("Boy", r, 177.6f, -2.7f, CharacterType.Toddler, "Toddler", "ToddlerUniformPlaceHolder");
            Person("Uncle", r, 178.8f, -2, CharacterType.Male, "Male", "MaleUniformPlaceHolder");
            Person("Girl", r, 174.9f, -2.7f, CharacterType.Toddler, "Toddler", "ToddlerUniformPlaceHolder");
            // Build.Clip keeps one clip per name, so each of these is created with length 1 only
            // if no clip of that name exists yet.
            build.AddClips(1, "Band - Drums", "Band - Keyboard", "Band - Guitar", "Band - Microphone");
        }

        void Train(Transform r)
        {
            Transform tunnel = Build.Obj("Tunnel", r, 0, 0).transform;
            // The track trigger is 19.5 wide around x 70.75, covering 61 to 80.5 of r. That span
            // holds the lever at 61.5 and both barriers and lights. Cars target its
            // TrainTunnelPlaceHolder tag.
            GameObject track = Build.Obj("Track", r, 70.75f, 1.2f, "TrainTunnelPlaceHolder", Build.Interact);
            Build.Box(track, 19.5f, 0.6f, true);
            Build.Obj("TrackPivot", track.transform, 0, 0, "Pivot");

            TrainLever lever = Switch("TrainLever", r, 61.5f, 1.4f, 0.4f, 0.8f).AddComponent<TrainLever>();
            lever.srLever = Child(lever.gameObject, "LeverHandle", 0, 0.2f, 0.1f, 0.5f, 101);
            // Each light sits 0.4 to the right of its barrier: 64.4 beside 64 and 77.4 beside 77.
            TrainBarrier[] barriers = { Barrier("Barrier0", r, 64), Barrier("Barrier1", r, 77) };
            BlinkTunnelLight[] lights = { Light("Light0", r, 64.4f), Light("Light1", r, 77.4f) };

            // All three cars are first built under the tunnel transform, at 72, 73.55 and 75.
            Wagon loco = Car("Locomotive", tunnel, 72, Wagon.Type.Locomotive, lever, lights, barriers);
            Wagon first = Car("Wagon1", tunnel, 73.55f, Wagon.Type.Wagon, lever, lights, barriers);
            Wagon loose = Car("Wagon2", tunnel, 75, Wagon.Type.Wagon, lever, lights, barriers);
            // The second wagon is moved out of the tunnel onto r and placed at world (75, -3.1)
            // with isOnRailway false. It starts off the rails with no connections set.
            loose.transform.SetParent(r);
            loose.transform.position = new Vector3(75, -3.1f, 0);
            loose.isOnRailway = false;
            // Only the locomotive and first wagon are coupled. Each stores the other's transform,
            // the locomotive in its slot 1 and the wagon in its slot 0.
            loco.connections[1] = first.transform;
            first.connections[0] = loco.transform;
            // These are the back references to the locomotive; the cars already got the lever,
            // lights and barriers in Car.
            lever.locomotive = loco;
            foreach (TrainBarrier b in barriers) b.locomotive = loco;
            foreach (BlinkTunnelLight l in lights) l.locomotive = loco;
            build.AddClips(1, "Train Lever", "Train Moving on Tracks", "Train Bell Loop");
        }

        static Wagon Car(string name, Transform tunnel, float x, Wagon.Type type, TrainLever lever, BlinkTunnelLight[] lights, TrainBarrier[] barriers)
        {
            PickController pc = Build.Prop(name, tunnel, x, 1.2f, 1.5f, 0.8f, "TrainTunnelPlaceHolder,WagonPlaceHolder");
            // Prop sets setOrderAtStart to true; it is turned back off here for every car.
            pc.setOrderAtStart = false;
            // Only plain wagons get the Wagon tag; the locomotive keeps the Untagged tag Prop gave
            // it.
            if (type == Wagon.Type.Wagon) pc.gameObject.tag = "Wagon";
            pc.gameObject.AddComponent<AttachObject>();
            Wagon w = pc.gameObject.AddComponent<Wagon>();
            w.type = type;
            w.isOnRailway = true;
            w.tunnelParent = tunnel;
            // This is a mask with only bit 10, the Pick layer, set: 1 << 10 is 1024.
            w.pickLayer = 1 << Build.Pick;
            w.delay = 2;
            w.OffsetOnX = 0.8f;
            // The front and rear pivots sit 0.75 either side of centre, at the two ends of the
            // 1.5-wide car body.
            w.pivots = new[] { Build.Obj(name + "Front", pc.transform, -0.75f, 0).transform, Build.Obj(name + "Rear", pc.transform, 0.75f, 0).transform };
            // The coupling child sits on the Interact layer with the WagonPlaceHolder tag that
            // every car lists among its targets. It is moved to z -0.5 and given a trigger box of
            // the car's own 1.5 × 0.8 size, and that box becomes the wagon's placeHolder.
            GameObject coupling = Build.Obj(name + "Coupling", pc.transform, 0, 0, "WagonPlaceHolder", Build.Interact);
            coupling.transform.localPosition = new Vector3(0, 0, -0.5f);
            w.placeHolder = Build.Box(coupling, 1.5f, 0.8f, true);
            w.trainLever = lever;
            w.lights = lights;
            w.barriers = barriers;
            return w;
        }

        static TrainBarrier Barrier(string name, Transform r, float x)
        {
            TrainBarrier b = Switch(name, r, x, 1.6f, 0.2f, 0.8f).AddComponent<TrainBarrier>();
            // Index 0 is the lowered sprite and index 1 the raised one. The renderer starts on
            // index 0, and IsDown is set true to match it.
            b.sprites = new[] { new Sprite("BarrierDown", 0.2f, 0.8f), new Sprite("BarrierUp", 0.2f, 0.8f) };
            b.GetComponent<SpriteRenderer>().sprite = b.sprites[0];
            b.IsDown = true;
            return b;
        }

        static BlinkTunnelLight Light(string name, Transform r, float x)
        {
            GameObject go = Build.Obj(name, r, x, 2.3f);
            BlinkTunnelLight l = go.AddComponent<BlinkTunnelLight>();
            l.sprites = new[] { new Sprite("LightOff", 0.2f, 0.2f), new Sprite("LightOn", 0.2f, 0.2f) };
            // Build.Sprite makes its own LightOff sprite. Replacing it with sprites[0] leaves the
            // renderer holding the same instance the array holds.
            l.sr = Build.Sprite(go, "LightOff", 0.2f, 0.2f, 100);
            l.sr.sprite = l.sprites[0];
            return l;
        }
    }
}
