// Stand-in for the Unity engine's host: the frame loop, lifecycle messages, coroutines, Invoke,
// Instantiate, Destroy and scene loading. Not Unity's code: a plain replacement written from the
// calls this project makes. `Engine` itself is the stand-in's own driving API (not Unity's), used by
// the host program in example/ and by the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Scene name → builder, in registration order (the order gives Application.LoadLevel's index).</summary>
        public static readonly OrderedDictionary<string, Action> Scenes = new OrderedDictionary<string, Action>();
        public static string ResourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");
        /// <summary>Exceptions thrown by the game's messages, logged and survived as Unity does.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();
        public static bool QuitRequested;
        /// <summary>Runs each frame after the Update pass (the network stand-in's send tick).</summary>
        public static event Action Updated;

        static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Component> pendingAwake = new List<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string name, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        static readonly List<Action> nextFrame = new List<Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int deferDepth, assetDepth;
        static string pendingScene;
        internal static readonly Dictionary<KeyCode, int> keys = new Dictionary<KeyCode, int>();

        // ---------------- driving API ----------------

        /// <summary>Registers a prefab asset: built on first use, outside the scene, served by Resources.Load.</summary>
        public static void Prefab(string name, Func<GameObject> build)
        {
            prefabBuilders[name] = build;
            prefabs.Remove(name);
        }

        internal static GameObject LoadPrefab(string name)
        {
            if (prefabs.TryGetValue(name, out GameObject go)) return go;
            if (!prefabBuilders.TryGetValue(name, out Func<GameObject> build)) return null;
            assetDepth++;
            try { go = build(); }
            finally { assetDepth--; }
            go.m_Name = name;
            prefabs[name] = go;
            return go;
        }

        /// <summary>Builds a blank asset (not in the scene, no lifecycle), as a scene's referenced prefabs are.</summary>
        public static GameObject Asset(string name, Action<GameObject> build = null)
        {
            assetDepth++;
            try
            {
                var go = new GameObject(name);
                build?.Invoke(go);
                return go;
            }
            finally { assetDepth--; }
        }

        /// <summary>Loads a scene now: the scene's objects are replaced, as at the end of a frame.</summary>
        public static void Load(string scene)
        {
            pendingScene = null;
            if (!Scenes.TryGetValue(scene, out Action build))
            {
                Debug.LogError("Scene '" + scene + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject go in objects.Where(g => g.transform.parent is null && !g.m_Persistent).ToList()) DestroyNow(go);
            Application.loadedLevelName = scene;
            deferDepth++;
            try { build(); }
            finally { deferDepth--; }
            FlushAwake();
        }

        public static void Press(KeyCode key) => keys[key] = Time.frameCount + 1;

        /// <summary>Runs an action at the start of the next frame (the stand-ins' network callbacks use it).</summary>
        public static void NextFrame(Action action) => nextFrame.Add(action);

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / Time.fixedDeltaTime);
            for (int i = 0; i < frames && !QuitRequested; i++) Step();
        }

        public static void Step()
        {
            Time.frameCount++;
            // Each frame advances by exactly fixedDeltaTime times timeScale, and FixedUpdate runs
            // once per frame in the pass below. In Unity, frame time follows real time, and
            // FixedUpdate runs zero or more times per frame to keep its fixed step.
            Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.realtimeSinceStartup += Time.fixedDeltaTime;
            foreach (Action a in nextFrame.ToList()) { nextFrame.Remove(a); Guard(a); }
            // Objects made by a Start get their own Start in the same frame, before any Update.
            for (int round = 0; round < 10; round++)
            {
                var starting = Live().Where(b => !b.m_Started && b.isActiveAndEnabled).ToList();
                if (starting.Count == 0) break;
                foreach (MonoBehaviour b in starting)
                    if (!b.m_Started && !b.m_Destroyed && b.isActiveAndEnabled)
                    {
                        b.m_Started = true;
                        if (Call(b, "Start") is IEnumerator e) StartCoroutine(b, e, null);
                    }
            }
            // Physics is stepped before FixedUpdate here. Unity runs FixedUpdate first and the
            // physics simulation after it.
            Physics.Step();
            Pass("FixedUpdate");
            Pass("Update");
            if (Updated != null) Guard(Updated);
            foreach (Coroutine c in coroutines.ToList()) Resume(c);
            foreach (var inv in invokes.Where(i => i.at <= Time.time).ToList())
            {
                invokes.Remove(inv);
                if (inv.owner) Call(inv.owner, inv.name);
            }
            Pass("LateUpdate");
            foreach (var d in destroys.Where(d => d.at <= Time.time).ToList()) { destroys.Remove(d); DestroyNow(d.obj); }
            objects.RemoveAll(g => g.m_Destroyed);
            behaviours.RemoveAll(b => b.m_Destroyed);
            if (pendingScene != null) Load(pendingScene);
        }

        /// <summary>Empties the scene, time, input and queues (for tests); registered scenes and prefab builders stay.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects) { go.m_Destroyed = true; foreach (Component c in go.m_Components) c.m_Destroyed = true; }
            objects.Clear(); behaviours.Clear(); pendingAwake.Clear(); coroutines.Clear(); invokes.Clear();
            destroys.Clear(); nextFrame.Clear(); prefabs.Clear(); keys.Clear(); Exceptions.Clear();
            pendingScene = null; deferDepth = assetDepth = 0; QuitRequested = false;
            Application.loadedLevelName = "";
            Time.frameCount = 0; Time.time = 0; Time.realtimeSinceStartup = 0; Time.timeScale = 1;
            Physics.contacts.Clear();
        }

        /// <summary>Sends a message to every MonoBehaviour of the loaded, active objects, as the network library does.</summary>
        public static void Broadcast(string method, params object[] args)
        {
            foreach (MonoBehaviour b in Live().Where(b => b.gameObject.activeInHierarchy).ToList())
                if (!b.m_Destroyed) Call(b, method, args);
        }

        // ---------------- object bookkeeping ----------------

        internal static IEnumerable<GameObject> SceneObjects() => objects.Where(g => !g.m_Destroyed).ToList();
        static List<MonoBehaviour> Live() => behaviours.Where(b => !b.m_Destroyed).ToList();

        internal static void Register(GameObject go)
        {
            if (assetDepth > 0) go.m_Asset = true;
            else objects.Add(go);
        }

        internal static void ComponentAdded(Component c)
        {
            if (c.m_GameObject.m_Asset || !(c is MonoBehaviour mb)) return;
            behaviours.Add(mb);
            if (deferDepth > 0) pendingAwake.Add(mb);
            else if (mb.gameObject.activeInHierarchy) Awaken(mb);
        }

        static void Awaken(MonoBehaviour mb)
        {
            if (mb.m_Awoken || mb.m_Destroyed) return;
            mb.m_Awoken = true;
            Call(mb, "Awake");
            if (mb.m_Enabled && !mb.m_Destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
        }

        static void FlushAwake()
        {
            if (deferDepth > 0) return;
            while (pendingAwake.Count > 0)
            {
                var list = pendingAwake.ToList();
                pendingAwake.Clear();
                foreach (MonoBehaviour mb in list.OfType<MonoBehaviour>())
                    if (mb.gameObject.activeInHierarchy) Awaken(mb);
            }
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            if (go.m_Asset) return;
            foreach (MonoBehaviour mb in go.m_Components.OfType<MonoBehaviour>().ToList())
            {
                if (mb.m_Destroyed || (deferDepth > 0 && !mb.m_Awoken)) continue;
                if (nowActive)
                {
                    if (!mb.m_Awoken) Awaken(mb);
                    else if (mb.m_Enabled) Call(mb, "OnEnable");
                }
                else
                {
                    if (mb.m_Awoken && mb.m_Enabled) Call(mb, "OnDisable");
                    StopCoroutines(mb, c => true);
                }
            }
            foreach (Transform child in go.transform.m_Children.ToList())
                if (child.gameObject.m_Active) ActivationChanged(child.gameObject, nowActive);
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (obj is null) return;
            destroys.Add((obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.m_Destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.m_Children.ToList()) DestroyNow(child.gameObject);
                bool active = go.activeInHierarchy;
                foreach (Component c in go.m_Components.ToList()) DestroyComponent(c, active);
                go.m_Destroyed = true;
                go.transform.m_Parent?.m_Children.Remove(go.transform);
            }
            else if (obj is Transform) DestroyNow(((Transform)obj).gameObject);
            else if (obj is Component comp)
            {
                DestroyComponent(comp, comp.gameObject.activeInHierarchy);
                comp.gameObject.m_Components.Remove(comp);
            }
            else obj.m_Destroyed = true;
        }

        static void DestroyComponent(Component c, bool active)
        {
            if (c.m_Destroyed) return;
            if (c is MonoBehaviour mb && mb.m_Awoken)
            {
                if (active && mb.m_Enabled) Call(mb, "OnDisable");
                Call(mb, "OnDestroy");
                StopCoroutines(mb, x => true);
                CancelInvoke(mb, null);
            }
            c.m_Destroyed = true;
        }

        internal static void RequestLoad(string scene) => pendingScene = scene;

        // ---------------- messages ----------------

        internal static MethodInfo Find(Type type, string name, int argCount)
        {
            if (methods.TryGetValue((type, name + "/" + argCount), out MethodInfo m)) return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .Where(x => x.Name == name && x.GetParameters().Length <= argCount)
                     .OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
            methods[(type, name + "/" + argCount)] = m;
            return m;
        }

        internal static object Call(MonoBehaviour target, string name, params object[] args)
        {
            MethodInfo m = Find(target.GetType(), name, args.Length);
            if (m == null) return null;
            try { return m.Invoke(target, args.Take(m.GetParameters().Length).ToArray()); }
            catch (TargetInvocationException e) { Log(e.InnerException); return null; }
        }

        static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e) { Log(e); }
        }

        static void Log(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogException(e);
        }

        static void Pass(string message)
        {
            foreach (MonoBehaviour b in Live())
                if (!b.m_Destroyed && b.m_Started && b.isActiveAndEnabled) Call(b, message);
        }

        // ---------------- coroutines and invokes ----------------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { m_Owner = owner, m_Name = name };
            c.m_Stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Resume(Coroutine c)
        {
            if (c.m_Done) return;
            if (c.m_Owner.m_Destroyed) { Finish(c); return; }
            if (c.m_WaitFor != null && !c.m_WaitFor.m_Done) return;
            if (Time.time + 1e-4f < c.m_WaitUntil) return;
            Advance(c);
        }

        static void Advance(Coroutine c)
        {
            c.m_WaitFor = null;
            c.m_WaitUntil = 0;
            while (c.m_Stack.Count > 0 && !c.m_Done)
            {
                IEnumerator top = c.m_Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Log(e); Finish(c); return; }
                if (!more) { c.m_Stack.Pop(); continue; }
                switch (top.Current)
                {
                    case WaitForSeconds w: c.m_WaitUntil = Time.time + w.m_Seconds; return;
                    case Coroutine other: c.m_WaitFor = other; return;
                    case IEnumerator nested: c.m_Stack.Push(nested); continue;
                    // Any other yielded value, null included, just resumes after the next frame's
                    // Update. Unity gives its end-of-frame and fixed-update waits their own points
                    // in the frame, which this switch does not.
                    default: return;
                }
            }
            Finish(c);
        }

        static void Finish(Coroutine c)
        {
            c.m_Done = true;
            coroutines.Remove(c);
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in coroutines.Where(c => c.m_Owner == (object)owner && which(c)).ToList()) Finish(c);
        }

        internal static void Invoke(MonoBehaviour owner, string name, float t) => invokes.Add((owner, name, Time.time + t));
        internal static void CancelInvoke(MonoBehaviour owner, string name) =>
            invokes.RemoveAll(i => ReferenceEquals(i.owner, owner) && (name == null || i.name == name));

        // ---------------- Instantiate ----------------

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent, Action<GameObject> beforeAwake)
        {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            deferDepth++;
            GameObject root;
            try
            {
                int asset = assetDepth;
                assetDepth = 0;
                try { root = CloneTree(source, map); }
                finally { assetDepth = asset; }
                foreach (var pair in map.ToList())
                    if (pair.Key is Component src) CopyFields(src, pair.Value, map);
                root.m_Name = source.m_Name + "(Clone)";
                root.m_Persistent = false;
                if (parent is not null) root.transform.SetParent(parent, false);
                if (position.HasValue) root.transform.position = position.Value;
                if (rotation.HasValue) root.transform.rotation = rotation.Value;
                beforeAwake?.Invoke(root);
            }
            finally { deferDepth--; }
            FlushAwake();
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            var go = new GameObject(source.m_Name) { tag = source.tag, layer = source.layer, m_Active = source.m_Active };
            map[source] = go;
            Transform st = source.transform;
            if (st.GetType() != typeof(Transform)) go.AddComponent(st.GetType());
            Transform t = go.transform;
            t.m_LocalPosition = st.m_LocalPosition;
            t.m_LocalRotation = st.m_LocalRotation;
            t.m_LocalScale = st.m_LocalScale;
            map[st] = t;
            foreach (Component c in source.m_Components.Skip(1))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_GameObject = go;
                if (c is Behaviour b) ((Behaviour)copy).m_Enabled = b.m_Enabled;
                go.m_Components.Add(copy);
                map[c] = copy;
                ComponentAdded(copy);
            }
            foreach (Transform child in st.m_Children)
            {
                GameObject cc = CloneTree(child.gameObject, map);
                cc.transform.m_Parent = t;
                t.m_Children.Add(cc.transform);
            }
            return go;
        }

        static readonly Type[] engineBases = { typeof(object), typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); t != null && !engineBases.Contains(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0 || !(f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
                    if (CloneValue(f.GetValue(src), f.FieldType, map, out object v)) f.SetValue(dst, v);
                }
        }

        static bool CloneValue(object value, Type type, Dictionary<object, object> map, out object result)
        {
            result = value;
            if (value == null) return !type.IsValueType;
            if (value is Object o) { if (map.TryGetValue(o, out object m)) result = m; return true; }
            Type vt = value.GetType();
            if (vt.IsValueType || value is string) return true;
            if (value is Array array)
            {
                Type et = vt.GetElementType();
                var copy = Array.CreateInstance(et, array.Length);
                for (int i = 0; i < array.Length; i++)
                    if (CloneValue(array.GetValue(i), et, map, out object e)) copy.SetValue(e, i);
                result = copy;
                return true;
            }
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = vt.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(vt);
                foreach (object item in (IList)value) list.Add(CloneValue(item, et, map, out object e) ? e : null);
                result = list;
                return true;
            }
            if (vt.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(vt))
            {
                object copy = Activator.CreateInstance(vt, true);
                CopyFields(value, copy, map);
                result = copy;
                return true;
            }
            return false;
        }
    }
}
