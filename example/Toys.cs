/*
 * Builds the hamster's aquarium area and the yard toys. The hamster is a prop whose targets are
 * the tags in HamsterTargets. The holders and spots built here and in TreeHouse carry those same
 * tags, and that shared tag is what links each toy to the hamster. Other props name target tags in
 * the same way, and holders elsewhere in this code carry them. Slide gives each slide object a
 * finishing animation event, and most seat holders have their pivot set 0.6 above the seat.
 */
using UnityEngine;

namespace Zalmera.Example
{
    /// <summary>The hamster and its cage in the aquarium room; the yard toys.</summary>
    public partial class World
    {
        /// <summary>
        /// Comma-separated tags that the hamster can be placed on; each one matches a holder or
        /// spot: the house, tree door, duck seat, seesaw seats, bed, food bowl, slides, wheel and
        /// trampoline.
        /// </summary>
        const string HamsterTargets = "HamsterPlaceHolder,TreePlaceHolder,DuckPlaceHolder,SeesawPlaceHolder,BedPlaceHolder,"
            + "CerealsPlaceHolder,SliderPlaceHolder,WheelPlaceHolder,TrampolinePlaceHolder";

        /// <summary>A slide whose "play" state ends with the given animation event.</summary>
        static GameObject Slide(string name, Transform parent, float x, float y, string done)
        {
            GameObject go = Build.Obj(name, parent, x, y);
            Build.Sprite(go, name, 2, 1.5f, 30);
            Animator anim = go.AddComponent<Animator>();
            // The event fires at time 1 of the play state and calls the method named by done:
            // AnimDone for the two aquarium slides, Complete for the green one.
            anim.AddEvent("play", 1, done);
            return go;
        }

