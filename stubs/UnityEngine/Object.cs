// Stand-in for Unity's UnityEngine.Object: names, "fake null" after Destroy, Instantiate, Destroy, DontDestroyOnLoad, FindObjectOfType.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int s_NextId;

        internal int m_InstanceId = ++s_NextId;
        internal string m_Name = "";
        internal bool m_Destroyed;

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public int GetInstanceID()
        {
            return m_InstanceId;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return m_InstanceId;
        }

        internal static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.m_Destroyed;
        }

        /// <summary>
        /// A destroyed object compares equal to null, as in Unity.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a);
            bool bNull = IsNull(b);
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        internal Object ShallowCopy()
        {
            Object copy = (Object)MemberwiseClone();
            copy.m_InstanceId = ++s_NextId;
            return copy;
        }

        // ---- Instantiate ----

        public static Object Instantiate(Object original)
        {
            return Cloner.Instantiate(original, null, false, false, Vector3.zero, Quaternion.identity);
        }

        public static Object Instantiate(Object original, Transform parent)
        {
            return Cloner.Instantiate(original, parent, false, false, Vector3.zero, Quaternion.identity);
        }

        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
        {
            return Cloner.Instantiate(original, parent, instantiateInWorldSpace, false, Vector3.zero, Quaternion.identity);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Instantiate(original, null, false, true, position, rotation);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
        {
            return Cloner.Instantiate(original, parent, false, true, position, rotation);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Instantiate((Object)original, parent);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)Instantiate((Object)original, parent, worldPositionStays);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation, parent);
        }

        // ---- Destroy ----

        /// <summary>
        /// Destroys at the end of the current frame (or t seconds of game time later).
        /// </summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            Engine.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            Engine.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
        }

        // ---- Find ----

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Engine.LiveObjects())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (go is T self)
                {
                    found.Add(self);
                }
                foreach (Component c in go.m_Components)
                {
                    if (!c.m_Destroyed && c is T t)
                    {
                        found.Add(t);
                    }
                }
            }
            return found.ToArray();
        }
    }
}
