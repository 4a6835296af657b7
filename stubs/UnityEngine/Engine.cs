// Stand-in for the Unity player loop: the host's entry points (scene and prefab builders, frames,
// reset), lifecycle messages, Invoke, coroutines, Instantiate, Destroy, scene loads and triggers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<GameObject>> s_PrefabBuilders = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, GameObject> s_Prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly List<KeyValuePair<Object, float>> s_ToDestroy = new List<KeyValuePair<Object, float>>();
        static readonly List<Invocation> s_Invokes = new List<Invocation>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly HashSet<long> s_Overlaps = new HashSet<long>();
        static List<GameObject> s_Deferred;
        static bool s_BuildingPrefab;
        static string s_PendingScene;
        static AsyncOperation s_PendingOperation;
        static float s_FixedAccumulator;

        class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float time, repeat;
        }

        /// <summary>The name of the scene loaded last.</summary>
        public static string activeScene { get; private set; }

        /// <summary>Set by Application.Quit; the host stops reading input.</summary>
        public static bool quitRequested { get; internal set; }

        public static void RegisterScene(string name, Action build) { s_Scenes[name] = build; }

        /// <summary>The builder runs on the first Resources.Load of the path; what it makes stays out of the scene.</summary>
        public static void RegisterPrefab(string path, Func<GameObject> build) { s_PrefabBuilders[path] = build; }

        internal static GameObject GetPrefab(string path)
        {
            GameObject prefab;
            if (s_Prefabs.TryGetValue(path, out prefab)) return prefab;
            Func<GameObject> build;
            if (!s_PrefabBuilders.TryGetValue(path, out build)) return null;
            bool was = s_BuildingPrefab;
            s_BuildingPrefab = true;
            try { prefab = build(); }
            finally { s_BuildingPrefab = was; }
            prefab.name = path.Substring(path.LastIndexOf('/') + 1);
            s_Prefabs[path] = prefab;
            return prefab;
        }

        /// <summary>Loads a scene at once (the host's start), as if a frame had ended with the request.</summary>
        public static void LoadScene(string name)
        {
            s_PendingScene = name;
            EndOfFrame();
        }

        /// <summary>Destroys every object and clears time, input, PlayerPrefs and pending work; builders stay registered.</summary>
        public static void Reset()
        {
            foreach (GameObject go in s_Objects.ToArray()) DestroyNow(go);
            s_Objects.Clear();
            s_ToDestroy.Clear();
            s_Invokes.Clear();
            s_Coroutines.Clear();
            s_Overlaps.Clear();
            s_PendingScene = null;
            s_PendingOperation = null;
            s_FixedAccumulator = 0;
            activeScene = null;
            quitRequested = false;
            Time.Reset();
            Input.Reset();
            PlayerPrefs.DeleteAll();
            Random.s_Random = new System.Random(0);
        }

        /// <summary>Runs frames of the given length until the seconds have passed.</summary>
        public static void Run(float seconds, float frame = 0.02f)
        {
            for (float t = 0; t < seconds - 1e-4f; t += frame) Frame(frame);
        }

        public static void Frame(float dt = 0.02f)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = dt;
            float scaled = dt * Time.timeScale;
            Time.time += scaled;
            RunStarts();
            s_FixedAccumulator += scaled;
            // Fixed steps are not capped, so a long frame runs as many as fit (a 0.1 s frame with
            // a 0.02 s step runs five), whereas Unity limits the catch-up through
            // Time.maximumDeltaTime.
            while (s_FixedAccumulator >= Time.fixedDeltaTime - 1e-5f)
            {
                s_FixedAccumulator -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
                Triggers();
            }
            Time.deltaTime = scaled;
            Broadcast("Update");
            RunInvokes();
            RunCoroutines();
            Broadcast("LateUpdate");
            Input.EndFrame();
            EndOfFrame();
        }

        // ---- registry and lookups ----

        internal static void Register(GameObject go)
        {
            if (s_BuildingPrefab) { go.m_IsAsset = true; return; }
            s_Objects.Add(go);
            if (s_Deferred != null) s_Deferred.Add(go);
        }

        internal static IEnumerable<Object> FindAll(Type type)
        {
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                else
                    foreach (Component c in go.m_Components.ToArray())
                        if (type.IsInstanceOfType(c) && !c.m_Destroyed) yield return c;
            }
        }

        // ---- lifecycle ----

        /// <summary>The method of that name and parameter count, static or not, any visibility, base classes' private ones included.</summary>
        internal static MethodInfo Method(Type type, string name, int args)
        {
            var key = (type, name, args);
            MethodInfo m;
            if (s_Methods.TryGetValue(key, out m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length == args && !mi.IsAbstract) { m = mi; break; }
            s_Methods[key] = m;
            return m;
        }

        /// <summary>Calls a method by name on a behaviour; false when it has none.</summary>
        internal static bool Call(Component target, string name, object[] args = null)
        {
            MethodInfo m = Method(target.GetType(), name, args == null ? 0 : args.Length);
            if (m == null) return false;
            try
            {
                object result = m.Invoke(target, args);
                if (result is IEnumerator && target is MonoBehaviour) StartCoroutine((MonoBehaviour)target, (IEnumerator)result);
            }
            catch (TargetInvocationException e)
            {
                // As in Unity, a script's exception is logged and the frame goes on.
                Debug.LogError(e.InnerException);
            }
            return true;
        }

        internal static void ComponentAdded(Component c)
        {
            if (c.m_GameObject.m_IsAsset || s_Deferred != null) return;
            Awaken(c.m_GameObject, c);
        }

        /// <summary>Awake then OnEnable for each behaviour of an object active in the hierarchy.</summary>
        static void Awaken(GameObject go, Component only = null)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || (only != null && c != only) || mb.m_Destroyed || !go.activeInHierarchy) continue;
                if (!mb.m_Awoken)
                {
                    mb.m_Awoken = true;
                    Call(mb, "Awake");
                }
                if (mb.enabled && !mb.m_Enabled && go.activeInHierarchy)
                {
                    mb.m_Enabled = true;
                    Call(mb, "OnEnable");
                }
            }
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (go.m_IsAsset || s_Deferred != null) return;
            foreach (GameObject g in Subtree(go))
            {
                if (nowActive) Awaken(g);
                else
                    foreach (Component c in g.m_Components.ToArray())
                    {
                        MonoBehaviour mb = c as MonoBehaviour;
                        if (mb != null && mb.m_Enabled)
                        {
                            mb.m_Enabled = false;
                            Call(mb, "OnDisable");
                        }
                    }
            }
        }

        static List<GameObject> Subtree(GameObject go)
        {
            List<GameObject> list = new List<GameObject> { go };
            for (int i = 0; i < list.Count; i++)
                foreach (Transform t in list[i].transform.m_Children) list.Add(t.m_GameObject);
            return list;
        }

        /// <summary>Runs the pending Starts, those of objects made by a Start too, as Unity does before input reaches a script.</summary>
        public static void RunStarts()
        {
            bool started = true;
            while (started)
            {
                started = false;
                foreach (GameObject go in s_Objects.ToArray())
                    foreach (Component c in go.m_Components.ToArray())
                    {
                        MonoBehaviour mb = c as MonoBehaviour;
                        if (mb != null && mb.m_Enabled && !mb.m_Started && !mb.m_Destroyed && go.activeInHierarchy)
                        {
                            mb.m_Started = started = true;
                            Call(mb, "Start");
                        }
                    }
            }
        }

        static void Broadcast(string message)
        {
            foreach (GameObject go in s_Objects.ToArray())
                foreach (Component c in go.m_Components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && mb.m_Started && mb.enabled && !mb.m_Destroyed && go.activeInHierarchy)
                        Call(mb, message);
                }
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour target, string method, float delay, float repeat)
        {
            s_Invokes.Add(new Invocation { target = target, method = method, time = Time.time + delay, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            s_Invokes.RemoveAll(i => i.target == (object)target && (method == null || i.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour target, string method)
        {
            return s_Invokes.Exists(i => i.target == (object)target && i.method == method);
        }

        /// <summary>Invokes fire on inactive objects too, and stop when the object is destroyed.</summary>
        static void RunInvokes()
        {
            foreach (Invocation inv in s_Invokes.ToArray())
            {
                if (!s_Invokes.Contains(inv)) continue;
                if (inv.target == null) { s_Invokes.Remove(inv); continue; }
                if (inv.time > Time.time + 1e-5f) continue;
                if (inv.repeat > 0) inv.time += inv.repeat;
                else s_Invokes.Remove(inv);
                Call(inv.target, inv.method);
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { m_Owner = owner };
            co.m_Stack.Push(routine);
            // Starting a coroutine on an inactive object silently returns a finished Coroutine
            // here, whereas Unity refuses and logs an error.
            if (!owner.gameObject.activeInHierarchy) { co.m_Done = true; return co; }
            s_Coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in s_Coroutines)
                if (co.m_Owner == (object)owner) co.m_Done = true;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.m_Done || co.m_ResumeFrame > Time.frameCount) continue;
                object w = co.m_Waiting;
                if (w is WaitForSeconds && Time.time < ((WaitForSeconds)w).m_Until) continue;
                if (w is AsyncOperation && !((AsyncOperation)w).isDone) continue;
                if (w is Coroutine && !((Coroutine)w).m_Done) continue;
                Step(co);
            }
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        static void Step(Coroutine co)
        {
            while (true)
            {
                if (co.m_Owner == null || !co.m_Owner.gameObject.activeInHierarchy || co.m_Stack.Count == 0)
                {
                    co.m_Done = true;
                    return;
                }
                IEnumerator top = co.m_Stack.Peek();
                if (!top.MoveNext())
                {
                    co.m_Stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator)
                {
                    co.m_Stack.Push((IEnumerator)y);
                    continue;
                }
                if (y is WaitForSeconds) ((WaitForSeconds)y).m_Until = Time.time + ((WaitForSeconds)y).m_Seconds;
                co.m_Waiting = y;
                co.m_ResumeFrame = Time.frameCount + 1;
                return;
            }
        }

        // ---- Instantiate ----

        internal static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<GameObject> outer = s_Deferred;
            if (outer == null) s_Deferred = new List<GameObject>();
            GameObject clone;
            try
            {
                clone = CloneTree(source, map);
                clone.name = source.name + "(Clone)";
                foreach (KeyValuePair<Object, Object> pair in map)
                    if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
                if (parent != null) clone.transform.SetParent(parent, false);
            }
            finally
            {
                if (outer == null) FlushDeferred();
            }
            return original is GameObject ? (T)(object)clone : (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name);
            go.m_ActiveSelf = source.m_ActiveSelf;
            go.layer = source.layer;
            go.tag = source.tag;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.m_Components)
                if (!(c is Transform)) map[c] = go.AddComponent(c.GetType());
            foreach (Transform child in source.transform.m_Children)
                CloneTree(child.m_GameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        /// <summary>
        /// Copies what Unity serializes: public and [SerializeField] fields of scripts, all state
        /// of the engine's own components; references inside the copied hierarchy point at the copies.
        /// </summary>
        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
            {
                bool engine = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if (!ReferenceEquals(o, null)) { Object mapped; return map.TryGetValue(o, out mapped) ? mapped : o; }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            IList list = value as IList;
            if (list != null && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            // Other values, plain class instances and dictionaries included, end up shared by
            // reference between original and clone, whereas Unity deep-copies [Serializable] class
            // fields and does not copy fields it cannot serialize.
            return value;
        }

        static void FlushDeferred()
        {
            List<GameObject> list = s_Deferred;
            s_Deferred = null;
            foreach (GameObject go in list)
                if (!go.m_Destroyed && go.activeInHierarchy) Awaken(go);
        }

        // ---- Destroy and scene loading ----

        internal static void Destroy(Object obj, float delay)
        {
            if (!ReferenceEquals(obj, null)) s_ToDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            Component comp = obj as Component;
            if (comp != null && !(comp is Transform))
            {
                DestroyComponent(comp);
                comp.m_GameObject.m_Components.Remove(comp);
                return;
            }
            // A Transform passed here destroys its whole object and subtree, whereas Unity refuses
            // to destroy a Transform and logs an error instead.
            GameObject root = obj as GameObject ?? comp.gameObject;
            List<GameObject> all = Subtree(root);
            foreach (GameObject go in all)
                foreach (Component c in go.m_Components.ToArray()) DestroyComponent(c);
            foreach (GameObject go in all)
            {
                go.m_Destroyed = true;
                s_Objects.Remove(go);
            }
            if (root.transform.m_Parent != null) root.transform.m_Parent.m_Children.Remove(root.transform);
        }

        static void DestroyComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && !mb.m_Destroyed)
            {
                if (mb.m_Enabled) { mb.m_Enabled = false; Call(mb, "OnDisable"); }
                if (mb.m_Awoken) Call(mb, "OnDestroy");
            }
            c.m_Destroyed = true;
        }

        internal static void RequestScene(string name, AsyncOperation operation)
        {
            // An unregistered scene throws here, whereas Unity logs an error and loads nothing.
            if (!s_Scenes.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' is not registered");
            s_PendingScene = name;
            s_PendingOperation = operation;
        }

        static void EndOfFrame()
        {
            foreach (KeyValuePair<Object, float> pair in s_ToDestroy.ToArray())
                if (pair.Value <= Time.time + 1e-5f)
                {
                    s_ToDestroy.Remove(pair);
                    DestroyNow(pair.Key);
                }
            if (s_PendingOperation != null && !s_PendingOperation.Advance()) return;
            if (s_PendingScene == null) return;
            string scene = s_PendingScene;
            AsyncOperation operation = s_PendingOperation;
            s_PendingScene = null;
            s_PendingOperation = null;
            foreach (GameObject go in s_Objects.ToArray())
                if (go.transform.m_Parent == null && !go.m_DontDestroy) DestroyNow(go);
            s_Overlaps.Clear();
            activeScene = scene;
            Debug.Log("[scene] " + scene);
            s_Deferred = new List<GameObject>();
            try { s_Scenes[scene](); }
            finally { FlushDeferred(); }
            if (operation != null) operation.isDone = true;
        }

        // ---- triggers ----

        /// <summary>Colliders whose world boxes start to overlap get OnTriggerEnter on both sides.</summary>
        static void Triggers()
        {
            // Any two enabled colliders on different objects count here, with no isTrigger flag or
            // Rigidbody needed and no OnTriggerStay or OnTriggerExit, whereas Unity needs a
            // trigger collider and a Rigidbody on one side.
            List<Collider> colliders = new List<Collider>();
            foreach (Object o in FindAll(typeof(Collider)))
                if (((Collider)o).enabled) colliders.Add((Collider)o);
            HashSet<long> now = new HashSet<long>();
            List<Collider[]> entered = new List<Collider[]>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || !a.Overlaps(b)) continue;
                    long key = Key(a, b);
                    now.Add(key);
                    if (!s_Overlaps.Contains(key)) entered.Add(new[] { a, b });
                }
            s_Overlaps.Clear();
            s_Overlaps.UnionWith(now);
            foreach (Collider[] pair in entered)
            {
                Send(pair[0], pair[1]);
                Send(pair[1], pair[0]);
            }
        }

        static long Key(Collider a, Collider b)
        {
            long x = System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(a);
            long y = System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(b);
            return x < y ? (x << 32) | (uint)y : (y << 32) | (uint)x;
        }

        static void Send(Collider self, Collider other)
        {
            if (self == null || other == null || !self.gameObject.activeInHierarchy) return;
            foreach (Component c in self.gameObject.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                // Disabled behaviours get no OnTriggerEnter here, though Unity sends trigger
                // messages to disabled MonoBehaviours too.
                if (mb != null && mb.enabled && !mb.m_Destroyed) Call(mb, "OnTriggerEnter", new object[] { other });
            }
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds, m_Until;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Waiting;
        internal int m_ResumeFrame;
        internal bool m_Done;
    }

    /// <summary>A scene load whose progress rises over a few frames before the scene is swapped in.</summary>
    public class AsyncOperation : YieldInstruction
    {
        int m_Frames;
        public bool isDone { get; internal set; }
        public float progress { get; private set; }

        internal bool Advance()
        {
            m_Frames++;
            // Progress goes 0.3, 0.6 and 0.9 over three calls, and Advance first returns true on
            // the fourth; progress stays at 0.9 even after isDone, whereas Unity reports 1 once
            // the operation is done.
            progress = Mathf.Min(0.9f, m_Frames * 0.3f);
            return m_Frames > 3;
        }
    }
}
