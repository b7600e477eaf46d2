// Stand-in for Unity's UnityEngine.UI: Graphic, Image, Text, Selectable, Button, Toggle, ToggleGroup, Slider, Dropdown, ScrollRect and SpriteState; values only, events fire as in Unity.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Unity's SetNativeSize also sets anchorMax to anchorMin and divides the size by the image's
    /// pixels-per-unit ratio; this stub only copies the sprite rect size.
    /// </summary>
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform => transform as RectTransform;
        internal override bool NeedsRectTransform => true;
    }

    public class Image : Graphic
    {
        public Sprite sprite;

        /// <summary>
        /// Size from the sprite's rect (nothing without a sprite).
        /// </summary>
        public void SetNativeSize()
        {
            if (sprite != null && rectTransform != null)
            {
                rectTransform.sizeDelta = sprite.rect.size;
            }
        }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    [Serializable]
    public struct SpriteState
    {
        public Sprite pressedSprite;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        public SpriteState spriteState;

        internal override bool NeedsRectTransform => true;
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    /// <summary>
    /// Setting isOn to a new value: with a group, turning on turns the group's other toggles off
    /// first (each invokes its onValueChanged(false)); then this toggle's onValueChanged fires.
    /// </summary>
    public class Toggle : Selectable
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        [SerializeField]
        bool m_IsOn;
        [SerializeField]
        ToggleGroup m_Group;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value)
                {
                    return;
                }
                m_IsOn = value;
                // Unity runs this group step only while the group and the toggle are active; this
                // stub ignores whether they are.
                if (m_Group != null && (m_IsOn || (!m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff)))
                {
                    m_IsOn = true;
                    m_Group.NotifyToggleOn(this);
                }
                // When the group forces the toggle back on, this stub skips the event; Unity still
                // invokes onValueChanged with m_IsOn.
                if (m_IsOn == value)
                {
                    onValueChanged.Invoke(m_IsOn);
                }
            }
        }

        public ToggleGroup group
        {
            get { return m_Group; }
            set
            {
                if (m_Group != null)
                {
                    m_Group.UnregisterToggle(this);
                }
                m_Group = value;
                if (m_Group != null)
                {
                    m_Group.RegisterToggle(this);
                    if (m_IsOn)
                    {
                        m_Group.NotifyToggleOn(this);
                    }
                }
            }
        }

        internal override void OnCloned()
        {
            if (m_Group != null)
            {
                m_Group.RegisterToggle(this);
            }
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        public bool allowSwitchOff;
        [NonSerialized]
        readonly List<Toggle> m_Toggles = new List<Toggle>();

        internal void RegisterToggle(Toggle toggle)
        {
            if (!m_Toggles.Contains(toggle))
            {
                m_Toggles.Add(toggle);
            }
        }

        internal void UnregisterToggle(Toggle toggle)
        {
            m_Toggles.Remove(toggle);
        }

        /// <summary>
        /// Unity throws ArgumentException for a toggle that is not in the group; this stub makes no
        /// such check.
        /// </summary>
        public void NotifyToggleOn(Toggle toggle)
        {
            foreach (Toggle other in m_Toggles.ToArray())
            {
                if (other != toggle && other != null)
                {
                    other.isOn = false;
                }
            }
        }

        public bool AnyTogglesOn() => m_Toggles.Exists(t => t != null && t.isOn);
    }

    /// <summary>
    /// value is kept in [minValue, maxValue]; a change invokes onValueChanged.
    /// </summary>
    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        [SerializeField]
        float m_MinValue;
        [SerializeField]
        float m_MaxValue = 1f;
        [SerializeField]
        float m_Value;
        public SliderEvent onValueChanged = new SliderEvent();

        public float minValue
        {
            get { return m_MinValue; }
            set
            {
                m_MinValue = value;
                this.value = m_Value;
            }
        }

        public float maxValue
        {
            get { return m_MaxValue; }
            set
            {
                m_MaxValue = value;
                this.value = m_Value;
            }
        }

        public float value
        {
            get { return m_Value; }
            set
            {
                float v = Mathf.Clamp(value, m_MinValue, m_MaxValue);
                if (v == m_Value)
                {
                    return;
                }
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    /// <summary>
    /// Setting value to a new one (kept within the options when there are any) invokes
    /// onValueChanged.
    /// </summary>
    public class Dropdown : Selectable
    {
        [Serializable]
        public class OptionData
        {
            /// <summary>
            /// The text is ignored here; Unity's OptionData keeps it in its text field.
            /// </summary>
            public OptionData(string text)
            {
            }
        }

        [Serializable]
        public class DropdownEvent : UnityEvent<int>
        {
        }

        [SerializeField]
        int m_Value;
        public List<OptionData> options = new List<OptionData>();
        public DropdownEvent onValueChanged = new DropdownEvent();

        public int value
        {
            get { return m_Value; }
            set
            {
                // With no options this stub stores and reports any value; Unity, in play mode,
                // ignores the set.
                int v = options.Count > 0 ? Mathf.Clamp(value, 0, options.Count - 1) : value;
                if (v == m_Value)
                {
                    return;
                }
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class ScrollRect : UIBehaviour
    {
        internal override bool NeedsRectTransform => true;
    }
}
