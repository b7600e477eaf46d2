// Stand-in for Unity's UnityEngine.EventSystems: UIBehaviour, EventSystem (raycasts find nothing), pointer event data and EventTrigger entries.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
    }

    /// <summary>
    /// current is the last EventSystem made (or a bare one when the scene has none); with no
    /// renderer, RaycastAll finds nothing.
    /// </summary>
    public class EventSystem : UIBehaviour
    {
        static EventSystem s_Current;

        public EventSystem()
        {
            s_Current = this;
        }

        public static EventSystem current
        {
            get
            {
                // With no EventSystem in the scene, Unity's current is null; here a bare one is
                // made, so callers always get one.
                if (Object.IsNull(s_Current))
                {
                    s_Current = new EventSystem();
                }
                return s_Current;
            }
            set { s_Current = value; }
        }

        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
        }
    }

    public class BaseEventData
    {
        /// <summary>
        /// The event system argument is dropped here, while Unity's BaseEventData keeps it for
        /// currentInputModule and selectedObject.
        /// </summary>
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;

        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public enum EventTriggerType
    {
        PointerDown, PointerUp, PointerClick
    }

    public class EventTrigger : MonoBehaviour
    {
        [Serializable]
        public class TriggerEvent : UnityEvent<BaseEventData>
        {
        }

        [Serializable]
        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        void Execute(EventTriggerType id, BaseEventData eventData)
        {
            foreach (Entry entry in triggers.ToArray())
            {
                if (entry.eventID == id && entry.callback != null)
                {
                    entry.callback.Invoke(eventData);
                }
            }
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            Execute(EventTriggerType.PointerDown, eventData);
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
            Execute(EventTriggerType.PointerUp, eventData);
        }
    }
}
