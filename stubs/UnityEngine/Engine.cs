// Stand-in for the Unity engine's player loop: scenes, frames, timers, coroutines, 2D trigger
// physics and the cloning behind Instantiate. The host (play/) registers scene builders and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameSeconds = 0.02f;

        internal class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public float rate;
            public long order;
        }

        internal static readonly List<GameObject> liveObjects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Timer> timers = new List<Timer>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly HashSet<(GameObject, GameObject)> overlaps = new HashSet<(GameObject, GameObject)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static double time;
        internal static string pendingScene;
        internal static bool building;
        static long timerCount;

        /// <summary>Where event lines go; null keeps them only in Events.</summary>
        public static TextWriter Out = Console.Out;
        public static readonly List<string> Events = new List<string>();
        public static bool Quitting { get; internal set; }
        public static string SceneName { get; private set; }

        /// <summary>Raised by Reset, so that plug-ins drop what a fresh start would not have.</summary>
        public static event Action Resetting;

        /// <summary>A fresh engine: no objects, time 0, no saved data.</summary>
        public static void Reset(int seed = 0)
        {
            foreach (GameObject g in liveObjects) MarkDestroyed(g);
            liveObjects.Clear();
            destroyQueue.Clear();
            timers.Clear();
            coroutines.Clear();
            overlaps.Clear();
            scenes.Clear();
            Resources.assets.Clear();
            PlayerPrefs.values.Clear();
            Input.EndFrame();
            Input.SetTouch(null);
            Input.SetMouse(default, false);
            Social.Reset();
            Events.Clear();
            Random.InitState(seed);
            Time.timeScale = 1f;
            time = 0;
            pendingScene = SceneName = null;
            Quitting = false;
            Resetting?.Invoke();
        }

        public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }

        /// <summary>Prints one line with the game time.</summary>
        public static void Event(string text)
        {
            string line = string.Format(CultureInfo.InvariantCulture, "[{0,7:0.00}] {1}", time, text);
            Events.Add(line);
            Out?.WriteLine(line);
        }

        public static IEnumerable<GameObject> LiveObjects() => liveObjects.Where(g => !g.destroyed && !g.pendingDestroy);

        /// <summary>A prefab is kept out of the scene: it is never updated and never collides.</summary>
        public static T MarkPrefab<T>(T obj) where T : Object
        {
            GameObject go = obj as GameObject ?? (obj as Component).gameObject;
            foreach (GameObject g in Tree(go))
            {
                g.isPrefab = true;
                liveObjects.Remove(g);
            }
            return obj;
        }

        /// <summary>Loads a scene now: what is not kept is destroyed, the builder runs, then Awake on all.</summary>
        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out Action builder))
            {
                Event("no scene " + name);
                return;
            }
            foreach (GameObject g in liveObjects.Where(g => g.transform.parent == null && !g.keptOnLoad).ToList())
                foreach (GameObject d in Tree(g))
                    MarkDestroyed(d);
            Prune();
            SceneName = name;
            Event("scene " + name);
            building = true;
            try { builder(); }
            finally { building = false; }
            foreach (GameObject g in liveObjects.ToList()) AwakeTree(g);
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameSeconds);
            for (int i = 0; i < frames && !Quitting; i++) Step();
        }

        /// <summary>One frame: Start, FixedUpdate, physics, due timers, Update, coroutines; then destruction and a pending scene load.</summary>
        public static void Step()
        {
            // While a web request is out, frames keep the pace of real time.
            if (coroutines.Any(c => c.routine.Current is WWW w && !w.isDone))
                System.Threading.Thread.Sleep((int)(FrameSeconds * 1000));
            time += FrameSeconds * Time.timeScale;
            foreach (MonoBehaviour b in Running())
                if (!b.started && Running(b))
                {
                    b.started = true;
                    // A Start that returns IEnumerator is only invoked, so its body never runs,
                    // whereas Unity starts it as a coroutine.
                    Call(b, "Start");
                }
            foreach (MonoBehaviour b in Running()) if (Running(b)) Call(b, "FixedUpdate");
            Physics();
            RunTimers();
            foreach (MonoBehaviour b in Running()) if (Running(b) && b.started) Call(b, "Update");
            // Each yielded value other than an unfinished WWW counts as a one-frame wait, whereas
            // Unity honours yield instructions such as WaitForSeconds.
            foreach (var c in coroutines.ToList())
            {
                // A coroutine whose behaviour is disabled or whose object is inactive is only
                // paused here and resumes later. In Unity, disabling the behaviour lets the
                // coroutine go on, while deactivating the object stops it for good.
                if (!Running(c.owner) || (c.routine.Current is WWW w && !w.isDone)) continue;
                if (!c.routine.MoveNext()) coroutines.Remove(c);
            }
            Input.EndFrame();
            foreach (Object o in destroyQueue.ToList())
            {
                if (o is GameObject g) foreach (GameObject d in Tree(g)) MarkDestroyed(d);
                else if (o is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
            }
            destroyQueue.Clear();
            Prune();
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        static List<MonoBehaviour> Running() =>
            liveObjects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();

        static bool Running(MonoBehaviour b) =>
            !b.destroyed && b.enabled && !b.gameObject.destroyed && !b.gameObject.pendingDestroy && b.gameObject.activeInHierarchy;

        static IEnumerable<GameObject> Tree(GameObject g) =>
            new[] { g }.Concat(g.transform.children.SelectMany(t => Tree(t.gameObject)));

        static void MarkDestroyed(GameObject g)
        {
            g.destroyed = g.pendingDestroy = true;
            foreach (Component c in g.components) c.destroyed = true;
        }

        static void Prune()
        {
            foreach (GameObject g in liveObjects.Where(g => g.destroyed))
                g.transform.parent?.children.Remove(g.transform);
            liveObjects.RemoveAll(g => g.destroyed);
            timers.RemoveAll(t => t.owner.destroyed);
            coroutines.RemoveAll(c => c.owner.destroyed);
            overlaps.RemoveWhere(p => p.Item1.destroyed || p.Item2.destroyed);
        }

        internal static void AwakeTree(GameObject root)
        {
            if (root.isPrefab || !root.activeInHierarchy) return;
            foreach (GameObject g in Tree(root).ToList())
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
                    if (!b.awoken && g.activeInHierarchy && !g.destroyed)
                    {
                        b.awoken = true;
                        Call(b, "Awake");
                    }
        }

        /// <summary>Finds the method by name in the object's class or the nearest base class that declares it, private ones included.</summary>
        static MethodInfo Find(Type type, string name, int args)
        {
            if (methods.TryGetValue((type, name, args), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args);
            return methods[(type, name, args)] = found;
        }

        static void Call(MonoBehaviour b, string name, params object[] args)
        {
            MethodInfo m = Find(b.GetType(), name, args.Length);
            if (m == null) return;
            // An exception in a game method is rethrown and ends the frame here. Unity logs it and
            // goes on with the next behaviour.
            try { m.Invoke(b, args); }
            catch (TargetInvocationException e) { throw new Exception(b.GetType().Name + "." + name + ": " + e.InnerException.Message, e.InnerException); }
        }

        internal static void AddTimer(MonoBehaviour owner, string method, float delay, float rate)
        {
            // Invoking a method that does not exist is dropped without a message, whereas Unity
            // logs an error.
            if (Find(owner.GetType(), method, 0) == null) return;
            timers.Add(new Timer { owner = owner, method = method, due = time + delay, rate = rate, order = timerCount++ });
        }

        static void RunTimers()
        {
            foreach (Timer t in timers.Where(t => t.due <= time + 1e-6).OrderBy(t => t.due).ThenBy(t => t.order).ToList())
            {
                if (!timers.Contains(t) || t.owner.destroyed || t.owner.gameObject.pendingDestroy) continue;
                if (t.rate > 0) t.due += t.rate;
                else timers.Remove(t);
                Call(t.owner, t.method);
            }
        }

        /// <summary>Moves rigid bodies by their velocity; calls OnTriggerEnter2D on both objects when two circles start to overlap.</summary>
        static void Physics()
        {
            foreach (Rigidbody2D body in liveObjects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Rigidbody2D>().ToList())
                body.transform.position += (Vector3)body.velocity * Time.deltaTime;
            // Every enabled collider takes part and acts as a trigger. No Rigidbody2D or trigger
            // flag is needed, unlike in Unity, and only entering is reported, never staying or
            // exit.
            var colliders = liveObjects.Where(g => g.activeInHierarchy && !g.pendingDestroy)
                .SelectMany(g => g.components).OfType<Collider2D>().Where(c => c.enabled)
                .Select(c => (c, pos: c.transform.position, r: c.radius * Math.Abs(c.transform.localScale.x))).ToList();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var (a, b) = (colliders[i], colliders[j]);
                    if (a.c.gameObject == b.c.gameObject) continue;
                    var key = (a.c.gameObject, b.c.gameObject);
                    Vector3 d = a.pos - b.pos;
                    if (Math.Sqrt(d.x * d.x + d.y * d.y) >= a.r + b.r) { overlaps.Remove(key); continue; }
                    if (!overlaps.Add(key)) continue;
                    Trigger(a.c, b.c);
                    Trigger(b.c, a.c);
                }
        }

        static void Trigger(Collider2D self, Collider2D other)
        {
            // Disabled behaviours get no OnTriggerEnter2D here, whereas Unity sends trigger
            // messages to disabled MonoBehaviours too.
            foreach (MonoBehaviour b in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (Running(b) && !other.gameObject.pendingDestroy) Call(b, "OnTriggerEnter2D", other);
        }

        /// <summary>Clones the whole hierarchy and points references that led inside the original at the clone; the clone's Awake runs at once.</summary>
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            // A Sprite comes back as the same object rather than as the copy Unity would make.
            if (original is Sprite) return original;
            GameObject root = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(root, map);
            copy.name = root.name + "(Clone)";
            copy.transform.position = position ?? root.transform.position;
            copy.transform.rotation = rotation ?? root.transform.rotation;
            foreach (var pair in map.ToList())
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            if (!building) AwakeTree(copy);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.parent = copy.transform;
                childCopy.transform.localPosition = child.localPosition;
            }
            return copy;
        }

        /// <summary>Copies what Unity serialises: public fields of the game's classes, every field of the engine's own.</summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly || (!f.IsPublic && t.Assembly != typeof(Engine).Assembly)) continue;
                    // Only arrays are copied. Any other reference, such as a List, is shared with
                    // the original, whereas Unity gives the clone its own serialised list. Private
                    // fields of the game's classes keep their initial values even where Unity
                    // would serialise them, as with SerializeField.
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object inside)) return inside;
            if (value is Array a)
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            return value;
        }
    }
}
