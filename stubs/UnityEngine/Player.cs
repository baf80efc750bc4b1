// Stand-in for Unity's engine (UnityEngine), which cannot run here: the player loop that Unity
// runs (levels, Awake/Main/Start/Update/OnGUI, coroutines, mouse and trigger messages) and, in
// Player, the calls the host makes: register level builders, run frames, click, press, pause, quit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        /// <summary>
        /// Every frame moves game time on by this fixed 1/30 s, however much real time passes; in
        /// Unity the frame time follows the real frame rate.
        /// </summary>
        public const float FrameStep = 1f / 30f;
        internal static List<GameObject> live = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Object> pendingDestroy = new List<Object>();
        static List<MonoBehaviour> toWake = new List<MonoBehaviour>();
        static List<Routine> routines = new List<Routine>();
        static Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static Dictionary<(Type, string, int), MethodInfo> messages = new Dictionary<(Type, string, int), MethodInfo>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static bool building;
        static string pendingLevel;
        static Vector2? pendingClick;
        static bool pendingPress, pendingRelease;
        static GameObject mouseTarget;
        internal static bool quitRequested;
        static int frameCount;
        /// <summary>True once the application has quit.</summary>
        public static bool HasQuit { get; private set; }
        /// <summary>Exceptions the scripts threw; as in Unity they are logged and the loop goes on.</summary>
        public static List<Exception> Errors = new List<Exception>();
        public static Action<string> LevelLoaded;

        /// <summary>The live GUITexts, in the order they were made.</summary>
        public static List<GUIText> Texts() => live.Where(g => g).Select(g => g.guiText).Where(t => t).ToList();

        public static void RegisterLevel(string name, Action build) => builders[name] = build;

        /// <summary>Clears every object, the time, input, screen and saved-preference state.</summary>
        public static void Reset()
        {
            live.Clear(); behaviours.Clear(); pendingDestroy.Clear(); toWake.Clear(); routines.Clear();
            builders.Clear(); touching.Clear(); Errors.Clear();
            building = false; pendingLevel = null; pendingClick = null; pendingPress = pendingRelease = false;
            mouseTarget = null; quitRequested = false; HasQuit = false; frameCount = 0; LevelLoaded = null;
            Time.Reset(); Screen.width = 1191; Screen.height = 670; Input.mousePosition = Vector3.zero;
            Application.loadedLevelName = ""; Resources.cache.Clear(); PlayerPrefs.Reset();
            Random.generator = new System.Random(0); GUI.skin = null;
        }

        public static void SetScreenSize(int width, int height) { Screen.width = width; Screen.height = height; }
        public static void SetPlayerPrefsFile(string path) => PlayerPrefs.SetFile(path);

        /// <summary>Loads a level now: the host's start, or the end of a frame that asked for it.</summary>
        public static void LoadLevel(string name)
        {
            if (!builders.TryGetValue(name, out Action build))
            {
                Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject g in live.Where(g => !g.keptOnLoad).ToList()) Kill(g);
            Application.loadedLevelName = name;
            Time.timeSinceLevelLoad = 0;
            LevelLoaded?.Invoke(name);
            building = true;
            try { build(); } finally { building = false; }
            List<MonoBehaviour> waking = toWake.ToList();
            toWake.Clear();
            foreach (MonoBehaviour b in waking) Wake(b);
        }

        public static void RunFrames(int count) { for (int i = 0; i < count && !HasQuit; i++) Frame(); }

        /// <summary>A click at a GUI point (top-left origin), delivered to the next frame's OnGUI.</summary>
        public static void Click(float x, float y) { pendingClick = new Vector2(x, y); Input.mousePosition = new Vector3(x, Screen.height - y, 0); }
        /// <summary>Presses the mouse at a screen point (bottom-left origin) for the next frame.</summary>
        public static void MouseDown(Vector3 screenPoint) { Input.mousePosition = screenPoint; pendingPress = true; }
        public static void MouseMove(Vector3 screenPoint) => Input.mousePosition = screenPoint;
        public static void MouseUp() => pendingRelease = true;

        public static void Pause() { SendToAll("OnApplicationPause", true); if (quitRequested) Quit(); }

        public static void Quit()
        {
            if (HasQuit) return;
            SendToAll("OnApplicationQuit");
            PlayerPrefs.Save();
            HasQuit = true;
        }

        public static void Frame()
        {
            frameCount++;
            Time.Advance();
            foreach (MonoBehaviour b in Alive()) if (b.awoken && !b.started) { b.started = true; Send(b, "Start"); }
            // FixedUpdate runs exactly once per frame here; Unity runs it on its own fixed
            // timestep, which can mean zero or several calls in one frame.
            foreach (MonoBehaviour b in Alive()) if (b.started) Send(b, "FixedUpdate");
            Triggers();
            Mouse();
            foreach (MonoBehaviour b in Alive()) if (b.started) Send(b, "Update");
            foreach (Routine r in routines.ToList()) if (r.resumeFrame <= frameCount && Time.time >= r.waitUntil) r.Step();
            routines.RemoveAll(r => r.done || !r.owner);
            foreach (GameObject g in live.ToList()) if (g && g.animation) g.animation.Advance(Time.deltaTime);
            GUI.BeginFrame(pendingClick);
            pendingClick = null;
            // OnGUI is called once per frame here; Unity calls it several times per frame, once
            // for layout and repaint and once for each input event.
            foreach (MonoBehaviour b in Alive()) if (b.started) { GUI.changed = false; GUI.ResetAreas(); Send(b, "OnGUI"); }
            EndFrame();
        }

        static void EndFrame()
        {
            foreach (Object o in pendingDestroy.ToList())
            {
                if (o is GameObject g) Kill(g);
                else if (o is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
                else o.destroyed = true;
            }
            pendingDestroy.Clear();
            if (quitRequested) { Quit(); return; }
            if (pendingLevel != null) { string level = pendingLevel; pendingLevel = null; LoadLevel(level); }
        }

        internal static void RequestLevel(string name) => pendingLevel = name;

        static void Kill(GameObject g)
        {
            g.destroyed = true;
            foreach (Component c in g.components) c.destroyed = true;
            live.Remove(g);
            behaviours.RemoveAll(b => b.gameObject == g);
        }

        static List<MonoBehaviour> Alive() => behaviours.Where(b => b && b.gameObject).ToList();

        internal static void Register(GameObject g)
        {
            live.Add(g);
            foreach (Component c in g.components.ToList()) Added(c);
        }

        internal static void Added(Component c)
        {
            if (!(c is MonoBehaviour b) || !live.Contains(c.gameObject)) return;
            behaviours.Add(b);
            if (building) toWake.Add(b); else Wake(b);
        }

        static void Wake(MonoBehaviour b)
        {
            if (!b) return;
            b.awoken = true;
            Send(b, "Awake");
            Send(b, "Main");
        }

        internal static Type FindType(string name) => AppDomain.CurrentDomain.GetAssemblies()
            .Select(a => a.GetType(name) ?? a.GetType("UnityEngine." + name)).FirstOrDefault(t => t != null)
            ?? throw new ArgumentException("Can't add component because class '" + name + "' doesn't exist!");

        static void SendToAll(string message, params object[] args) { foreach (MonoBehaviour b in Alive()) Send(b, message, args); }

        static void SendToObject(GameObject g, string message, params object[] args) { foreach (MonoBehaviour b in g.Behaviours) if (b) Send(b, message, args); }

        /// <summary>Calls the named message, public or private, as Unity does; an IEnumerator result runs as a coroutine.</summary>
        static void Send(MonoBehaviour b, string message, params object[] args)
        {
            if (!messages.TryGetValue((b.GetType(), message, args.Length), out MethodInfo m))
            {
                for (Type t = b.GetType(); t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == message && (x.GetParameters().Length == 0 || x.GetParameters().Length == args.Length));
                messages[(b.GetType(), message, args.Length)] = m;
            }
            if (m == null) return;
            try
            {
                object result = m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
                if (result is IEnumerator routine) StartCoroutine(b, routine);
            }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        static void Report(Exception e)
        {
            Errors.Add(e);
            Console.WriteLine(e.GetType().Name + ": " + e.Message);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Routine r = new Routine { owner = owner };
            r.stack.Push(routine);
            routines.Add(r);
            r.Step();
            return new Coroutine();
        }

        class Routine
        {
            public MonoBehaviour owner;
            public Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public float waitUntil;
            public int resumeFrame;
            public bool done;
            public void Step()
            {
                try
                {
                    while (stack.Count > 0)
                    {
                        if (!stack.Peek().MoveNext()) { stack.Pop(); continue; }
                        object current = stack.Peek().Current;
                        resumeFrame = frameCount + 1;
                        if (current is IEnumerator inner) { stack.Push(inner); continue; }
                        // Any other yielded value only waits one frame, and this includes the
                        // empty Coroutine that StartCoroutine returns; Unity also honours
                        // WaitForEndOfFrame and WaitForFixedUpdate, and a yielded Coroutine makes
                        // Unity wait until that coroutine finishes.
                        waitUntil = current is WaitForSeconds w ? Time.time + w.seconds : 0;
                        return;
                    }
                }
                catch (Exception e) { Report(e); }
                done = true;
            }
        }

        /// <summary>
        /// Only OnMouseDown and OnMouseUp are sent; Unity also sends OnMouseEnter, OnMouseOver,
        /// OnMouseExit, OnMouseDrag and OnMouseUpAsButton.
        /// </summary>
        static void Mouse()
        {
            if (pendingPress)
            {
                pendingPress = false;
                mouseTarget = null;
                Camera cam = Camera.main;
                if (cam)
                {
                    Ray ray = cam.ScreenPointToRay(Input.mousePosition);
                    float best = float.MaxValue;
                    foreach (GameObject g in live.ToList())
                        if (g && g.collider && g.collider.Raycast(ray, out RaycastHit hit, float.MaxValue) && hit.distance < best)
                        { best = hit.distance; mouseTarget = g; }
                }
                if (mouseTarget) SendToObject(mouseTarget, "OnMouseDown");
            }
            if (pendingRelease)
            {
                pendingRelease = false;
                if (mouseTarget) SendToObject(mouseTarget, "OnMouseUp");
                mouseTarget = null;
            }
        }

        /// <summary>Box overlap between a trigger and another collider, one of them with a rigidbody.</summary>
        static void Triggers()
        {
            // Only BoxCollider pairs are tested, and OnTriggerStay is never sent; Unity detects
            // triggers for every collider shape and also sends OnTriggerStay on each physics step.
            List<BoxCollider> boxes = live.Where(g => g).SelectMany(g => g.components.OfType<BoxCollider>()).Where(c => c).ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider a = boxes[i], b = boxes[j];
                    if ((a.isTrigger || b.isTrigger) && (a.rigidbody || b.rigidbody) && a.gameObject != b.gameObject && a.Overlaps(b)) now.Add((a, b));
                }
            foreach ((Collider a, Collider b) in now.Where(p => !touching.Contains(p)).ToList())
            { SendToObject(a.gameObject, "OnTriggerEnter", b); SendToObject(b.gameObject, "OnTriggerEnter", a); }
            foreach ((Collider a, Collider b) in touching.Where(p => !now.Contains(p) && p.Item1 && p.Item2).ToList())
            { SendToObject(a.gameObject, "OnTriggerExit", b); SendToObject(b.gameObject, "OnTriggerExit", a); }
            touching = now;
        }
    }
}
