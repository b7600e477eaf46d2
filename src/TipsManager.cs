using UnityEngine;

/// <summary>
/// The pointing tip used by the tutorial and the prestige hint. It stands on the target it is
/// given; anim 1 also shows the "hold" text and the ring around a square in the world.
/// </summary>
public class TipsManager : MonoBehaviour
{
    [Header("Anim")]
    public int m_AnimIndex;
    public GameObject m_AnimText;
    public GameObject m_AnimQuanQuan;

    /// <summary>
    /// Shows the tip at pos. anim 0 is the plain pointer, anim 1 adds the text and the ring.
    /// </summary>
    public void StartTips(Vector3 pos, int anim = 0)
    {
        if (!gameObject.activeSelf)
            gameObject.SetActive(true);

        transform.position = pos;
        m_AnimIndex = anim;

        m_AnimText.SetActive(anim == 1);
        m_AnimQuanQuan.SetActive(anim == 1);
    }

    /// <summary>
    /// Moves the tip to a target that moves, keeping whatever it shows.
    /// </summary>
    public void JustSetTarget(Vector3 pos)
    {
        transform.position = pos;
    }

    public void CloseTips()
    {
        m_AnimIndex = 0;
        m_AnimText.SetActive(false);
        m_AnimQuanQuan.SetActive(false);
        gameObject.SetActive(false);
    }
}