        void HamsterCage(Transform r)
        {
            GameObject ground = Build.Obj("AquariumGround", r, 215, -1.9f, "Collider");
            // The edge runs 12 units each way of x 215, from 203 to 227, and so lies under the
            // cage items from the castle at 206.5 to the ladder at 223.
            ground.AddComponent<EdgeCollider2D>().points = new[] { new Vector2(-12, 0), new Vector2(12, 0) };

            PickController pc = Build.Prop("Hamster", r, 210, -1.6f, 0.6f, 0.4f, HamsterTargets);
            Hamster hamster = pc.gameObject.AddComponent<Hamster>();
            hamster.anim = pc.gameObject.AddComponent<Animator>();
            hamster.clips = new[] { build.Clip("Hamster Wheel Loop"), build.Clip("Hamster Trampoline Loop") };

            GameObject wheel = Build.Obj("Wheel", r, 213, -0.8f);
            ExerciseWheel ew = wheel.AddComponent<ExerciseWheel>();
            ew.sr = Child(wheel, "WheelSpokes", 0, 0, 1.5f, 1.5f, 20);
            // The spokes are drawn at order 20, and the holder sits 0.4 below the wheel's centre.
            ew.ph = Build.Holder("WheelHolder", wheel.transform, 0, -0.4f, 1, 0.6f, "WheelPlaceHolder");
            GameObject bowl = Build.Obj("HamsterBowl", r, 215.5f, -1.6f);
            Build.Sprite(bowl, "HamsterBowl", 0.6f, 0.3f, 20);
            bowl.AddComponent<BowlHamster>().cereals = Child(bowl, "HamsterFood", 0, 0.1f, 0.5f, 0.1f, 21);
            // A spot rather than a holder, tagged CerealsPlaceHolder, so the hamster can be
            // dropped at the bowl.
            Build.Spot("HamsterBowlSpot", bowl.transform, 0, 0.3f, 0.6f, 0.4f, "CerealsPlaceHolder");
            GameObject trampoline = Build.Obj("Trampoline", r, 217.5f, -1.6f);
            Build.Sprite(trampoline, "Trampoline", 1, 0.3f, 20);
            trampoline.AddComponent<Trampoline>().ph = Build.Holder("TrampolineHolder", trampoline.transform, 0, 0.3f, 1, 0.4f, "TrampolinePlaceHolder");
            Build.Holder("HamsterBed", r, 219.5f, -1.6f, 1, 0.4f, "BedPlaceHolder");
            Build.Holder("HamsterHouse", r, 221.5f, -1.4f, 1, 0.8f, "HamsterPlaceHolder");

            GameObject tube = Slide("TubeSlider", r, 208, 1.5f, "AnimDone");
            // The tube slider has a second event, PlayAudio at 0.1, besides AnimDone at 1.
            tube.GetComponent<Animator>().AddEvent("play", 0.1f, "PlayAudio");
            tube.AddComponent<AquariumTubeSlider>().ph = Build.Holder("TubeSliderTop", tube.transform, -0.6f, 0.4f, 0.6f, 0.6f, "SliderPlaceHolder");
            GameObject slider = Slide("SliderAquarium", r, 211, 2, "AnimDone");
            slider.AddComponent<SliderAquarium>().ph = Build.Holder("SliderTop", slider.transform, -0.6f, 0.4f, 0.6f, 0.6f, "SliderPlaceHolder");
            // The green slider is a target in its own right. Instead of a Build.Holder child, it
            // gets a box on the Interact layer, the SliderPlaceHolder tag, and a PlaceHolder with
            // attach set and a pivot at its centre.
            GameObject green = Slide("GreenSlider", r, 219, 2, "Complete");
            Build.Box(green, 0.6f, 0.6f, true);
            green.layer = Build.Interact;
            green.tag = "SliderPlaceHolder";
            PlaceHolder greenPh = green.AddComponent<PlaceHolder>();
            greenPh.attach = true;
            greenPh.pivot = Build.Obj("pivot", green.transform, 0, 0).transform;
            green.AddComponent<TunnelSliderGreen>();
            build.AddClips(1, "Hamster Slide Down", "Hamster Drop 1", "Hamster Drop 2", "Hamster Drop 3", "Garden - 4. Slide Down");

            // The ladder targets the aquarium top holder built below, which carries the same
            // AquariumPlaceHolder tag.
            PickController ladder = Build.Prop("Ladder", r, 223, -1.1f, 0.4f, 1.4f, "AquariumPlaceHolder", true);
            ladder.gameObject.AddComponent<Leadder>().angle = 30;
            // A vertical edge 1.4 long, matching the ladder's height, on the sprite's object; it
            // starts disabled.
            EdgeCollider2D rungs = ladder.MainSprite.gameObject.AddComponent<EdgeCollider2D>();
            rungs.points = new[] { new Vector2(0, -0.7f), new Vector2(0, 0.7f) };
            rungs.enabled = false;
            Build.Holder("AquariumTop", r, 216, 3, 6, 1, "AquariumPlaceHolder");

            // An empty target string; the castle's SaveObject is given ID 1 and is also handed to
            // AquariumItem.
            PickController castle = Build.Prop("Castle", r, 206.5f, -1.4f, 0.8f, 0.8f, "");
            castle.gameObject.AddComponent<AquariumItem>().obj = castle.gameObject.AddComponent<SaveObject>();
            castle.GetComponent<SaveObject>().ID = 1;
        }

