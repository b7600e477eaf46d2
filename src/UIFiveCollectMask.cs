/*
 * Shows a reward popup that counts a gold amount up from zero and offers a collect button and a
 * five-times collect button. StartFiveCollectMask sets the amount, callbacks and duration and
 * restarts the timer. Update then redraws the count each frame until the timer reaches its target.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using GameBasic;

public class UIFiveCollectMask : MonoBehaviour
{
    [Header("Header")]
    public Text m_AssetText;
    public Text m_GoldText;

    [Header("CollectButton")]
    public Button m_CollectButton;
    public Text m_CollectButton_Text;

    [Header("FiveCollectButton")]
    public Button m_FiveCollectButton;
    public Text m_FiveCollectButton_Text;

    [Header("Action")]
    public UnityAction m_CollectAction;
    public UnityAction m_FiveCollectAction;

    [Header("Property")]
    private float m_Gold;
    private int m_GoldIndex;
    private float m_CurrentLerpGold;

    [Header("Time")]
    private TimeCounter m_LerpTime = new TimeCounter();

    // Update is called once per frame
    void Update()
    {
        // Stops redrawing once the target is reached; Mathf.Lerp clamps its factor to 0..1, so a
        // completion of 0.5 with m_Gold 200 shows 100.
        if (m_LerpTime.HasTarget() && !m_LerpTime.ReachTarget())
        {
            m_LerpTime.Update();

            m_CurrentLerpGold = Mathf.Lerp(0, m_Gold, m_LerpTime.Completion);
            m_GoldText.text = GameMain.instance.GetCompanyStr(m_CurrentLerpGold, m_GoldIndex);
        }
    }

    public void StartFiveCollectMask(float gold, int goldindex,UnityAction collectAct = null, UnityAction fiveAct = null, float time = 2, bool on = true)
    {
        // Passing on as false hides the mask but still resets the labels, timer and listeners.
        gameObject.SetActive(on);

        m_CollectButton_Text.text = GameMain.instance.GetGameLanguageText("Collect");
        m_FiveCollectButton_Text.text = GameMain.instance.GetGameLanguageText("Five");

        m_Gold = gold;
        m_GoldIndex = goldindex;
        m_CurrentLerpGold = 0;
        m_CollectAction = collectAct;
        m_FiveCollectAction = fiveAct;
        m_LerpTime.SetTarget(time);
        m_LerpTime.Start();

        // A null callback leaves that button's existing listeners in place instead of clearing
        // them.
        if (m_CollectAction != null)
        {
            m_CollectButton.onClick.RemoveAllListeners();
            m_CollectButton.onClick.AddListener(m_CollectAction);
        }
        if (m_FiveCollectAction != null)
        {
            m_FiveCollectButton.onClick.RemoveAllListeners();
            m_FiveCollectButton.onClick.AddListener(m_FiveCollectAction);
        }


        // Sent on every call, including when on is false.
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("x5_appear");
    }
}
