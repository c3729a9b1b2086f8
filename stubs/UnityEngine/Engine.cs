// Stand-in for the Unity engine (not Unity itself): the frame loop, scenes, messages, Instantiate
// and Destroy, with the static services src/ calls (Time, Input, Application, Screen, Debug).
// Unity's order is kept: Awake and OnEnable when a scene loads or an object is made or first
// activated, Start before a script's first Update, FixedUpdate then Update each frame of 0.02 s,
// Destroy and LoadLevel at the end of the frame. Engine itself is the host's side, not Unity API.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<KeyValuePair<Object, float>> timed = new List<KeyValuePair<Object, float>>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();
        internal static string loadRequest;
        internal static KeyCode keyDown, keyUp;
        static KeyCode pressed;
        static bool loading;

        public static string sceneName { get; private set; }
        public static bool quit { get; internal set; }
        // Exceptions thrown by scripts: logged and counted, as Unity logs them and goes on.
        public static int exceptions { get; private set; }

        public static void Register(string name, Action build) { scenes[name] = build; }

        // An empty world with the saved data of prefsPath (null: PLAYERPREFS or playerprefs.txt).
        public static void Reset(string prefsPath)
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            roots.Clear();
            kept.Clear();
            timed.Clear();
            doomed.Clear();
            loadRequest = null;
            keyDown = keyUp = pressed = KeyCode.None;
            quit = false;
            exceptions = 0;
            sceneName = null;
            PlayerPrefs.Open(prefsPath);
        }

        // Keeps an object out of the scene: its scripts don't run until it is instantiated.
        public static GameObject Prefab(GameObject go)
        {
            roots.Remove(go);
            return go;
        }

        public static void Press(KeyCode key) { pressed = key; }

        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 0; i < frames && !quit; i++) Step();
        }

        /// <summary>
        /// Each frame here runs exactly one FixedUpdate and one Update, and never LateUpdate or
        /// coroutines; Unity runs as many FixedUpdate steps as the elapsed time needs (none or
        /// several in a frame) and calls LateUpdate after Update.
        /// </summary>
        public static void Step()
        {
            keyUp = keyDown;
            keyDown = pressed;
            pressed = KeyCode.None;
            StartPending();
            foreach (var script in Scripts()) if (script.started) Call(script, "FixedUpdate");
            foreach (var body in Components<Rigidbody>()) body.Simulate(FrameTime);
            foreach (var script in Scripts()) if (script.started) Call(script, "Update");
            foreach (var agent in Components<NavMeshAgent>()) agent.Advance(FrameTime);
            foreach (var animator in Components<Animator>()) animator.Advance(FrameTime);
            for (int i = timed.Count - 1; i >= 0; i--)
            {
                float left = timed[i].Value - FrameTime;
                if (left > 1e-4f) timed[i] = new KeyValuePair<Object, float>(timed[i].Key, left);
                else
                {
                    doomed.Add(timed[i].Key);
                    timed.RemoveAt(i);
                }
            }
            foreach (var obj in doomed.ToArray()) DestroyNow(obj);
            doomed.Clear();
            if (loadRequest != null) Load(loadRequest);
        }

        // Builds the scene of that name in place of the current one; DontDestroyOnLoad objects stay.
        public static void Load(string name)
        {
            foreach (var root in roots.ToArray()) if (!kept.Contains(root)) DestroyNow(root);
            timed.RemoveAll(t => !t.Key);
            doomed.Clear();
            loadRequest = null;
            sceneName = name;
            Console.WriteLine("scene " + name);
            loading = true;
            // A scene name that was never registered throws KeyNotFoundException here, whereas
            // Unity logs an error and keeps the current scene.
            try { scenes[name](); }
            finally { loading = false; }
            foreach (var root in roots.ToArray()) Awaken(root);
            StartPending();
        }

        internal static void Keep(Object target)
        {
            var go = target as GameObject ?? ((Component)target).gameObject;
            kept.Add(go);
        }

        static bool InScene(GameObject go)
        {
            var t = go.transform;
            while (t.parent != null) t = t.parent;
            return roots.Contains(t.gameObject);
        }

        internal static void Awaken(GameObject go)
        {
            if (loading || !go.activeInHierarchy || !InScene(go)) return;
            AwakenTree(go);
        }

        static void AwakenTree(GameObject go)
        {
            if (!go.active) return;
            foreach (var c in go.components.ToArray())
            {
                if (c is MonoBehaviour script && !script.awoken)
                {
                    script.awoken = true;
                    Invoke(script, Method(script.GetType(), "Awake"), null);
                    if (script.enabled) Call(script, "OnEnable");
                }
            }
            foreach (var child in go.transform.children.ToArray()) AwakenTree(child.gameObject);
        }

        static void StartPending()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (var script in Scripts())
                {
                    if (script.started || !script.awoken) continue;
                    script.started = any = true;
                    Call(script, "Start");
                }
            }
        }

        // Active scene objects, depth first; inactive ones hide their children.
        internal static List<GameObject> SceneObjects()
        {
            var list = new List<GameObject>();
            foreach (var root in roots.ToArray()) Collect(root, list);
            return list;
        }

        internal static List<GameObject> Tree(GameObject go)
        {
            var list = new List<GameObject>();
            Collect(go, list);
            return list;
        }

        static void Collect(GameObject go, List<GameObject> list)
        {
            if (!go.active) return;
            list.Add(go);
            foreach (var child in go.transform.children) Collect(child.gameObject, list);
        }

        static List<T> Components<T>() where T : Behaviour
        {
            var list = new List<T>();
            foreach (var go in SceneObjects())
                foreach (var c in go.components)
                    if (c is T t && t.enabled) list.Add(t);
            return list;
        }

        static List<MonoBehaviour> Scripts() { return Components<MonoBehaviour>(); }

        static MethodInfo Method(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            if (methods.TryGetValue(key, out var found)) return found;
            for (var t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
            return methods[key] = found;
        }

        static void Call(MonoBehaviour script, string name)
        {
            if (script.enabled && !script.destroyed && script.gameObject.activeInHierarchy) Invoke(script, Method(script.GetType(), name), null);
        }

        // Messages reach every script of an active object, private methods too; a method without
        // parameters takes a message sent with a value.
        internal static bool Deliver(GameObject go, string name, object value)
        {
            if (!go || !go.activeInHierarchy) return false;
            bool received = false;
            foreach (var c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour script)) continue;
                var m = Method(script.GetType(), name);
                if (m == null) continue;
                received = true;
                Invoke(script, m, value);
            }
            return received;
        }

        static void Invoke(MonoBehaviour script, MethodInfo m, object value)
        {
            if (m == null) return;
            var parameters = m.GetParameters();
            object[] args = null;
            if (parameters.Length == 1)
            {
                Type type = parameters[0].ParameterType;
                if (value != null && !type.IsInstanceOfType(value)) value = Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
                args = new[] { value ?? (type.IsValueType ? Activator.CreateInstance(type) : null) };
            }
            try { m.Invoke(script, args); }
            catch (TargetInvocationException e)
            {
                exceptions++;
                Console.Error.WriteLine(e.InnerException);
            }
        }

        internal static Object Instantiate(Object original, Vector3? position, Quaternion rotation)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var clone = CloneTree(source, map);
            foreach (var copy in map.Values) if (copy is Component c) Remap(c, map);
            clone.name = source.name + "(Clone)";
            var t = clone.transform;
            t.parentTransform = null;
            t.localPosition = position ?? source.transform.position;
            t.localRotation = position.HasValue ? rotation : source.transform.rotation;
            roots.Add(clone);
            Awaken(clone);
            return original is GameObject ? clone : map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, false) { tag = source.tag, active = source.active };
            go.components.Clear();
            map[source] = go;
            foreach (var c in source.components)
            {
                var copy = c.Copy();
                copy.go = go;
                if (copy is MonoBehaviour script) script.awoken = script.started = false;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in source.transform.children)
            {
                var childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.parentTransform = go.transform;
                go.transform.children.Add(childCopy.transform);
            }
            return go;
        }

        // References inside the copied tree are pointed at the copies, as Instantiate does.
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            foreach (var f in Fields(c.GetType()))
            {
                object value = f.GetValue(c);
                if (value is Object o && map.TryGetValue(o, out var copy)) f.SetValue(c, copy);
                else if (value is Object[] array)
                {
                    var copies = (Object[])array.Clone();
                    for (int i = 0; i < copies.Length; i++)
                        if (copies[i] is Object item && map.TryGetValue(item, out var itemCopy)) copies[i] = itemCopy;
                    f.SetValue(c, copies);
                }
            }
        }

        static FieldInfo[] Fields(Type type)
        {
            if (fields.TryGetValue(type, out var found)) return found;
            var list = new List<FieldInfo>();
            for (var t = type; t != typeof(Component); t = t.BaseType)
                list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
            return fields[type] = list.ToArray();
        }

        internal static void Destroy(Object obj, float t)
        {
            if (!obj) return;
            if (t > 0) timed.Add(new KeyValuePair<Object, float>(obj, t));
            else doomed.Add(obj);
        }

        /// <summary>
        /// Destroyed scripts get no OnDisable or OnDestroy here; Unity calls both before the object
        /// goes.
        /// </summary>
        static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                var t = go.transform;
                if (t.parent != null) t.parent.children.Remove(t);
                else roots.Remove(go);
                MarkDestroyed(go);
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            kept.Remove(go);
            foreach (var c in go.components) c.destroyed = true;
            foreach (var child in go.transform.children) MarkDestroyed(child.gameObject);
        }
    }

    public static class Time
    {
        /// <summary>
        /// Always 0.02 here; in Unity it is the measured length of the last frame, and the fixed
        /// step only inside FixedUpdate.
        /// </summary>
        public static float deltaTime { get { return Engine.FrameTime; } }
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return key == Engine.keyDown; }
        /// <summary>
        /// A key counts as released in the frame right after the one it was pressed in, because
        /// Step copies keyDown into keyUp; Unity reports it in the frame the player lets go.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) { return key == Engine.keyUp; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 800 x 480 here; Unity gives the size of the actual window or display.
        /// </summary>
        public static int width { get { return 800; } }
        public static int height { get { return 480; } }
    }

    public static class Application
    {
        public static void LoadLevel(string name) { Engine.loadRequest = name; }
        public static void Quit()
        {
            Console.WriteLine("quit");
            Engine.quit = true;
        }
        /// <summary>
        /// Only prints the URL; Unity opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("url " + url); }
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to standard error here; Unity writes to its console and log file.
        /// </summary>
        public static void Log(object message) { Console.Error.WriteLine(message); }
    }
}
