/*
 * Callers set a target, call Start to zero the count, then call Update once a frame and poll
 * ReachTarget or Completion; SetTarget alone keeps the old count.
 */
using UnityEngine;

namespace GameBasic
{
    /// <summary>
    /// Counts Time.deltaTime up to a target in seconds. A target of 0 means no target.
    /// </summary>
    public class TimeCounter
    {
        public float target;

        private float m_Current;

        public float Completion
        {
            get
            {
                // For example, a 2 s target read after 0.5 s gives 0.25, and past 2 s the value
                // stays at 1.
                return target > 0 ? Mathf.Clamp01(m_Current / target) : 1f;
            }
        }

        public void SetTarget(float target)
        {
            this.target = target;
        }

        public void Start()
        {
            m_Current = 0;
        }

        public void Update()
        {
            m_Current += Time.deltaTime;
        }

        public bool HasTarget()
        {
            return target > 0;
        }

        public bool ReachTarget()
        {
            // The count keeps growing past the target, so this stays true until Start resets it.
            return m_Current >= target;
        }
    }
}
