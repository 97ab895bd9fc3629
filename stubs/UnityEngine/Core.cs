// Stand-in for Unity's engine (UnityEngine): objects, game objects, components, behaviours and
// their lifecycle, coroutines. Written from the game's calls; not Unity's code. The host's part
// (frame loop, scene loading) is EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal string m_Name = "";
        internal bool m_Destroyed;

        public virtual string name { get => m_Name; set => m_Name = value; }
        public int GetInstanceID() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name + " (" + GetType().Name + ")";
        public override bool Equals(object o) => o is Object other ? this == other : (o == null && IsGone(this));
        public override int GetHashCode() => GetInstanceID();

        static bool IsGone(Object o) => ReferenceEquals(o, null) || o.m_Destroyed;
        public static implicit operator bool(Object o) => !IsGone(o);
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsGone(a), bn = IsGone(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static void Destroy(Object o) => Destroy(o, 0);
        public static void Destroy(Object o, float t)
        {
            // Outside a frame, a delay of zero or less destroys the object at once in this stub,
            // unlike Unity, which holds destruction back until after the current frame's update
            // loop.
            if (!IsGone(o)) EngineHost.ScheduleDestroy(o, t);
        }

        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o as GameObject ?? (o as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.m_KeepOnLoad = true;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, null, null, parent);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Cloner.Clone(original, position, rotation, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Cloner.Clone(original, position, rotation, parent);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Clone(original, position, rotation, null);

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static Object FindObjectOfType(Type t) => FindObjectsOfType(t).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        public static Object[] FindObjectsOfType(Type t)
        {
            var found = new List<Object>();
            foreach (GameObject go in EngineHost.AllObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (t.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.m_Components)
                    if (t.IsInstanceOfType(c) && !c.m_Destroyed) found.Add(c);
            }
            return found.ToArray();
        }

        internal Object CloneShallow() => (Object)MemberwiseClone();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_Active = true;
        internal bool m_KeepOnLoad;
        internal Transform m_Transform;
        /// <summary>
        /// Any string is taken as a tag in this stub, unlike Unity, which throws when a tag is set
        /// that is not defined in the project's tag list.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            m_Name = name;
            Attach(Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform());
            EngineHost.Register(this);
            foreach (Type t in components) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }
        // A game object made by Instantiate: no transform yet, not in the scene yet.
        internal GameObject(string name, bool bare) { m_Name = name; }

        internal void Attach(Component c)
        {
            c.m_GameObject = this;
            m_Components.Add(c);
            if (c is Transform t) m_Transform = t;
        }

        public GameObject gameObject => this;
        public Transform transform => m_Transform;
        public bool activeSelf => m_Active;
        public bool activeInHierarchy => m_Active && !m_Destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool value)
        {
            if (m_Active == value) return;
            var before = transform.SelfAndDescendants().Select(t => t.gameObject).Where(g => g.activeInHierarchy).ToList();
            m_Active = value;
            if (value) Lifecycle.Activate(this);
            else foreach (GameObject g in before) Lifecycle.Deactivate(g);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        /// <summary>
        /// RequireComponent attributes are ignored in this stub, unlike Unity, where AddComponent
        /// also adds the components that the new one requires.
        /// </summary>
        public Component AddComponent(Type t)
        {
            var c = (Component)Activator.CreateInstance(t, true);
            Attach(c);
            if (c is Behaviour b) Lifecycle.Added(b);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type t) => m_Components.FirstOrDefault(c => t.IsInstanceOfType(c) && !c.m_Destroyed);
        public Component GetComponent(string type) => m_Components.FirstOrDefault(c => c.GetType().Name == type && !c.m_Destroyed);
        public T[] GetComponents<T>() => m_Components.Where(c => c is T && !c.m_Destroyed).Cast<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            transform.SelfAndDescendants().Where(t => includeInactive || t.gameObject.activeInHierarchy)
                .SelectMany(t => t.gameObject.GetComponents<T>()).ToArray();
        /// <summary>
        /// This stub also returns components on inactive game objects, unlike Unity, whose
        /// GetComponentInParent returns only components on active game objects unless told to
        /// include inactive ones.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }


        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.Trim('/').Split(new[] { '/' }, 2);
                GameObject root = EngineHost.AllObjects().FirstOrDefault(g => g.transform.parent == null && g.name == parts[0] && g.activeInHierarchy);
                Transform t = root?.transform.Find(parts[1]);
                return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
            }
            return EngineHost.AllObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) => EngineHost.AllObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;
        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject?.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public bool CompareTag(string t) => gameObject.tag == t;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type t) => gameObject.GetComponent(t);
        public Component GetComponent(string t) => gameObject.GetComponent(t);
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;
        internal bool m_Awoken, m_Started, m_OnEnableCalled;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (gameObject != null && gameObject.activeInHierarchy && m_Awoken)
                {
                    if (value) Lifecycle.Enable(this); else Lifecycle.Disable(this);
                }
            }
        }
        public bool isActiveAndEnabled => m_Enabled && gameObject != null && gameObject.activeInHierarchy && !m_Destroyed;
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();

        public static void print(object message) => Debug.Log(message);

        /// <summary>
        /// The coroutine starts even when the game object is inactive in this stub, unlike Unity,
        /// which logs an error and starts nothing in that case.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine(this, routine);
            m_Coroutines.Add(co);
            co.Step();
            return co;
        }
        public void StopAllCoroutines() { foreach (var co in m_Coroutines) co.done = true; }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal bool done;
        internal float resumeAt;
        internal Coroutine waitingFor;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

        internal bool Ready => !done && (waitingFor == null || waitingFor.done) && Time.time >= resumeAt;

        internal void Step()
        {
            waitingFor = null;
            bool more;
            try { more = routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more) { done = true; return; }
            switch (routine.Current)
            {
                case WaitForSeconds w: resumeAt = Time.time + w.seconds; break;
                case Coroutine c: waitingFor = c; break;
                case IEnumerator nested: waitingFor = owner.StartCoroutine(nested); break;
                default: resumeAt = 0; break;
            }
        }
    }

    // Calls the game's lifecycle and message methods the way Unity orders them.
    internal static class Lifecycle
    {
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        static MethodInfo Find(Type type, string method)
        {
            if (cache.TryGetValue((type, method), out var m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == method);
            return cache[(type, method)] = m;
        }

        internal static bool Has(object target, string method) => Find(target.GetType(), method) != null;

        internal static object Call(object target, string method, params object[] args)
        {
            MethodInfo m = Find(target.GetType(), method);
            if (m == null) return null;
            var p = m.GetParameters();
            object[] a = p.Length == 0 ? null : p.Select((pi, i) => i < args.Length ? args[i] : pi.DefaultValue).ToArray();
            try
            {
                object r = m.Invoke(target, a);
                if (r is IEnumerator e && target is MonoBehaviour mb && (method == "Start" || method.StartsWith("On")))
                    mb.StartCoroutine(e);
                return r;
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        internal static void Broadcast(GameObject go, string method, params object[] args)
        {
            foreach (var b in go.m_Components.OfType<MonoBehaviour>().ToList())
                if (b.isActiveAndEnabled || (method.StartsWith("OnTrigger") && b.gameObject.activeInHierarchy)) Call(b, method, args);
        }

        // A behaviour added to a game object: awake now, or once the scene being built is done.
        internal static void Added(Behaviour b)
        {
            if (EngineHost.building > 0) { EngineHost.pendingAwake.Add(b); EmptyStrings(b); }
            else Wake(b);
        }

        // A scene's components come through Unity's serializer, which leaves no serialized string null.
        static void EmptyStrings(Behaviour b)
        {
            for (Type t = b.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.FieldType == typeof(string) && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && f.GetValue(b) == null) f.SetValue(b, "");
        }

        internal static void Wake(Behaviour b)
        {
            if (b.m_Destroyed || b.m_Awoken || !b.gameObject.activeInHierarchy) return;
            b.m_Awoken = true;
            Call(b, "Awake");
            if (b.m_Enabled && b.gameObject.activeInHierarchy) Enable(b);
        }

        internal static void Enable(Behaviour b)
        {
            if (b.m_OnEnableCalled) return;
            b.m_OnEnableCalled = true;
            Call(b, "OnEnable");
        }

        internal static void Disable(Behaviour b)
        {
            if (!b.m_OnEnableCalled) return;
            b.m_OnEnableCalled = false;
            Call(b, "OnDisable");
        }

        internal static void Activate(GameObject go)
        {
            if (EngineHost.building > 0) { EngineHost.pendingAwake.AddRange(go.transform.SelfAndDescendants().SelectMany(t => t.gameObject.m_Components.OfType<Behaviour>())); return; }
            foreach (Transform t in go.transform.SelfAndDescendants().ToList())
                if (t.gameObject.activeInHierarchy)
                    foreach (var b in t.gameObject.m_Components.OfType<Behaviour>().ToList())
                    {
                        if (!b.m_Awoken) Wake(b);
                        else if (b.m_Enabled) Enable(b);
                    }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (var b in go.m_Components.OfType<Behaviour>().ToList())
            {
                if (b.m_Enabled) Disable(b);
                if (b is MonoBehaviour mb) mb.StopAllCoroutines();
            }
        }
    }

    // Instantiate: copies a hierarchy with its components and points references inside the copy at the copy.
    internal static class Cloner
    {
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) return original.CloneShallow();
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Value is Component c && !(c is Transform)) Remap(c, map);
            foreach (Transform t in copy.transform.SelfAndDescendants()) EngineHost.Register(t.gameObject);
            if (parent != null) copy.transform.SetParent(parent, false);
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            foreach (Transform t in copy.transform.SelfAndDescendants().ToList())
                foreach (var b in t.gameObject.m_Components.OfType<Behaviour>().ToList()) Lifecycle.Added(b);
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, true) { tag = src.tag, layer = src.layer, m_Active = src.m_Active };
            map[src] = go;
            foreach (Component c in src.m_Components)
            {
                Component cc;
                if (c is Transform t) cc = t.CopyLocal();
                else
                {
                    cc = (Component)c.CloneShallow();
                    if (cc is Behaviour b) { b.m_Awoken = b.m_Started = b.m_OnEnableCalled = false; }
                    if (cc is MonoBehaviour mb) typeof(MonoBehaviour).GetField("m_Coroutines", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(mb, new List<Coroutine>());
                    (cc as IClonable)?.AfterClone();
                }
                go.Attach(cc);
                map[c] = cc;
            }
            foreach (Transform child in src.transform.m_Children)
                CopyTree(child.gameObject, map).transform.m_Parent = go.transform;
            foreach (Transform child in src.transform.m_Children)
                go.transform.m_Children.Add(((GameObject)map[child.gameObject]).transform);
            return go;
        }

        static void Remap(object target, Dictionary<Object, Object> map)
        {
            for (Type type = target.GetType(); type != null && type != typeof(Component); type = type.BaseType)
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly) continue;
                    object v = f.GetValue(target);
                    if (v is Object o) { if (map.TryGetValue(o, out var n)) f.SetValue(target, n); }
                    else if (v is Events.IEventCopy ev) f.SetValue(target, ev.Copy(t => t is Object x && map.TryGetValue(x, out var n) ? n : t));
                    else if (v is Array arr && !(v is string))
                    {
                        var na = (Array)arr.Clone();
                        for (int i = 0; i < na.Length; i++)
                            if (na.GetValue(i) is Object e && map.TryGetValue(e, out var n)) na.SetValue(n, i);
                        f.SetValue(target, na);
                    }
                    else if (v is IList list && v.GetType().IsGenericType && !(v is Array))
                    {
                        var nl = (IList)Activator.CreateInstance(v.GetType());
                        foreach (object e in list) nl.Add(e is Object eo && map.TryGetValue(eo, out var n) ? n : e);
                        f.SetValue(target, nl);
                    }
                }
        }
    }

    // A component that keeps state of its own that a copy must not share.
    internal interface IClonable { void AfterClone(); }
}
