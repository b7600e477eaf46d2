// Stand-in for Unity's UnityEngine.Component, Behaviour and MonoBehaviour: the component side of the object model.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;
        // Lifecycle bookkeeping (never copied by Instantiate).
        internal bool m_Awoken;
        internal bool m_EnableCalled;
        internal bool m_Started;

        public GameObject gameObject
        {
            get { return m_GameObject; }
        }

        public Transform transform
        {
            get { return m_GameObject != null ? m_GameObject.m_Transform : null; }
        }

        public override string name
        {
            get { return m_GameObject != null ? m_GameObject.name : m_Name; }
            set
            {
                if (m_GameObject != null)
                {
                    m_GameObject.name = value;
                }
                else
                {
                    m_Name = value;
                }
            }
        }

        public string tag
        {
            get { return m_GameObject.tag; }
            set { m_GameObject.tag = value; }
        }

        /// <summary>
        /// UI parts need a RectTransform; adding one swaps the object's Transform.
        /// </summary>
        internal virtual bool NeedsRectTransform
        {
            get { return false; }
        }

        /// <summary>
        /// Called on a fresh clone after Instantiate copied its fields.
        /// </summary>
        internal virtual void OnCloned()
        {
        }

        public bool CompareTag(string tag)
        {
            return m_GameObject.CompareTag(tag);
        }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return m_GameObject.GetComponent(type);
        }

        public T[] GetComponents<T>()
        {
            return m_GameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return m_GameObject.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return m_GameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return m_GameObject.GetComponentInParent<T>();
        }

        public void SendMessage(string methodName, object value = null)
        {
            m_GameObject.SendMessage(methodName, value);
        }
    }

    public class Behaviour : Component
    {
        [SerializeField]
        bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                {
                    return;
                }
                m_Enabled = value;
                if (this is MonoBehaviour mb)
                {
                    Engine.RefreshBehaviour(mb);
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy; }
        }
    }

    /// <summary>
    /// Game scripts. Awake, OnEnable, Start, Update, FixedUpdate, LateUpdate, OnDisable and
    /// OnDestroy are found by name (any access level, base classes included) and called by Engine.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
