// Stand-in for the Unity engine's player loop: scene loading, messages found by name, coroutines,
// one frame at a time as the host calls it, and pending Destroys at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> gameObjects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static bool loading;
        internal static int frame;
        internal static double time;

        /// <summary>
        /// Clears the previous scene, builds the new one with no messages, then runs Awake and OnEnable
        /// on every active component in the order the objects were made.
        /// </summary>
        public static void LoadScene(Action build)
        {
            foreach (var go in gameObjects) Mark(go);
            gameObjects.Clear(); pendingDestroy.Clear(); coroutines.Clear();
            frame = 0; time = 0; Time.deltaTime = 0; Time.timeScale = 1;
            PlayerPrefs.values.Clear(); Input.pressed.Clear(); Application.HasQuit = false; Application.LastURL = null;
            GoogleMobileAds.Api.RewardBasedVideoAd.instance = null;
            GoogleMobileAds.Api.BannerView.Showing.Clear();
            Purchasing.UnityPurchasing.Store = null;
            loading = true;
            try { build(); }
            finally { loading = false; }
            foreach (var go in gameObjects.ToList())
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (var b in go.components.OfType<MonoBehaviour>().ToList()) Wake(b);
        }

        /// <summary>
        /// One frame: Start of new components, Update, then coroutines, then pending Destroys.
        /// Time.deltaTime is the frame's seconds times Time.timeScale.
        /// </summary>
        public static void Frame(float seconds = 1f / 60f)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            var behaviours = All().OfType<MonoBehaviour>().ToList();
            foreach (var b in behaviours)
                if (!b.started && Running(b)) { b.started = true; Send(b, "Start"); }
            foreach (var b in behaviours)
                if (b.started && Running(b)) Send(b, "Update");
            foreach (var c in coroutines.ToList())
                if (!c.done && Ready(c)) Step(c);
            coroutines.RemoveAll(c => c.done);
            foreach (var obj in pendingDestroy.ToList()) Remove(obj);
            pendingDestroy.Clear();
            Input.pressed.Clear();
        }

        /// <summary>Frames at 60 a second for that many seconds.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0, n = (int)MathF.Round(seconds * 60f); i < n && !Application.HasQuit; i++) Frame();
        }

        /// <summary>Live objects in hierarchy order: roots as made (or moved last), children in order.</summary>
        public static IEnumerable<GameObject> Hierarchy()
        {
            foreach (var root in gameObjects.Where(g => g.transform.parent == null).ToList())
                foreach (var go in Walk(root)) yield return go;
        }

        static IEnumerable<GameObject> Walk(GameObject go)
        {
            yield return go;
            foreach (var child in go.transform.m_Children.ToList())
                foreach (var item in Walk(child.gameObject)) yield return item;
        }

        internal static IEnumerable<Component> All() => gameObjects.Where(g => !g.destroyed).SelectMany(g => g.components).ToList();

        internal static Object[] Found(Type type, IEnumerable<Component> components)
        {
            var found = components.Where(type.IsInstanceOfType).ToArray();
            var array = Array.CreateInstance(type, found.Length);
            Array.Copy(found, array, found.Length);
            return (Object[])array;
        }

        static bool Running(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        /// <summary>Awake (first time) and OnEnable for every component of the object and its active children.</summary>
        internal static void Wake(GameObject go)
        {
            foreach (var b in Behaviours(go)) Wake(b);
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            if (b.enabled && !b.live && !b.destroyed) { b.live = true; Send(b, "OnEnable"); }
        }

        /// <summary>OnDisable and the end of every coroutine for the object and its active children.</summary>
        internal static void Sleep(GameObject go)
        {
            foreach (var b in Behaviours(go))
            {
                if (b.live) { b.live = false; Send(b, "OnDisable"); }
                Stop(c => c.owner == b);
            }
        }

        /// <summary>The scripts on the object and on its children that are active below it.</summary>
        static List<MonoBehaviour> Behaviours(GameObject go) =>
            Walk(go).Where(node => Chain(node, go)).SelectMany(node => node.components.OfType<MonoBehaviour>()).ToList();

        static bool Chain(GameObject node, GameObject top)
        {
            for (var g = node; g != top; g = g.transform.parent.gameObject)
                if (!g.m_Active) return false;
            return true;
        }

        static void Mark(GameObject go)
        {
            go.destroyed = true;
            foreach (var c in go.components) c.destroyed = true;
        }

        static void Remove(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is Component component) { component.gameObject.components.Remove(component); obj.destroyed = true; return; }
            var go = (GameObject)obj;
            if (go.activeInHierarchy) Sleep(go);
            foreach (var node in Walk(go).ToList()) { Mark(node); Stop(c => c.owner.gameObject == node); gameObjects.Remove(node); }
            go.transform.parent?.m_Children.Remove(go.transform);
        }

        internal static void EmptyArrays(Component component)
        {
            for (var type = component.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (field.FieldType.IsArray && field.GetValue(component) == null && (field.IsPublic || field.IsDefined(typeof(SerializeField))))
                        field.SetValue(component, Array.CreateInstance(field.FieldType.GetElementType(), 0));
        }

        /// <summary>The most derived class's method of that name with no parameters, private or public.</summary>
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
            return methods[(type, name)] = found;
        }

        /// <summary>Runs a message if the component has it; an exception is logged, as in the engine.</summary>
        internal static void Send(MonoBehaviour b, string message)
        {
            var method = FindMethod(b.GetType(), message);
            if (method == null) return;
            try { method.Invoke(b, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static Coroutine Start(Coroutine c)
        {
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void Stop(Func<Coroutine, bool> which)
        {
            foreach (var c in coroutines.Where(which)) c.done = true;
        }

        static bool Ready(Coroutine c) => frame >= c.resumeFrame && time >= c.resumeTime - 1e-6 && (c.waitFor is not Coroutine inner || inner.done);

        static void Step(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) { c.done = true; return; }
            }
            catch (Exception e) { c.done = true; Debug.LogException(e); return; }
            c.waitFor = c.routine.Current;
            c.resumeFrame = frame + 1;
            c.resumeTime = c.waitFor is WaitForSeconds wait ? time + wait.seconds : 0;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public enum KeyCode { None = 0, Escape = 27 }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        /// <summary>True for the frame the host pressed the key in.</summary>
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);

        /// <summary>Host call: the key goes down for the next frame.</summary>
        public static void Press(KeyCode key) => pressed.Add(key);
    }

    public static class Debug
    {
        /// <summary>Where Debug.Log writes; the console unless a host sets another.</summary>
        public static Action<string> Output = Console.WriteLine;

        public static void Log(object message) => Output(message?.ToString() ?? "Null");

        public static void LogException(Exception exception) => Output(exception.GetType().Name + ": " + exception.Message);
    }
}
