// Stand-in for the Unity engine (not Unity itself): the object model that src/ uses - objects,
// game objects, components, scripts and transforms - with the called members only.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // A destroyed object compares equal to null, as in Unity.
        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (!a || !b) return !a && !b;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static Object Instantiate(Object original) { return Engine.Instantiate(original, null, Quaternion.identity); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Engine.Instantiate(original, position, rotation);
        }
        public static void Destroy(Object obj, float t = 0) { Engine.Destroy(obj, t); }
        public static void DontDestroyOnLoad(Object target) { Engine.Keep(target); }

        internal Object ShallowCopy() { return (Object)MemberwiseClone(); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        public string tag = "Untagged";

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            var t = new Transform();
            t.go = this;
            components.Add(t);
            if (inScene) Engine.roots.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        /// <summary>
        /// Only a first activation calls Awake and OnEnable here, and deactivating calls no
        /// OnDisable; Unity calls OnEnable on every activation and OnDisable on each deactivation.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy) Engine.Awaken(this);
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (var c in components) if (c is T found) return found;
            return null;
        }

        /// <summary>
        /// An added script is not awoken here, so it gets no Awake, OnEnable, Start or Update until
        /// its object next becomes active or is cloned; Unity calls Awake and OnEnable at once on
        /// an active object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            c.go = this;
            components.Add(c);
            return c;
        }

        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!Engine.Deliver(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (var go in Engine.Tree(this)) received |= Engine.Deliver(go, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.Log("BroadcastMessage " + methodName + " has no receiver!");
        }

        // These find active objects in the scene only, never prefabs.
        public static GameObject Find(string name)
        {
            foreach (var go in Engine.SceneObjects()) if (go.name == name) return go;
            return null;
        }
        /// <summary>
        /// Any tag is accepted here, so an undefined one finds nothing; Unity throws for an
        /// undefined tag.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var go in Engine.SceneObjects()) if (go.tag == tag) return go;
            return null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var found = new List<GameObject>();
            foreach (var go in Engine.SceneObjects()) if (go.tag == tag) found.Add(go);
            return found.ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } }
        public string tag { get { return go.tag; } }
        public AudioSource audio { get { return go.audio; } }

        public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
        public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            go.SendMessage(methodName, value, options);
        }

        // A copy for Instantiate; components holding collections give the copy its own.
        internal virtual Component Copy() { return (Component)ShallowCopy(); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here: setting it calls no OnEnable or OnDisable, unlike Unity's enabled
        /// property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
    }

    public class HideInInspector : System.Attribute { }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
