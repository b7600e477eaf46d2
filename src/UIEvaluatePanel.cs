/*
 * Runs an in-game rating prompt: the player taps one of a row of star buttons. A top rating leads
 * to a store-review path, and any lower rating leads to a suggestion form. Awake wires the fixed
 * buttons and caches start positions, and Start wires the star buttons with their positions. Each
 * OnEnable resets texts, stars and buttons so every opening starts blank. Both reward paths hand a
 * before-and-after gold pair to the shared collect mask and open it, while the cancel paths only
 * send analytics design events and hide the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using GameBasic;

public class UIEvaluatePanel : MonoBehaviour
{
    public Text m_AssetText;
    public Text m_ContentText;
    public Image m_Text_StarsImage;
    public Image m_Text_DiamondImage;

    public Button m_CloseBut;
    public Button m_NextTimeBut;
    public Text m_NextTimeBut_Text;
    public Button m_ContinueBut;
    public Text m_ContinueBut_Text;

    /// <summary>
    /// Star buttons in display order; the array position plus one is the rating a tap records, so
    /// the fifth entry (index 4) is the one that unlocks the store path.
    /// </summary>
    public UIEvaluateStarsButton[] m_StarsArray;
    public RectTransform m_Finger;
    private UIEvaluateStarsButton m_LastStars;
    private Vector2 m_FingerStartPos;

    private TimedAction m_DelayClose;

    /// <summary>
    /// Base anchored positions read once in Awake; ImageOffSet always adds its offsets to these, so
    /// repeated calls never accumulate.
    /// </summary>
    private Vector2 m_Text_StarsImagePos;
    private Vector2 m_Text_DiamondImagePos;

    /// <summary>
    /// Rating picked in the current opening, from 1 up to the star count; 0 means no star tapped
    /// yet, and that 0 is what the cancel events report then.
    /// </summary>
    private int m_StarsIndex = 0;
    /// <summary>
    /// Cleared after a top rating so further star taps are ignored until OnEnable sets it again.
    /// </summary>
    private bool m_ButControl;

    [Header("SuggestPanel")]
    public GameObject m_SuggestPanel;
    public Text m_S_AssetText;

    public Text m_InputFieldPlaceholder;

    public Button m_S_CloseButton;
    public Button m_SendButton;
    public Text m_SendButton_Text;

    private string GetEnableText()
    {
        if (GameMain.instance._CurrentGameLanguage == GameLanguage.Cn)
            return "您觉得我们的游戏如何?";
        else if (GameMain.instance._CurrentGameLanguage == GameLanguage.En)
            return "what do you think of our game?";
        // Reached for any language other than Cn or En; the other text helpers below fall back the
        // same way.
        return "Null";
    }
    private string GetSuggestText()
    {
        if (GameMain.instance._CurrentGameLanguage == GameLanguage.Cn)
            return "建议";
        else if (GameMain.instance._CurrentGameLanguage == GameLanguage.En)
            return "Suggest";
        return "Null";
    }
    private string GetPlaceholderText()
    {
        if (GameMain.instance._CurrentGameLanguage == GameLanguage.Cn)
            return "游戏真好玩!";
        else if (GameMain.instance._CurrentGameLanguage == GameLanguage.En)
            return "what a great game!";
        return "Null";
    }
    private string GetSendText()
    {
        if (GameMain.instance._CurrentGameLanguage == GameLanguage.Cn)
            return "发送";
        else if (GameMain.instance._CurrentGameLanguage == GameLanguage.En)
            return "Send";
        return "Null";
    }
    private void Awake()
    {
        // Next time and the close button send the same three design events: a cancel at the
        // current level, the rating reached (0 if none), and the level with game time as the event
        // value.
        m_NextTimeBut.onClick.AddListener(() =>
        {            
            //GA您是否喜欢游戏  用户点击x
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("evaluate_cancel : Level-" + UserData.instance.level);
            //GA您喜欢多少星
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("evaluate_clickstar : Level-" + UserData.instance.level + " : Stars-" + m_StarsIndex);

            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("evaluate_clickstar : Level-" + UserData.instance.level + " : gametime", UserData.instance.gameTime);

            gameObject.SetActive(false);
        });

        m_ContinueBut.onClick.AddListener(() =>
        {
            // Only a five-star rating takes the store path; any lower rating opens the suggestion
            // form, and the rating panel stays open beneath it.
            if (m_StarsIndex == 5)
            {
                //GA您是否喜欢游戏  用户点击好的给评价
                GameAnalyticsSDK.GameAnalytics.NewDesignEvent("evaluate_confirm : Level-" + UserData.instance.level +" : star-" + m_StarsIndex);

                GameAnalyticsSDK.GameAnalytics.NewDesignEvent("evaluate_confirm : Level-" + UserData.instance.level + " : gametime", UserData.instance.gameTime);

                // Queues a 20-gold count-up on the collect mask, from the current total to total +
                // 20, and opens its panel 2 to show it.
                GameMain.uiMain._CollectMask.SaveGameGoldLerpData(UserData.instance.gameGold, UserData.instance.gameGold + 20, 20);
                GameMain.uiMain._CollectMask.OpenPanel(2);
                // Opens the store listing through the platform, then records in UserData that the
                // player went there.
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.freegame.IdleRocket");
                UserData.instance.InGooglePlay=true;
                gameObject.SetActive(false);
            }
            else
                m_SuggestPanel.SetActive(true);
        });

        // Same three cancel events and hide as the Next time button.
        m_CloseBut.onClick.AddListener(() =>
        {
            //GA您是否喜欢游戏  用户点击x
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("evaluate_cancel : Level-" + UserData.instance.level);
            //GA您喜欢多少星
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("evaluate_clickstar : Level-" + UserData.instance.level + " : Stars-" + m_StarsIndex);

            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("evaluate_clickstar : Level-" + UserData.instance.level + " : gametime", UserData.instance.gameTime);

            gameObject.SetActive(false);
        });

        m_SendButton.onClick.AddListener(() =>
        {
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("evaluate_suggest_send : Level-" + UserData.instance.level);
            // The suggestion reward is 10 gold: the same count-up hand-off as the store path, plus
            // the amount added to gameGold and InGetEvaluat set in UserData.
            GameMain.uiMain._CollectMask.SaveGameGoldLerpData(UserData.instance.gameGold, UserData.instance.gameGold + 10, 10);
            GameMain.uiMain._CollectMask.OpenPanel(2);
            UserData.instance.InGetEvaluat = true;
            UserData.instance.gameGold += 10;


            gameObject.SetActive(false);
        });

        m_S_CloseButton.onClick.AddListener(() =>
        {
            //GA您是否喜欢游戏  用户点击x
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("evaluate_suggest_closed : Level-" + UserData.instance.level);

            // Closing the form returns to the rating view with the chosen stars kept.
            m_SuggestPanel.SetActive(false);
        });

        m_LastStars = m_StarsArray[m_StarsArray.Length - 1];

        // Captured in Awake, which Unity runs before OnEnable, so the first OnEnable can already
        // restore the finger to this position.
        m_FingerStartPos = m_Finger.transform.position;

        m_Text_StarsImagePos = m_Text_StarsImage.rectTransform.anchoredPosition;
        m_Text_DiamondImagePos = m_Text_DiamondImage.rectTransform.anchoredPosition;
    }

    // Use this for initialization
    void Start()
    {
        // Listeners are added once here rather than in OnEnable, so reopening the panel does not
        // stack duplicate handlers.
        for (int i = 0; i < m_StarsArray.Length; i++)
        {
            AddStarsButtonOnClick(m_StarsArray[i], i);
        }
    }

    private void OnEnable()
    {
        ReStartStarsButton();

        // Resets the helper images to their language offsets and hides them until a star is
        // tapped.
        SetImageOffSet();
    }

    // Update is called once per frame
    void Update()
    {
        if (m_DelayClose != null)
            m_DelayClose.Update();
    }

    private void ReStartStarsButton()
    {
        // Re-enables star taps that a previous five-star choice locked.
        m_ButControl = true;
        m_AssetText.text = GameMain.instance.GetGameLanguageText("Evaluate");
        m_ContentText.text = GetEnableText();
        m_NextTimeBut_Text.text = GameMain.instance.GetGameLanguageText("NextTime");
        m_ContinueBut_Text.text = GameMain.instance.GetGameLanguageText("Google");

        m_S_AssetText.text = GameMain.instance.GetGameLanguageText("Evaluate");
        m_SendButton_Text.text = GetSendText();
        // Closes a suggestion form that may have been left open when the panel was last hidden.
        m_SuggestPanel.gameObject.SetActive(false);

        m_StarsIndex = 0;
        for (int i = 0; i < m_StarsArray.Length; i++)
        {
            m_StarsArray[i].m_StarsMask.gameObject.SetActive(false);
        }
        // Next time and Continue stay hidden until the first star tap.
        m_NextTimeBut.gameObject.SetActive(false);

        m_ContinueBut.gameObject.SetActive(false);
        m_Finger.transform.position = m_FingerStartPos;

        m_InputFieldPlaceholder.text = GetPlaceholderText();

    }

    private void AddStarsButtonOnClick(UIEvaluateStarsButton item, int index)
    {
        // The lambda captures the per-call index parameter, so each button reports its own
        // position rather than a shared loop variable.
        item.m_StarsButton.onClick.AddListener(() =>
        {
            StarsButtonOnClick(index);
        });
    }

    private void StarsButtonOnClick(int index)
    {
        if (!m_ButControl)
            return;

        // Stored as a count: tapping the third button (index 2) gives m_StarsIndex 3.
        m_StarsIndex = index + 1;
        m_DelayClose = null;

        // Fills stars 0..index and clears the rest; for example, index 2 on five stars lights 0, 1
        // and 2 and clears 3 and 4; the activeSelf checks skip redundant SetActive calls.
        for (int i = 0; i < m_StarsArray.Length; i++)
        {
            if (i < index + 1)
            {
                if (!m_StarsArray[i].m_StarsMask.gameObject.activeSelf)
                    m_StarsArray[i].m_StarsMask.gameObject.SetActive(true);
            }
            else
            {
                if (m_StarsArray[i].m_StarsMask.gameObject.activeSelf)
                    m_StarsArray[i].m_StarsMask.gameObject.SetActive(false);
            }
        }

        m_NextTimeBut.gameObject.SetActive(true);
        m_ContinueBut.gameObject.SetActive(true);


        // Fifth button: shows both helper images at the default offsets, locks further taps, and
        // moves the finger to a fixed anchored spot.
        if (index == 4)
        {
            m_ContentText.text = GameMain.instance.GetGameLanguageText("EvaluationText");
            m_ContinueBut_Text.text = "GOOGLE PLAY";
            SetImageOffSet();
            OpenImage();
            m_ButControl = false;
            m_Finger.anchoredPosition = new Vector2(-50, 50);
        }
        else
        {
            m_ContentText.text = GameMain.instance.GetGameLanguageText("EvaluationTextN");
            m_ContinueBut_Text.text = GetSuggestText();
            // For lower ratings only the diamond image shows; in English it sits 150 units right
            // of its base, in Chinese at its base.
            if(GameMain.instance._CurrentGameLanguage == GameLanguage.Cn)
                ImageOffSet(0, 0, 0, 0);
            else
                ImageOffSet(0, 0, 150,0);

            OpenImage(1);
        }
    }

    private void SetImageOffSet()
    {
        // Default offsets: Chinese shifts the stars image 5 right, English shifts the diamond
        // image 60 right; both images are then hidden.
        if (GameMain.instance._CurrentGameLanguage == GameLanguage.Cn)
            ImageOffSet(5, 0, 0, 0);
        else
            ImageOffSet(0, 0, 60, 0);

        CloseImage();
    }

    /// <summary>
    /// Positions are set absolutely from the cached bases; for example, DoffsetX 150 puts the
    /// diamond at base x + 150 whatever earlier calls did.
    /// </summary>
    private void ImageOffSet(float SoffsetX = 0f, float SoffsetY = 0f, float DoffsetX = 0f, float DoffSetY = 0f)
    {
        Vector2 starsStartPos = m_Text_StarsImagePos;
        Vector2 diamondStartPos = m_Text_DiamondImagePos;

        starsStartPos = new Vector2(starsStartPos.x + SoffsetX, starsStartPos.y + SoffsetY);
        diamondStartPos = new Vector2(diamondStartPos.x + DoffsetX, diamondStartPos.y + DoffSetY);


        m_Text_StarsImage.rectTransform.anchoredPosition = starsStartPos;
        m_Text_DiamondImage.rectTransform.anchoredPosition = diamondStartPos;
    }

    /// <summary>
    /// type 0是星星和钻石，1是钻石，2是星星
    /// </summary>
    /// <param name="type"></param>
    private void OpenImage(int type = 0)
    {
        // Types outside 0 to 2 change nothing.
        switch (type)
        {
            case 0:
                m_Text_StarsImage.gameObject.SetActive(true);
                m_Text_DiamondImage.gameObject.SetActive(true);
                break;
            case 1:
                m_Text_StarsImage.gameObject.SetActive(false);
                m_Text_DiamondImage.gameObject.SetActive(true);
                break;
            case 2:
                m_Text_StarsImage.gameObject.SetActive(true);
                m_Text_DiamondImage.gameObject.SetActive(false);
                break;
        }
    }

    private void CloseImage()
    {
        m_Text_StarsImage.gameObject.SetActive(false);
        m_Text_DiamondImage.gameObject.SetActive(false);
    }
}