        void YardToys(Transform r)
        {
            GameObject frame = Build.Obj("SwingFrame", r, 136, 0);
            Build.Sprite(frame, "SwingFrame", 2, 4, 10);
            frame.AddComponent<Animator>();
            GameObject swing = Switch("Swing", frame.transform, 0, -1.5f, 1, 0.3f, 30);
            swing.AddComponent<Swing>();
            // The seat pivot is set 0.6 up; the SwingBar spot below carries the same
            // SwingPlaceHolder tag.
            Build.Holder("SwingSeat", swing.transform, 0, 0.3f, 1, 0.8f, "SwingPlaceHolder").pivot.localPosition = new Vector3(0, 0.6f, 0);
            build.AddClips(1, "Garden Swing Loop 1", "Garden Swing Loop 2", "Garden - Bouncing  Duck Loop", "Beach Ball - Drop", "Butterfly Move Loop");

            GameObject seesaw = Switch("Seesaw", r, 141, -2.5f, 4, 0.2f, 30);
            // Scale (-1, -1) and a 180° turn cancel out for positions: the left seat at (-1.5,
            // 0.4) scales to (1.5, -0.4) and the turn brings it back. The rotation column still
            // starts at 180.
            seesaw.transform.localScale = new Vector3(-1, -1, 1);
            seesaw.transform.eulerAngles = new Vector3(0, 0, 180);
            Seesaw s = seesaw.AddComponent<Seesaw>();
            s.clips = new[] { build.Clip("Seesaw Tip"), build.Clip("Seesaw Loop") };
            s.placeHolders = new[] { Build.Holder("SeesawLeft", seesaw.transform, -1.5f, 0.4f, 0.8f, 0.8f, "SeesawPlaceHolder"),
                Build.Holder("SeesawRight", seesaw.transform, 1.5f, 0.4f, 0.8f, 0.8f, "SeesawPlaceHolder") };
            // Both seats are tagged SeesawPlaceHolder, left at -1.5 and right at 1.5, with their
            // pivots 0.6 up.
            foreach (PlaceHolder seat in s.placeHolders) seat.pivot.localPosition = new Vector3(0, 0.6f, 0);

            GameObject duck = Switch("Duck", r, 146, -2.6f, 1.2f, 0.8f, 30);
            duck.AddComponent<Animator>();
            Duck d = duck.AddComponent<Duck>();
            d.ph = Build.Holder("DuckSeat", duck.transform, 0, 0.5f, 0.8f, 0.6f, "DuckPlaceHolder");
            d.ph.pivot.localPosition = new Vector3(0, 0.6f, 0);

            PickController slide = Build.Prop("TunnelSlide", r, 149, -2, 1.5f, 2, "");
            // TunnelSlide is a prop rather than a Slide, and its AnimDone event fires 1.5 into
            // play.
            slide.gameObject.AddComponent<Animator>().AddEvent("play", 1.5f, "AnimDone");
            TunnelSlider ts = slide.gameObject.AddComponent<TunnelSlider>();
            ts.ph = Build.Holder("TunnelSlideTop", slide.transform, 0, 0.7f, 1, 0.8f, "SliderPlaceHolder");

            // A spot 17 wide on the SwingPlaceHolder tag; its first child is retagged Pivot, which
            // needs Build.Spot to have made at least one child.
            GameObject bar = Build.Spot("SwingBar", r, 149.5f, 0, 17, 1, "SwingPlaceHolder", -1.5f);
            bar.transform.GetChild(0).tag = "Pivot";
            // The chair itself targets SwingPlaceHolder, so it can go on the swing bar, while its
            // own seat uses RockingChairPlaceHolder.
            PickController chair = Build.Prop("RockingChair", r, 155, -2.5f, 1.2f, 1, "SwingPlaceHolder");
            chair.gameObject.AddComponent<AttachObject>();
            chair.gameObject.AddComponent<Animator>();
            RockingChair rc = chair.gameObject.AddComponent<RockingChair>();
            // The ropes are 4 tall, centred 2 above the chair at order 29, and hidden at start.
            rc.ropes = new[] { Child(chair.gameObject, "RopeLeft", -0.5f, 2, 0.05f, 4, 29).gameObject, Child(chair.gameObject, "RopeRight", 0.5f, 2, 0.05f, 4, 29).gameObject };
            foreach (GameObject rope in rc.ropes) rope.SetActive(false);
            rc.ph = Build.Holder("RockingChairSeat", chair.transform, 0, 0.3f, 1, 0.8f, "RockingChairPlaceHolder");

            GameObject machine = Switch("BubblesMachine", r, 156.5f, -2.5f, 1, 1, 30);
            BubblesMachine bm = machine.AddComponent<BubblesMachine>();
            bm.clip = build.Clip("Bubbles Loop");
            bm.sr = machine.GetComponent<SpriteRenderer>();
            bm.sprites = new[] { new Sprite("BubblesMachineOff", 1, 1), new Sprite("BubblesMachineOn", 1, 1) };
            bm.ph = Build.Holder("BubblesHolder", machine.transform, 0, 0.7f, 0.6f, 0.5f, "BubblesPlaceHolder");
            // placeHolder and ph point at the same holder.
            bm.placeHolder = bm.ph.transform;
            GameObject bubbles = Build.Obj("Bubbles", machine.transform, 0, 1.5f);
            // The bubbles use an emitter and no ParticleSystem, so Player's particles column reads
            // emitter.emit for them.
            bm.particles = bubbles.AddComponent<ParticleAnimator>();
            bubbles.AddComponent<EllipsoidParticleEmitter>();
            bubbles.AddComponent<Renderer>();
            // Each soap targets BubblesPlaceHolder, the machine's holder, and carries its own
            // opaque colour.
            Build.Prop("RedSoap", r, 158, -2.8f, 0.3f, 0.4f, "BubblesPlaceHolder").gameObject.AddComponent<BubblesColor>().color = new Color(1, 0, 0, 1);
            Build.Prop("BlueSoap", r, 158.6f, -2.8f, 0.3f, 0.4f, "BubblesPlaceHolder").gameObject.AddComponent<BubblesColor>().color = new Color(0, 0, 1, 1);

            PickController wand = Build.Prop("BubbleWand", r, 159.3f, -2.85f, 0.2f, 0.3f, "LeftHandPlaceHolder,RightHandPlaceHolder");
            wand.gameObject.AddComponent<BubblesTool>().ps = Build.Obj("WandBubbles", wand.transform, 0, 0.3f).AddComponent<ParticleSystem>();
            PickController rattle = Build.Prop("Rattle", r, 160, -2.8f, 0.3f, 0.4f, "LeftHandPlaceHolder,RightHandPlaceHolder", true);
            // Clips "Rattle 1" to "Rattle 3", each of length 0.5.
            rattle.gameObject.AddComponent<Rattle>().clips = Clips("Rattle", 3, 0.5f);
            PickController ball = Build.Prop("BeachBall", r, 160.8f, -2.6f, 0.8f, 0.8f, "");
            ball.gameObject.AddComponent<BeachBall>();
            // Relies on Build.Prop having given the ball a PolygonCollider2D, whose material gets
            // a bounciness of 0.6.
            ball.GetComponent<PolygonCollider2D>().sharedMaterial = new PhysicsMaterial2D { bounciness = 0.6f };

            GameObject board = Build.Obj("GameBoard", r, 161, 0);
            Build.Sprite(board, "GameBoard", 4.4f, 0.2f, 20);
            GameObject piece = Switch("GamePiece", board.transform, 0, 1.45f, 0.3f, 0.3f, 21);
            // The piece reads its points from the board's transform.
            piece.AddComponent<GamePiece>().points = board.transform;

            GameObject path = Build.Obj("ButterflyPath", r, 0, 0);
            // Three Flower children form the butterfly's path, and the butterfly starts on the
            // first of them, at (140, 3).
            foreach (Vector2 p in new[] { new Vector2(140, 3), new Vector2(150, 3.5f), new Vector2(160, 3) })
                Build.Obj("Flower", path.transform, p.x, p.y);
            GameObject butterfly = Build.Obj("Butterfly", r, 140, 3);
            Build.Sprite(butterfly, "Butterfly", 0.3f, 0.3f, 40);
            butterfly.AddComponent<Animator>();
            butterfly.AddComponent<Butterfly>().path = path.transform;

            GameObject sparkles = Build.Obj("Sparkles", r, 150, 4);
            Build.Obj("SparkleStars", sparkles.transform, 0, 0).AddComponent<ParticleSystem>();
            Build.Obj("SparkleDust", sparkles.transform, 0, 0).AddComponent<ParticleSystem>();
            // Two particle systems are grouped under one parent, which carries
            // CFX_ShurikenThreadFix.
            sparkles.AddComponent<CFX_ShurikenThreadFix>();

            // A toddler character placed among the yard toys, with its uniform placeholder tag.
            Person("Twin", r, 137.8f, -2.7f, CharacterType.Toddler, "Toddler", "ToddlerUniformPlaceHolder");
        }
    }
}
