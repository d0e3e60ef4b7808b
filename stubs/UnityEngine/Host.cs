// Stand-in for the Unity player loop, scene and asset store (Host, Resources, Application); the host calls Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    /// <summary>What the engine does between the scripts: the scene, one frame a call, scene loads.</summary>
    public static class Host
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<(MonoBehaviour, string, float)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<(MonoBehaviour, Coroutine)> coroutines = new List<(MonoBehaviour, Coroutine)>();
        internal static readonly List<(Object, float)> destroys = new List<(Object, float)>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Builds the scene that Unity would load under that name.</summary>
        public static Action<string> sceneLoaded;

        internal static void Join(GameObject go) { go.inScene = true; scene.Add(go); }

        /// <summary>Calls a script's message method (any access), with the argument when it takes one.</summary>
        internal static void Call(Component target, string name, object arg = null)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
                methods[(type, name)] = m;
            }
            if (m == null) return;
            try { m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        /// <summary>Copies a GameObject tree with its components; references inside the tree point inside the copy.</summary>
        internal static T Clone<T>(T original, bool wake = true) where T : Object
        {
            GameObject src = original is Component c ? c.gameObject : (GameObject)(Object)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(src, null, map);
            copy.name += "(Clone)";
            foreach (Component comp in map.Values.OfType<Component>().Where(x => !(x is Transform))) Remap(comp, map);
            if (wake) copy.Wake();
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name, true) { layer = src.layer, active = src.active };
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            go.transform.SetParent(parent, false);
            foreach (Component comp in src.components.Where(x => !(x is Transform)))
            {
                // MemberwiseClone copies every field, private and non-serialized ones included,
                // where Unity's Instantiate carries over only serialized fields.
                Component nc = (Component)memberwiseClone.Invoke(comp, null);
                nc.gameObject = go;
                if (nc is MonoBehaviour b) b.awoken = b.started = false;
                go.components.Add(nc);
                map[comp] = nc;
            }
            foreach (Transform child in src.transform.children) CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        static void Remap(object target, Dictionary<Object, Object> map)
        {
            for (Type t = target.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(target);
                    if (v is Object o) f.SetValue(target, map.TryGetValue(o, out Object n) ? n : o);
                    else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                    {
                        Array na = (Array)a.Clone();
                        for (int i = 0; i < na.Length; i++) if (na.GetValue(i) is Object e && map.ContainsKey(e)) na.SetValue(map[e], i);
                        f.SetValue(target, na);
                    }
                    else if (v is IList l && v.GetType().IsGenericType)
                    {
                        IList nl = (IList)Activator.CreateInstance(v.GetType());
                        foreach (object e in l) nl.Add(e is Object eo && map.ContainsKey(eo) ? map[eo] : e);
                        f.SetValue(target, nl);
                    }
                    else if (v != null && v.GetType().IsClass && v.GetType().IsDefined(typeof(SerializableAttribute), false) && v.GetType().Assembly == typeof(Object).Assembly && !(v is Delegate))
                    {
                        object nv = memberwiseClone.Invoke(v, null);
                        Remap(nv, map);
                        f.SetValue(target, nv);
                    }
                }
        }

        /// <summary>
        /// Sends no OnDisable or OnDestroy, unlike Unity, which calls them on scripts being
        /// destroyed.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                go.transform.SetParent(null, false);
                go.components.ForEach(c => c.destroyed = true);
                scene.Remove(go);
                go.inScene = false;
            }
            else if (obj is Component c) c.gameObject.components.Remove(c);
            obj.destroyed = true;
        }

        /// <summary>Runs one frame of dt seconds (scaled by Time.timeScale).</summary>
        public static void Frame(float dt = 1 / 30f)
        {
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.frameCount++;
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started)) { b.started = true; Call(b, "Start"); }
            // FixedUpdate runs once a frame with the frame's deltaTime, while Unity runs it on a
            // fixed step, zero or more times a frame.
            foreach (MonoBehaviour b in Behaviours()) Call(b, "FixedUpdate");
            // Rigidbodies only move by their velocity, with none of the gravity or collisions
            // Unity's physics would add.
            foreach (Rigidbody r in Object.FindObjectsOfType<Rigidbody>()) r.transform.position += r.velocity * Time.deltaTime;
            Triggers();
            foreach (MonoBehaviour b in Behaviours()) Call(b, "Update");
            foreach (var i in invokes.Where(i => i.Item3 <= Time.time).ToArray())
                if (invokes.Remove(i) && i.Item1) Call(i.Item1, i.Item2);
            foreach (var c in coroutines.ToArray())
                if (!c.Item1 || !c.Item2.routine.MoveNext()) coroutines.Remove(c);
            foreach (MonoBehaviour b in Behaviours()) Call(b, "LateUpdate");
            foreach (var d in destroys.Where(d => d.Item2 <= Time.time).ToArray()) { destroys.Remove(d); DestroyNow(d.Item1); }
            Input.keysDown.Clear();
        }

        static MonoBehaviour[] Behaviours()
        {
            return Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled && b.gameObject.activeInHierarchy && b).ToArray();
        }

        static void Triggers()
        {
            Collider[] all = Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToArray();
            foreach (var pair in touching.Where(p => !all.Contains(p.Item1) || !all.Contains(p.Item2)).ToArray()) touching.Remove(pair);
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider a = all[i], b = all[j];
                    // Any pair with a trigger gets messages here, with no Rigidbody needed as
                    // Unity requires.
                    if (a.transform.root == b.transform.root || !(a.isTrigger || b.isTrigger)) continue;
                    bool now = a.bounds.Intersects(b.bounds);
                    if (now == touching.Contains((a, b))) continue;
                    string message = now ? "OnTriggerEnter" : "OnTriggerExit";
                    if (now) touching.Add((a, b)); else touching.Remove((a, b));
                    a.SendMessage(message, b);
                    b.SendMessage(message, a);
                }
        }

        /// <summary>Destroys every object (a new player run) and clears the engine's state.</summary>
        public static void Reset()
        {
            foreach (GameObject go in scene.ToArray()) DestroyNow(go);
            invokes.Clear(); coroutines.Clear(); destroys.Clear(); touching.Clear();
            Resources.assets.Clear();
            PlayerPrefs.DeleteAll();
            Time.timeScale = 1;
            Time.time = 0;
            Application.loadedLevelName = "";
        }

        /// <summary>Leaves the objects kept with DontDestroyOnLoad and builds the named scene.</summary>
        internal static void LoadScene(string name)
        {
            foreach (GameObject go in scene.Where(g => g.transform.parent == null && !g.dontDestroy).ToArray()) DestroyNow(go);
            Application.loadedLevelName = name;
            if (sceneLoaded != null) sceneLoaded(name);
        }
    }

    public static class Application
    {
        public static string loadedLevelName = "";
        /// <summary>
        /// Loads at once, within the call, whereas Unity completes a scene load in the next frame.
        /// </summary>
        public static void LoadLevel(string name) { Host.LoadScene(name); }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>Registers an asset under a Resources path; a GameObject leaves the scene and becomes a prefab.</summary>
        public static void Register(string path, Object asset)
        {
            assets[path] = asset;
            if (asset is GameObject go)
                foreach (GameObject g in go.GetComponentsInChildren<Transform>().Select(t => t.gameObject)) { Host.scene.Remove(g); g.inScene = false; }
        }

        public static Object Load(string path)
        {
            if (assets.TryGetValue(path, out Object asset)) return asset;
            // An unregistered path falls back to a file of that name under a Resources folder
            // beside the program, loaded as a TextAsset whatever it holds, where Unity loads
            // images and other kinds as their own asset types.
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
        }
        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
    }
}
