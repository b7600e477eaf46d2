// Stand-in for Unity's UnityEngine.Events: UnityAction delegates and UnityEvent with runtime and persistent (inspector-wired) listeners.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        struct PersistentCall
        {
            public Object target;
            public string methodName;
        }

        readonly List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

        /// <summary>
        /// Inspector-style wiring: calls target's method by name (no argument, or the event's
        /// argument). Instantiate copies it and points a target inside the clone at the copy.
        /// </summary>
        public void AddPersistentListener(Object target, string methodName)
        {
            m_PersistentCalls.Add(new PersistentCall { target = target, methodName = methodName });
        }

        /// <summary>
        /// Removes the listeners added with AddListener (persistent ones stay).
        /// </summary>
        public abstract void RemoveAllListeners();

        internal UnityEventBase CloneForInstantiate(Dictionary<Object, Object> map)
        {
            UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (PersistentCall call in m_PersistentCalls)
            {
                Object target = call.target;
                Object mapped;
                if (!ReferenceEquals(target, null) && map.TryGetValue(target, out mapped))
                {
                    target = mapped;
                }
                copy.m_PersistentCalls.Add(new PersistentCall { target = target, methodName = call.methodName });
            }
            return copy;
        }

        internal void InvokePersistent(object arg, bool hasArg)
        {
            foreach (PersistentCall call in m_PersistentCalls.ToArray())
            {
                if (call.target == null)
                {
                    continue;
                }
                MethodInfo method = FindMethod(call.target.GetType(), call.methodName, arg, hasArg);
                if (method == null)
                {
                    Debug.LogError("persistent listener " + call.methodName + " not found on " + call.target.name);
                    continue;
                }
                try
                {
                    method.Invoke(call.target, method.GetParameters().Length == 0 ? null : new[] { arg });
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException ?? e).Throw();
                }
            }
        }

        /// <summary>
        /// The method is picked by name at every call, and a one-argument match wins over a
        /// parameterless one, unlike Unity, which stores the chosen method's argument mode with the
        /// listener when it is wired.
        /// </summary>
        static MethodInfo FindMethod(Type type, string name, object arg, bool hasArg)
        {
            MethodInfo withoutArg = null;
            for (Type t = type; t != null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition)
                    {
                        continue;
                    }
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 1 && hasArg && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg)))
                    {
                        return m;
                    }
                    if (ps.Length == 0 && withoutArg == null)
                    {
                        withoutArg = m;
                    }
                }
            }
            return withoutArg;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        [NonSerialized]
        readonly List<UnityAction> m_Calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            m_Calls.Add(call);
        }

        public override void RemoveAllListeners()
        {
            m_Calls.Clear();
        }

        /// <summary>
        /// Persistent listeners first, then the runtime ones, in the order added.
        /// </summary>
        public void Invoke()
        {
            InvokePersistent(null, false);
            foreach (UnityAction call in m_Calls.ToArray())
            {
                call?.Invoke();
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        [NonSerialized]
        readonly List<UnityAction<T0>> m_Calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            m_Calls.Add(call);
        }

        public override void RemoveAllListeners()
        {
            m_Calls.Clear();
        }

        public void Invoke(T0 arg0)
        {
            InvokePersistent(arg0, true);
            foreach (UnityAction<T0> call in m_Calls.ToArray())
            {
                call?.Invoke(arg0);
            }
        }
    }
}
