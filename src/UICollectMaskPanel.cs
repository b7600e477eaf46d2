/*
 * Runs the collect mask, which holds a gold-collect panel and a diamonds panel. Enabling the mask
 * opens the gold panel, sets its heading, disables collecting and starts a 3 s timer. Update then
 * counts the shown gold up from zero to the offline total, or to m_ShopGold in shop mode, and
 * enables collecting when the timer ends. In shop mode the collect buttons stay hidden, and a
 * TimedAction adds the shop gold and closes the mask. The collect and double buttons hand off to
 * the ad class and the five-times mask.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameBasic;
using GameAnalyticsSDK;

public class UICollectMaskPanel : MonoBehaviour
{
    //金幣面板
    [Header("GoldCollectPanel")]
    public GameObject m_GoldCollectPanel;
    public Text _WelcomeText;
    public Text _GoldText;
    public Button _CollectButton;
    public Button _DoubleGoldButton;
    /// <summary>
    /// Offline amount shown at the current timer completion.
    /// </summary>
    private float _currentChangeGold;
    public bool m_Receive;

    //商店專用暫存
    public int m_ShopIndex;
    /// <summary>
    /// Shop mode and its reward must be set before the mask is enabled, because OnEnable and Update
    /// read them.
    /// </summary>
    public bool m_IsShop;
    /// <summary>
    /// Shop reward as a value/index pair, in the same form as UserData gold.
    /// </summary>
    public float m_ShopGold;
    public int m_ShopGoldIndex;
    private string[] m_ShopTipsTextCn = { "4小时", "24小时", "7天", "14天" };
    private string[] m_ShopTipsTextEn = { "4Hour", "24Hour", "7Day", "14Day" };

    private GameBasic.TimeCounter time = new GameBasic.TimeCounter();
    private bool m_CloseDelay = false;
    /// <summary>
    /// Created when the shop count-up finishes and stepped in each Update; OnEnable drops it.
    /// </summary>
    private TimedAction m_TimedAct;

    //找回鑽石面板
    [Header("DiamondsPanel")]
    public GameObject m_DiamondsPanel;
    public Text m_D_WelcomeText;
    public Text m_D_DiamondsText;
    public Image m_D_DiamondsImage;
    public Button m_D_CollectButton;

    private int m_SaveGameGold;
    private int m_LerpGameGold;
    /// <summary>
    /// Gained amount shown on the diamonds panel; the collect button plays one effect per unit, up
    /// to 20.
    /// </summary>
    private int m_AddGameGold;

    private TimedAction m_DaimondsEffectTimeACT;
    public Transform m_DiamondsEffectObj;
    public BezierBase m_DiamondsEffectPrefab;
    public List<BezierBase> m_DiamondsEffectList = new List<BezierBase>();

    private string GetWelcomeText()
    {
        switch (GameMain.instance._CurrentGameLanguage)
        {
            case GameLanguage.Cn:
                return "在您离开期间\n您获得了:";
            case GameLanguage.En:
                return "Welcome Back\nYou Get:";
            default:
                return "Null";
        }
    }

    /// <summary>
    /// Indexes four-entry arrays, so an index outside 0 to 3 throws; languages other than Cn and En
    /// get "Null".
    /// </summary>
    private string GetShopTipsText(int index)
    {
        switch (GameMain.instance._CurrentGameLanguage)
        {
            case GameLanguage.Cn:
                return "经过 " + m_ShopTipsTextCn[index] + " \n您获得了:";
            case GameLanguage.En:
                return "After " + m_ShopTipsTextEn[index] + " \nyou have earned:";
            default:
                return "Null";
        }
    }

    private void Awake()
    {
        // ReSetTimer replaces this zero target when OnEnable runs after Awake.
        time.SetTarget(0);
        time.Start();
    }

    private void Start()
    {
        this._CollectButton.onClick.AddListener(() => {

            CollectOnClick();

        });

        this._DoubleGoldButton.onClick.AddListener(()=> {

            DoubleCollectOnClick();

        });

        // Effects are capped at 20: a gain of 35 plays 20 effects, and a gain of 8 plays 8.
        this.m_D_CollectButton.onClick.AddListener(()=> {

            //數字+上課金幣

            GameMain.worldRoot.StartDiamondsEffect(this.m_AddGameGold <= 20 ? this.m_AddGameGold : 20, Vector2.zero ,
                GameMain.uiMain.m_TopGameGold.transform.position);

            // Gold is animated from the stored start value to the stored target, with 2f passed
            // along.
            GameMain.uiMain.LerpUpGameGold(this.m_SaveGameGold, this.m_LerpGameGold, 2f);

            // If the gold panel is also open, only the diamonds panel closes; otherwise the whole
            // mask closes.
            if (this.m_GoldCollectPanel.activeSelf)
            {
                this.m_DiamondsPanel.SetActive(false);
            }
            else
            {
                this.gameObject.SetActive(false);
            }
        });
    }

    public void UpdateMaskLanguage()
    {
        if (m_IsShop)
        {
            this._WelcomeText.text = GetShopTipsText(m_ShopIndex);
        }
        else
        {
            this._WelcomeText.text = GameMain.instance.GetGameLanguageText("Welcome");
        }
    }

    private void OnEnable()
    {
        // With no argument, OpenPanel shows the gold panel. When OpenPanel(2) enables the mask,
        // this inner call runs first and the outer call then switches to the diamonds panel.
        OpenPanel();
        UpdateMaskLanguage();
        ReSetTimer();

        m_TimedAct = null;

        // Shop gold is added automatically, so shop mode hides both collect buttons.
        this._CollectButton.gameObject.SetActive(!m_IsShop);
        this._DoubleGoldButton.gameObject.SetActive(!m_IsShop);

        // Collecting stays disabled until the count-up timer finishes in Update.
        ButtonInteractable(false);

        GameAnalytics.NewDesignEvent("offline_reward : Level-" + UserData.instance.level);
    }

    //儲存暫存遊戲金碎屍
    public void SaveGameGoldLerpData(int startGameGold, int targetGameGold, int addGameGold)
    {
        // Stored for the diamonds collect button, which animates from startGameGold to
        // targetGameGold.
        this.m_SaveGameGold = startGameGold;
        this.m_LerpGameGold = targetGameGold;
        this.m_AddGameGold = addGameGold;

        this.m_D_DiamondsText.text = addGameGold.ToString("0");
    }

    /// <summary>
    /// index == 1 金幣面板 else index == 2 鑽石面板
    /// </summary>
    /// <param name="index"></param>
    public void OpenPanel(int index = 1)
    {
        if (!this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(true);
        }

        if (index == 1)
        {
            this.m_GoldCollectPanel.SetActive(true);
            this.m_DiamondsPanel.SetActive(false);
        }
        else if (index == 2)
        {
            this.m_GoldCollectPanel.SetActive(false);
            this.m_DiamondsPanel.SetActive(true);
        }
    }

    public void ReSetTimer()
    {
        // Clears the shown amount and restarts the 3 s count-up.
        _currentChangeGold = 0;
        time.SetTarget(3.0f);
        time.Start();
    }

    public void SetTimerTarGet(float time)
    {
        this.time.SetTarget(time);
        this.time.Start();
    }

    private void Update()
    {
        if (m_TimedAct != null)
        {
            m_TimedAct.Update();
        }

        // Count-up: the shown value is Lerp(0, total, Completion). For example, a total of 900 at
        // Completion 0.5 shows 450 before GetCompanyStr formats it with the index.
        if (time.HasTarget() == true && time.ReachTarget() == false)
        {
            time.Update();
            
            //表示沒關閉
            if (!this.m_CloseDelay)
            {
                if (m_IsShop)
                {
                    _GoldText.text = GameMain.instance.GetCompanyStr(Mathf.Lerp(0, m_ShopGold, time.Completion), m_ShopGoldIndex);
                }
                else
                {
                    //總獎勵金
                    _currentChangeGold = Mathf.Lerp(0, UserData.instance._TotalDamage, time.Completion);
                    _GoldText.text = GameMain.instance.GetCompanyStr(_currentChangeGold, UserData.instance._TotalDamageIndex);
                }
            }
        }

        //計時器結束後做的處理
        if (time.HasTarget() == true && time.ReachTarget() == true) //加入錢錢buff
        {
            // In shop mode, the TimedAction starts the gold animation while gold still holds the
            // old value, then adds m_ShopGold with ADD, takes the new index from
            // MathfExpand.ADDIndex and closes the mask.
            if (m_IsShop)
            {
                m_TimedAct = new TimedAction(()=> {

                    GameMain.uiMain.LerpChangeGold(UserData.instance.gold, UserData.instance.goldIndex, m_ShopGold, m_ShopGoldIndex, 1.5f);
                    UserData.instance.gold = MathfExpand.ADD(UserData.instance.gold, UserData.instance.goldIndex, m_ShopGold, m_ShopGoldIndex);

                    UserData.instance.goldIndex = MathfExpand.ADDIndex;

                    this.gameObject.SetActive(false);
                }, 1f, 1f);
                m_TimedAct.Start();
            }
            ButtonInteractable(true);
            SetTimerTarGet(0);
        }
    }

    public void CollectOnClick()
    {
        // Stops the count-up. Players below level 11 with no prestige collect at once; everyone
        // else collects after an ad.
        SetTimerTarGet(0);
        GameAnalytics.NewDesignEvent("click_offline_collect_behave");

        if (UserData.instance.level < 11 && UserData.instance.GetPrestigeCount() < 1)
        {
            UnityADSClass.m_Instance.OfflineCollect(1, 1);
            return;
        }

        UnityADSClass.m_Instance.ShowADSAndReward(2, () => {
            UnityADSClass.m_Instance.OfflineCollect(1, 1);
        });
    }

    private void COLLECTADS(int doubel = 1)
    {
        // The animation receives the old gold before ADD replaces it. The total is scaled by
        // doubel and then cleared along with its index, and goldIndex is taken from
        // MathfExpand.ADDIndex, which ADD sets.
        GameMain.uiMain.LerpChangeGold(UserData.instance.gold, UserData.instance.goldIndex, UserData.instance._TotalDamage * doubel, UserData.instance._TotalDamageIndex, 1.5f);
        UserData.instance.gold = MathfExpand.ADD(UserData.instance.gold, UserData.instance.goldIndex, UserData.instance._TotalDamage * doubel, UserData.instance._TotalDamageIndex);

        UserData.instance._TotalDamage = 0;
        UserData.instance._TotalDamageIndex = 0;
        UserData.instance.goldIndex = MathfExpand.ADDIndex;

        // Marks user data for saving and refreshes both ball panels so they reflect the new gold.
        GameMain.instance._CanSaveUserData = true;
        GameMain.uiMain.GetBallPanel().NewUpdateBallItemInfo();
        GameMain.uiMain.GetBigBallPanel().NewUpdateBigBallItemInfo();
        this.gameObject.SetActive(false);
    }

    private void DoubleCollectOnClick()
    {
        GameAnalytics.NewDesignEvent("click_offline_collectDouble_behave");

        // With a video ready, DoubleCallBack is passed as its success callback. Otherwise the
        // loading mask gets DoubleCallBack plus a callback that grants GetOfflineGold(2) and
        // closes this mask.
        if (UnityADSClass.m_Instance.m_HasVideoADS)
        {
            UnityADSClass.m_Instance.NewShowVideoADS(DoubleCallBack, () => { });
        }
        else
        {
            GameMain.uiMain.OpenLoadingMask(DoubleCallBack, () => {

                UnityADSClass.m_Instance.GetOfflineGold(2);
                this.gameObject.SetActive(false);

            });
        }
    }

    private void DoubleCallBack()
    {
        GameAnalytics.NewDesignEvent("click_offline_collectDouble : ADSType-2");

        // Offers a five-times follow-up for the doubled total at the same index. The first
        // callback collects the double; the second goes through a video or the loading mask to
        // OfflineCollectFive.
        GameMain.uiMain.m_FiveCollectMask.StartFiveCollectMask(UserData.instance._TotalDamage * 2,
            UserData.instance._TotalDamageIndex, () =>
        {

            GameAnalytics.NewDesignEvent("X5_click_collect_behave");
            UnityADSClass.m_Instance.GetOfflineGold(2);
            GameMain.uiMain.m_FiveCollectMask.gameObject.SetActive(false);

        }, () =>
        {
            GameAnalytics.NewDesignEvent("X5_click_X5_behave");
            if (UnityADSClass.m_Instance.m_HasVideoADS)
            {
                UnityADSClass.m_Instance.NewShowVideoADS(() =>
                {
                    GameAnalytics.NewDesignEvent("X5_click_X5 : ADSType-2");
                    UnityADSClass.m_Instance.OfflineCollectFive();
                }, () => { });
            }
            else
            {
                GameMain.uiMain.OpenLoadingMask(() =>
                {
                    GameAnalytics.NewDesignEvent("X5_click_X5 : ADSType-2");
                    UnityADSClass.m_Instance.OfflineCollectFive();
                }, () =>
                {

                    UnityADSClass.m_Instance.OfflineCollectFive();

                });
            }


        }, 2f, true);

        // The collect mask closes and the ad-playing flag clears as soon as the follow-up opens,
        // before either choice is made.
        GameMain.uiMain._CollectMask.gameObject.SetActive(false);
        UnityADSClass.m_Instance.m_ADSPlaying = false;
    }

    //按鈕是否可按下
    public void ButtonInteractable(bool on)
    {
        // Only the collect button is toggled; the double button keeps its state.
        this._CollectButton.interactable = on;
    }
}
