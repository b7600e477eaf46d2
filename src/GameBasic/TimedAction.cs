using UnityEngine;

namespace GameBasic
{
    /// <summary>
    /// Runs an action after a delay and then every interval, counted on Time.deltaTime from
    /// Update. It is armed when made; Start re-arms it from the delay. An interval of 0 fires on
    /// every Update after the delay. onStart and onStop are taken for callers that pass them; no
    /// caller sets them.
    /// </summary>
    public class TimedAction
    {
        public float interval;

        private System.Action m_Action;
        private float m_Delay;
        private float m_Wait;

        public TimedAction(System.Action action, float delay, float interval = 0, System.Action onStart = null, System.Action onStop = null)
        {
            m_Action = action;
            m_Delay = delay;
            this.interval = interval;
            m_Wait = delay;
        }

        public void Start()
        {
            m_Wait = m_Delay;
        }

        public void Update()
        {
            m_Wait -= Time.deltaTime;
            if (m_Wait > 0)
            {
                return;
            }
            m_Wait += interval;
            if (m_Wait < 0)
            {
                m_Wait = 0;
            }
            m_Action();
        }
    }
}
