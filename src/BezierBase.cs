using UnityEngine;

/// <summary>
/// One flying coin or diamond. It travels from a start to an end point along a quadratic Bezier
/// curve bent through a random control point, and destroys itself on arrival.
/// </summary>
public class BezierBase : MonoBehaviour
{
    private const float MIN_DURATION = 0.6f;
    private const float MAX_DURATION = 1f;
    private const float SPREAD = 2f;

    private Vector3 m_StartPos;
    private Vector3 m_ControlPos;
    private Vector3 m_EndPos;
    private bool m_IsMove;
    private GameBasic.TimeCounter m_Timer = new GameBasic.TimeCounter();

    /// <summary>
    /// Starts the flight. The control point lies near the middle of the way, pushed aside at
    /// random so that a handful of pieces fan out.
    /// </summary>
    public void StartMove(Vector3 from, Vector3 to)
    {
        m_StartPos = from;
        m_EndPos = to;
        m_ControlPos = (from + to) * 0.5f + new Vector3(Random.Range(-SPREAD, SPREAD), Random.Range(-SPREAD, SPREAD), 0);
        transform.position = from;

        m_Timer.SetTarget(Random.Range(MIN_DURATION, MAX_DURATION));
        m_Timer.Start();
        m_IsMove = true;
    }

    void Update()
    {
        if (!m_IsMove)
        {
            return;
        }

        m_Timer.Update();
        if (m_Timer.ReachTarget())
        {
            transform.position = m_EndPos;
            m_IsMove = false;
            Destroy(gameObject);
            return;
        }

        transform.position = GetPoint(m_Timer.Completion);
    }

    /// <summary>
    /// (1-t)^2 start + 2(1-t)t control + t^2 end.
    /// </summary>
    private Vector3 GetPoint(float t)
    {
        float u = 1f - t;
        return m_StartPos * (u * u) + m_ControlPos * (2f * u * t) + m_EndPos * (t * t);
    }
}
