/*
 * Drives one cell of the bottom panels. StartItemComponent lays it out by _TypeID (0 boosters, 1
 * balls, 2 big balls, 3 shop, 4 settings, per the switch's own comments) and _ItemID. Pointer down
 * and pointer up share one TimeCounter. Pointer down starts a 0.5 s hold timer; once it is
 * reached, Update spends gold on ball or big-ball level-ups for as long as the counter reports its
 * target reached. Pointer up starts a 0.5 s release timer that eases the pressed button back to
 * scale one. A release without enough gold can make the item its type's single ad offer, whose
 * free button plays an ad that rewards BallFreeLevelUp.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using GameAnalyticsSDK;

public class UIBottomPanelItem : MonoBehaviour
{
    /// <summary>
    /// Selects the layout branch in StartItemComponent and which cost, unlock and panel calls the
    /// purchase paths use; only types 1 and 2 take part in buying and in the free offer.
    /// </summary>
    public int _TypeID;
    /// <summary>
    /// Index into the per-item cost, cost-index and unlock arrays of UserData, and the item index
    /// passed to the bottom panel's level-up calls.
    /// </summary>
    public int _ItemID;

    //Red Button Sprite
    [Header("Red Button Sprite")]
    public SpriteState m_RedButtonSpriteState;

    //共用的組件
    [Header("Component")]
    public RectTransform _Rect;
    public Image _BackBackGround;
    public Text _ItemNameText;
    public Text _ItemLevelText;
    public RectTransform m_ItemBackGround;
    public Image _ItemImage;
    //炮塔顯示資訊
    public Text _ItemDamageText;
    [Header("DamageText DisPlay Color")]
    public Color _StartColor;
    public Color m_TextColor;
    //底部的金幣購買區
    [Header("Bottom Button")]
    public Button m_ItemButton;
    public Text m_ItemBut_Text;
    public Image m_ItemBut_LevelUpImage;
    public Image m_ItemBut_ADSImage;
    public Image m_ItemBut_DiamondImage;

    public Dropdown _DropDown;

    [Header("Shop Extra")]
    public GameObject m_Extra;
    public Text m_ExtraText;

    [Header("Free Mask")]
    public GameObject _FreeMask;
    public Text _FreeText;
    public Button _FreeButton;
    public Text _FreeButton_Text;
    public Animation _FreeButAnim;
    /// <summary>
    /// True while this item shows the ad level-up offer: EventTirggerPointUp sets it, and
    /// BallFreeLevelUp or another item of the same type taking the offer clears it; the free button
    /// does nothing while it is false.
    /// </summary>
    public bool _IsFree;

    //計時器
    private GameBasic.TimeCounter m_Timer = new GameBasic.TimeCounter();
    //開關隱藏的切換
    private bool m_IsDownEffect;
    private bool m_Playing;

    /// <summary>
    /// Cached from UserData.instance when the component is constructed, so every purchase reads and
    /// writes that object's gold and cost arrays.
    /// </summary>
    private UserData userdata = UserData.instance;

    [Header("")]

    [Header("DIY")]
    [Header("Size")]
    public Vector2 m_BoostersImageSize;
    public Vector2 m_Ball_PrestigeImageSize;
    public Vector2 m_ShopImageSize;
    public Vector2 m_SettingImageSize;

    [Header("OffSet")]
    public Vector2 m_BoostersImageOffSet;
    public Vector2 m_Ball_PrestigeImageOffSet;
    public Vector2 m_ShopImageOffSet;
    public Vector2 m_SettingImageOffSet;

    private void Start()
    {
        if (this._TypeID == 1 && this._ItemID == 1)
        {
            this.m_ItemButton.gameObject.tag = "Tips";
        }

        // The free-offer listener is wired only for ball and big-ball items, the only types
        // EventTirggerPointUp can turn into an offer.
        if (this._TypeID == 1 || this._TypeID == 2)
        {
            this._FreeButton.onClick.AddListener(() => {

                // The button is hidden before the ad is requested so the offer cannot be claimed a
                // second time, and BallFreeLevelUp is handed over as the reward callback.
                if (this._IsFree)
                {
                    
                    GameAnalytics.NewDesignEvent("adlvup_click_behave");

                    this._FreeButton.gameObject.SetActive(false);

                    UnityADSClass.m_Instance.ShowADSAndReward(10, BallFreeLevelUp);
                    
                    
                }

            });
        }
    }

    /// <summary>
    /// Overwrites _TypeID and _ItemID and then applies the layout. anchoredPosition is added to
    /// rather than set, so each further call on the same item shifts m_ItemBackGround again by the
    /// offset.
    /// </summary>
    public void StartItemComponent(int type , int id)
    {
        this._TypeID = type;
        this._ItemID = id;

        //若不是炮塔還是TopItem
        if (this._TypeID != 1 && this._TypeID != 2)
        {
            // Only balls and big balls show level text, damage text and the level-up icon; every
            // other type hides all three before the switch, and case 0 turns the damage text back
            // on.
            this._ItemLevelText.gameObject.SetActive(false);
            this._ItemDamageText.gameObject.SetActive(false);
            this.m_ItemBut_LevelUpImage.gameObject.SetActive(false);
        }

        switch (this._TypeID)
        {
            #region Bottom Booster's Item
            //Type 0 Bottom Booster's Item
            case 0:
                //If Item Not The ADS Button
                if (this._ItemID != 0 && this._ItemID != 4)
                {
                    // Boosters other than the ad items 0 and 4 show the diamond icon, and their
                    // label is centred horizontally by zeroing its x while keeping y.
                    this.m_ItemBackGround.sizeDelta = m_BoostersImageSize;
                    this.m_ItemBackGround.anchoredPosition += m_BoostersImageOffSet;
                    this.m_ItemBut_DiamondImage.gameObject.SetActive(true);
                    var boosterTextRect = this.m_ItemBut_Text.GetComponent<RectTransform>();
                    boosterTextRect.anchoredPosition = new Vector2(0, boosterTextRect.anchoredPosition.y);
                    // This only clears the label's x. Because RectTransform is a class,
                    // boosterTextRect is the same component, so this assignment writes the value it
                    // already holds.
                    this.m_ItemBut_Text.GetComponent<RectTransform>().anchoredPosition = boosterTextRect.anchoredPosition;
                }
                //Item's ADS Button
                if (this._ItemID == 0 || this._ItemID == 4)
                {
                    // Ad items 0 and 4 get the same background size and offset, but they show the
                    // ad icon instead of the diamond icon.
                    this.m_ItemBackGround.sizeDelta = m_BoostersImageSize;
                    this.m_ItemBackGround.anchoredPosition += m_BoostersImageOffSet;
                    this._ItemDamageText.color = this._StartColor;
                    this.m_ItemBut_ADSImage.gameObject.SetActive(true);
                }
                // The damage text is shown for every booster, the ad items included.
                this._ItemDamageText.gameObject.SetActive(true);
                this._ItemDamageText.color = this.m_TextColor;
                break;
            #endregion

            //Type 1 Bottom Ball's Item
            case 1:
                // Ball items start from the shared ball/prestige size and offset.
                this.m_ItemBackGround.sizeDelta = m_Ball_PrestigeImageSize;
                this.m_ItemBackGround.anchoredPosition += m_Ball_PrestigeImageOffSet;

                if (this._ItemID == 0)
                {
                    // Ball item 0 then switches to the booster size and adds the booster offset on
                    // top, so it is shifted by both offsets; for example, offsets (0,10) and (5,0)
                    // move it by (5,10). Its image is narrowed by 30 units, and the level display
                    // and level-up icon give way to the ad icon.
                    this.m_ItemBackGround.sizeDelta = m_BoostersImageSize;
                    this.m_ItemBackGround.anchoredPosition += m_BoostersImageOffSet;
                    var ballImageRect = this._ItemImage.GetComponent<RectTransform>();
                    this._ItemImage.GetComponent<RectTransform>().sizeDelta = new Vector2(ballImageRect.sizeDelta.x - 30, ballImageRect.sizeDelta.y);

                    this._ItemDamageText.color = this._StartColor;
                    this._ItemLevelText.gameObject.SetActive(false);
                    this.m_ItemBut_LevelUpImage.gameObject.SetActive(false);
                    this.m_ItemBut_ADSImage.gameObject.SetActive(true);
                }
                break;

            //Type 2 Bottom Big Ball's Item
            case 2:
                this.m_ItemBackGround.sizeDelta = m_Ball_PrestigeImageSize;
                this.m_ItemBackGround.anchoredPosition += m_Ball_PrestigeImageOffSet;
                break;

            //Type 3 Bottom Shop's Item
            case 3:
                this.m_ItemBackGround.sizeDelta = m_ShopImageSize;
                this.m_ItemBackGround.anchoredPosition += m_ShopImageOffSet;
                // Shop item 1 shows the ad icon; every other shop item keeps its label, centred at
                // x 0.
                if (this._ItemID == 1)
                {
                    this.m_ItemBut_ADSImage.gameObject.SetActive(true);
                }
                else
                {
                    var shopTextRect = this.m_ItemBut_Text.GetComponent<RectTransform>();
                    shopTextRect.anchoredPosition = new Vector2(0, shopTextRect.anchoredPosition.y);
                    this.m_ItemBut_Text.GetComponent<RectTransform>().anchoredPosition = shopTextRect.anchoredPosition;
                }
                break;

            case 4:
                // Settings items use their own size and offset and always centre the label
                // horizontally.
                this.m_ItemBackGround.sizeDelta = m_SettingImageSize;
                this.m_ItemBackGround.anchoredPosition += m_SettingImageOffSet;
                var settingTextRect = this.m_ItemBut_Text.GetComponent<RectTransform>();
                settingTextRect.anchoredPosition = new Vector2(0, settingTextRect.anchoredPosition.y);
                this.m_ItemBut_Text.GetComponent<RectTransform>().anchoredPosition = settingTextRect.anchoredPosition;

                // Settings item 0 also shows the dropdown, which the release effect in Update
                // scales in place of the button.
                if (this._ItemID == 0)
                {
                    this._DropDown.gameObject.SetActive(true);
                }
                break;


            default:
                break;
        }
    }

    /// <summary>
    /// Reward for the free ad offer. A ball item gets five level-ups followed by one info refresh,
    /// matching its "  Lv +5" label, and a big ball gets a single level-up, matching "  Lv +1". It
    /// then refreshes the top panel, plays the click sound, drops the offer and clears the
    /// ad-playing flag.
    /// </summary>
    public void BallFreeLevelUp()
    {
        if (this._TypeID == 1)
        {
            for (int j = 0; j < 5; j++)
            {
                GameMain.uiMain._BottomPanels[this._TypeID].NewBallItemLevelUp(this._ItemID);
            }
            GameMain.uiMain._BottomPanels[this._TypeID].NewUpdateBallItemInfo();
        }
        if (this._TypeID == 2)
        {
            GameMain.uiMain._BottomPanels[this._TypeID].NewBigBallItemLevelUp(this._ItemID);
            GameMain.uiMain._BottomPanels[this._TypeID].NewUpdateBigBallItemInfo();
        }
        GameMain.uiMain.UpdateTopPanelInfo();

        GameMain.instance.PlayButtonAudio();
        this._IsFree = false;

        GameAnalytics.NewDesignEvent("adlvup_click : ADSType-2");

        UnityADSClass.m_Instance.m_ADSPlaying = false;
    }

    private void Update()
    {
        // While the shared timer runs, it is stepped each frame, and the pressed control is eased
        // toward scale one only during the release effect. The Lerp starts from the current scale
        // with t = Completion: a scale of 1.1 at Completion 0.5 becomes 1.05, and it lands on 1
        // when Completion reaches 1.
        if (m_Timer.HasTarget() == true && m_Timer.ReachTarget() == false)
        {
            //每幀計時
            m_Timer.Update();
            if (this.m_IsDownEffect == true)
            {
                //按下彈回大小
                if (this._TypeID == 4 && this._ItemID == 0)
                {
                    // Settings item 0 shows its dropdown in place of the button and scales that.
                    this._DropDown.transform.localScale = Vector3.Lerp(this._DropDown.transform.localScale, Vector3.one, m_Timer.Completion);
                }
                else
                {
                    this.m_ItemButton.transform.localScale = Vector3.Lerp(this.m_ItemButton.transform.localScale, Vector3.one, m_Timer.Completion);
                }
            }
        }

        //計時器到時間
        if (m_Timer.HasTarget() == true && m_Timer.ReachTarget() == true)
        {
            //按住按鈕的金幣的購買功能
            if (this.m_IsDownEffect == false)
            {
                // After a hold timer, with no release effect pending, one level of the held item
                // is bought if its unlock flag is false and gold covers its cost. Nothing here
                // restarts the timer, so the check repeats on each Update until
                // EventTirggerPointUp switches to the release effect.
                if (this._TypeID == 1)
                {
                    // Gold and costs are value/index pairs compared and subtracted through
                    // MathfExpand, so each cost array must stay aligned by _ItemID with its index
                    // array.
                    if (!userdata.unlockBall[_ItemID] && MathfExpand.Compare(userdata.gold, userdata.goldIndex, userdata.currentBallCost[_ItemID],
                        userdata.currentBallCostIndex[_ItemID]))
                    {
                        userdata.gold = MathfExpand.SUB(userdata.gold, userdata.goldIndex, userdata.currentBallCost[_ItemID], userdata.currentBallCostIndex[_ItemID]);
                        //檢查數值是否正確
                        userdata.gold = MathfExpand.CheckNum(userdata.gold, userdata.goldIndex);

                        // SUB returns only the value; the new index is read from
                        // MathfExpand.MathfSUBIndex. This assignment must therefore come after SUB
                        // and CheckNum, which both still use the old goldIndex.
                        userdata.goldIndex = MathfExpand.MathfSUBIndex;
                        //炮塔等級升級
                        GameMain.uiMain._BottomPanels[this._TypeID].NewBallItemLevelUp(this._ItemID);
                        //UI更新
                        GameMain.uiMain._BottomPanels[this._TypeID].NewUpdateBallItemInfo();
                        GameMain.uiMain.UpdateTopPanelInfo();
                        GameMain.instance.PlayButtonAudio();
                    }
                }
                else if (this._TypeID == 2 && !userdata.unlockBigBall[_ItemID] && MathfExpand.Compare(userdata.gold, userdata.goldIndex, userdata.currentBigBallCost[_ItemID],
                    userdata.currentBigBallCostIndex[_ItemID]))
                {
                    userdata.gold = MathfExpand.SUB(userdata.gold, userdata.goldIndex, userdata.currentBigBallCost[_ItemID], userdata.currentBigBallCostIndex[_ItemID]);
                    //檢查數值是否正確
                    userdata.gold = MathfExpand.CheckNum(userdata.gold, userdata.goldIndex);

                    // Same ordering as in the ball branch: goldIndex is replaced only after SUB
                    // and CheckNum have used the old one.
                    userdata.goldIndex = MathfExpand.MathfSUBIndex;

                    //炮塔等級升級
                    GameMain.uiMain._BottomPanels[this._TypeID].NewBigBallItemLevelUp(this._ItemID);
                    //UI更新
                    GameMain.uiMain._BottomPanels[this._TypeID].NewUpdateBigBallItemInfo();
                    GameMain.uiMain.UpdateTopPanelInfo();
                    GameMain.instance.PlayButtonAudio();
                }
            }
            else
            {
                // The release effect has finished, so the flag is cleared and the counter is
                // restarted with a zero target until the next pointer event.
                this.m_IsDownEffect = false;
                SetTimerTarget(0);
            }
        }
    }

    /// <summary>
    /// Restarts the shared counter with a target in seconds; downeffect decides whether reaching
    /// the target ends a scale-back or triggers hold-to-buy in Update.
    /// </summary>
    public void SetTimerTarget(float target , bool downeffect = false)
    {
        m_Timer.SetTarget(target);
        m_Timer.Start();
        m_IsDownEffect = downeffect;
    }

    //按下相關功能
    public void EventTirggerPointDown()
    {
        //金幣足夠才可按下去

        if (m_ItemButton.interactable)
        {
            // Only a press on an interactable button is remembered, so a release after pressing a
            // disabled button skips the free-offer check.
            this.m_IsDown = true;
        }

        // Starts the 0.5 s hold timer; holding past it triggers repeated purchases in Update.
        SetTimerTarget(0.5f);

        if (m_ItemButton.interactable || _IsFree)
        {
            // Pressed feedback of scale 1.1, which the release effect undoes.
            m_ItemButton.transform.localScale = Vector3.one * 1.1f;
        }
    }
    //按住相關功能
    private bool m_IsDown;
    public void EventTirggerPointUp()
    {
        //檢查金幣是否足夠

        SetTimerTarget(0.5f, true);

        // The release effect above always starts; the rest runs once per remembered press.
        if (!m_IsDown)
            return;

        m_IsDown = false;

        if (this._TypeID == 1 || this._TypeID == 2)
        {
            // The free offer is considered only when gold is below the item's cost. The ternaries
            // pick the ball arrays for type 1 and the big-ball arrays for type 2.
            if (!MathfExpand.Compare(userdata.gold, userdata.goldIndex,
                this._TypeID == 1 ? userdata.currentBallCost[_ItemID] : userdata.currentBigBallCost[_ItemID],
                this._TypeID == 1 ? userdata.currentBallCostIndex[_ItemID] : userdata.currentBigBallCostIndex[_ItemID]))
            {
                if ((this._TypeID == 1) ? !userdata.unlockBall[_ItemID] : !userdata.unlockBigBall[_ItemID])
                {
                    // GameMain's BallADSFreeLevelUp gates the offer; once the offer is shown,
                    // m_BallADSFreeLevelUp is cleared and m_OneMinAction is started.
                    if (!GameMain.instance.BallADSFreeLevelUp())
                        return;

                    this._FreeButton.gameObject.SetActive(true);
                    this._FreeButton_Text.text = this._TypeID == 1 ? "  Lv +5" : "  Lv +1";

                    this._IsFree = true;
                    GameMain.instance.m_BallADSFreeLevelUp = false;

                    GameMain.instance.m_OneMinAction.Start();
                    // Only one item per type holds the offer: the previous holder recorded in
                    // uiMain loses its flag and hides its button before this item replaces it.
                    if (this._TypeID == 1)
                    {
                        if (GameMain.uiMain.m_BallFreeItem != null)
                        {
                            GameMain.uiMain.m_BallFreeItem._IsFree = false;
                            GameMain.uiMain.m_BallFreeItem._FreeButton.gameObject.SetActive(false);
                        }
                        GameMain.uiMain.m_BallFreeItem = this;
                    }
                    else
                    {
                        if (GameMain.uiMain.m_BigBallFreeItem != null)
                        {
                            GameMain.uiMain.m_BigBallFreeItem._IsFree = false;
                            GameMain.uiMain.m_BigBallFreeItem._FreeButton.gameObject.SetActive(false);
                        }
                        GameMain.uiMain.m_BigBallFreeItem = this;
                    }

                    GameAnalytics.NewDesignEvent("adlvup_appear");
                }
            }
        }
    }
}
