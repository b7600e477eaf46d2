using UnityEngine;
using UnityEngine.Events;
using GameBasic;

/// <summary>
/// Covers the screen while a video ad may still be loading. If one becomes ready in time it is
/// shown with the success and failure callbacks; otherwise the failure callback runs.
/// </summary>
public class UIADSLoadingMask : MonoBehaviour
{
    public UnityAction m_LoadSuccessCallBack;
    public UnityAction m_LoadFailureCallBack;

    private float m_WaitDuration = 3f;
    private TimeCounter m_WaitTime = new TimeCounter();

    void Update()
    {
        if (!m_WaitTime.HasTarget())
            return;

        if (UnityADSClass.m_Instance.m_HasVideoADS)
        {
            // Closed first, so a callback may open the mask again.
            CloseMask();
            UnityADSClass.m_Instance.NewShowVideoADS(m_LoadSuccessCallBack, m_LoadFailureCallBack);
            return;
        }

        m_WaitTime.Update();
        if (m_WaitTime.ReachTarget())
        {
            CloseMask();
            if (m_LoadFailureCallBack != null)
            {
                m_LoadFailureCallBack();
            }
        }
    }

    /// <summary>
    /// Starts the wait; the callbacks are set by the opener before this.
    /// </summary>
    public void SetDuration()
    {
        m_WaitTime.SetTarget(m_WaitDuration);
        m_WaitTime.Start();
    }

    void CloseMask()
    {
        m_WaitTime.SetTarget(0);
        gameObject.SetActive(false);
    }
}
