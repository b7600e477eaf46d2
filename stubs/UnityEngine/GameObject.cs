// Stand-in for Unity's UnityEngine.GameObject: name, tag, layer, active state, components, SendMessage, Find.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal Transform m_Transform;
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_Prefab;

        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            m_Name = name;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            Engine.Register(this);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type type in components)
            {
                AddComponent(type);
            }
        }

        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        public bool activeSelf => m_ActiveSelf;

        public bool activeInHierarchy => !AnyUp(g => !g.m_ActiveSelf);

        /// <summary>
        /// True for objects that are part of a prefab (an asset): they never wake or update.
        /// </summary>
        internal bool IsAsset => AnyUp(g => g.m_Prefab);

        bool AnyUp(Func<GameObject, bool> test)
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                if (test(t.m_GameObject))
                {
                    return true;
                }
            }
            return false;
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
            {
                return;
            }
            m_ActiveSelf = value;
            Engine.RefreshTree(this);
        }

        // ---- components ----

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType == typeof(RectTransform))
                {
                    EnsureRectTransform();
                }
                return m_Transform;
            }
            Component c = CreateComponent(componentType);
            Engine.Attach(this, c, true);
            return c;
        }

        internal Component CreateComponent(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType, true);
            if (c.NeedsRectTransform)
            {
                EnsureRectTransform();
            }
            return c;
        }

        /// <summary>
        /// Swaps the plain Transform for a RectTransform (as Unity does when a UI component is
        /// added). A Transform reference taken before the swap is stale afterwards.
        /// </summary>
        internal void EnsureRectTransform()
        {
            if (m_Transform is RectTransform)
            {
                return;
            }
            Transform old = m_Transform;
            RectTransform rt = new RectTransform();
            rt.m_GameObject = this;
            rt.m_LocalPosition = old.m_LocalPosition;
            rt.m_LocalRotation = old.m_LocalRotation;
            rt.m_LocalScale = old.m_LocalScale;
            rt.m_Parent = old.m_Parent;
            if (old.m_Parent != null)
            {
                List<Transform> siblings = old.m_Parent.m_Children;
                siblings[siblings.IndexOf(old)] = rt;
            }
            rt.m_Children.AddRange(old.m_Children);
            foreach (Transform child in rt.m_Children)
            {
                child.m_Parent = rt;
            }
            old.m_Children.Clear();
            old.m_Parent = null;
            old.m_Destroyed = true;
            m_Components[0] = rt;
            m_Transform = rt;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
            {
                if (!c.m_Destroyed && c is T t)
                {
                    return t;
                }
            }
            return default(T);
        }

        public T[] GetComponents<T>() => m_Components.Where(c => !c.m_Destroyed).OfType<T>().ToArray();

        internal T GetComponentInParent<T>()
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                T found = t.m_GameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        /// <summary>
        /// Calls the named method (any access level, 0 or 1 parameter) on every MonoBehaviour of
        /// this object. Nothing happens on an inactive object or when no component has the method.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            Engine.SendToComponents(this, methodName, value);
        }

        // ---- Find ----

        /// <summary>
        /// Finds a live object by name (active before inactive, roots before children), or by a
        /// path "Root/Child/..." (a root by its name, the rest through Transform.Find).
        /// </summary>
        public static GameObject Find(string name)
        {
            string[] parts = (name ?? "").Trim('/').Split('/', 2);
            foreach (GameObject go in Engine.LiveObjects().OrderBy(g => (g.activeInHierarchy ? 0 : 2) + (g.m_Transform.m_Parent == null ? 0 : 1)))
            {
                if (go.m_Name != parts[0] || (parts.Length > 1 && go.m_Transform.m_Parent != null))
                {
                    continue;
                }
                Transform found = parts.Length > 1 ? go.m_Transform.Find(parts[1]) : go.m_Transform;
                if (found != null)
                {
                    return found.m_GameObject;
                }
            }
            return null;
        }
    }
}
