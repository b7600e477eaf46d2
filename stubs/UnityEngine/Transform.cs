// Stand-in for Unity's UnityEngine.Transform and RectTransform: hierarchy, local/world position, rotation and scale.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Vector3 m_LocalPosition;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Vector3 m_LocalScale = Vector3.one;
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();

        // ---- hierarchy ----

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value, true); }
        }

        public int childCount => m_Children.Count;
        public Transform GetChild(int index) => m_Children[index];

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            // A destroyed Transform throws InvalidOperationException here, where Unity throws its
            // own MissingReferenceException; in this stub the same throw also hits a Transform
            // reference taken before the object's Transform was swapped for a RectTransform.
            if (m_Destroyed)
            {
                throw new InvalidOperationException("this Transform no longer exists (destroyed, or replaced by a RectTransform: use gameObject.transform)");
            }
            SetParentInternal(parent, worldPositionStays);
            Engine.RefreshTree(m_GameObject);
        }

        internal void SetParentInternal(Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(parent, m_Parent))
            {
                return;
            }
            for (Transform t = parent; t != null; t = t.m_Parent)
            {
                if (ReferenceEquals(t, this))
                {
                    return;
                }
            }
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            if (m_Parent != null)
            {
                m_Parent.m_Children.Remove(this);
            }
            m_Parent = parent;
            if (parent != null)
            {
                parent.m_Children.Add(this);
            }
            if (worldPositionStays)
            {
                rotation = worldRotation;
                position = worldPosition;
                Vector3 parentScale = parent != null ? parent.lossyScale : Vector3.one;
                m_LocalScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
            }
        }

        /// <summary>
        /// Finds a descendant by a path of child names ("A/B/C"); inactive children count.
        /// </summary>
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                if (part.Length == 0)
                {
                    continue;
                }
                Transform next = null;
                foreach (Transform child in current.m_Children)
                {
                    if (child.m_GameObject.m_Name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                current = next;
            }
            return current;
        }

        public IEnumerator GetEnumerator() => new List<Transform>(m_Children).GetEnumerator();

        // ---- local values ----

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        // ---- world values ----

        public Vector3 position
        {
            get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
            set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
            set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }

        public Vector3 lossyScale => m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
            set { rotation = Quaternion.FromToRotation(Vector3.up, value); }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            m_LocalRotation = m_LocalRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 inParent = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, point);
            return m_Parent == null ? inParent : m_Parent.TransformPoint(inParent);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 inParent = m_Parent == null ? point : m_Parent.InverseTransformPoint(point);
            Vector3 d = Quaternion.Inverse(m_LocalRotation) * (inParent - m_LocalPosition);
            return new Vector3(Divide(d.x, m_LocalScale.x), Divide(d.y, m_LocalScale.y), Divide(d.z, m_LocalScale.z));
        }

        static float Divide(float a, float b) => b == 0f ? 0f : a / b;
    }

    /// <summary>
    /// anchoredPosition is the local x/y (as with anchors at one point); rect's size is sizeDelta.
    /// </summary>
    public class RectTransform : Transform
    {
        internal Vector2 m_SizeDelta;

        public Vector2 anchoredPosition
        {
            get { return new Vector2(m_LocalPosition.x, m_LocalPosition.y); }
            set { m_LocalPosition = new Vector3(value.x, value.y, m_LocalPosition.z); }
        }

        public Vector2 sizeDelta
        {
            get { return m_SizeDelta; }
            set { m_SizeDelta = value; }
        }

        public Rect rect => new Rect(m_SizeDelta.x, m_SizeDelta.y);
    }
}
