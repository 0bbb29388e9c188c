/*
 * Drives the game the way a player would, then reports the result as text. Run turns each command
 * into pointer moves, a press on a UI element or a wait, and every one of these advances
 * PlayerLoop by whole frames. After such a command, PrintChanges describes each shown scene object
 * as a row of strings and compares it with the row stored last time. It then stores the new rows
 * in place of the old. The constructor takes the first set of rows, and list prints the current
 * state without replacing the stored rows.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Zalmera.Example
{
    /// <summary>
    /// Plays the player's part: the pointer in world units, frames of time, UI clicks. After each
    /// command it prints what changed since the one before.
    /// </summary>
    public class Player
    {
        /// <summary>
        /// One frame of 1/60 s; Step and Wait count time only in whole frames of this length.
        /// </summary>
        public const float Frame = 1f / 60f;

        readonly TextWriter output;
        /// <summary>
        /// The rows from the last report, keyed by object reference; this empty initial value is
        /// replaced straight away in the constructor, and again on each PrintChanges.
        /// </summary>
        Dictionary<GameObject, string[]> last = new Dictionary<GameObject, string[]>();
        /// <summary>
        /// Column names, in the same order as the array Describe returns; index 2, the position, is
        /// also read directly by PrintChanges and List.
        /// </summary>
        static readonly string[] fields = { "active", "parent", "position", "sprite", "colour", "state", "rotation", "particles" };

        public Player(TextWriter output)
        {
            this.output = output;
            last = Snapshot();
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) PlayerLoop.Step(Frame);
        }

        /// <summary>
        /// The pointer is held in screen pixels, so world coordinates are converted through the
        /// main camera at z 0.
        /// </summary>
        static Vector3 ToScreen(float x, float y) { return Camera.main.WorldToScreenPoint(new Vector3(x, y, 0)); }

        public static void Down(float x, float y)
        {
            Input.mousePosition = ToScreen(x, y);
            Input.buttonHeld = true;
            Step();
        }

        /// <summary>The finger slides there in 12 frames; the path is in screen space, as a finger's is.</summary>
        public static void Move(float x, float y, int frames = 12)
        {
            Vector3 from = Input.mousePosition, to = ToScreen(x, y);
            // Counting from 1 means the first frame already moves and the last one, i = frames,
            // lands exactly on the target; with 12 frames, frame 6 is halfway. A count of zero or
            // less moves nothing.
            for (int i = 1; i <= frames; i++)
            {
                Input.mousePosition = Vector3.Lerp(from, to, (float)i / frames);
                Step();
            }
        }

        public static void Up()
        {
            Input.buttonHeld = false;
            Step();
        }

        public static void Tap(float x, float y)
        {
            Down(x, y);
            Up();
        }

        public static void Drag(float x1, float y1, float x2, float y2)
        {
            Down(x1, y1);
            Move(x2, y2, 20);
            Up();
        }

        /// <summary>
        /// The small subtraction keeps float error from adding a frame: 0.1 s is 6 frames, and
        /// ceil(6 - 0.001) stays 6. Zero seconds steps no frames.
        /// </summary>
        public static void Wait(float seconds) { Step(Mathf.CeilToInt(seconds / Frame - 1e-3f)); }

        /// <summary>A click on a UI element, as the event system would send it.</summary>
        public static bool Click(string name)
        {
            GameObject go = World.Find(name);
            if (go == null) return false;
            // Each click handler on the object gets its own new event data, then one frame runs;
            // an unknown name returns false before any frame is stepped.
            foreach (IPointerClickHandler h in go.GetComponents<IPointerClickHandler>()) h.OnPointerClick(new PointerEventData());
            Step();
            return true;
        }

        /// <summary>Runs one command line; false on quit.</summary>
        public bool Run(string line)
        {
            // Splits on spaces only and drops empty pieces, so a blank line does nothing and
            // prints nothing.
            string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) return true;
            // Arguments that are not numbers become NaN instead of being dropped, so they still
            // count toward the argument count in the switch key.
            float[] n = w.Skip(1).Select(s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
            // Dispatch is on the name plus the argument count: "tap 1 2" becomes "tap/2", while
            // "tap 1" falls to the usage line. Names are matched case-sensitively.
            switch (w[0] + "/" + n.Length)
            {
                case "down/2": Down(n[0], n[1]); break;
                case "move/2": Move(n[0], n[1]); break;
                case "up/0": Up(); break;
                case "tap/2": Tap(n[0], n[1]); break;
                case "drag/4": Drag(n[0], n[1], n[2], n[3]); break;
                case "wait/1": Wait(n[0]); break;
                // Returns before PrintChanges, so the stored rows are not replaced, and any
                // changes made since the last command are reported after the next one.
                case "list/0": List(); return true;
                case "quit/0": return false;
                default:
                    // "ui NAME" arrives as "ui/1" with a NaN argument; if Click finds no such
                    // object, the usage line is printed and no changes are shown.
                    if (w[0] == "ui" && w.Length == 2 && Click(w[1])) break;
                    output.WriteLine("? commands: down X Y, move X Y, up, tap X Y, drag X1 Y1 X2 Y2, wait S, ui NAME, list, quit");
                    return true;
            }
            PrintChanges();
            return true;
        }

        /// <summary>
        /// Objects with an AudioController are left out of both the rows and the listing, so one
        /// that gains such a component is reported as destroyed.
        /// </summary>
        static bool Shown(GameObject go) { return go.GetComponent<AudioController>() == null; }

        static string[] Describe(GameObject go)
        {
            SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
            Animator anim = go.GetComponent<Animator>();
            ParticleSystem ps = go.GetComponent<ParticleSystem>();
            EllipsoidParticleEmitter emitter = go.GetComponent<EllipsoidParticleEmitter>();
            Vector3 p = go.transform.position;
            return new[]
            {
                go.activeInHierarchy ? "on" : "off",
                go.transform.parent == null ? "-" : go.transform.parent.name,
                go.layer == Build.UI ? "-" : string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##})", p.x, p.y),
                sr == null || sr.sprite == null ? "-" : sr.sprite.name + (sr.enabled ? "" : " (hidden)"),
                sr == null ? "-" : sr.color.ToString(),
                anim == null ? "-" : anim.state,
                go.transform.eulerAngles.z.ToString("0.##", CultureInfo.InvariantCulture),
                ps != null ? (ps.isPlaying ? "on" : "off") : emitter != null ? (emitter.emit ? "on" : "off") : "-",
            };
        }

        static Dictionary<GameObject, string[]> Snapshot()
        {
            Dictionary<GameObject, string[]> now = new Dictionary<GameObject, string[]>();
            foreach (GameObject go in PlayerLoop.sceneObjects)
                if (Shown(go)) now[go] = Describe(go);
            return now;
        }

        void PrintChanges()
        {
            Dictionary<GameObject, string[]> now = Snapshot();
            foreach (KeyValuePair<GameObject, string[]> o in now)
            {
                string[] before;
                if (!last.TryGetValue(o.Key, out before))
                {
                    // A newly seen object prints only its position column.
                    output.WriteLine(o.Key.name + ": new at " + o.Value[2]);
                    continue;
                }
                for (int i = 0; i < fields.Length; i++)
                    if (before[i] != o.Value[i]) output.WriteLine(o.Key.name + ": " + fields[i] + " " + before[i] + " -> " + o.Value[i]);
            }
            foreach (GameObject gone in last.Keys)
                if (!now.ContainsKey(gone)) output.WriteLine(gone.name + ": destroyed");
            last = now;
        }

        void List()
        {
            foreach (GameObject go in PlayerLoop.sceneObjects)
            {
                if (!Shown(go)) continue;
                string[] d = Describe(go);
                SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
                // Sorting layer and order appear only in the listing and not in the tracked
                // columns, so changes to them are never reported.
                string sort = sr == null ? "" : " " + sr.sortingLayerName + "/" + sr.sortingOrder;
                output.WriteLine(go.name + " " + d[2] + (d[0] == "on" ? "" : " off") + (d[1] == "-" ? "" : " in " + d[1])
                    + (d[3] == "-" ? "" : " sprite " + d[3]) + sort + (d[5] == "-" ? "" : " state " + d[5]));
            }
        }
    }
}
