using UnityEngine;
using UnityEngine.UI;
using GameBasic;

/// <summary>
/// Short notice of a multiplied gold gain, such as "1.5K" and "x2". It hides itself after a
/// moment.
/// </summary>
public class AddGoldPanel : MonoBehaviour
{
    public Text m_GoldText;
    public Text m_MultipleText;

    private float m_ShowDuration = 2f;
    private TimeCounter m_ShowTime = new TimeCounter();

    void Update()
    {
        if (m_ShowTime.HasTarget())
        {
            m_ShowTime.Update();
            if (m_ShowTime.ReachTarget())
            {
                m_ShowTime.SetTarget(0);
                gameObject.SetActive(false);
            }
        }
    }

    public void OpenAddGoldPanel(string text, int multiple)
    {
        gameObject.SetActive(true);

        m_GoldText.text = text;
        m_MultipleText.text = "x" + multiple;

        // Opening again while shown starts the time over.
        m_ShowTime.SetTarget(m_ShowDuration);
        m_ShowTime.Start();
    }
}
