// Stand-in for the engine (UnityEngine): objects, game objects, components and transforms.
// Semantics follow what the game relies on: a destroyed object equals null, AddComponent runs
// Awake and OnEnable at once (deferred while a scene is being built), Instantiate copies a tree.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int nextId = 1;
        internal bool destroyed;
        readonly int instanceId = nextId++;
        string objectName = "";

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value ?? ""; }
        }

        public int GetInstanceID() { return instanceId; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return o is Object && this == (Object)o; }
        public override int GetHashCode() { return instanceId; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Engine.Instantiate(original, position, rotation, true);
        }
        public static Object Instantiate(Object original)
        {
            return Engine.Instantiate(original, Vector3.zero, Quaternion.identity, false);
        }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        public static void Destroy(Object obj) { Engine.Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { Engine.Destroy(obj, t); }
        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
        /// <summary>
        /// Unity only honours DontDestroyOnLoad for a root object or a component on one, and warns
        /// otherwise. This stub instead marks the root of whatever hierarchy obj sits in, so that
        /// whole tree is kept.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keep = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.SceneObjects().SelectMany(g => g.components).OfType<T>()
                .Where(c => !(c is Component) || ((Component)(object)c).gameObject.activeInHierarchy).ToArray();
        }
        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf_ = true;
        internal bool keep;
        internal bool asset;
        internal float activatedAt;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            asset = Engine.BuildingPrefab;
            components.Add(new Transform { gameObject = this });
            activatedAt = Time.time;
            if (!asset) Engine.Register(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelf_; } }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (!t.gameObject.activeSelf_) return false;
                return true;
            }
        }
        public bool isPrefab { get { return asset; } }

        public void SetActive(bool value)
        {
            if (activeSelf_ == value) return;
            bool was = activeInHierarchy;
            activeSelf_ = value;
            if (was != activeInHierarchy) Engine.ActivationChanged(this, !was);
        }

        public bool CompareTag(string t) { return tag == t; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(string typeName)
        {
            Type t = Engine.FindType(typeName);
            if (t == null) { Debug.LogError("AddComponent: no script named " + typeName); return null; }
            return AddComponent(t);
        }
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            Engine.Added(c);
            return c;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (var c in components) if (c is T && !c.destroyed) return c as T;
            return null;
        }
        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }
        public Component GetComponent(string typeName)
        {
            Type t = Engine.FindType(typeName);
            return t == null ? null : GetComponent(t);
        }
        public T[] GetComponents<T>() where T : class { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }
        /// <summary>
        /// Searches every child whether active or not, unlike Unity, which by default skips
        /// components on inactive GameObjects.
        /// </summary>
        public T GetComponentInChildren<T>() where T : class
        {
            T own = GetComponent<T>();
            if (own != null) return own;
            foreach (Transform child in transform.children)
            {
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return null;
        }

        public void SendMessage(string method) { Engine.Send(this, method, null, false, true); }
        public void SendMessage(string method, object value) { Engine.Send(this, method, value, true, true); }
        public void SendMessage(string method, object value, SendMessageOptions o) { Engine.Send(this, method, value, true, o == SendMessageOptions.RequireReceiver); }
        /// <summary>
        /// The options argument is ignored, and each object up the parent chain is sent the message
        /// without requiring a receiver. Unity honours the options and by default requires one.
        /// </summary>
        public void SendMessageUpwards(string method, object value, SendMessageOptions o)
        {
            for (Transform t = transform; t != null; t = t.parent) Engine.Send(t.gameObject, method, value, true, false);
        }
        /// <summary>
        /// Sent without requiring a receiver, while Unity's BroadcastMessage defaults to
        /// RequireReceiver and logs an error when nothing answers.
        /// </summary>
        public void BroadcastMessage(string method)
        {
            Engine.Send(this, method, null, false, false);
            foreach (Transform child in transform.children.ToArray()) child.gameObject.BroadcastMessage(method);
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.Trim('/').Split('/');
                foreach (var root in Engine.SceneObjects().Where(g => g.transform.parent == null && g.name == parts[0] && g.activeInHierarchy))
                {
                    Transform t = root.transform.Find(string.Join("/", parts.Skip(1)));
                    if (parts.Length == 1) return root;
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return Engine.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
        /// <summary>
        /// A tag that was never defined yields an empty array here, and null from FindWithTag,
        /// unlike Unity, which throws a UnityException.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.SceneObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        GameObject owner;
        internal bool awoken, started;
        public GameObject gameObject
        {
            get { return owner; }
            internal set { owner = value; }
        }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        public Rigidbody rigidbody { get { return owner.GetComponent<Rigidbody>(); } }
        public Collider collider { get { return owner.GetComponent<Collider>(); } }
        public ParticleSystem particleSystem { get { return owner.GetComponent<ParticleSystem>(); } }

        public T GetComponent<T>() where T : class { return owner.GetComponent<T>(); }
        public Component GetComponent(Type t) { return owner.GetComponent(t); }
        public Component GetComponent(string t) { return owner.GetComponent(t); }
        public T GetComponentInChildren<T>() where T : class { return owner.GetComponentInChildren<T>(); }
        public T[] GetComponents<T>() where T : class { return owner.GetComponents<T>(); }
        public bool CompareTag(string t) { return owner.tag == t; }
        public void SendMessage(string m) { owner.SendMessage(m); }
        public void SendMessage(string m, object v) { owner.SendMessage(m, v); }
        public void SendMessageUpwards(string m, object v, SendMessageOptions o) { owner.SendMessageUpwards(m, v, o); }
        public void BroadcastMessage(string m) { owner.BroadcastMessage(m); }
        public override string ToString() { return (owner == null ? "" : owner.name) + " (" + GetType().FullName + ")"; }
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                Engine.EnabledChanged(this);
            }
        }
        public bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }
    }

    public sealed class Coroutine
    {
        internal Coroutine() { }
        internal bool done;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(System.Collections.IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string method) { return StartCoroutine(method, null); }
        public Coroutine StartCoroutine(string method, object value)
        {
            var routine = Engine.Invoke(this, method, value, value != null) as System.Collections.IEnumerator;
            return routine == null ? null : Engine.StartCoroutine(this, routine, method);
        }
        public void StopCoroutine(string method) { Engine.StopCoroutines(this, r => r.methodName == method); }
        public void StopCoroutine(System.Collections.IEnumerator routine) { Engine.StopCoroutines(this, r => r.Holds(routine)); }
        public void StopCoroutine(Coroutine routine) { Engine.StopCoroutines(this, r => r.handle == routine); }
        public void StopAllCoroutines() { Engine.StopCoroutines(this, r => true); }
        public void Invoke(string method, float time) { Engine.StartCoroutine(this, Engine.Delayed(this, method, time), null); }
        public static void print(object message) { Debug.Log(message); }
    }

    public sealed class Transform : Component, System.Collections.IEnumerable
    {
        Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentT; }
            set { SetParent(value, true); }
        }
        public void SetParent(Transform p) { SetParent(p, true); }
        /// <summary>
        /// Only world position and rotation are restored when worldPositionStays is true. Unity
        /// also adjusts localScale to keep the world scale, which this stub leaves unchanged.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            bool was = gameObject.activeInHierarchy;
            if (parentT != null) parentT.children.Remove(this);
            parentT = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays) { position = pos; rotation = rot; }
            if (was != gameObject.activeInHierarchy) Engine.ActivationChanged(gameObject, !was);
        }
        public Transform root { get { Transform t = this; while (t.parentT != null) t = t.parentT; return t; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int i) { return children[i]; }

        public Vector3 lossyScale
        {
            get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); }
        }
        public Quaternion rotation
        {
            get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
            set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }
        public Vector3 position
        {
            get { return parentT == null ? localPosition : parentT.TransformPoint(localPosition); }
            set { localPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale, l = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(s.x == 0 ? 0 : l.x / s.x, s.y == 0 ? 0 : l.y / s.y, s.z == 0 ? 0 : l.z / s.z);
        }

        public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
        public void Rotate(Vector3 e) { Rotate(e.x, e.y, e.z); }
        public void Translate(Vector3 d) { position = position + rotation * d; }
        public void LookAt(Vector3 p) { rotation = Quaternion.LookRotation(p - position); }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.gameObject.name == part);
                if (t == null) return null;
            }
            return t;
        }
        public Transform FindChild(string path) { return Find(path); }
        public System.Collections.IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
