// Stand-in for UnityEngine's object model (Object, GameObject, Component, Transform, MonoBehaviour); not Unity itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b) { return Alive(a) ? Alive(b) && ReferenceEquals(a, b) : !Alive(b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return Alive(o); }
        public override bool Equals(object o) { return o is Object other ? this == other : ReferenceEquals(o, null) && !Alive(this); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static T Instantiate<T>(T original) where T : Object { return Host.Clone(original); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Host.Clone(original, false);
            Transform t = copy is Component c ? c.transform : ((GameObject)(Object)copy).transform;
            t.position = position;
            t.rotation = rotation;
            t.gameObject.Wake();
            return copy;
        }
        public static void Destroy(Object obj, float t = 0) { if (obj) Host.destroys.Add((obj, Time.time + t)); }
        public static void DestroyImmediate(Object obj) { Host.DestroyNow(obj); }
        /// <summary>
        /// Marks the root of the object's hierarchy, while Unity's DontDestroyOnLoad only works on
        /// root objects and warns for others.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj) { (obj is Component c ? c.gameObject : (GameObject)obj).transform.root.gameObject.dontDestroy = true; }
        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object
        {
            return Host.scene.Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform;
        public int layer;
        internal bool active = true, inScene, dontDestroy;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool join)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (join) Host.Join(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        /// <summary>
        /// Only Awake is sent; Unity also sends OnEnable or OnDisable when the active state
        /// changes.
        /// </summary>
        public void SetActive(bool value) { active = value; Wake(); }

        /// <summary>Runs Awake once on each component that is in the scene and active.</summary>
        internal void Wake()
        {
            if (!inScene || !activeInHierarchy) return;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
                if (!b.awoken) { b.awoken = true; Host.Call(b, "Awake"); }
            foreach (Transform child in transform.children.ToArray()) child.gameObject.Wake();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            Wake();
            return c;
        }
        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
        /// <summary>
        /// Includes inactive children, unlike Unity's default, which skips them.
        /// </summary>
        public T[] GetComponentsInChildren<T>() { return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray(); }
        public static GameObject Find(string name) { return Host.scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }

        /// <summary>Calls the method of that name on every MonoBehaviour of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // Nothing is logged when no behaviour has the method, where Unity's default
            // SendMessage reports an error.
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) Host.Call(b, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public bool enabled = true;
        public Transform transform { get { return gameObject.transform; } }
        public new string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
        public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
    }

    public class Behaviour : Component { }

    public class Coroutine
    {
        internal IEnumerator routine;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) { Host.invokes.Add((this, methodName, Time.time + time)); }
        public void CancelInvoke() { Host.invokes.RemoveAll(i => i.Item1 == this); }
        public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(i => i.Item1 == this && i.Item2 == methodName); }

        /// <summary>Runs the routine up to its first yield; the frame loop runs the rest.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { routine = routine };
            if (routine.MoveNext()) Host.coroutines.Add((this, c));
            return c;
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition, localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }
        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays) { position = pos; rotation = rot; }
        }
        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        /// <summary>
        /// Matches direct children by exact name only; Unity's Transform.Find also takes a
        /// slash-separated path.
        /// </summary>
        public Transform FindChild(string n) { return children.FirstOrDefault(c => c.gameObject.name == n); }

        public Vector3 position
        {
            // Parent scale is ignored here, unlike Unity, which scales the local position by the
            // parents' scale.
            get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
            set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
        }
        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
        public void Translate(float x, float y, float z) { position += rotation * new Vector3(x, y, z); }
    }
}
