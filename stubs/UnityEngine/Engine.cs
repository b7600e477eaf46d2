// Stand-in for the Unity player loop (no Unity counterpart as a type): the host API that loads scenes, runs frames and calls the script messages.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> s_StartQueue = new List<MonoBehaviour>();
        internal static readonly List<Rigidbody2D> s_Bodies = new List<Rigidbody2D>();
        internal static readonly List<Collider2D> s_Colliders = new List<Collider2D>();
        static readonly List<KeyValuePair<Object, float>> s_PendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string), MethodInfo> s_LifecycleCache = new Dictionary<(Type, string), MethodInfo>();
        static bool s_Loading;
        static double s_FixedAccumulator;

        // ---- host API ----

        /// <summary>
        /// Forgets every object (they compare equal to null afterwards), prefab and registered
        /// resource; Time, Screen, Input, Random's seed, Application records and Android calls go
        /// back to their defaults. Game statics are left alone.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in s_Objects)
            {
                go.m_Destroyed = true;
                go.m_Components.ForEach(c => c.m_Destroyed = true);
            }
            s_Objects.Clear();
            s_Behaviours.Clear();
            s_StartQueue.Clear();
            s_Bodies.Clear();
            s_Colliders.Clear();
            s_PendingDestroy.Clear();
            s_Loading = false;
            s_FixedAccumulator = 0;
            Resources.Clear();
            Time.Reset();
            Application.Reset();
            Screen.width = 1080;
            Screen.height = 1920;
            Input.mousePosition = Vector3.zero;
            Random.InitState(0);
            AndroidJavaObject.Calls.Clear();
            EventSystems.EventSystem.current = null;
        }

        /// <summary>
        /// From now on new objects are scene objects: nothing wakes until EndLoad.
        /// </summary>
        public static void BeginLoad()
        {
            s_Loading = true;
        }

        /// <summary>
        /// Wakes (Awake, OnEnable) the scene's components in creation order, those whose object
        /// is active in the hierarchy; objects made meanwhile wake at once.
        /// </summary>
        public static void EndLoad()
        {
            s_Loading = false;
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                RefreshBehaviour(mb);
            }
        }

        /// <summary>
        /// Marks a hierarchy as an asset: never woken, updated or found; Instantiate clones it.
        /// </summary>
        public static void MakePrefab(GameObject root)
        {
            root.m_Prefab = true;
            root.m_Components.ForEach(c => c.m_EnableCalled = false);
            foreach (Transform child in root.m_Transform.m_Children)
            {
                MakePrefab(child.m_GameObject);
            }
        }

        /// <summary>
        /// One frame: time advances by 1/60 s × timeScale; pending Starts (in the order first
        /// enabled); FixedUpdate and a physics step per fixed step due (none at timeScale 0);
        /// Starts again; Update; LateUpdate; then the destroys due.
        /// </summary>
        public static void Frame()
        {
            Time.BeginFrame();
            RunStarts();
            s_FixedAccumulator += Time.deltaTime;
            for (int steps = 0; s_FixedAccumulator >= Time.fixedDeltaTime * 0.999 && steps < 20; steps++)
            {
                s_FixedAccumulator -= Time.fixedDeltaTime;
                Time.s_InFixedStep = true;
                RunPhase("FixedUpdate");
                Physics2DWorld.Step(Time.fixedDeltaTime);
                Time.s_InFixedStep = false;
            }
            s_FixedAccumulator = Math.Min(s_FixedAccumulator, Time.fixedDeltaTime);
            RunStarts();
            RunPhase("Update");
            RunPhase("LateUpdate");
            ProcessDestroys();
        }

        /// <summary>
        /// Calls the method on every live MonoBehaviour that is active and enabled.
        /// </summary>
        public static void Broadcast(string method, object arg = null)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_EnableCalled && !mb.m_Destroyed)
                {
                    Send(mb, method, arg);
                }
            }
        }

        // ---- registration ----

        internal static void Register(GameObject go)
        {
            s_Objects.Add(go);
        }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            return s_Objects.FindAll(go => !go.m_Destroyed && !go.IsAsset);
        }

        internal static void Attach(GameObject go, Component c, bool wake)
        {
            c.m_GameObject = go;
            go.m_Components.Add(c);
            if (c is MonoBehaviour mb)
            {
                s_Behaviours.Add(mb);
                if (wake)
                {
                    RefreshBehaviour(mb);
                }
            }
            else if (c is Rigidbody2D rb)
            {
                s_Bodies.Add(rb);
            }
            else if (c is Collider2D col)
            {
                s_Colliders.Add(col);
            }
        }

        internal static bool IsLive(GameObject go) => !s_Loading && go != null && !go.m_Destroyed && !go.IsAsset;

        // ---- lifecycle ----

        /// <summary>
        /// Brings every behaviour of the hierarchy in line with its active/enabled state.
        /// </summary>
        internal static void RefreshTree(GameObject go)
        {
            if (!IsLive(go))
            {
                return;
            }
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    RefreshBehaviour(mb);
                }
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                RefreshTree(child.m_GameObject);
            }
        }

        /// <summary>
        /// Awake the first time the object is active in the hierarchy; OnEnable/OnDisable when
        /// "active and enabled" changes.
        /// </summary>
        internal static void RefreshBehaviour(MonoBehaviour mb)
        {
            GameObject go = mb.m_GameObject;
            if (mb.m_Destroyed || !IsLive(go))
            {
                return;
            }
            if (go.activeInHierarchy && !mb.m_Awoken)
            {
                mb.m_Awoken = true;
                CallLifecycle(mb, "Awake");
                if (mb.m_Destroyed)
                {
                    return;
                }
            }
            bool shouldBeEnabled = mb.enabled && mb.m_Awoken && !go.m_Destroyed && go.activeInHierarchy;
            if (shouldBeEnabled && !mb.m_EnableCalled)
            {
                mb.m_EnableCalled = true;
                if (!mb.m_Started)
                {
                    s_StartQueue.Add(mb);
                }
                CallLifecycle(mb, "OnEnable");
            }
            else if (!shouldBeEnabled && mb.m_EnableCalled)
            {
                mb.m_EnableCalled = false;
                CallLifecycle(mb, "OnDisable");
            }
        }

        /// <summary>
        /// Start runs in the order the behaviours were first enabled (as Unity queues it), those
        /// enabled meanwhile included.
        /// </summary>
        static void RunStarts()
        {
            for (int i = 0; i < s_StartQueue.Count; i++)
            {
                StartIfDue(s_StartQueue[i]);
            }
            s_StartQueue.RemoveAll(mb => mb.m_Started || mb.m_Destroyed);
        }

        static void StartIfDue(MonoBehaviour mb)
        {
            if (mb.m_EnableCalled && !mb.m_Started && !mb.m_Destroyed)
            {
                mb.m_Started = true;
                CallLifecycle(mb, "Start");
            }
        }

        static void RunPhase(string phase)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                StartIfDue(mb);
                if (mb.m_EnableCalled && !mb.m_Destroyed)
                {
                    CallLifecycle(mb, phase);
                }
            }
        }

        static void CallLifecycle(MonoBehaviour mb, string name)
        {
            (Type, string) key = (mb.GetType(), name);
            MethodInfo method;
            if (!s_LifecycleCache.TryGetValue(key, out method))
            {
                method = FindMethod(key.Item1, name, m => m.GetParameters().Length == 0);
                s_LifecycleCache[key] = method;
            }
            if (method != null)
            {
                Call(mb, method, null);
            }
        }

        // ---- messages ----

        /// <summary>
        /// Calls the most derived method of that name (any access level) that takes no argument
        /// or the given one; nothing when there is none.
        /// </summary>
        static void Send(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo method = FindMethod(mb.GetType(), name, m =>
            {
                ParameterInfo[] ps = m.GetParameters();
                return ps.Length == 0 || (ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg)));
            });
            if (method != null)
            {
                Call(mb, method, arg);
            }
        }

        static MethodInfo FindMethod(Type type, string name, Func<MethodInfo, bool> accept)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition && accept(m))
                    {
                        return m;
                    }
                }
            }
            return null;
        }

        internal static void SendToComponents(GameObject go, string method, object arg)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.m_Destroyed)
                {
                    Send(mb, method, arg);
                }
            }
        }

        /// <summary>
        /// Like Unity, an exception in a script message is logged ("exception: ...") and the
        /// loop goes on.
        /// </summary>
        static void Call(MonoBehaviour mb, MethodInfo method, object arg)
        {
            try
            {
                method.Invoke(mb, method.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }

        // ---- destroy ----

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (!Object.IsNull(obj))
            {
                s_PendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + Math.Max(0f, delay)));
            }
        }

        static void ProcessDestroys()
        {
            float now = Time.time;
            List<KeyValuePair<Object, float>> due = s_PendingDestroy.FindAll(p => p.Value <= now);
            s_PendingDestroy.RemoveAll(p => p.Value <= now);
            due.ForEach(p => DestroyNow(p.Key));
            s_Objects.RemoveAll(go => go.m_Destroyed);
            s_Behaviours.RemoveAll(c => c.m_Destroyed);
            s_Bodies.RemoveAll(c => c.m_Destroyed);
            s_Colliders.RemoveAll(c => c.m_Destroyed);
        }

        /// <summary>
        /// OnDisable for every part that was enabled, then OnDestroy for every awoken one; a
        /// destroyed object leaves its parent.
        /// </summary>
        static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj) || obj is Transform)
            {
                return;
            }
            GameObject go = obj as GameObject;
            List<Component> parts = new List<Component>();
            if (go != null)
            {
                CollectTree(go, parts);
            }
            else if (obj is Component component)
            {
                parts.Add(component);
            }
            foreach (Component c in parts)
            {
                if (c is MonoBehaviour mb && mb.m_EnableCalled)
                {
                    mb.m_EnableCalled = false;
                    CallLifecycle(mb, "OnDisable");
                }
            }
            foreach (Component c in parts)
            {
                if (c is MonoBehaviour mb && mb.m_Awoken && !mb.m_Destroyed)
                {
                    CallLifecycle(mb, "OnDestroy");
                }
                c.m_Destroyed = true;
                if ((object)go != null)
                {
                    c.m_GameObject.m_Destroyed = true;
                }
                else
                {
                    c.m_GameObject?.m_Components.Remove(c);
                }
            }
            obj.m_Destroyed = true;
            if ((object)go != null && go.m_Transform.m_Parent != null)
            {
                go.m_Transform.m_Parent.m_Children.Remove(go.m_Transform);
                go.m_Transform.m_Parent = null;
            }
        }

        static void CollectTree(GameObject go, List<Component> parts)
        {
            parts.AddRange(go.m_Components);
            foreach (Transform child in go.m_Transform.m_Children)
            {
                CollectTree(child.m_GameObject, parts);
            }
        }
    }
}
