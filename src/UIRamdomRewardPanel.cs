/*
 * Runs the random bonus reward popup. Each time it opens, it sets localized texts and works out
 * the reward from the world's total ball damage times 300. Awake wires three buttons: close,
 * collect through an interstitial ad, and watch an ad for a larger reward, each logging an
 * analytics event. Update spins the gold background.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIRamdomRewardPanel : MonoBehaviour {

    [Header("Center")]
    public Transform m_GoldBackground;
    public Text m_AsetText;
    public Text m_AddGoldText;
    public Button m_CloseButton;
    public Button m_PlayADSButton;
    public Text m_PlayADSBut_Text;
    public Button collectButton;
    public Text collectText;

    /// <summary>
    /// Reward value and index, recomputed in OnEnable each time the popup opens.
    /// </summary>
    [Header("Num")]
    public float m_AddGold;
    public int m_AddGoldIndex;
    /// <summary>
    /// Holds the value returned by the last ShowVedioOrInteritals call, which the success callback
    /// includes in its event name.
    /// </summary>
    int ADSType;


    // Use this for initialization
    private void OnEnable()
    {
        m_AsetText.text = GameMain.instance.GetGameLanguageText("YouGet");
        m_PlayADSBut_Text.text = GameMain.instance.GetGameLanguageText("Free");
        collectText.text = GameMain.instance.GetGameLanguageText("BonusCollectText");

        // Example: a total damage of 2 becomes 600 before normalisation.
        m_AddGold = GameMain.worldRoot.StatisticsBallDamage();
        m_AddGoldIndex = GameMain.worldRoot.totalDamageIndex;

        // Normalises the product; its index is read from MathfExpand.MathfForIndex directly
        // afterwards, before any other MathfExpand call.
        m_AddGold = MathfExpand.AsForFloat(m_AddGold * 300f, m_AddGoldIndex);
        m_AddGoldIndex = MathfExpand.MathfForIndex;

        m_AddGoldText.text = GameMain.instance.GetCompanyStr(m_AddGold, m_AddGoldIndex);

    }

    void Awake()
    {

        m_CloseButton.onClick.AddListener(() =>
        {
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Bonus_close");
            gameObject.SetActive(false);
        });

        //只弹出全屏广告
        collectButton.onClick.AddListener(() =>
        {
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Bonus_collect_click_behave");
            // After the ad, grants reward 1 and closes the popup; a return of 0 grants reward 1 at
            // once and leaves the popup open.
            int _adsType = UnityADSClass.m_Instance.NewShowInteritals(() =>
            {
                GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Bonus_collect_click : ADSType-1");
                UnityADSClass.m_Instance.BonusReward(1);
                gameObject.SetActive(false);
            }, () =>
            {
            }, "Bonus_collect_click");

            if (_adsType == 0)
            {
                UnityADSClass.m_Instance.BonusReward(1);
            }
        });

        m_PlayADSButton.onClick.AddListener(() =>
        {


            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Bonus_adclick_behave");
            // After the ad, grants reward 2 instead of 1 and closes the popup.
            ADSType = UnityADSClass.m_Instance.ShowVedioOrInteritals(() =>
            {
                GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Bonus_adclick : ADSType-" + ADSType);
                //计算额外获得金币
                UnityADSClass.m_Instance.BonusReward(2);
                gameObject.SetActive(false);
            }, () =>
            {
            }, "Bonus_adclick");

            // Only when neither ad kind was shown does the player fall back to reward 1 without
            // watching.
            if (ADSType == 0)
            {
                UnityADSClass.m_Instance.BonusReward(1);
            }
        });

    }


    // Update is called once per frame
    void Update()
    {
        // Turns the background 10 degrees per second around z in the negative direction,
        // independent of frame rate.
        m_GoldBackground.Rotate(0, 0, Time.deltaTime * -10);
    }
}
