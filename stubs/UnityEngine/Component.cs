// Stand-in for Unity's UnityEngine.Component, Behaviour and MonoBehaviour: the component side of the object model.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;
        // Lifecycle bookkeeping (never copied by Instantiate).
        internal bool m_Awoken;
        internal bool m_EnableCalled;
        internal bool m_Started;

        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject != null ? m_GameObject.m_Transform : null;

        public override string name
        {
            get { return m_GameObject != null ? m_GameObject.name : m_Name; }
            set
            {
                if (m_GameObject != null)
                {
                    m_GameObject.name = value;
                }
                m_Name = value;
            }
        }

        /// <summary>
        /// UI parts need a RectTransform; adding one swaps the object's Transform.
        /// </summary>
        internal virtual bool NeedsRectTransform => false;

        /// <summary>
        /// Called on a fresh clone after Instantiate copied its fields.
        /// </summary>
        internal virtual void OnCloned()
        {
        }

        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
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
    }

    /// <summary>
    /// Game scripts. Awake, OnEnable, Start, Update, FixedUpdate, LateUpdate, OnDisable and
    /// OnDestroy are found by name (any access level, base classes included) and called by Engine.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
    }
}
