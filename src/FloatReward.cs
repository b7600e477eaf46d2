using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The floating bonus that GameMain shows now and then. Tapping it opens the bonus panel.
/// </summary>
public class FloatReward : MonoBehaviour
{
    private Button m_Button;

    void Awake()
    {
        m_Button = GetComponent<Button>();
        m_Button.onClick.AddListener(OnFloatRewardClick);
    }

    void OnFloatRewardClick()
    {
        gameObject.SetActive(false);
        GameMain.uiMain.m_RewardPanel.gameObject.SetActive(true);
    }
}
