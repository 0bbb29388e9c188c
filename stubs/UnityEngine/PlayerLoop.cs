// Stand-in for the Unity engine (not Unity): the player loop that the host drives one frame at a time,
// with Time, Input, Screen, Debug and SystemInfo.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// One Step is one frame: time advances, Start runs before a script's first Update, then OnMouseDown,
    /// Update, due invokes, coroutines, physics and animation events; destroyed objects go at the end.
    /// </summary>
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> toDestroy = new List<Object>();

        /// <summary>Exceptions thrown by scripts; Unity logs them and goes on.</summary>
        public static readonly List<Exception> errors = new List<Exception>();

        public static int frameCount { get; private set; }

        /// <summary>The scene's objects, active or not, in the order they were made; prefabs are left out.</summary>
        public static GameObject[] sceneObjects
        {
            get { return objects.FindAll(o => o.InScene).ToArray(); }
        }

        sealed class InvokeEntry
        {
            internal MonoBehaviour target;
            internal string method;
            internal float due;
            internal float repeat;
        }

        /// <summary>Forgets every object and all engine state, for a fresh scene.</summary>
        public static void Reset()
        {
            objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            toDestroy.Clear();
            errors.Clear();
            frameCount = 0;
            Time.time = 0;
            Time.deltaTime = 0.02f;
            Input.Reset();
            Physics2D.Reset();
        }

        /// <summary>
        /// Physics runs once per frame, after Update, with the frame's deltaTime; Unity runs its
        /// physics step before Update, on the fixed timestep.
        /// </summary>
        public static void Step(float deltaTime)
        {
            frameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Input.BeginFrame();

            foreach (MonoBehaviour mb in Behaviours())
            {
                if (!mb.started && mb.awoken && mb.enabled && Live(mb))
                {
                    mb.started = true;
                    mb.Send("Start");
                }
            }

            if (Input.GetMouseButtonDown(0) && Camera.main != null)
            {
                Collider2D hit = Physics2D.MouseTarget(Camera.main.ScreenToWorldPoint(Input.mousePosition));
                if (hit != null)
                {
                    foreach (MonoBehaviour mb in hit.gameObject.GetComponents<MonoBehaviour>()) mb.Send("OnMouseDown");
                }
            }

            foreach (MonoBehaviour mb in Behaviours())
            {
                if (mb.started && mb.enabled && Live(mb)) mb.Send("Update");
            }

            RunInvokes();
            RunCoroutines();
            Physics2D.Step(deltaTime);

            foreach (GameObject o in objects.ToArray())
            {
                if (!o.InScene || !o.activeInHierarchy) continue;
                foreach (Animator a in o.GetComponents<Animator>()) a.Tick();
            }

            DestroyQueued();
        }

        static bool Live(MonoBehaviour mb) { return !mb.IsDead && mb.gameObject.InScene && mb.gameObject.activeInHierarchy; }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject o in objects.ToArray())
            {
                foreach (Component c in o.components)
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null) list.Add(mb);
                }
            }
            return list;
        }

        internal static void Fail(Exception e)
        {
            errors.Add(e);
            Console.Error.WriteLine("exception: " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                mb.Send("Awake");
            }
            if (mb.enabled && !mb.IsDead) mb.Send("OnEnable");
        }

        /// <summary>An object became active or inactive in the hierarchy: Awake/OnEnable or OnDisable below it.</summary>
        internal static void ActivationChanged(GameObject go, bool active)
        {
            if (!go.InScene) return;
            List<GameObject> changed = new List<GameObject>();
            Gather(go, changed);
            if (active)
            {
                foreach (GameObject o in changed)
                    foreach (MonoBehaviour mb in o.GetComponents<MonoBehaviour>())
                        if (!mb.awoken) Serializer.Defaults(mb);
                foreach (GameObject o in changed)
                    foreach (MonoBehaviour mb in o.GetComponents<MonoBehaviour>())
                        if (o.activeInHierarchy) Wake(mb);
            }
            else
            {
                foreach (GameObject o in changed)
                {
                    foreach (MonoBehaviour mb in o.GetComponents<MonoBehaviour>())
                    {
                        coroutines.RemoveAll(c => c.owner == mb);
                        if (mb.awoken && mb.enabled) mb.Send("OnDisable");
                    }
                }
            }
        }

        static void Gather(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Gather(child.gameObject, list);
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
        {
            invokes.Add(new InvokeEntry { target = target, method = method, due = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            invokes.RemoveAll(i => i.target == target && i.method == method);
        }

        static void RunInvokes()
        {
            invokes.RemoveAll(i => i.target.IsDead);
            List<InvokeEntry> due = invokes.FindAll(i => i.due <= Time.time + 1e-4f);
            due.Sort((a, b) => a.due.CompareTo(b.due));
            foreach (InvokeEntry i in due)
            {
                if (!invokes.Contains(i)) continue;
                if (i.repeat > 0) i.due += i.repeat;
                else invokes.Remove(i);
                if (!i.target.IsDead) Messages.Call(i.target, i.method);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            if (routine == null) return c;
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(Predicate<Coroutine> match)
        {
            foreach (Coroutine c in coroutines.FindAll(match)) c.done = true;
            coroutines.RemoveAll(match);
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done || c.owner.IsDead || c.resumeFrame > frameCount || c.resumeTime > Time.time + 1e-4f) continue;
                Advance(c);
            }
            coroutines.RemoveAll(c => c.done || c.owner.IsDead);
        }

        static void Advance(Coroutine c)
        {
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Fail(e);
                more = false;
            }
            if (!more)
            {
                c.done = true;
                return;
            }
            // Only WaitForSeconds is told apart from other yields. Any other yielded value resumes
            // on the next frame, so a yielded nested coroutine or IEnumerator is not waited on.
            // Unity waits for such a coroutine to finish.
            c.resumeFrame = frameCount + 1;
            WaitForSeconds wait = c.routine.Current as WaitForSeconds;
            c.resumeTime = wait != null ? Time.time + wait.seconds : 0;
        }

        internal static void QueueDestroy(Object obj)
        {
            if (!ReferenceEquals(obj, null)) toDestroy.Add(obj);
        }

        static void DestroyQueued()
        {
            foreach (Object obj in toDestroy.ToArray())
            {
                GameObject go = obj as GameObject;
                if (go != null) DestroyObject(go);
                else DestroyComponent((Component)obj);
            }
            toDestroy.Clear();
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && mb.awoken && mb.gameObject.InScene)
            {
                if (mb.enabled && mb.gameObject.activeInHierarchy) mb.Send("OnDisable");
                mb.Send("OnDestroy");
            }
            c.destroyed = true;
        }

        static void DestroyObject(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform.children.ToArray()) DestroyObject(child.gameObject);
            foreach (Component c in go.components.ToArray())
                if (!(c is Transform)) DestroyComponent(c);
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            go.transform.destroyed = true;
            go.destroyed = true;
            objects.Remove(go);
        }
    }

    /// <summary>Before the first frame deltaTime holds Unity's default step of 0.02 s.</summary>
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    /// <summary>The pointer: the host sets its screen position and whether button 0 is held.</summary>
    public static class Input
    {
        static bool down, held, up, wasHeld;

        public static Vector3 mousePosition { get; set; }
        public static bool buttonHeld { get; set; }

        internal static void Reset()
        {
            down = held = up = wasHeld = buttonHeld = false;
            mousePosition = Vector3.zero;
        }

        internal static void BeginFrame()
        {
            down = buttonHeld && !wasHeld;
            up = !buttonHeld && wasHeld;
            held = buttonHeld;
            wasHeld = buttonHeld;
        }

        /// <summary>
        /// Only button 0 is tracked, so buttons 1 and up always read false. Unity reports the right
        /// and middle buttons as well.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
    }

    public static class Screen
    {
        /// <summary>
        /// These sizes are fixed and can be set by anyone. In Unity, Screen.width and Screen.height
        /// are read-only and give the current window size.
        /// </summary>
        public static int width = 1920;
        public static int height = 1080;
    }

    public static class Debug
    {
        /// <summary>Where the log goes; the console by default.</summary>
        public static Action<string> output = Console.WriteLine;

        public static void Log(object message) { output(message == null ? "Null" : message.ToString()); }
        /// <summary>
        /// Both overloads do nothing, while Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }

    public static class Application
    {
        /// <summary>Where the game keeps its files; the host or a test may point it elsewhere.</summary>
        public static string persistentDataPath = System.IO.Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-standin");
    }

    public static class SystemInfo
    {
        /// <summary>
        /// This gives the machine name, while Unity returns an identifier it builds for the device.
        /// </summary>
        public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
    }
}
