// Stand-in for the engine's player: the frame loop that calls the scripts' messages, runs the
// animation clips that send their events, Invoke and coroutines, scene loading, time and typed
// input. The example registers each scene's builder and feeds the input; the console stands in
// for screen and speakers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal sealed class Call
        {
            public readonly MonoBehaviour target;
            public readonly string method;
            public readonly double due;

            public Call(MonoBehaviour target, string method, double due) { this.target = target; this.method = method; this.due = due; }
        }

        sealed class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double resumeAt;
            public long yieldedIn;
        }

        public const float FrameTime = 1f / 60f;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Call> invokes = new List<Call>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly HashSet<Component> started = new HashSet<Component>();
        internal static readonly List<string> labels = new List<string>();
        static string pendingLevel;
        static double fixedBacklog;
        static long frame;
        internal static double realTime;

        /// <summary>Where the engine's log lines, level loads and sounds are written.</summary>
        public static Action<string> Output = Console.WriteLine;
        /// <summary>Set by Application.Quit; the program ends after the frame.</summary>
        public static bool quitting;

        internal static void Print(string line) { Output(line); }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        /// <summary>The GUI labels drawn in the last frame.</summary>
        public static IList<string> Labels { get { return labels; } }

        /// <summary>Every object of the scene, in the order it was built.</summary>
        public static IList<GameObject> Objects { get { return objects; } }

        /// <summary>Replaces the scene with the one registered under this name.</summary>
        public static void LoadLevel(string name)
        {
            Action build;
            if (!scenes.TryGetValue(name, out build))
            {
                Print("Level '" + name + "' couldn't be loaded: it is not registered");
                return;
            }
            Print("loading level " + name);
            foreach (GameObject o in objects) { o.destroyed = true; o.components.ForEach(c => c.destroyed = true); }
            objects.Clear();
            invokes.Clear();
            routines.Clear();
            doomed.Clear();
            started.Clear();
            fixedBacklog = 0;
            Time.sinceLevelLoad = 0;
            Application.level = name;
            build();
        }

        /// <summary>Runs one frame of 1/60 s of unscaled time.</summary>
        public static void Frame()
        {
            frame++;
            realTime += FrameTime;
            Time.delta = FrameTime * Time.timeScale;
            Time.now += Time.delta;
            Time.sinceLevelLoad += Time.delta;
            foreach (MonoBehaviour b in Scripts())
                if (b.enabled && started.Add(b)) SendTo(b, "Start");

            fixedBacklog += Time.delta;
            while (Time.fixedDeltaTime > 0 && fixedBacklog >= Time.fixedDeltaTime - 1e-6)
            {
                fixedBacklog -= Time.fixedDeltaTime;
                float frameDelta = Time.delta;
                Time.delta = Time.fixedDeltaTime;
                SendToEnabled("FixedUpdate");
                Physics.Step();
                Time.delta = frameDelta;
            }
            Physics.MouseDown();

            SendToEnabled("Update");
            foreach (GameObject o in objects.ToArray())
                foreach (Animation a in o.GetComponents<Animation>()) if (a.enabled && !a.destroyed) a.Step();

            foreach (Call call in invokes.FindAll(c => c.due <= Time.now))
            {
                invokes.Remove(call);
                if (call.target) SendTo(call.target, call.method);
            }

            foreach (Routine r in routines.ToArray())
                if (r.yieldedIn < frame && r.resumeAt <= Time.now) Resume(r);

            labels.Clear();
            SendToEnabled("OnGUI");

            foreach (Object o in doomed) Remove(o);
            doomed.Clear();
            Input.EndFrame();
            if (pendingLevel != null)
            {
                string name = pendingLevel;
                pendingLevel = null;
                LoadLevel(name);
            }
        }

        internal static void RequestLevel(string name) { pendingLevel = name; }

        static List<MonoBehaviour> Scripts()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject o in objects.ToArray())
                foreach (Component c in o.components.ToArray())
                    if (c is MonoBehaviour b && !b.destroyed) list.Add(b);
            return list;
        }

        static void SendToEnabled(string message)
        {
            foreach (MonoBehaviour b in Scripts()) if (b.enabled) SendTo(b, message);
        }

        /// <summary>
        /// Calls the named message on a script at any visibility, looking from its own class up
        /// through its bases, one class at a time. Answers what the method returned.
        /// </summary>
        internal static object SendTo(Component target, string name, params object[] args)
        {
            if (!(target is MonoBehaviour) || target.destroyed) return null;
            MethodInfo m = FindMethod(target.GetType(), name, args.Length);
            try { return m == null ? null : m.Invoke(target, args); }
            catch (TargetInvocationException e)
            {
                // As in the engine, a script's exception is logged and the frame goes on.
                Print(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + target.GetType().Name + "." + name);
                return null;
            }
        }

        static MethodInfo FindMethod(Type type, string name, int argc)
        {
            MethodInfo found;
            if (methods.TryGetValue((type, name, argc), out found)) return found;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(flags))
                    if (m.Name == name && m.GetParameters().Length == argc) { found = m; break; }
            return methods[(type, name, argc)] = found;
        }

        /// <summary>Sends the message to every script of the object; a routine it returns is started.</summary>
        internal static void Broadcast(GameObject o, string name, params object[] args)
        {
            foreach (Component c in o.components.ToArray())
                if (SendTo(c, name, args) is IEnumerator routine) StartCoroutine((MonoBehaviour)c, routine);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Resume(r);
        }

        static void Resume(Routine r)
        {
            if (!r.owner || !r.body.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            var wait = r.body.Current as WaitForSeconds;
            r.resumeAt = wait == null ? 0 : Time.now + wait.seconds;
            r.yieldedIn = frame;
        }

        internal static void Destroy(Object o) { if (o) doomed.Add(o); }

        static void Remove(Object o)
        {
            var go = o as GameObject;
            if (go != null)
            {
                foreach (GameObject child in objects.FindAll(c => c.transform.parent == go.transform)) Remove(child);
                go.components.ForEach(c => c.destroyed = true);
                objects.Remove(go);
            }
            else if (o is Component c) c.gameObject.components.Remove(c);
            o.destroyed = true;
        }
    }

    public static class Time
    {
        internal static float delta;
        internal static double now;
        internal static double sinceLevelLoad;
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;

        /// <summary>The scaled time of this frame, or fixedDeltaTime inside FixedUpdate.</summary>
        public static float deltaTime { get { return delta; } }
        public static float time { get { return (float)now; } }
        public static float timeSinceLevelLoad { get { return (float)sinceLevelLoad; } }
    }

    public static class Application
    {
        internal static string level = "";

        public static string loadedLevelName { get { return level; } }

        /// <summary>The scene is replaced at the end of this frame.</summary>
        public static void LoadLevel(string name) { Engine.RequestLevel(name); }

        public static void Quit()
        {
            Engine.Print("quit");
            Engine.quitting = true;
        }
    }

    /// <summary>Holds what the example feeds in: axes, held buttons (Mouse0 the left mouse button) and the mouse.</summary>
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static HashSet<string> held = new HashSet<string>();
        static HashSet<string> heldBefore = new HashSet<string>();
        public static Vector3 mousePosition;

        /// <summary>Sets what the next frames read: axes not named read 0, buttons not named are up.</summary>
        public static void Set(IDictionary<string, float> axisValues, IEnumerable<string> buttons)
        {
            axes.Clear();
            foreach (var a in axisValues) axes[a.Key] = a.Value;
            held = new HashSet<string>(buttons);
        }

        internal static void EndFrame() { heldBefore = new HashSet<string>(held); }

        public static float GetAxis(string axisName) { float v; axes.TryGetValue(axisName, out v); return v; }
        public static bool GetButton(string buttonName) { return held.Contains(buttonName); }
        public static bool GetButtonDown(string buttonName) { return held.Contains(buttonName) && !heldBefore.Contains(buttonName); }
        public static bool GetButtonUp(string buttonName) { return !held.Contains(buttonName) && heldBefore.Contains(buttonName); }
        public static bool GetMouseButton(int button) { return held.Contains("Mouse" + button); }
        internal static bool GetMouseButtonDown(int button) { return GetButtonDown("Mouse" + button); }
    }
}
