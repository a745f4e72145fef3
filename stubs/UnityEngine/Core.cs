// Stand-in for the Unity engine (not Unity itself): objects, components, the scene lifecycle,
// coroutines and the frame loop, enough for the game's code to run in a console host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string _name = "";
        public virtual string name { get { return _name; } set { _name = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override string ToString() { return name; }

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject src = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = cloneTree(src, null, map);
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform)) copyFields(c, (Component)pair.Value, map);
            Host.activate(copy);
            return (T)map[original];
        }

        static GameObject cloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            // The clone keeps the source's name unchanged; Unity's Instantiate appends "(Clone)"
            // to the name of the copied root.
            var go = new GameObject(src.name);
            if (parent != null) go.transform.SetParent(parent, false);
            go.activeSelf = src.activeSelf;
            Transform st = src.transform, t = go.transform;
            t.localPosition = st.localPosition; t.localScale = st.localScale; t.rotation = st.rotation;
            map[src] = go; map[st] = t;
            foreach (var c in src.components.Where(c => !(c is Transform)))
            {
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.gameObject = go;
                go.components.Add(nc);
                map[c] = nc;
            }
            foreach (var child in st.children) cloneTree(child.gameObject, t, map);
            return go;
        }

        // Copies the serialized fields (public or [SerializeField]), pointing references inside the
        // cloned tree at their clones, as Unity does.
        static void copyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            for (Type type = src.GetType(); type != typeof(Component); type = type.BaseType)
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Public readonly fields pass this test and are copied. The enabled flag of
                    // Behaviour is a private field without SerializeField, so it fails the test
                    // and a clone always starts enabled. Unity skips readonly fields and keeps the
                    // original's enabled state.
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsNotSerialized) continue;
                    f.SetValue(dst, remap(f.GetValue(src), map));
                }
        }

        static object remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var n) ? n : o;
            if (v is Array a)
            {
                var na = (Array)a.Clone();
                for (int i = 0; i < a.Length; i++) na.SetValue(remap(a.GetValue(i), map), i);
                return na;
            }
            if (v is IList l && v.GetType().IsGenericType)
            {
                var nl = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in l) nl.Add(remap(e, map));
                return nl;
            }
            // Any other reference, such as an instance of a plain serializable class or a
            // dictionary, ends up shared between original and clone. Unity gives the clone its own
            // copy of serializable class values and does not serialize dictionaries at all.
            return v;
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj != null) Host.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                foreach (var t in go.GetComponentsInChildren<Transform>(true))
                {
                    t.gameObject.destroyed = true;
                    foreach (var c in t.gameObject.components) c.destroyed = true;
                }
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                Host.roots.Remove(go);
            }
            else
            {
                obj.destroyed = true;
                if (obj is Component c) c.gameObject.components.Remove(c);
            }
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (var root in Host.roots.ToList())
                foreach (var c in root.GetComponentsInChildren<Component>(false))
                    if (type.IsInstanceOfType(c)) return c;
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            // Every object gets a RectTransform here, while Unity gives a plain Transform to
            // objects that are not UI.
            transform = new RectTransform();
            transform.gameObject = this;
            components.Add(transform);
            Host.roots.Add(this);
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            if (value) Host.activate(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb) Host.awake(mb);
            return c;
        }

        public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            collect(this, includeInactive, list);
            return list.ToArray();
        }

        static void collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            list.AddRange(go.components.Where(c => !c.destroyed).OfType<T>());
            foreach (var child in go.transform.children.ToList()) collect(child.gameObject, includeInactive, list);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }

        // What the text screen shows for this component; null shows nothing.
        protected internal virtual string describe() { return null; }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // The coroutine starts even when the object is inactive; Unity refuses to start it and
            // logs an error.
            var co = new Coroutine(this, routine);
            co.step();
            if (!co.done) Host.coroutines.Add(co);
            return co;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine == null) return;
            routine.done = true;
            Host.coroutines.Remove(routine);
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitFor;
        float resumeAt;
        int lastFrame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }

        internal bool ready()
        {
            // Only destruction of the owner ends a waiting coroutine; Unity also stops an object's
            // coroutines when that object is deactivated.
            if (owner == null) { done = true; return false; }
            if (lastFrame == Time.frameCount) return false;
            if (waitFor is WaitForSeconds) return Time.time >= resumeAt;
            if (waitFor is Coroutine c) return c.done;
            // Any other yielded value, WaitForEndOfFrame or an AsyncOperation included, resumes on
            // the next frame here; Unity waits for the end of the frame or for the operation to
            // finish.
            return true;
        }

        // Runs until the next yield that waits; a yielded IEnumerator runs as a nested coroutine.
        internal void step()
        {
            lastFrame = Time.frameCount;
            while (stack.Count > 0 && !done)
            {
                var top = stack.Peek();
                if (!top.MoveNext()) { stack.Pop(); continue; }
                if (top.Current is IEnumerator nested) { stack.Push(nested); continue; }
                waitFor = top.Current;
                if (waitFor is WaitForSeconds w) resumeAt = Time.time + w.seconds;
                return;
            }
            done = true;
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;
        public Vector3 localPosition = Vector3.zero;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent { get { return _parent; } set { SetParent(value); } }
        public Vector3 position
        {
            // Positions just add up the parents' offsets and ignore their rotation and scale, and
            // rotation is a plain field not combined with the parent's. Unity applies the parent's
            // rotation and scale to child positions and composes rotations.
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 world = position;
            if (_parent != null) _parent.children.Remove(this); else Host.roots.Remove(gameObject);
            _parent = p;
            if (p != null) p.children.Add(this); else if (!gameObject.destroyed) Host.roots.Add(gameObject);
            if (worldPositionStays) position = world;
            Host.activate(gameObject);
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        protected internal override string describe()
        {
            string s = "";
            if (rotation.eulerAngles.z % 360f != 0f) s += " rot=" + (rotation.eulerAngles.z % 360f);
            if (localScale != Vector3.one) s += " scale=" + localScale;
            return s.Length > 0 ? s.Substring(1) : null;
        }
    }

    public class RectTransform : Transform { }

    /// <summary>
    /// The host's side of the engine: loads a built scene, runs frames, sends pointer events and
    /// prints the text screen that stands in for the renderer.
    /// </summary>
    public static class Host
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static bool loaded;
        static readonly Dictionary<Type, MethodInfo[]> messages = new Dictionary<Type, MethodInfo[]>();

        /// <summary> Set by Application.Quit; the host ends its run after the frame. </summary>
        public static bool quitRequested;

        public static float frameTime { get { return 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30); } }

        /// <summary> Destroys every object and clears all engine state, as a new run of the program. </summary>
        public static void reset()
        {
            foreach (var go in roots.ToList()) Object.DestroyImmediate(go);
            roots.Clear(); pendingStart.Clear(); coroutines.Clear(); destroys.Clear();
            loaded = false; quitRequested = false;
            Application.targetFrameRate = -1;
            Time.reset();
            UniRx.Observable.clearTimers();
            DG.Tweening.DOTween.clear();
            GoogleMobileAds.Api.RewardBasedVideoAd.reset();
        }

        /// <summary> Loads the built scene: every reference is wired already; Awake runs on every active component. </summary>
        public static void load()
        {
            loaded = true;
            foreach (var root in roots.ToList()) activate(root);
        }

        internal static void activate(GameObject go)
        {
            if (!loaded || !go.activeInHierarchy) return;
            foreach (var mb in go.GetComponentsInChildren<MonoBehaviour>(false)) awake(mb);
        }

        internal static void awake(MonoBehaviour mb)
        {
            if (!loaded || mb.awoken || !mb.gameObject.activeInHierarchy) return;
            mb.awoken = true;
            pendingStart.Add(mb);
            call(mb, 0);
        }

        static void call(MonoBehaviour mb, int message)
        {
            var type = mb.GetType();
            if (!messages.TryGetValue(type, out var found))
                messages[type] = found = new[] { "Awake", "Start", "Update" }.Select(n => findMessage(type, n)).ToArray();
            if (found[message] != null) found[message].Invoke(mb, null);
        }

        static MethodInfo findMessage(Type type, string name)
        {
            for (; type != null && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                var m = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null) return m;
            }
            return null;
        }

        /// <summary> One frame: pending Starts, Update, coroutines, timers, tweens, then due destroys. </summary>
        public static void frame()
        {
            Time.advance(frameTime);
            var starts = pendingStart.ToList();
            pendingStart.Clear();
            foreach (var mb in starts)
            {
                if (mb.destroyed) continue;
                if (!mb.gameObject.activeInHierarchy) { pendingStart.Add(mb); continue; }
                mb.started = true;
                call(mb, 1);
            }
            foreach (var root in roots.ToList())
                foreach (var mb in root.GetComponentsInChildren<MonoBehaviour>(false))
                    if (mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) call(mb, 2);
            foreach (var co in coroutines.ToList())
                if (!co.done && co.ready()) co.step();
            coroutines.RemoveAll(c => c.done);
            UniRx.Observable.tickTimers();
            DG.Tweening.DOTween.step(Time.deltaTime);
            foreach (var d in destroys.Where(d => d.Value <= Time.time).ToList())
            {
                destroys.Remove(d);
                Object.DestroyImmediate(d.Key);
            }
        }

        /// <summary> Runs frames for that much scaled game time. </summary>
        public static void run(float seconds)
        {
            float end = Time.time + seconds;
            do frame(); while (Time.time < end && !quitRequested);
        }

        /// <summary> Every active object, in hierarchy order. </summary>
        public static IEnumerable<GameObject> allObjects()
        {
            return roots.ToList().SelectMany(r => r.GetComponentsInChildren<Transform>(false)).Select(t => t.gameObject);
        }

        /// <summary>
        /// Sends one pointer event to the first object up from target (itself, then its parents) that
        /// has a handler of that kind, to every such handler there, only while target is active.
        /// </summary>
        public static bool send<T>(GameObject target, Action<T> handle) where T : class, EventSystems.IEventSystemHandler
        {
            if (target == null || !target.activeInHierarchy) return false;
            for (var t = target.transform; t != null; t = t.parent)
            {
                var handlers = t.gameObject.components.Where(c => !c.destroyed && (!(c is Behaviour b) || b.enabled)).OfType<T>().ToList();
                if (handlers.Count == 0) continue;
                foreach (var h in handlers) handle(h);
                return true;
            }
            return false;
        }

        /// <summary> The text screen: the active objects under root, one a line, indented by depth, with what each shows. </summary>
        public static string screen(GameObject root)
        {
            var sb = new System.Text.StringBuilder();
            print(root, 0, sb);
            return sb.ToString();
        }

        static void print(GameObject go, int depth, System.Text.StringBuilder sb)
        {
            if (!go.activeInHierarchy) return;
            var shown = go.components.Select(c => c.describe()).Where(s => s != null);
            sb.Append(new string(' ', depth * 2)).Append(go.name);
            foreach (var s in shown) sb.Append("  ").Append(s);
            sb.Append('\n');
            foreach (var child in go.transform.children.ToList()) print(child.gameObject, depth + 1, sb);
        }
    }
}
