// Stand-in for the engine (UnityEngine): the player loop that the host runs. It keeps the scene's
// objects, sends the engine's messages (Awake, OnEnable, Start, Update, LateUpdate, OnGUI,
// OnDisable, OnDestroy, OnTrigger*), runs coroutines on simulated time, finds trigger overlaps,
// copies objects for Instantiate and loads scenes through the builder that the host registers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs the scene as a player loop with no window. Each Step advances Time and Input, tests
    /// trigger overlaps, and sends Start, Update, coroutine steps, LateUpdate and OnGUI to live
    /// behaviours. It then carries out due Destroy calls and any level load that
    /// Application.LoadLevel asked for. Messages are found by reflection and cached per type and
    /// name, and exceptions they throw are logged and kept in Exceptions rather than stopping the
    /// frame. Objects made inside PrefabScope get no messages, and inside BuildScope, Awake and
    /// OnEnable wait until the scope closes. Instantiate clones a tree, then copies serialized
    /// fields, remapping references that point inside the copied tree.
    /// </summary>
    public static class Engine
    {
        static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        static List<Component> pendingAwake;
        static string pendingLevel;
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

        internal static bool BuildingPrefab;

        /// <summary>Builds the named scene's objects; the host registers it.</summary>
        public static Action<string> SceneBuilder;
        /// <summary>Exceptions that scripts threw; the engine logs them and goes on, as the engine does.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();
        public static bool QuitRequested;

        internal static IEnumerable<GameObject> SceneObjects() { return scene.Where(g => !g.destroyed).ToList(); }
        public static IList<GameObject> Objects { get { return SceneObjects().ToList(); } }

        internal static void Register(GameObject go) { scene.Add(go); }

        /// <summary>Objects made inside the scope are assets (prefabs): no messages, not in the scene.</summary>
        public static IDisposable PrefabScope()
        {
            bool before = BuildingPrefab;
            BuildingPrefab = true;
            return new Scope(() => BuildingPrefab = before);
        }
        /// <summary>While a scene is built, Awake and OnEnable wait until all its objects are wired.</summary>
        public static IDisposable BuildScope()
        {
            bool outer = pendingAwake != null;
            if (!outer) pendingAwake = new List<Component>();
            return new Scope(() =>
            {
                if (outer) return;
                var list = pendingAwake;
                pendingAwake = null;
                foreach (var c in list) Wake(c);
            });
        }
        sealed class Scope : IDisposable
        {
            readonly Action end;
            public Scope(Action end) { this.end = end; }
            public void Dispose() { end(); }
        }

        /// <summary>Destroys what the last scene left (not DontDestroyOnLoad) and builds the named one.</summary>
        public static void LoadScene(string level)
        {
            foreach (var go in SceneObjects().Where(g => g.transform.parent == null && !g.keep)) DestroyNow(go);
            scene.RemoveAll(g => g.destroyed);
            contacts.Clear();
            Application.loadedLevelName = level;
            // Held keys are dropped on every load in this stub, whereas Unity keeps input state
            // across a level load.
            Input.ResetAll();
            using (BuildScope()) SceneBuilder?.Invoke(level);
        }
        internal static void RequestLoad(string level) { pendingLevel = level; }

        public static void Reset()
        {
            foreach (var go in SceneObjects().Where(g => g.transform.parent == null)) DestroyNow(go);
            scene.Clear();
            routines.Clear();
            doomed.Clear();
            contacts.Clear();
            pendingLevel = null;
            Exceptions.Clear();
            QuitRequested = false;
            Time.Reset();
            Input.ResetAll();
        }

        // ---- messages ----

        internal static Type FindType(string name)
        {
            lock (types)
            {
                if (types.TryGetValue(name, out Type t)) return t;
                t = AppDomain.CurrentDomain.GetAssemblies()
                    .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null); } })
                    .Where(x => x.Name == name && typeof(Component).IsAssignableFrom(x))
                    .OrderBy(x => x.Namespace == null ? 0 : 1).FirstOrDefault();
                if (t != null) types[name] = t;
                return t;
            }
        }

        static MethodInfo[] Find(Type type, string name)
        {
            lock (methods)
            {
                if (methods.TryGetValue((type, name), out MethodInfo[] found)) return found;
                var list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1));
                return methods[(type, name)] = list.ToArray();
            }
        }

        public static bool Has(Component c, string name) { return Find(c.GetType(), name).Length > 0; }

        /// <summary>Calls a method by name, public or not; one that takes no parameters takes a call with an argument.</summary>
        public static object Invoke(Component target, string name, object value, bool hasValue)
        {
            MethodInfo[] found = Find(target.GetType(), name);
            if (found.Length == 0) return null;
            MethodInfo m = hasValue ? found.FirstOrDefault(x => x.GetParameters().Length == 1) ?? found[0]
                                    : found.FirstOrDefault(x => x.GetParameters().Length == 0) ?? found[0];
            object[] args = new object[0];
            if (m.GetParameters().Length == 1)
            {
                Type p = m.GetParameters()[0].ParameterType;
                object v = value;
                if (v != null && !p.IsInstanceOfType(v)) v = Convert.ChangeType(v, p, System.Globalization.CultureInfo.InvariantCulture);
                if (v == null && p.IsValueType) v = Activator.CreateInstance(p);
                args = new[] { v };
            }
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Report(e.InnerException); return null; }
        }

        internal static void Report(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogException(e);
        }

        internal static void Send(GameObject go, string method, object value, bool hasValue, bool require)
        {
            if (go == null || !go.activeInHierarchy) return;
            bool any = false;
            foreach (var c in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (c.destroyed || Find(c.GetType(), method).Length == 0) continue;
                any = true;
                var r = Invoke(c, method, value, hasValue);
                if (r is IEnumerator e) StartCoroutine(c, e, method);
            }
            if (!any && require) Debug.LogError("SendMessage " + method + " has no receiver!");
        }

        static void Call(Component c, string method)
        {
            if (Find(c.GetType(), method).Length == 0) return;
            var r = Invoke(c, method, null, false);
            if (r is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e, method);
        }

        // ---- life cycle ----

        internal static void Added(Component c)
        {
            if (c.gameObject.asset) return;
            if (pendingAwake != null) { pendingAwake.Add(c); return; }
            if (c.gameObject.activeInHierarchy) Wake(c);
        }

        static void Wake(Component c)
        {
            if (c.destroyed || !c.gameObject.activeInHierarchy) return;
            if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
            if (c is Behaviour b && b.isEnabled && !c.destroyed) Call(c, "OnEnable");
        }

        static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (Transform t in go.transform.children.ToList())
                foreach (var g in Tree(t.gameObject)) yield return g;
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            if (go.asset) return;
            // The objects below that follow this one (their own flag is on).
            var affected = new List<GameObject>();
            Collect(go, affected);
            foreach (var g in affected)
            {
                if (nowActive) g.activatedAt = Time.time;
                foreach (var c in g.components.ToList())
                {
                    if (nowActive)
                    {
                        if (pendingAwake != null) { if (!pendingAwake.Contains(c)) pendingAwake.Add(c); }
                        else Wake(c);
                    }
                    else if (c.awoken && c is Behaviour b && b.isEnabled)
                    {
                        Call(c, "OnDisable");
                        if (c is MonoBehaviour mb) StopCoroutines(mb, r => true);
                    }
                    else if (c is MonoBehaviour mb) StopCoroutines(mb, r => true);
                }
            }
        }
        static void Collect(GameObject g, List<GameObject> into)
        {
            into.Add(g);
            foreach (Transform t in g.transform.children.ToList())
                if (t.gameObject.activeSelf_) Collect(t.gameObject, into);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.gameObject == null || b.gameObject.asset || !b.gameObject.activeInHierarchy || !b.awoken) return;
            Call(b, b.isEnabled ? "OnEnable" : "OnDisable");
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (obj == null) return;
            doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var g in Tree(go).ToList())
                    foreach (var c in g.components.ToList()) DestroyComponent(c);
                foreach (var g in Tree(go).ToList()) g.destroyed = true;
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            }
            else if (obj is Component c && !(c is Transform))
            {
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c.awoken && c.gameObject.activeInHierarchy && c is Behaviour b && b.isEnabled) Call(c, "OnDisable");
            if (c.awoken) Call(c, "OnDestroy");
            if (c is MonoBehaviour mb) StopCoroutines(mb, r => true);
            c.destroyed = true;
        }

        // ---- Instantiate ----

        internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation, bool place)
        {
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null) return null;
            var map = new Dictionary<Object, Object>();
            var pairs = new List<KeyValuePair<Component, Component>>();
            bool wasPrefab = BuildingPrefab;
            BuildingPrefab = false;
            GameObject copy;
            try { copy = CloneTree(src, null, map, pairs); }
            finally { BuildingPrefab = wasPrefab; }
            foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
            copy.name = src.name + "(Clone)";
            if (place) { copy.transform.position = position; copy.transform.rotation = rotation; }
            foreach (var g in Tree(copy))
                foreach (var c in g.components.ToList()) Added(c);
            return original is Component ? map[original] : copy;
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var dst = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            dst.activeSelf_ = src.activeSelf_;
            map[src] = dst;
            map[src.transform] = dst.transform;
            Transform st = src.transform, dt = dst.transform;
            if (parent != null) dt.SetParent(parent, false);
            dt.localPosition = st.localPosition;
            dt.localRotation = st.localRotation;
            dt.localScale = st.localScale;
            foreach (var c in src.components.Skip(1))
            {
                if (c.destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType());
                n.gameObject = dst;
                if (c is Behaviour b) ((Behaviour)n).isEnabled = b.isEnabled;
                dst.components.Add(n);
                map[c] = n;
                pairs.Add(new KeyValuePair<Component, Component>(c, n));
            }
            foreach (Transform child in st.children.ToList()) CloneTree(child.gameObject, dt, map, pairs);
            return dst;
        }

        static IEnumerable<FieldInfo> Serialized(Type type)
        {
            bool engine = type.Assembly == typeof(Object).Assembly;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly) continue;
                    if (engine || f.IsPublic || f.GetCustomAttribute<SerializeField>() != null) yield return f;
                }
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (var f in Serialized(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v == null || v is string || v is Delegate) return v;
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            Type t = v.GetType();
            if (t.IsValueType) return v;
            if (v is Array a)
            {
                var copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (var x in (IList)v) list.Add(CopyValue(x, map));
                return list;
            }
            if ((t.Attributes & TypeAttributes.Serializable) != 0 && t.GetConstructor(Type.EmptyTypes) != null)
            {
                var copy = Activator.CreateInstance(t);
                CopyFields(v, copy, map);
                return copy;
            }
            return v;
        }

        // ---- coroutines ----

        internal sealed class Routine
        {
            public MonoBehaviour owner;
            public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public string methodName;
            public Coroutine handle = new Coroutine();
            public float resumeAt = -1f;
            public int resumeFrame;
            public Coroutine waitFor;
            public bool Holds(IEnumerator e) { return stack.Contains(e); }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            var r = new Routine { owner = owner, methodName = method };
            r.stack.Push(routine);
            routines.Add(r);
            Advance(r);
            return r.handle;
        }

        internal static IEnumerator Delayed(MonoBehaviour owner, string method, float time)
        {
            yield return new WaitForSeconds(time);
            Invoke(owner, method, null, false);
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Routine, bool> which)
        {
            foreach (var r in routines.Where(r => r.owner == (object)owner && !r.handle.done && which(r)).ToList())
                r.handle.done = true;
        }

        static void Advance(Routine r)
        {
            while (!r.handle.done)
            {
                IEnumerator top = r.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e); r.handle.done = true; return; }
                if (r.handle.done) return;
                if (!more)
                {
                    r.stack.Pop();
                    if (r.stack.Count == 0) { r.handle.done = true; return; }
                    continue;
                }
                object y = top.Current;
                r.resumeAt = -1f;
                r.waitFor = null;
                r.resumeFrame = Time.frameCount + 1;
                if (y is IEnumerator nested) { r.stack.Push(nested); continue; }
                if (y is WaitForSeconds w) r.resumeAt = Time.time + w.seconds;
                else if (y is Coroutine c) r.waitFor = c;
                return;
            }
        }

        static void RunRoutines()
        {
            foreach (var r in routines.ToList())
            {
                if (r.handle.done) continue;
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) { r.handle.done = true; continue; }
                if (Time.frameCount < r.resumeFrame) continue;
                if (r.resumeAt >= 0f && Time.time + 1e-4f < r.resumeAt) continue;
                if (r.waitFor != null && !r.waitFor.done) continue;
                Advance(r);
            }
            routines.RemoveAll(r => r.handle.done);
        }

        // ---- the frame ----

        static List<MonoBehaviour> Live()
        {
            return scene.Where(g => !g.destroyed && g.activeInHierarchy)
                .SelectMany(g => g.components).OfType<MonoBehaviour>()
                .Where(b => !b.destroyed && b.isEnabled && b.awoken).ToList();
        }

        /// <summary>Runs one frame of simulated time.</summary>
        public static void Step()
        {
            // FixedUpdate is never sent in this stub, and trigger tests run once a frame; Unity
            // calls FixedUpdate and steps its physics on a separate fixed clock.
            Time.Advance();
            Input.BeginFrame();
            Physics();
            foreach (var b in Live())
                if (!b.started && b.isActiveAndEnabled && !b.destroyed) { b.started = true; Call(b, "Start"); }
            foreach (var b in Live()) if (b.started && b.isActiveAndEnabled && !b.destroyed) Call(b, "Update");
            RunRoutines();
            foreach (var b in Live()) if (b.started && b.isActiveAndEnabled && !b.destroyed) Call(b, "LateUpdate");
            GUI.BeginFrame();
            // OnGUI runs once a frame here, whereas Unity calls it at least twice a frame, once
            // for layout and once for repaint, and again for input events.
            foreach (var b in Live()) if (b.isActiveAndEnabled && !b.destroyed && Has(b, "OnGUI")) Call(b, "OnGUI");
            GUI.EndFrame();
            EndOfFrame();
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / Time.fixedStep);
            for (int i = 0; i < frames && !QuitRequested; i++) Step();
        }

        static void EndOfFrame()
        {
            foreach (var d in doomed.Where(d => d.Value <= Time.time + 1e-4f).ToList())
            {
                doomed.Remove(d);
                DestroyNow(d.Key);
            }
            scene.RemoveAll(g => g.destroyed);
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                LoadScene(level);
            }
        }

        // ---- trigger physics ----

        static void Physics()
        {
            // Colliders here only raise trigger messages. Nothing is moved or pushed apart, and no
            // OnCollision message is sent, whereas Unity resolves and reports contacts between
            // solid colliders when a rigidbody is involved.
            var colliders = scene.Where(g => !g.destroyed && g.activeInHierarchy)
                .SelectMany(g => g.components).OfType<Collider>().Where(c => c.enabled && !c.destroyed).ToList();
            var boxes = colliders.Select(c => c.bounds).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                Collider a = colliders[i];
                Rigidbody ra = a.attachedRigidbody;
                if (ra == null) continue;
                for (int j = 0; j < colliders.Count; j++)
                {
                    Collider b = colliders[j];
                    if (i == j) continue;
                    Rigidbody rb = b.attachedRigidbody;
                    if (rb != null && j < i) continue;
                    if (rb == ra || !(a.isTrigger || b.isTrigger)) continue;
                    if (!Overlap(a, boxes[i], b, boxes[j])) continue;
                    now.Add(a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a));
                }
            }
            foreach (var p in now)
            {
                string msg = contacts.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter";
                Pair(p, msg);
            }
            foreach (var p in contacts)
                if (!now.Contains(p) && p.Item1 && p.Item2 && p.Item1.gameObject.activeInHierarchy && p.Item2.gameObject.activeInHierarchy)
                    Pair(p, "OnTriggerExit");
            contacts = now;
        }

        static void Pair((Collider, Collider) p, string msg)
        {
            if (p.Item1 && p.Item2) Send(p.Item1.gameObject, msg, p.Item2, true, false);
            if (p.Item1 && p.Item2) Send(p.Item2.gameObject, msg, p.Item1, true, false);
        }

        static bool Overlap(Collider a, Bounds ba, Collider b, Bounds bb)
        {
            const float e = 1e-3f;
            if (a is SphereCollider sa && b is SphereCollider sb)
                return Vector3.Distance(sa.WorldCenter, sb.WorldCenter) < sa.WorldRadius + sb.WorldRadius - e;
            if (a is SphereCollider s1) return SphereBox(s1, bb, e);
            if (b is SphereCollider s2) return SphereBox(s2, ba, e);
            Vector3 a0 = ba.min, a1 = ba.max, b0 = bb.min, b1 = bb.max;
            return a0.x < b1.x - e && a1.x > b0.x + e && a0.y < b1.y - e && a1.y > b0.y + e && a0.z < b1.z - e && a1.z > b0.z + e;
        }

        static bool SphereBox(SphereCollider s, Bounds box, float e)
        {
            Vector3 c = s.WorldCenter, lo = box.min, hi = box.max;
            var p = new Vector3(Mathf.Clamp(c.x, lo.x, hi.x), Mathf.Clamp(c.y, lo.y, hi.y), Mathf.Clamp(c.z, lo.z, hi.z));
            return Vector3.Distance(c, p) < s.WorldRadius - e;
        }
    }
}
