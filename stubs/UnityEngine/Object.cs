// Stand-in for Unity's UnityEngine.Object: names, "fake null" after Destroy, Instantiate, Destroy, DontDestroyOnLoad.
using System;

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

        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => m_InstanceId;

        internal static bool IsNull(Object o) => ReferenceEquals(o, null) || o.m_Destroyed;

        /// <summary>
        /// A destroyed object compares equal to null, as in Unity.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a);
            bool bNull = IsNull(b);
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        internal Object ShallowCopy()
        {
            Object copy = (Object)MemberwiseClone();
            copy.m_InstanceId = ++s_NextId;
            return copy;
        }

        // Instantiate: (original, parent) keeps its local values under parent unless
        // instantiateInWorldSpace; (original, position, rotation) places the clone in world space.
        public static Object Instantiate(Object original, Transform parent) => Cloner.Instantiate(original, parent, false, false, Vector3.zero, Quaternion.identity);
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) => Cloner.Instantiate(original, parent, instantiateInWorldSpace, false, Vector3.zero, Quaternion.identity);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Instantiate(original, null, false, true, position, rotation);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate((Object)original, parent);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Instantiate((Object)original, parent, worldPositionStays);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Instantiate((Object)original, position, rotation);

        /// <summary>
        /// Destroys at the end of the current frame (or t seconds of game time later).
        /// </summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            Engine.ScheduleDestroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
        }
    }
}
