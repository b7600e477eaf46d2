/*
 * Drives the main game screen's interface: the top bar with assets, level and collect button, the
 * five bottom tab panels, the multiplier badge, prestige tips, the first-run guide and a developer
 * panel. Awake registers the instance in GameMain.uiMain, wires buttons and resizes panels for
 * certain screen types. Start builds the bottom panels and fills the top bar from saved UserData.
 * Other code then calls the Lerp, Update and Open methods, and Update animates the gold figures
 * and the button scale through three TimeCounter instances. Big-number values travel as a float
 * paired with an integer index.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using System.Collections.Generic;
using System;

/// <summary>
/// Must be the only instance, since Awake overwrites GameMain.uiMain and every caller of that field
/// reaches this object.
/// </summary>
public class UIMain : MonoBehaviour
{

    /// <summary>
    /// Order matters: InitBottomPanel gives each panel its position here as its ID, and
    /// GetBoostersPanel through GetSettingPanel read fixed positions 0 to 4 of _BottomPanels.
    /// </summary>
    public static string[] BOTTOM_PANEL_NAME = { "GainPanel", "BallPanel", "PrestigePanel", "ShopPanel", "SettingPanel" };


    [Header("EUAgreement")]
    public GameObject EUAgreement;


    /// <summary>
    /// The buttons under this header change saved data directly (time scale, +500 gold, +10 levels)
    /// and are wired in Awake whether or not the panel is shown.
    /// </summary>
    [Header("Developer Mode")]
    public bool m_DeveloperMode;
    public RectTransform m_DeveloperModePanel;
    public Button m_TimeScaleButton;
    public Button m_AddGoldButton;
    public Button m_AddLevelButton;
    public Text m_FPSPanle;


    [Header("Tips & Mask")]
    public TipsManager m_Tips;
    public GameObject m_TopMask;
    public GameObject m_BottomMask;
    [Header("TopPanel")]
    public RectTransform _TopPanelRect;
    public GameObject m_TopGameGold;
    public Text m_TopGameGoldText;
    public Text _AssetsText;
    public Image _AssetsImage;
    public Text _GoldTipsText;
    public Text _LevelText;
    public Slider _LevelSlider;
    public Button _CollectButton;
    public Text _CollectButText;


    [Header("BottomPanel")]
    public RectTransform _BottomPanelBody;
    public UIBottomToggle _BottomToggle;
    public GameObject _BottomContent;
    public List<UIBottomPanel> _BottomPanels = new List<UIBottomPanel>();
    public GameObject _GameGoldPanel;
    public Text _GameGoldText;


    [Header("MultipleText")]
    public GameObject m_MultiplePanel;
    public Text m_MultipleText;
    public Text m_MultipleATK;


    [Header("CenterPanel")]
    public RectTransform _CenterPanelBody;
    public Transform _ScreenCenter;


    [Header("EvaluatePanel")]
    public GameObject _EvaluatePanel;


    [Header("CollectMask")]
    public UICollectMaskPanel _CollectMask;


    [Header("FiveCollectMask")]
    public UIFiveCollectMask m_FiveCollectMask;


    [Header("Folat Reward")]
    public FloatReward m_FloatReward;


    [Header("RamdomRewardPanel")]
    public UIRamdomRewardPanel m_RewardPanel;


    [Header("AddGoldPanel")]
    public RectTransform m_AddGoldPanelRect;
    public AddGoldPanel m_AddGoldPanel;


    [Header("PerstigeTipsPanel")]
    public UIPerstigeTipsPanel _PerstigeTipsPanel;


    [Header("Prefabs")]
    public GameObject _BottomPanelPrefab;


    [Header("Screen Point")]
    public Transform pointDL;
    public Transform pointDR;
    public Transform pointUL;
    public Transform pointUR;


    /// <summary>
    /// Cached from UserData.instance in Awake; every other method here reads and writes through
    /// this reference.
    /// </summary>
    UserData userdata;

    /// <summary>
    /// Start and end of the game-gold count-up set by LerpUpGameGold and read by Update while
    /// m_GameGoldTimer runs.
    /// </summary>
    int m_CurrentGameGold;
    int m_TargetGameGold;

    /// <summary>
    /// Gold before the last gain and the gain itself, each as a value with its index, stored by
    /// LerpChangeGold for Update's count-up and "+gain" tip.
    /// </summary>
    float currentChangeGold;
    float m_CurrentGold;
    float m_AddGold;
    int m_CurrentGoldIndex;
    int m_AddGoldIndex;




    public Sprite m_FreeDStartImage;
    public Sprite m_FreerChangeImage;

    public Transform m_PrestigeItem;
    public Transform m_PrestigePoint;
    public GameObject m_PrestigeTipsRed;

    public Transform m_GainToggle;
    public Transform m_GainBuffPoint;

    [Header("Guide")]
    public UIGuide m_UIGuide;

    [Header("FreeButton")]
    public UIBottomPanelItem m_BallFreeItem;
    public UIBottomPanelItem m_BigBallFreeItem;

    [Header("Loading Mask")]
    public UIADSLoadingMask m_ADSLoadingMask;

    /// <summary>
    /// Drives the assets count-up and keeps the collect button locked while it runs.
    /// </summary>
    GameBasic.TimeCounter timer = new GameBasic.TimeCounter();
    GameBasic.TimeCounter m_GameGoldTimer = new GameBasic.TimeCounter();
    GameBasic.TimeCounter m_ButEffectTimer = new GameBasic.TimeCounter();

    /// <summary>
    /// Not read in this class.
    /// </summary>
    public bool m_Evalue = true;



    /// <summary>
    /// Runs before Start: registers the global reference and prepares fallbacks that
    /// InitBottomPanel depends on.
    /// </summary>
    private void Awake()
    {

        // UIPerstigeTipsPanel and other classes look the screen up through this field, so it has
        // to be set before their Start runs.
        GameMain.uiMain = this;

        userdata = UserData.instance;

        m_TimeScaleButton.onClick.AddListener(()=>
        {
            GameMain.instance.AddTimeScale();
        });

        m_AddGoldButton.onClick.AddListener(() =>
        {
            // The result's index is only available afterwards in MathfExpand.ADDIndex, so it must
            // be read straight after the ADD call and before any other MathfExpand call.
            userdata.gold = MathfExpand.ADD(userdata.gold, userdata.goldIndex,500, userdata.goldIndex);
            userdata.goldIndex = MathfExpand.ADDIndex;
        });

        // Also refreshes the big-ball panel, because prestige items depend on the level; it
        // assumes the bottom panels already exist.
        m_AddLevelButton.onClick.AddListener(() =>
        {
            userdata.level += 10;
            GetBigBallPanel().NewUpdateBigBallItemInfo();

        });

        // Falls back to a lookup by path when the Inspector field is empty; if neither is found,
        // InitBottomPanel creates no panels and the Get*Panel methods have nothing to return.
        if (!_BottomContent)
        {
            Transform content = transform.Find("BottomPanel/Content");
            if (content)
                _BottomContent = content.gameObject;
        }


        // The prefab comes from Resources when none was assigned, so InitBottomPanel always has
        // something to instantiate if the asset exists.
        if (!_BottomPanelPrefab)
        {
            _BottomPanelPrefab = Resources.Load<GameObject>("Prefabs/UI/BottomPanel");
        }



        //CollectButton.
        _CollectButton.onClick.AddListener(() =>
        {

            // With nothing to collect, the click does nothing and neither logs an event nor opens
            // the award tip.
            if (GameMain.instance._CurrentGold == 0)
                return;

            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("click_main_collectGold_behave");

            GameMain._uiAwardTip.InitInfo(1);

        });

        // All three timers start with a zero target; LerpChangeGold, LerpUpGameGold and
        // EventTirggerPointUp later set a real duration and restart them.
        timer.target = 0;
        timer.Start();

        m_GameGoldTimer.SetTarget(0);
        m_GameGoldTimer.Start();

        m_ButEffectTimer.SetTarget(0);
        m_ButEffectTimer.Start();


        //FPSPanel
        m_FPSPanle.gameObject.SetActive(GameController.instance.m_ShowFPS);

        //AndroidAllScreen
        if (GameMain.instance.m_ResLvingPowerType == ResolvingPowerType.AndroidAllScreen
            || GameMain.instance.m_ResLvingPowerType == ResolvingPowerType.GooglePixel
            || GameMain.instance.m_ResLvingPowerType == ResolvingPowerType.IphoneX)
        {
            // For the three listed screen types the top bar moves down 50 and grows by 100, the
            // add-gold panel moves down 100, the centre shifts down 25 and shrinks by 150, and the
            // bottom bar moves up 25 and grows by 50.
            _TopPanelRect.anchoredPosition = new Vector2(_TopPanelRect.anchoredPosition.x, _TopPanelRect.anchoredPosition.y - 50);
            _TopPanelRect.sizeDelta = new Vector2(_TopPanelRect.sizeDelta.x, _TopPanelRect.sizeDelta.y + 100);

            m_AddGoldPanelRect.anchoredPosition = new Vector2(m_AddGoldPanelRect.anchoredPosition.x, m_AddGoldPanelRect.anchoredPosition.y - 100);

            _CenterPanelBody.anchoredPosition = new Vector2(_CenterPanelBody.anchoredPosition.x, _CenterPanelBody.anchoredPosition.y - 25);
            _CenterPanelBody.sizeDelta = new Vector2(_CenterPanelBody.sizeDelta.x, _CenterPanelBody.sizeDelta.y - 150);

            _BottomPanelBody.anchoredPosition = new Vector2(_BottomPanelBody.anchoredPosition.x, _BottomPanelBody.anchoredPosition.y + 25);
            _BottomPanelBody.sizeDelta = new Vector2(_BottomPanelBody.sizeDelta.x, _BottomPanelBody.sizeDelta.y + 50);
        }

        //MupleText
        UpdateMultiplePanel();
    }

    // Use this for initialization
    void Start()
    {

        // Panels are built here, not in Awake, so the fallbacks found in Awake are in place first.
        UpdateGameGold();
        InitBottomPanel();

        // Start fills the top bar from saved values; UpdateTopPanelInfo later does the same from
        // live world values.
        _AssetsText.text = GameMain.instance.GetCompanyStr(userdata.gold, userdata.goldIndex);

        _LevelText.text = userdata.level + " Level";

        _CollectButText.text = GameMain.instance.GetGameLanguageText("Collect")
            + "\n"
            + GameMain.instance.GetCompanyStr(GameMain.instance._CurrentGold, GameMain.instance._CurrentGoldIndex);

        // Guard against dividing by a zero total HP; with zero damage the slider keeps its
        // Inspector value.
        if (userdata._CurrentHitDamage != 0 && userdata._SquareTotalHP != 0)
        {
            _LevelSlider.value = MathfExpand.CompareMax(userdata._CurrentHitDamage, userdata._CurrentHitDamageIndex, userdata._SquareTotalHPIndex) / userdata._SquareTotalHP;
        }

        if (userdata.adoptTips)
        {

            // The screen masks only go up in the first two guide steps; the level-up callback
            // takes them down again.
            if (userdata.adoptTipsIndex < 2)
            {
                m_TopMask.SetActive(true);
                m_BottomMask.SetActive(true);
            }

            // The guide is a separate object under the main canvas and acts on the game only
            // through the four callbacks set below.
            var guide = Instantiate(m_UIGuide, GameController.instance.m_MainCanvas.transform);
            guide.m_Tips = m_Tips;
            // Each callback runs one guide step: grant the collect ad reward, buy a ball from the
            // ball panel, open the first bottom tab, and add a temporary double-power buff.
            guide.m_CollectAct = () =>
            {
                UnityADSClass.m_Instance.CollectADSReward(1, 1);
            };

            guide.m_LevelUpAct = () =>
            {
                GetBallPanel().BallOnClick(1);
                m_TopMask.SetActive(false);
                m_BottomMask.SetActive(false);
            };


            guide.m_GainAct = () =>
            {
                _BottomToggle.m_ToogleList[0].isOn = true;

                GetBoostersPanel().ReSetContentPos();
            };

            // Adds the duration stored in GainInfo entry 3 and sets the temporary multiplier to 1,
            // which UpdateMultiplePanel shows as x(current + 2).
            guide.m_BuffAct = () =>
            {
                userdata.PowerDoubleTime += GameResInfo.instance.GainInfo[3].value;
                userdata.temporaryMultiple = 1;
            };
        }


    }

    /// <summary>
    /// Shows the prestige tip for the current tip step once its big ball is unlocked and the level
    /// reaches that step's threshold in m_PrestigeTipsLevel.
    /// </summary>
    public void CheckmPrestigeTips()
    {


        // Stops once every unlock flag has been passed, so indexing unlockBigBall below stays in
        // range.
        if (userdata.m_PrestigeTipsIndex >= userdata.unlockBigBall.Count)
            return;
        if (userdata.unlockBigBall[userdata.m_PrestigeTipsIndex])
        {
            // Example: step 1 needs level 50; at level 49 the red marker is hidden, at 50 it is
            // shown.
            if (userdata.level >= m_PrestigeTipsLevel[userdata.m_PrestigeTipsIndex])
            {
                // Step 0 shows a pointer tip at the prestige tab instead of the red marker, and
                // not while that tab (position 2) is already open.
                if (userdata.m_PrestigeTipsIndex == 0)
                {
                    if (m_BottomToggleIndex != 2)
                        m_Tips.StartTips(m_PrestigeItem.position);
                }
                else if (!m_PrestigeTipsRed.activeSelf)
                    m_PrestigeTipsRed.gameObject.SetActive(true);

            }
            else
            {
                if (m_PrestigeTipsRed.activeSelf)
                    m_PrestigeTipsRed.SetActive(false);
            }
        }
    }



    /// <summary>
    /// Runs each frame: keeps the prestige tip pointing at the first prestige item, then advances
    /// the gold count-up, the game-gold count-up and the button scale effect.
    /// </summary>
    private void Update()
    {
        // Outside the guide, with tip step 0, the prestige tab open, level 30 or more and no
        // prestige yet, the tip follows the first prestige item's button every frame.
        if (!userdata.adoptTips && userdata.m_PrestigeTipsIndex == 0 && m_BottomToggleIndex == 2 && userdata.level >= 30 && userdata.GetPrestigeCount() < 1)
        {

            m_Tips.JustSetTarget(GetBigBallPanel().m_ItemList[0].m_ItemButton.transform.position);
        }

        // While the gold timer runs, Update counts the assets text up; the interactable check
        // makes the lock and "+gain" tip apply once per run.
        if (timer.HasTarget() && !timer.ReachTarget())
        {
            timer.Update();
            if (_CollectButton.interactable)
            {
                _CollectButton.interactable = false;

                _GoldTipsText.gameObject.SetActive(true);
                _GoldTipsText.text = "+" + GameMain.instance.GetCompanyStr(m_AddGold, m_AddGoldIndex);
            }

            // Lerps from the gold before the gain, taken to the saved total's unit, to the saved
            // total, so the displayed value climbs over the timer's duration; the collect button
            // stays locked until it ends.
            currentChangeGold = Mathf.Lerp(MathfExpand.CompareMax(m_CurrentGold, m_CurrentGoldIndex, userdata.goldIndex), userdata.gold, timer.Completion);

            _AssetsText.text = GameMain.instance.GetCompanyStr(currentChangeGold, userdata.goldIndex);
        }

        // Once the timer reaches its target the button is unlocked and the tip hidden, again only
        // once thanks to the interactable check.
        if (timer.HasTarget() && timer.ReachTarget())
        {
            if (!_CollectButton.interactable)
            {
                _CollectButton.interactable = true;
                _GoldTipsText.gameObject.SetActive(false);
            }
        }

        //金币翻滚区
        if (m_GameGoldTimer.HasTarget() && !m_GameGoldTimer.ReachTarget())
        {
            m_GameGoldTimer.Update();
            // Rounded to whole numbers; e.g. from 100 to 200 at completion 0.25 it shows 125.
            m_TopGameGoldText.text = Mathf.Lerp(m_CurrentGameGold, m_TargetGameGold, m_GameGoldTimer.Completion).ToString("0");
        }

        if (m_ButEffectTimer.HasTarget() && !m_ButEffectTimer.ReachTarget())
        {
            m_ButEffectTimer.Update();
            // Lerps from the current scale, so the button eases back and is exactly Vector3.one
            // when completion reaches 1.
            _CollectButton.transform.localScale = Vector3.Lerp(_CollectButton.transform.localScale, Vector3.one, m_ButEffectTimer.Completion);
        }

    }

    /// <summary>
    /// Replaces the panel list with one new panel per BOTTOM_PANEL_NAME entry; does nothing if no
    /// content parent was found.
    /// </summary>
    void InitBottomPanel()
    {
        if (_BottomContent != null)
        {

            _BottomPanels.Clear();

            for (int i = 0; i < BOTTOM_PANEL_NAME.Length; ++i)
            {
                GameObject tempPanel = Instantiate(_BottomPanelPrefab, _BottomContent.transform);
                UIBottomPanel panelScript = tempPanel.GetComponent<UIBottomPanel>();
                // Renames the panel's GameObject, since Component.name is the GameObject's name.
                panelScript.name = BOTTOM_PANEL_NAME[i];
                panelScript._ID = i;
                _BottomPanels.Add(panelScript);
            }
        }
    }


    /// <summary>
    /// Clamps the index to 0..4 before indexing, e.g. -3 gives panel 0 and 7 gives panel 4.
    /// </summary>
    public UIBottomPanel GetBottomPanel(int index)
    {
        index = index <= 4 ? (index >= 0 ? index : 0) : 4;
        return _BottomPanels[index];
    }

    /// <summary>
    /// The boosters and ball getters return null while no panels exist; the remaining getters index
    /// the list directly.
    /// </summary>
    public UIBottomPanel GetBoostersPanel()
    {
        if (_BottomPanels.Count == 0)
            return null;
        return _BottomPanels[0];
    }
    public UIBottomPanel GetBallPanel()
    {
        if (_BottomPanels.Count == 0)
            return null;
        return _BottomPanels[1];
    }

    public UIBottomPanel GetBigBallPanel()
    {
        return _BottomPanels[2];
    }

    public UIBottomPanel GetShopPanel()
    {
        return _BottomPanels[3];
    }

    public UIBottomPanel GetSettingPanel()
    {
        return _BottomPanels[4];
    }

    public List<UIBottomPanelItem> m_BoostersItemList = new List<UIBottomPanelItem>();


    [Header("Prestige Tips")]
    public int m_BottomToggleIndex = 1;
    /// <summary>
    /// Level needed for each prestige tip step, indexed by m_PrestigeTipsIndex.
    /// </summary>
    int[] m_PrestigeTipsLevel = { 30, 50, 75, 100, 150 };
    /// <summary>
    /// Records the open tab for the tip checks, shows the prestige tip if its step is due, then
    /// activates only the panel at index; an index outside the list hides all of them.
    /// </summary>
    public void OpenBottomPanel(int index)
    {
        m_BottomToggleIndex = index;
        if (userdata.m_PrestigeTipsIndex < userdata.unlockBigBall.Count && userdata.unlockBigBall[userdata.m_PrestigeTipsIndex])
        {
            if (userdata.level >= m_PrestigeTipsLevel[userdata.m_PrestigeTipsIndex])
            {
                if (userdata.m_PrestigeTipsIndex == 0)
                {
                    // At step 0 the tip points at the prestige tab, or at the point inside it when
                    // the prestige tab itself (index 2) is being opened.
                    m_Tips.StartTips(index != 2 ? m_PrestigeItem.position : m_PrestigePoint.position);
                }
                else
                    m_PrestigeTipsRed.gameObject.SetActive(true);
            }
        }

        for (int i = 0; i < _BottomPanels.Count; ++i)
        {
            if (i == index)
                _BottomPanels[i].gameObject.SetActive(true);
            else
                _BottomPanels[i].gameObject.SetActive(false);
        }


    }
    public void SwitchPerstigeTipsPanel(bool onoff)
    {
        _PerstigeTipsPanel.gameObject.SetActive(onoff);
    }

    /// <summary>
    /// The shop flag is set before the mask is activated.
    /// </summary>
    public void SwitchCollectMask(bool on, bool isShop = false)
    {
        _CollectMask.m_IsShop = isShop;
        _CollectMask.gameObject.SetActive(on);
    }

    /// <summary>
    /// Refreshes the top bar from live world values and copies the current collectable gold into
    /// userdata.currentCollect, which UpdateGameLanguage later uses to rebuild the button label.
    /// </summary>
    public void UpdateTopPanelInfo()
    {

        _AssetsText.text = GameMain.instance.GetCompanyStr(userdata.gold, userdata.goldIndex);

        _LevelText.text = userdata.level + " Level";

        // Damage is brought by CompareMax to the HP's index and divided by the HP, giving the 0 to
        // 1 fill the slider expects.
        _LevelSlider.value = MathfExpand.CompareMax(GameMain.worldRoot._CurrentHitDamage, GameMain.worldRoot._CurrentHitDamageIndex, GameMain.worldRoot._LifeSquareTotalHPIndex) / GameMain.worldRoot._LifeSquareTotalHP;

        userdata.currentCollect = GameMain.instance._CurrentGold;
        userdata.currentCollectIndex = GameMain.instance._CurrentGoldIndex;
        _CollectButText.text = GameMain.instance.GetGameLanguageText("Collect")
            + "\n"
            + GameMain.instance.GetCompanyStr(GameMain.instance._CurrentGold, GameMain.instance._CurrentGoldIndex);
    }

    public void UpdateGameGold()
    {
        // Shows the saved game gold at once, stopping nothing; LerpUpGameGold overwrites the text
        // only while its timer runs.
        m_TopGameGoldText.text = userdata.gameGold.ToString("0");
    }

    /// <summary>
    /// Animates the displayed game gold from fromGameGold to toGameGold over duration seconds;
    /// userdata.gameGold is not changed here.
    /// </summary>
    public void LerpUpGameGold(int fromGameGold, int toGameGold, float duration)
    {
        m_CurrentGameGold = fromGameGold;
        m_TargetGameGold = toGameGold;
        m_GameGoldTimer.SetTarget(duration);
        m_GameGoldTimer.Start();
    }



    /// <summary>
    /// Resets the slider to an empty 0 to 1 range.
    /// </summary>
    public void UpdateLevelSliderInfo()
    {
        _LevelSlider.minValue = 0;
        _LevelSlider.maxValue = 1;
        _LevelSlider.value = 0;
    }


    /// <summary>
    /// Starts the assets count-up from currentGold to userdata.gold over t seconds (1.5 by
    /// default); the end value is read from userdata.gold each frame, so it should already include
    /// the gain.
    /// </summary>
    public void LerpChangeGold(float currentGold, int currentGoldIndex, float addGold, int addGoldIndex, float t = 1.5f)
    {
        m_CurrentGold = currentGold;
        m_CurrentGoldIndex = currentGoldIndex;
        m_AddGold = addGold;
        m_AddGoldIndex = addGoldIndex;
        timer.SetTarget(t);
        timer.Start();

    }


    /// <summary>
    /// Pushes a language change to every bottom panel, the tab toggles, the multiplier badge and
    /// the collect label.
    /// </summary>
    public void UpdateGameLanguage()
    {
        for (int i = 0; i < _BottomPanels.Count; ++i)
        {
            _BottomPanels[i].UpdateGameLanguage();
        }
        _BottomToggle.UpdateGameLanguage();
        UpdateMultiplePanel();

        _CollectButText.text = GameMain.instance.GetGameLanguageText("Collect")
            + "\n"
            + GameMain.instance.GetCompanyStr(userdata.currentCollect, userdata.currentCollectIndex);
    }

    /// <summary>
    /// Shows the badge once either multiplier is above zero; it is not hidden again here when both
    /// return to zero.
    /// </summary>
    public void UpdateMultiplePanel()
    {
        if (userdata.currentMultiple > 0 || userdata.temporaryMultiple > 0)
        {
            if (!m_MultiplePanel.activeSelf)
                m_MultiplePanel.gameObject.SetActive(true);
            // A temporary multiplier adds itself plus one: current 2 with temporary 0 shows x2,
            // with temporary 1 shows x4.
            m_MultipleText.text = "x" + (userdata.currentMultiple + ((userdata.temporaryMultiple > 0 ? 1 : 0) + userdata.temporaryMultiple));
            m_MultipleATK.text = GameMain.instance.GetGameLanguageText("MultipleText");
        }
    }

    /// <summary>
    /// Press effect: enlarges the collect button to 1.1 only while it is clickable;
    /// EventTirggerPointUp starts the 0.5 s ease back.
    /// </summary>
    public void EventTirggerPointDown()
    {
        if (_CollectButton.interactable)
            _CollectButton.transform.localScale = Vector3.one * 1.1f;
    }

    public void EventTirggerPointUp()
    {
        m_ButEffectTimer.SetTarget(0.5f);
        m_ButEffectTimer.Start();
    }

    /// <summary>
    /// Raycasts every UI element under the current mouse position through the current EventSystem
    /// and walks the hits whose tag equals the given tag.
    /// </summary>
    public void GetInpueObject(string tag)
    {

        PointerEventData _PointerEventData = new PointerEventData(EventSystem.current);
        _PointerEventData.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

        List<RaycastResult> result = new List<RaycastResult>();

        EventSystem.current.RaycastAll(_PointerEventData, result);

        for (int i = 0; i < result.Count; ++i)
        {
            if (result[i].gameObject.tag == tag)
            {
            }
        }
    }


    /// <summary>
    /// Shows the ad loading mask, hands it the success and failure callbacks and then calls
    /// SetDuration on it.
    /// </summary>
    public void OpenLoadingMask(UnityAction LoadSuccessCallBack, UnityAction LoadFailureCallBack)
    {
        m_ADSLoadingMask.gameObject.SetActive(true);
        m_ADSLoadingMask.m_LoadSuccessCallBack = LoadSuccessCallBack;
        m_ADSLoadingMask.m_LoadFailureCallBack = LoadFailureCallBack;
        m_ADSLoadingMask.SetDuration();
    }






}
