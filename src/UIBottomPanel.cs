/*
 * Builds and runs one scrollable bottom-bar panel whose row set is picked by _ID (0 boosters, 1
 * balls, 2 prestige big balls, 3 shop, 4 settings). Awake resolves the scroll view and content and
 * caches UserData and the shared button sprites. Start then instantiates GetTypeCount() rows,
 * fills each from UserData and GameResInfo, and attaches a click listener that sends the row index
 * back to the matching *OnClick handler. Handlers spend gold (a value/index pair handled by
 * MathfExpand) or gameGold, play a rewarded video, or start an in-app purchase, then refresh the
 * rows. Every handler relies on m_ItemList[i] being row i. GameMain.uiMain reaches sibling panels
 * through GetBallPanel, GetBigBallPanel and GetShopPanel to refresh them across panels.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIBottomPanel : MonoBehaviour
{
	/// <summary>
	/// Path relative to this panel's transform; Awake uses it only when _Content was left
	/// unassigned in the inspector.
	/// </summary>
	public const string FIND_PANELCONTENT_ROUTE_NAME = "Scroll View/Viewport/Content";//节点路径

	/// <summary>
	/// The row index is appended to this prefix, so prestige row 3 loads
	/// "Prefabs/UIBigBallEffect/UIBigBallEffect_3"; a missing prefab is simply skipped.
	/// </summary>
	public const string RES_UIBIGBALLEFFECT_PATH = "Prefabs/UIBigBallEffect/UIBigBallEffect_";//节点路径

    [Header("Basic Attributes")]
    public int _ID;//panel ID

    public RectTransform _Content;//Item节点父类

    public ScrollRect _ScrollRect;//滚动组件

    /// <summary>
    /// Pixel width of one row, which ReSetContentPos uses to turn a row count into a scroll offset.
    /// </summary>
    private float _ItemWidth = 340;//Item的宽度

    [Header("ColorValue")]
    public Color m_YellowColor;//the yellowColor of text  控制文字颜色的自定义RGB

    public Color m_ButtonDisColor;//the color of disable button and text

	[Header("ItemList")]
    public List<UIPartitionItem> _PartitionItemList = new List<UIPartitionItem>();//Panel的分割线集合
    /// <summary>
    /// Filled in row order by NewModeInitItem, so m_ItemList[i] is always row i; the click handlers
    /// and refresh loops index it directly by row.
    /// </summary>
    public List<UIBottomPanelItem> m_ItemList = new List<UIBottomPanelItem>();//Item对象集合

    private int[] m_PartitionItemNewIndex = new int[3] { 0, 2, 6 };//用于控制分割线的生成位置

    [Header("Perfab")]
    public UIBottomPanelItem m_BottomItem;//物体的预置

    public UIPartitionItem _PartitionItem;//分割线物体预置

	//奖励按钮
	public UIBottomPanelItem m_Income;
	/// <summary>
	/// Set on the ball panel only (row 0, the video-driven auto-attack row).
	/// </summary>
	public UIBottomPanelItem m_AutoATKItem;
	/// <summary>
	/// Set on the booster panel only (row 4, the power ad row).
	/// </summary>
	public UIBottomPanelItem m_PowerItem;
	/// <summary>
	/// Set on the shop panel only (row 1). FreeDiamondOpen and FreeDiamondClose dereference it, so
	/// they must be called on the shop panel instance.
	/// </summary>
	public UIBottomPanelItem m_FreeGameGoldItem;

	/// <summary>
	/// Instantiated under the icon of every shop row after row 0.
	/// </summary>
	public GameObject m_ShopEffect;//商城特效

	//按钮图片
	private Sprite _LevelUpImage;

	/// <summary>
	/// The three button sprites are fetched once in Awake. Ball and prestige rows switch between
	/// them by bought state and affordability.
	/// </summary>
	private Sprite _LockImage;

	private Sprite _UnLockImage;

	//数据缓存
    private UserData userdata;

	//Awake的时候处理更新数据
    private void Awake()
    {
        // Awake runs before Start, so the fallbacks and cached sprites are ready when
        // NewModeInitItem builds the rows.
        if (_ScrollRect == null)
        {
            _ScrollRect = transform.Find("Scroll View").GetComponent<ScrollRect>();
        }

        if (_Content == null)
        {
            _Content = transform.Find(FIND_PANELCONTENT_ROUTE_NAME).GetComponent<RectTransform>();
        }

        //更具数据System生成按钮Item
        userdata = UserData.instance;

        // These lookups need GameController.instance to exist by the time this Awake runs.
        _LevelUpImage = GameController.instance.GetBall_Prestige_Sprite("LevelUpImage");

        _LockImage = GameController.instance.GetBall_Prestige_Sprite("LockImage");

        _UnLockImage = GameController.instance.GetBall_Prestige_Sprite("UnLockImage");
    }

    private Sprite GetBoostersSprite(int index)
    {//获取增益面板Item的图标
        // The sprite name is built from the row, e.g. booster row 2 asks for "Boosters_2"; the
        // other Get*Sprite helpers follow the same pattern with their own prefix.
        return GameController.instance.GetBoosters_Shop_Setting_Sprite("Boosters_" + index);
    }

    private Sprite GetBallSprite(int index)
    {//获取球面板Item的图标
        return GameController.instance.GetBall_Prestige_Sprite("RocketBall_" + index);
    }

    private Sprite GetBigBallSprite(int index)
    {
        //获取Perstige面板Item的图标
        return GameController.instance.GetBall_Prestige_Sprite("BigRocket_" + index);
    }

    private Sprite GetShopSprite(int index)
    {
        //获取Shop面板Item的图标
        if (index == 1)
        {
            return GameController.instance.GetBoosters_Shop_Setting_Sprite("Shop_2");
        }
        return GameController.instance.GetBoosters_Shop_Setting_Sprite("Shop_" + index);
    }

    private Sprite GetSettingSprite(int index) {
        //获取Setting面板Item的图标
        return GameController.instance.GetBoosters_Shop_Setting_Sprite("Setting_" + index);
    }

    private Sprite GetAudioSprite(bool on)
    {//获取设置音乐的图标
        // Setting row 1 shows "Setting_1" while audio is on and "CloseAudio" while it is off;
        // SettingOnClick calls this again after each toggle.
        if (on)
        {
            return GameController.instance.GetBoosters_Shop_Setting_Sprite("Setting_1");
        }
        else
        {
            //关闭音乐
            return GameController.instance.GetBoosters_Shop_Setting_Sprite("CloseAudio");
        }
    }

    private Sprite GetLanguageSprite(int index)
    {//获取设置语言的图标
        return GameController.instance.GetBoosters_Shop_Setting_Sprite("LanguageImage_" + index);
    }

    private Sprite GetCloseAudioSprite()
    {//获取关闭音乐图标
        return GameController.instance.GetBoosters_Shop_Setting_Sprite("CloseAudio");
    }

    private string GetBoostersName(int index)
    {//获取增益面板Item名称
        // Rows 0 and 4 get localized labels, rows 1 to 3 the fixed "Fast Cash", and rows 5 to 7 a
        // ShopInfo text plus " ATK"; any other index yields "Null".
        if (index == 0 || index == 4)
        {//0和4是广告
            if (index == 4)
            {
                return GameMain.instance.GetGameLanguageText("Power");
            }
            if (index == 0)
            {
                return GameMain.instance.GetGameLanguageText("FastCash");
            }
        }
        if (index > 0 && index < 4)
        {
            return "Fast Cash";
        }
        if (index > 4 && index < 8)
        {
            // Booster rows map to ShopInfo with an offset of 6, e.g. row 5 reads ShopInfo[11];
            // BoostersOnClick uses the same offset for price and multiple.
            return GameResInfo.instance.ShopInfo[index + 6].content + " ATK";
        }
        return "Null";
    }

    private string GetBallName(int index)
    {//获取球面板Item名称
        // Ball row 0 is the auto-attack ad row. Other rows use the Chinese name when
        // currentGameLanguage is 0 and the English name for any other value.
        if (index == 0)
        {
            return GameMain.instance.GetGameLanguageText("AutoATK");
        }
        if (userdata.currentGameLanguage == 0)
        {
            return GameResInfo.instance.BallBodyData[index].cnname;
        }
        return GameResInfo.instance.BallBodyData[index].enname;
    }

    private string GetBigBallName(int index)
    {//获取NPerstige面板 Item名称
        // Same language rule as GetBallName, read from BigBallBodyData with no special row.
        if (userdata.currentGameLanguage == 0)
        {
            return GameResInfo.instance.BigBallBodyData[index].cnname;
        }
        return GameResInfo.instance.BigBallBodyData[index].enname;
    }

    private string GetShopItemName(int index)
    {//获取shop面板Item名称
        // Row 0 is remove-ads and row 1 is the free video reward (4 gameGold in ShopOnClick). Rows
        // 2 and up show half of ShopInfo[index - 2].multiple, e.g. row 2 with multiple 100 shows
        // "50".
        if (index == 0)
        {
            return GameMain.instance.GetGameLanguageText("RemoveADS");
        }
        if (index == 1)
        {
            return "4";
        }
        return (GameResInfo.instance.ShopInfo[index - 2].multiple / 2).ToString();
    }

    private string GetSettingItemName(int index)
    {//获取设置面板Item名称
        // Only rows 0 to 2 exist in the settings panel (GetTypeCount returns 3); anything else
        // gets "Null".
        switch (index)
        {
            case 0:
                return GameMain.instance.GetGameLanguageText("Language");
            case 1:
                return GameMain.instance.GetGameLanguageText("Mute");
            case 2:
                return GameMain.instance.GetGameLanguageText("Privacy");
            default:
                return "Null";
        }
    }

    private string GetPartitionText(int index)
    {//获取分割线文字 (增益 倍增 Timewarps)
        switch (index)
        {
            case 0:
                return GameMain.instance.GetGameLanguageText("Gain");
            case 1:

                return GameMain.instance.GetGameLanguageText("Multipliers");
            case 2:
                return GameMain.instance.GetGameLanguageText("Timewarps");
            default:
                return "Null";
        }
    }

    private void Start()
    {
        // Rows are built once, here, after Awake has cached userdata and sprites.
        NewModeInitItem();
    }

    private void OnEnable()
    {//适应安卓返回键
        // Refreshes affordability each time the ball or prestige panel is shown. On the very first
        // activation OnEnable runs before Start, so m_ItemList is still empty and these loops do
        // nothing.
        if (_ID == 1)
        {//球面板
            NewUpdateBallItemInfo();
        }
        else if (_ID == 2)
        {
            NewUpdateBigBallItemInfo();
        }
    }

    #region new 把生成方式，做一次合并
    private void NewModeInitItem()
    {//对不同的面板中的Item，性能基础数据进行传值，然后生成Item对象集合
        // GetTypeCount depends only on _ID, e.g. 26 iterations on the ball panel and 5 on the
        // prestige panel.
        for (int i = 0; i < GetTypeCount(); i++)
        {//判断面板类型中的Item可以是
            UIBottomPanelItem current = Instantiate(m_BottomItem, _Content.transform);//生产Item

            // The item is told its panel ID and row before any of its texts or sprites are filled
            // below.
            current.StartItemComponent(_ID, i);//对Item的组件赋初值，active,index等

            // Added before the switch so the list index always equals i, even for rows the switch
            // leaves untouched.
            m_ItemList.Add(current);//添加到Item的集合中

            switch (_ID)//对不同面板中的Item赋值
            {
                case 0://booster
                    #region Booster
                    current._ItemImage.sprite = GetBoostersSprite(i);//设置Item的图片

                    current._ItemNameText.text = GetBoostersName(i);//获取Item的名称

                    // Booster rows 0 and 4 are paid for by rewarded videos instead of gameGold.
                    if (i == 0 || i == 4)
                    {

                        if (i == 4)
                        {//C
                            // The button reads "Extend" while PowerDoubleTime still runs and
                            // "Boost" otherwise; the row is also registered in
                            // uiMain.m_BoostersItemList.
                            current._ItemDamageText.text = GameResInfo.instance.GainInfo[3].buttext;//建议文字

                            current.m_ItemBut_Text.text = GameMain.instance.GetGameLanguageText(userdata.PowerDoubleTime > 0 ? "Extend" : "Boost");
                            GameMain.uiMain.m_BoostersItemList.Add(current);
                            m_PowerItem = current;
                        }
                        else if (i == 0)
                        {//t
                            current._ItemDamageText.text = "2h";//建议文字

							// m_InComeDelay is the cooldown set to 7200 seconds by the row 0
							// reward. While it is positive, the button shows the remaining time
							// through FloatInHMS and is greyed out.
							if (userdata.m_InComeDelay > 0)
                            {//已经看过广告
                                current.m_ItemBut_Text.text = GameMain.instance.FloatInHMS(userdata.m_InComeDelay);
                                current.m_ItemBut_Text.color = m_ButtonDisColor;
                                current.m_ItemBut_ADSImage.color = m_ButtonDisColor;
                                current.m_ItemButton.interactable = false;
                            }
                            else
                            {
                                current.m_ItemBut_Text.text = GameMain.instance.GetGameLanguageText("Boost");
                                current.m_ItemBut_Text.color = current.m_TextColor;
                                current.m_ItemBut_ADSImage.color = current.m_TextColor;
                                current.m_ItemButton.interactable = UnityADSClass.m_Instance.m_HasVideoADS;
                            }

                            m_Income = current;

                        }
						// This runs after both branches. For rows 0 and 4 the final interactable
						// state follows ad availability, and row 0 stays off while its lock runs.
						current.m_ItemButton.interactable = UnityADSClass.m_Instance.m_HasVideoADS && (i == 4 || userdata.m_InComeDelay <= 0);
					}

					// Rows other than 0 and 4 cost gameGold: the button shows ShopInfo[i +
					// 6].price. Rows 1 to 3 show the ShopInfo content, and rows 5 to 7 show
					// "Permanent", matching the lasting currentMultiple gain in BoostersOnClick.
					switch (i)
                    {
                        case 0:
                            break;
                        case 4:
                            break;
                        default:
                            current.m_ItemBut_Text.text = GameResInfo.instance.ShopInfo[i + 6].price.ToString();
                            if(i > 0&&i<4)
                            {
                                current._ItemDamageText.text = GameResInfo.instance.ShopInfo[i + 6].content;
                            }else
                            {
                                current._ItemDamageText.text = "Permanent";
                            }
                            break;
                    }
                    
					// The row is passed as a method parameter so each listener keeps its own copy;
					// a lambda capturing the for variable i directly would see its final value in
					// every row.
					ADDBoostersOnClick(current, i);
					#endregion
					break;
                case 1://球面板
					#region Ball
					current._ItemImage.sprite = GetBallSprite(i);//设置Item的图片

					//设置信息并生成球

					current._ItemNameText.text = GetBallName(i);//获取设置名称
					// Ball row 0 has no level or cost. It offers auto-attack time for a video, and
					// the button reads "Extend" while AutoATKTime is positive.
					if (i < 1)
					{//广告激活自动点击按钮
					 //文字提示更新

						//更新提示状态吗，注意这里需要地址引用，实时更新状态，默认IsFree的状态是False，当前条件改变就可以显示广告图片
						current.m_ItemBut_Text.text = GameMain.instance.GetGameLanguageText(userdata.AutoATKTime > 0 ? "Extend" : "Boost");
						current._ItemDamageText.text = GameResInfo.instance.GainInfo[0].buttext;
						GameMain.uiMain.m_BoostersItemList.Add(current);
						m_AutoATKItem = current;
					}
					else
					{

						// Rows 1 and up show level, upgrade cost and damage from the userdata
						// arrays at the same index, so those arrays must hold at least 26 entries.
						current._ItemLevelText.text = "Level" + userdata.currentBallLevel[i];//文字：等级

						current.m_ItemBut_Text.text = GameMain.instance.GetCompanyStr(userdata.currentBallCost[i], userdata.currentBallCostIndex[i]);//升级费

						current._ItemDamageText.text = GameMain.instance.GetCompanyStr(userdata.currentBallDamage[i], userdata.currentBallDamageIndex[i]);//伤害

						if (i == 1)
						{//设置第二个买球的Mask提示
							// Row 1 at level 1 shows the hint mask: "Tap Here" while the ball is
							// still unbought, "Touch To\nUpgrade" once it is bought.
							if (userdata.currentBallLevel[i] == 1)
							{
								current._FreeMask.SetActive(true);
								current._FreeText.text = userdata.unlockBall[i] ? "Tap Here" : "Touch To\nUpgrade";
							}
						}

						// unlockBall[i] true marks a ball not yet bought: BallOnClick spawns it on
						// the first purchase and then clears the flag. Only bought rows show their
						// level text.
						if (i > 0 && !userdata.unlockBall[i])
                        {
                            current._ItemLevelText.gameObject.SetActive(true);
                            current._ItemDamageText.color = current._StartColor;
                        }
                    }
					//设置事件监听
					ADDBallOnClick(current, i);
					#endregion
					break;
                case 2:
					#region NewPerstige
					current._ItemImage.sprite = GetBigBallSprite(i);//设置Item的图片

                    //设置信息并生成球
                    current._ItemNameText.text = GetBigBallName(i);//获取设置名称


                    // Resources.Load returns null when no effect prefab exists for this row, and
                    // the null check skips it.
                    GameObject effect = Resources.Load<GameObject>(RES_UIBIGBALLEFFECT_PATH+i);

                    if(effect!=null)
                    {
                        Instantiate(effect, current._ItemImage.transform, false);
                    }

                    current._ItemLevelText.text = "Level" + userdata.currentBigBallLevel[i];//文字：等级

                    current._ItemDamageText.text = GameMain.instance.GetCompanyStr(userdata.currentBigBallDamage[i], userdata.currentBigBallDamageIndex[i]);//伤害
                    // unlockBigBall[i] true means the big ball is waiting to be unlocked. The
                    // button shows the needed level, e.g. "Lv20", and stays disabled and grey
                    // until userdata.level reaches it.
                    if (userdata.unlockBigBall[i])
                    {
                        if (userdata.level < GameResInfo.instance.BigBallBodyData[i].needlevel)
                        {
                            current.m_ItemButton.interactable = false;
                        }

                        current.m_ItemBut_Text.text = "Lv" + GameResInfo.instance.BigBallBodyData[i].needlevel;
                        current.m_ItemBut_LevelUpImage.sprite = _LockImage;
                        current.m_ItemBut_LevelUpImage.color = userdata.level >= GameResInfo.instance.BigBallBodyData[i].needlevel ? m_YellowColor : m_ButtonDisColor;
                        current.m_ItemBut_Text.color = userdata.level >= GameResInfo.instance.BigBallBodyData[i].needlevel ? m_YellowColor : m_ButtonDisColor;

                    }
                    else
                    {
                        // An unlocked big ball shows its upgrade cost with the level-up sprite and
                        // visible level text instead.
                        current.m_ItemBut_Text.text = GameMain.instance.GetCompanyStr(userdata.currentBigBallCost[i], userdata.currentBigBallCostIndex[i]);//升级费
                        current.m_ItemBut_LevelUpImage.sprite = _LevelUpImage;
                        current.m_ItemBut_LevelUpImage.color = m_YellowColor;
                        current.m_ItemBut_Text.color = current.m_TextColor;

                        current._ItemDamageText.color = current._StartColor;

                        current._ItemLevelText.gameObject.SetActive(true);
                    }


                    ADDBigBallOnClick(current, i);
					#endregion
					break;
                case 3:
					#region Shop
					current._ItemImage.sprite = GetShopSprite(i);//设置Item的图片

					current._ItemNameText.text = GetShopItemName(i);//获取Shop名称

					// Every paid shop row (index 1 and up) gets the shop effect. Rows 2 and up
					// also show an "Extra" badge with half the ShopInfo multiple.
					if (i > 0)
					{
						Instantiate(m_ShopEffect, current._ItemImage.transform, false);
						if (i > 1)
						{//设置Extra
							current.m_Extra.SetActive(true);
							current.m_ExtraText.text = GameMain.instance.GetGameLanguageText("EXtra") + " " + (GameResInfo.instance.ShopInfo[i - 2].multiple / 2);
						}
					}
					// Row 0 is remove-ads and is disabled once removeADS is set. Row 1 is the free
					// gameGold video with a limited number of claims.
					if (i < 2)
					{
						if (i == 0)
						{//假数据
							current.m_ItemBut_Text.text = "2.99$";
							current.m_ItemButton.interactable = !userdata.removeADS;
						}
						else
						{
							current.m_ItemButton.GetComponent<Image>().sprite = current.m_RedButtonSpriteState.pressedSprite;
							current.m_ItemButton.spriteState = current.m_RedButtonSpriteState;
							current.m_ItemBut_LevelUpImage.color = userdata.currentfreeCount <= 0 ? Color.gray : current.m_TextColor;
							current.m_ItemBut_LevelUpImage.sprite = userdata.currentfreeCount <= 0 ? GameMain.uiMain.m_FreerChangeImage : GameMain.uiMain.m_FreeDStartImage;
							// The 80x80 and 65x80 sizes match those set by FreeDiamondClose and
							// FreeDiamondOpen, so the look does not depend on which path last drew
							// the button.
							current.m_ItemBut_LevelUpImage.rectTransform.sizeDelta = userdata.currentfreeCount <= 0 ? new Vector2(80, 80) : new Vector2(65, 80);

							// With claims left the button reads "remaining/total", e.g. "2/3". At
							// zero it shows the freeRefreshTime countdown.
							current.m_ItemBut_Text.text = userdata.currentfreeCount <= 0 ? GameMain.instance.FloatInHMS(userdata.freeRefreshTime) :
														  (userdata.currentfreeCount + "/" + userdata.freeCount);

							m_FreeGameGoldItem = current;
						}
					}
					else
					{
						// Rows 2 and up map to ShopInfo[i - 2], so shop row 2 uses entry 0;
						// ShopOnClick uses the same offset.
						current.m_ItemBut_Text.text = GameResInfo.instance.ShopInfo[i - 2].pricetext;
					}
					//添加监听
					ADDShopOnClick(current, i);
					#endregion
					break;
                case 4:
					#region Otherstuff
					current._ItemImage.sprite = GetSettingSprite(i);//设置Item的图片
					// Row 0 swaps its button for a language dropdown. The dropdown starts at the
					// saved language index, and its listener applies each change through
					// DropdownValueChanged.
					if (i == 0)
					{//add dropdown
						current._ItemImage.sprite = GetLanguageSprite(userdata.currentGameLanguage);

						current._ItemNameText.text = GameMain.instance.GetGameLanguageText("Language");

						current.m_ItemButton.gameObject.SetActive(false);
						current._DropDown.gameObject.SetActive(true);

						//赋值Part
						current._DropDown.value = userdata.currentGameLanguage;
						// current is declared inside the loop body, so each iteration's delegate
						// refers to its own row.
						current._DropDown.onValueChanged.AddListener(delegate { DropdownValueChanged(current._DropDown, current); });
					}
					else if (i == 1)
					{//Music
						// Row 1 toggles audio; its label and icon both follow userdata.audio.
						current._ItemNameText.text = GameMain.instance.GetGameLanguageText("Mute");
						current._ItemImage.sprite = GetAudioSprite(userdata.audio);
						current.m_ItemBut_Text.text = GameMain.instance.GetSwtichAuidoText(userdata.audio);
					}
					else if (i == 2)
					{//Search
						current._ItemNameText.text = GameMain.instance.GetGameLanguageText("Privacy");
						current.m_ItemBut_Text.text = GameMain.instance.GetGameLanguageText("Check");
					}

					ADDSettingOnClick(current, i);
					#endregion
					break;
                default:
                    break;
            }
        }

        // Only the ball panel stays visible after building and gets its affordability pass now.
        // The others hide until opened, and their OnEnable refreshes them then.
        if (_ID == 1)
        {
            NewUpdateBallItemInfo();//调用Update更新Item的状态，根据之前存储的数据 设置Item的状态
        }
        else
        {
            gameObject.SetActive(false);
        }

        ReSetContentPos();
    }

    public void ReSetContentPos()
    {//滚动列表设置归位
        // The conditional mixes int and float, so both branches are float and nothing is
        // truncated. The booster panel gives (8 + 1) / 2 * 340 = 1530. A ball panel with a
        // 1020-wide body gives (26 - 3) / 2 * 340 = 3910.
        float posX = (_ID == 0 ? (GetTypeCount() + 1) : (GetTypeCount() - GameMain.uiMain._BottomPanelBody.rect.width / _ItemWidth)) / 2 * _ItemWidth;
        _Content.anchoredPosition = new Vector2(posX, _Content.anchoredPosition.y);
    }
    #endregion

    #region booster

    private void ADDBoostersOnClick(UIBottomPanelItem currentitem, int index)
    {
        // Every listener plays the button sound after the handler, whether or not the click bought
        // anything.
        currentitem.m_ItemButton.onClick.AddListener(delegate
        {
            BoostersOnClick(index);
			GameMain.instance.PlayButtonAudio();
		});
    }

	private void BoostersOnClick(int index)
    {
        // Rows 0 and 4 show a rewarded video, and the reward is granted only inside the callback.
        // Every callback clears m_ADSPlaying when it finishes.
        if (index == 0||index ==4)
		{
            if (index == 4)
            {
                UnityADSClass.m_Instance.NewShowVideoADS(delegate
                {
                    // Adds GainInfo[3].value to the running power time and resets
                    // temporaryMultiple to 1 before the multiple panel is redrawn.
                    userdata.PowerDoubleTime += GameResInfo.instance.GainInfo[3].value;
                    userdata.temporaryMultiple = 1;
                    GameMain.uiMain.UpdateMultiplePanel();
                    UnityADSClass.m_Instance.m_ADSPlaying = false;
                   //point_eventl
                   GameAnalyticsSDK.GameAnalytics.NewDesignEvent("click_buff_reward : " + GameMain.instance.GetLevelInterval(userdata.level));
                }, null);
            }
            if (index == 0)
            {

                GameAnalyticsSDK.GameAnalytics.NewDesignEvent("click_fastcash_behave");

                UnityADSClass.m_Instance.NewShowVideoADS(delegate
                {
                    //point_collect
                    GameAnalyticsSDK.GameAnalytics.NewDesignEvent("click_fastcash : ADSType-2");

                    // 7200 seconds is the two-hour cooldown that the init code and
                    // UpdateGameLanguage check. The payout is total ball damage * 2 * 7200, e.g.
                    // damage 50 gives 720000 before normalizing.
                    userdata.m_InComeDelay = 7200f;

                    //特效sstiti 增加金钱
                    GameMain.worldRoot.StartGoldEffectOBJ(30, Vector2.zero, GameMain.uiMain._AssetsImage.transform.position, true);

                    float gold = GameMain.worldRoot.StatisticsBallDamage() * 2 * 7200f;
                    int goldindex = GameMain.worldRoot.totalDamageIndex;

                    // GetIndex must read the raw gold before AsFloat rewrites it, so these two
                    // lines must stay in this order.
                    goldindex = MathfExpand.GetIndex(gold, goldindex);
                    gold = MathfExpand.AsFloat( gold);

                    // The animation is started with the old balance before userdata.gold changes,
                    // so it runs from the previous total to the new one.
                    GameMain.uiMain.LerpChangeGold(userdata.gold, userdata.goldIndex, gold, goldindex, 3f);

                    // ADD returns only the value; the matching index is left in
                    // MathfExpand.ADDIndex and is read on the next line.
                    userdata.gold = MathfExpand.ADD(userdata.gold, userdata.goldIndex, gold, goldindex);

                    userdata.goldIndex = MathfExpand.ADDIndex;

                    // Both ball panels are refreshed because the gold gain can make upgrades on
                    // either one affordable.
                    GameMain.uiMain.GetBallPanel().NewUpdateBallItemInfo();

                    GameMain.uiMain.GetBigBallPanel().NewUpdateBigBallItemInfo();

                    GameMain.uiMain.UpdateTopPanelInfo();

                    UnityADSClass.m_Instance.m_ADSPlaying = false;
                }, null);

            }
        }

        // Rows 5 to 7: when gameGold covers the price, it is deducted, currentMultiple rises by
        // the ShopInfo multiple, and the data is saved. The displays refresh even when nothing was
        // bought.
        if (index > 4 && index < 8)
        {
            if (userdata.gameGold >= GameResInfo.instance.ShopInfo[index + 6].price)
            {
                userdata.gameGold -= GameResInfo.instance.ShopInfo[index + 6].price;
                userdata.currentMultiple += GameResInfo.instance.ShopInfo[index + 6].multiple;
                userdata.SaveAsync();
            }
            GameMain.uiMain.UpdateGameGold();
            //更新xtitle
            GameMain.uiMain.UpdateMultiplePanel();
        }

        if (index > 0 && index < 4)
        {
            // Rows 1 to 3 also need some ball damage. The payout, damage * 2 * ShopInfo multiple,
            // goes to the collect mask instead of straight into userdata.gold.
            if (userdata.gameGold >= GameResInfo.instance.ShopInfo[index + 6].price && GameMain.worldRoot.StatisticsBallDamage() > 0)
            {
                userdata.gameGold -= GameResInfo.instance.ShopInfo[index + 6].price;

                Debug.LogError(index);
                GameMain.uiMain._CollectMask.m_ShopIndex = index;
                float gold = GameMain.worldRoot.StatisticsBallDamage() * 2 * GameResInfo.instance.ShopInfo[index + 6].multiple;
                // AsForFloat leaves the exponent in MathfForIndex, and the collect mask gets that
                // pair; the world's totalDamageIndex stays as it is.
                gold = MathfExpand.AsForFloat(gold, GameMain.worldRoot.totalDamageIndex);
                int goldIndex = MathfExpand.MathfForIndex;
                GameMain.uiMain._CollectMask.m_ShopGold = gold;
                GameMain.uiMain._CollectMask.m_ShopGoldIndex = goldIndex;

                GameMain.uiMain.SwitchCollectMask(true,true);
            }
            GameMain.uiMain.UpdateGameGold();
        }
    }

    #endregion

    #region ball

    private void ADDBallOnClick(UIBottomPanelItem currentitem, int index)
    {
        currentitem.m_ItemButton.onClick.AddListener(delegate
        {
            BallOnClick(index);
            GameMain.instance.PlayButtonAudio();
        });
    }

    public void BallOnClick(int index)
    {
        //判断激活
        if (index == 0)
        {//自动点击
            // Each video adds GainInfo[0].value to AutoATKTime and turns on auto tap in the world.
            UnityADSClass.m_Instance.NewShowVideoADS(delegate
            {
                userdata.AutoATKTime += GameResInfo.instance.GainInfo[0].value;
                GameMain.worldRoot.AutoTap(true);
                GameAnalyticsSDK.GameAnalytics.NewDesignEvent("click_buff_click : " + GameMain.instance.GetLevelInterval(userdata.level));
                UnityADSClass.m_Instance.m_ADSPlaying = false;
            }, null);
        }
        else
        {
            // The deducting branch runs only when Compare says gold covers the row's cost. The new
            // index is read from MathfExpand.MathfSUBIndex after the subtraction.
            if (MathfExpand.Compare(userdata.gold, userdata.goldIndex, userdata.currentBallCost[index], userdata.currentBallCostIndex[index]))
            {//合成  //Unity中不用判断关键
                //扣除金额
                userdata.gold = MathfExpand.SUB(userdata.gold, userdata.goldIndex, userdata.currentBallCost[index], userdata.currentBallCostIndex[index]);

                userdata.gold = MathfExpand.CheckNum(userdata.gold, userdata.goldIndex);
                userdata.goldIndex = MathfExpand.MathfSUBIndex;

                // First purchase: spawn the ball with base stats from BallBodyData, make it the
                // current ball for this row, copy its stats into userdata and clear unlockBall.
                // Later purchases only level up.
                if (userdata.unlockBall[index])
                {
                    BallBody temporaryBall = Instantiate(GameMain.instance._BallBody,Vector3.zero,Quaternion.identity);

                    temporaryBall.transform.parent = GameMain.worldRoot._BallList.transform;

                    temporaryBall._Sprite.sprite = GetBallSprite(index);

                    temporaryBall._BallID = index;

                    //速度系数会作用到
                    temporaryBall._Force = GameResInfo.instance.BallBodyData[index].speed;

                    temporaryBall._Damage = GameResInfo.instance.BallBodyData[index].damage;
                    temporaryBall._DamageIndex = GameResInfo.instance.BallBodyData[index].damageindex;
                    temporaryBall._Cost = GameResInfo.instance.BallBodyData[index].cost;
                    temporaryBall._CostIndex = GameResInfo.instance.BallBodyData[index].costindex;

                    temporaryBall.UpdateBallInfo();

                    // Replaces whatever ball was stored for this row in the world's current-ball
                    // list.
                    GameMain.worldRoot._CurrentBallList[index] = temporaryBall;//将当前的球设置为最新的球

                    //修改使用解锁球的信息储存
                    userdata.currentBallDamage[index] = temporaryBall._Damage;
                    userdata.currentBallDamageIndex[index] = temporaryBall._DamageIndex;
                    userdata.currentBallCost[index] = temporaryBall._Cost;
                    userdata.currentBallCostIndex[index] = temporaryBall._CostIndex;
                    userdata.unlockBall[index] = false;

                    //修改当前球的信息
                    {
						// The row is updated by hand here, because NewUpdateBallItemInfo below
						// only runs after the free-offer check.
						m_ItemList[index].m_ItemBut_LevelUpImage.sprite = _LevelUpImage;
						m_ItemList[index].m_ItemBut_LevelUpImage.color = m_YellowColor;
						m_ItemList[index].m_ItemBut_Text.color = Color.white;

						m_ItemList[index]._ItemLevelText.gameObject.SetActive(true);

						m_ItemList[index]._ItemLevelText.text = "Level" + userdata.currentBallLevel[index];
						m_ItemList[index]._ItemDamageText.color = m_ItemList[index]._StartColor;
						m_ItemList[index]._ItemDamageText.text = GameMain.instance.GetCompanyStr(userdata.currentBallDamage[index], userdata.currentBallDamageIndex[index]);
						m_ItemList[index].m_ItemBut_Text.text = GameMain.instance.GetCompanyStr(userdata.currentBallCost[index], userdata.currentBallCostIndex[index]);

						if (index == 1)
						{
							if (userdata.currentBallLevel[index] == 1)
							{
								m_ItemList[index]._FreeText.text = "Touch To\nUpgrade";
							}
						}
					}
					// The save follows the unlockBall change, so the bought state is stored
					// together with the copied stats.
					userdata.SaveAsync();
                }
                else
                {//球升级
                    NewBallItemLevelUp(index);
                }
            }

            // Runs after any purchase attempt, even one that bought nothing. If the owned ball's
            // next cost is now out of reach and GameMain allows it, the row gets a free "Lv +5"
            // offer. The flag is cleared, the one-minute timer starts, and the row is remembered
            // in uiMain.m_BallFreeItem.
            if (!MathfExpand.Compare(userdata.gold, userdata.goldIndex, userdata.currentBallCost[index], userdata.currentBallCostIndex[index]) && !userdata.unlockBall[index] && GameMain.instance.BallADSFreeLevelUp())
            {
                m_ItemList[index]._FreeButton.gameObject.SetActive(true);
                m_ItemList[index]._FreeButton_Text.text = "  Lv +5";
                m_ItemList[index]._IsFree = true;
                GameMain.instance.m_BallADSFreeLevelUp = false;
                GameMain.instance.m_OneMinAction.Start();

				GameMain.uiMain.m_BallFreeItem = m_ItemList[index];
				
				GameAnalyticsSDK.GameAnalytics.NewDesignEvent("adlvup_appear");
            }

            // A full pass keeps every row's button state in line with the gold left after this
            // click.
            NewUpdateBallItemInfo();

            GameMain.uiMain.UpdateTopPanelInfo();
        }
    }

    public void NewBallItemLevelUp(int index)
    {
        // The world level-up updates the userdata level, damage and cost arrays, so the row texts
        // read them only afterwards.
        GameMain.worldRoot.BallLevelUp(index);

        //设置Ball的标签
        m_ItemList[index]._ItemLevelText.text = "Level" + userdata.currentBallLevel[index];
        m_ItemList[index]._ItemDamageText.text = GameMain.instance.GetCompanyStr(userdata.currentBallDamage[index], userdata.currentBallDamageIndex[index]);
        m_ItemList[index].m_ItemBut_Text.text = GameMain.instance.GetCompanyStr(userdata.currentBallCost[index], userdata.currentBallCostIndex[index]);

        //球的第二个
        if (index == 1)
        {
            //设置第二个买球的Mask提示
            if (userdata.currentBallLevel[index] == 1)
            {
                // Row 1 keeps its hint mask only while the ball is at level 1.
                m_ItemList[index]._FreeMask.SetActive(true);
                m_ItemList[index]._FreeText.text = "Touch To\nUpgrade";
            }
            else
            {
                m_ItemList[index]._FreeMask.SetActive(false);
            }
        }
    }

    public void NewUpdateBallItemInfo()
    {
        // Starts at 1 because ball row 0 is the ad row with no cost. The loop runs over
        // m_ItemList, so it does real work only on the ball panel.
        for (int i = 1; i < m_ItemList.Count; i++)
        {
            if (MathfExpand.Compare(userdata.gold, userdata.goldIndex, userdata.currentBallCost[i], userdata.currentBallCostIndex[i]))
            {//金额充足的情况下 设置
                if (m_ItemList[i].m_ItemButton.interactable == false)
                {//每次重复设置会导致 取色器调用太多
                    m_ItemList[i].m_ItemButton.interactable = true;
                }

                // Bought balls always show the level-up sprite. Unbought ones show the unlock
                // sprite when affordable and the lock sprite when not; colours follow
                // affordability alone.
                if (!userdata.unlockBall[i])
                {
                    m_ItemList[i].m_ItemBut_LevelUpImage.sprite = _LevelUpImage;
                }
                else
                {
                    m_ItemList[i].m_ItemBut_LevelUpImage.sprite = _UnLockImage;
                }

                m_ItemList[i].m_ItemBut_LevelUpImage.color = m_YellowColor;
                m_ItemList[i].m_ItemBut_Text.color = m_ItemList[i].m_TextColor;
            }
            else
            {
                if (m_ItemList[i].m_ItemButton.interactable == true)
                {
                    m_ItemList[i].m_ItemButton.interactable = false;
                }

                if (!userdata.unlockBall[i])
                {
                    m_ItemList[i].m_ItemBut_LevelUpImage.sprite = _LevelUpImage;
                }
                else
                {
                    m_ItemList[i].m_ItemBut_LevelUpImage.sprite = _LockImage;
                }

                m_ItemList[i].m_ItemBut_LevelUpImage.color = m_ButtonDisColor;
                m_ItemList[i].m_ItemBut_Text.color = m_ButtonDisColor;
            }

            // Unbought rows hide their level and tint the damage text with the level text colour;
            // bought rows restore _StartColor.
            m_ItemList[i]._ItemLevelText.gameObject.SetActive(!userdata.unlockBall[i]);
            m_ItemList[i]._ItemDamageText.color = userdata.unlockBall[i] ? m_ItemList[i]._ItemLevelText.color : m_ItemList[i]._StartColor;
            m_ItemList[i]._ItemLevelText.text = "Level" + userdata.currentBallLevel[i];
            m_ItemList[i]._ItemDamageText.text = GameMain.instance.GetCompanyStr(userdata.currentBallDamage[i], userdata.currentBallDamageIndex[i]);
            m_ItemList[i].m_ItemBut_Text.text = GameMain.instance.GetCompanyStr(userdata.currentBallCost[i], userdata.currentBallCostIndex[i]);

        }
	}

	#endregion

	#region NewPerstige

    private void ADDBigBallOnClick(UIBottomPanelItem currentitem, int index)
	{
		currentitem.m_ItemButton.onClick.AddListener(delegate
		{
			BigBallOnClick(index);
            GameMain.instance.PlayButtonAudio();
        });
	}

    private void BigBallOnClick(int index)
    {
        // A big ball waiting to be unlocked, once its level is reached, opens the prestige tips
        // panel for this row. The first such click also closes the tips, and the counter goes up
        // on every click.
        if (userdata.level >= GameResInfo.instance.BigBallBodyData[index].needlevel && userdata.unlockBigBall[index])
        {
           
            GameMain.uiMain._PerstigeTipsPanel.m_Index = index;
            GameMain.uiMain.SwitchPerstigeTipsPanel(true);

            if (userdata.m_PrestigeTipsIndex == 0)
            {
                GameMain.uiMain.m_Tips.CloseTips();
            }
            userdata.m_PrestigeTipsIndex++;
            GameMain.uiMain.m_PrestigeTipsRed.SetActive(false);

        }

        // An already unlocked big ball is upgraded when gold covers its cost, using the same
        // subtract-then-read-index sequence as the ball panel.
        if (!userdata.unlockBigBall[index] && MathfExpand.Compare(userdata.gold, userdata.goldIndex, userdata.currentBigBallCost[index], userdata.currentBigBallCostIndex[index]))
        {
            //扣除金额
            userdata.gold = MathfExpand.SUB(userdata.gold, userdata.goldIndex, userdata.currentBigBallCost[index], userdata.currentBigBallCostIndex[index]);

            userdata.gold = MathfExpand.CheckNum(userdata.gold, userdata.goldIndex);
            userdata.goldIndex = MathfExpand.MathfSUBIndex;

            NewBigBallItemLevelUp(index);
        }

        // Same free-offer rule as BallOnClick, but it grants "Lv +1" and is tracked in
        // uiMain.m_BigBallFreeItem.
        if (!MathfExpand.Compare(userdata.gold, userdata.goldIndex, userdata.currentBigBallCost[index], userdata.currentBigBallCostIndex[index]) && !userdata.unlockBigBall[index] && GameMain.instance.BallADSFreeLevelUp())
        {
            m_ItemList[index]._FreeButton.gameObject.SetActive(true);
            m_ItemList[index]._FreeButton_Text.text = "  Lv +1";
            m_ItemList[index]._IsFree = true;
            GameMain.instance.m_BallADSFreeLevelUp = false;
            GameMain.instance.m_OneMinAction.Start();

            GameMain.uiMain.m_BigBallFreeItem = m_ItemList[index];

			GameAnalyticsSDK.GameAnalytics.NewDesignEvent("adlvup_appear");
		}

        NewUpdateBigBallItemInfo();

        GameMain.uiMain.UpdateTopPanelInfo();

        GameMain.uiMain.CheckmPrestigeTips();
    }

    public void NewBigBallItemLevelUp(int index)
    {
        // The world level-up changes the userdata big-ball arrays that the labels below read.
        GameMain.worldRoot.BigBallLevelUp(index);

        //设置Ball的标签
        m_ItemList[index]._ItemLevelText.text = "Level" + userdata.currentBigBallLevel[index];
        m_ItemList[index]._ItemDamageText.text = GameMain.instance.GetCompanyStr(userdata.currentBigBallDamage[index], userdata.currentBigBallDamageIndex[index]);
        m_ItemList[index].m_ItemBut_Text.text = GameMain.instance.GetCompanyStr(userdata.currentBigBallCost[index], userdata.currentBigBallCostIndex[index]);

    }

    public void NewUpdateBigBallItemInfo()
    {
        // Starts at 0: prestige rows have no ad row.
        for (int i = 0; i < m_ItemList.Count; i++)
        {
            if (!userdata.unlockBigBall[i])
            {
                m_ItemList[i].m_ItemBut_LevelUpImage.sprite = _LevelUpImage;

                // The arguments are reversed from the ball panel: the button is disabled when
                // Compare(cost, gold) holds.
                if (MathfExpand.Compare(userdata.currentBigBallCost[i], userdata.currentBigBallCostIndex[i], userdata.gold, userdata.goldIndex))
                {

                    m_ItemList[i].m_ItemButton.interactable = false;

                    m_ItemList[i].m_ItemBut_LevelUpImage.color = m_ButtonDisColor;
                    m_ItemList[i].m_ItemBut_Text.color = m_ButtonDisColor;
                }
                else
                {
                    m_ItemList[i].m_ItemButton.interactable = true;
                    m_ItemList[i].m_ItemBut_LevelUpImage.color = m_YellowColor;
                    m_ItemList[i].m_ItemBut_Text.color = Color.white;

                }
            }
            else
            {//如果解锁球了

                // Rows waiting to be unlocked depend on player level, not gold: enabled with the
                // unlock sprite at or above needlevel, otherwise locked and grey.
                if (userdata.level >= GameResInfo.instance.BigBallBodyData[i].needlevel)
                {
                    m_ItemList[i].m_ItemButton.interactable = true;
                    m_ItemList[i].m_ItemBut_LevelUpImage.sprite = _UnLockImage;
                    m_ItemList[i].m_ItemBut_LevelUpImage.color = m_YellowColor;
                    m_ItemList[i].m_ItemBut_Text.color = Color.white;
                }
                else
                {
                    m_ItemList[i].m_ItemButton.interactable = false;
                    m_ItemList[i].m_ItemBut_LevelUpImage.sprite = _LockImage;
                    m_ItemList[i].m_ItemBut_LevelUpImage.color = m_ButtonDisColor;
                    m_ItemList[i].m_ItemBut_Text.color = m_ButtonDisColor;
                }
            }
        }
    }
    #endregion

    #region shop
    private void ADDShopOnClick(UIBottomPanelItem currentitem, int index)
    {
        currentitem.m_ItemButton.onClick.AddListener(delegate
        {
            ShopOnClick(currentitem, index);
            GameMain.instance.PlayButtonAudio();
        });
    }

    private void ShopOnClick(UIBottomPanelItem item, int index)
    {//IAP购买
        // Rows 0 and 2 and up are in-app purchases; row 1 is a rewarded video.
        if (index < 2)
        {
            if (index == 0)
            {
                // Product 0 is remove-ads. Only callback type 1 sets removeADS and disables this
                // row's button.
                GameController.instance.m_Purchaser.DoIapPurchase(0, (type) =>
                {
                    if (type == 1)
                    {
                        userdata.removeADS = true;
                        item.m_ItemButton.interactable = false;
                        GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("click_remove_ads : " + GameMain.instance.GetLevelInterval(userdata.level));

                    }
                });
            }
            else
            {//假数据 广告 Free gold 
                // Each video grants 4 gameGold, uses one free claim and restarts the 43200-second
                // (12-hour) refresh timer. The shop button is then redrawn, and it stays enabled
                // only while claims remain and a video is available.
                UnityADSClass.m_Instance.NewShowVideoADS(delegate
                {
                    // The lerp data is captured before gameGold is raised, so the collect panel
                    // counts from the old value to the old value + 4.
                    GameMain.uiMain._CollectMask.SaveGameGoldLerpData(UserData.instance.gameGold, UserData.instance.gameGold + 4, 4);
                    GameMain.uiMain._CollectMask.OpenPanel(2);
                    UserData.instance.currentfreeCount--;
                    UserData.instance.freeRefreshTime = 43200;
                    UserData.instance.gameGold += 4;

                    if (UserData.instance.currentfreeCount > 0)
                    {
                        GameMain.uiMain.GetShopPanel().FreeDiamondOpen();
                    }
                    else
                    {
                        GameMain.uiMain.GetShopPanel().FreeDiamondClose();
                    }

                    GameMain.uiMain.GetShopPanel().m_FreeGameGoldItem.m_ItemButton.interactable = UserData.instance.currentfreeCount == 0 ? false : UnityADSClass.m_Instance.m_HasVideoADS;
					//point_ad
					GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("click_free_diamond : " + GameMain.instance.GetLevelInterval(UserData.instance.level));
                  
                    UnityADSClass.m_Instance.m_ADSPlaying = false;
                }, null);
            }
        }
        else
        {//IAP 购买
            // m_ADSPlaying is raised for the purchase and lowered in the callback whatever the
            // result. Shop row index maps to product index - 1 and ShopInfo[index - 2], e.g. row 3
            // is product 2 and ShopInfo[1].
            UnityADSClass.m_Instance.m_ADSPlaying = true;
            GameController.instance.m_Purchaser.DoIapPurchase(index - 1, (type) =>
            {
                //status 0 购买失败 1成功 2点击
                if (type == 1)
                {
                    //buy diamond
                    GameMain.uiMain._CollectMask.SaveGameGoldLerpData(userdata.gameGold, userdata.gameGold + GameResInfo.instance.ShopInfo[index - 2].multiple, GameResInfo.instance.ShopInfo[index - 2].multiple);
                    GameMain.uiMain._CollectMask.OpenPanel(2);
                    userdata.gameGold += GameResInfo.instance.ShopInfo[index - 2].multiple;
					GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "Diamond", GameResInfo.instance.ShopInfo[index- 2].multiple, "Consumable", "Diamond" + GameResInfo.instance.ShopInfo[index - 2].multiple);
					//point_collect
					GameAnalyticsSDK.GameAnalytics.NewDesignEvent("buy_event : Type-Diamond"+ GameResInfo.instance.ShopInfo[index - 2].multiple+" : "+ GameMain.instance.GetLevelInterval(userdata.level));
				}
                // Sent after every purchase callback, carrying the ShopInfo price text and the raw
                // status.
                UnityADSClass.m_Instance.ToAndroidMessage("{\"type\":\"purchase\",\"price\":" + GameResInfo.instance.ShopInfo[index - 2].pricetext + ",\"status\" :" + type + "}");
                UnityADSClass.m_Instance.m_ADSPlaying = false;
            });
        }
    }
    #endregion

    #region setting
    private void ADDSettingOnClick(UIBottomPanelItem currentitem, int index)
    {
        currentitem.m_ItemButton.onClick.AddListener(delegate {
            SettingOnClick(index);
            GameMain.instance.PlayButtonAudio();
        });
    }

    private void SettingOnClick(int index)
    {
        // Row 1 toggles audio and redraws its label and icon. Row 2 opens the EU agreement panel.
        // Row 0 has no effect here, since its button is hidden in favour of the dropdown.
        if (index == 1)
        {
            userdata.audio = !userdata.audio;

            m_ItemList[index].m_ItemBut_Text.text = GameMain.instance.GetSwtichAuidoText(userdata.audio);

            m_ItemList[index]._ItemImage.sprite = GetAudioSprite(userdata.audio);
        }
        else if (index == 2)
        {
            GameMain.uiMain.EUAgreement.SetActive(true);
        }
    }

    #endregion

    #region PublicPart

    /// <summary>
    /// Shows the available state: normal colour, start sprite, 65x80 and "remaining/total".
    /// FreeDiamondClose shows the countdown state with the grey 80x80 sprite.
    /// </summary>
    public void FreeDiamondOpen()
    {
        m_FreeGameGoldItem.m_ItemBut_LevelUpImage.color = m_FreeGameGoldItem.m_TextColor;
        m_FreeGameGoldItem.m_ItemBut_LevelUpImage.sprite = GameMain.uiMain.m_FreeDStartImage;
        m_FreeGameGoldItem.m_ItemBut_LevelUpImage.rectTransform.sizeDelta = new Vector2(65, 80);

        m_FreeGameGoldItem.m_ItemBut_Text.text = userdata.currentfreeCount + "/" + userdata.freeCount;
    }

    public void FreeDiamondClose()
    {
        m_FreeGameGoldItem.m_ItemBut_LevelUpImage.color = Color.gray;
        m_FreeGameGoldItem.m_ItemBut_LevelUpImage.sprite = GameMain.uiMain.m_FreerChangeImage;
        m_FreeGameGoldItem.m_ItemBut_LevelUpImage.rectTransform.sizeDelta = new Vector2(80, 80);
        m_FreeGameGoldItem.m_ItemBut_Text.text = GameMain.instance.FloatInHMS(userdata.freeRefreshTime);
    }

    private void DropdownValueChanged(Dropdown change, UIBottomPanelItem changeItem)
    {//设置界面修改语言
        // The dropdown value serves as the saved language index and, cast, as the GameLanguage
        // value, so the option order must follow that enum.
        userdata.currentGameLanguage = change.value;

        GameMain.instance._CurrentGameLanguage =(GameLanguage) change.value;

        changeItem._ItemImage.sprite = GetLanguageSprite(change.value);

        GameMain.uiMain.UpdateGameLanguage();
    }

    /// <summary>
    /// Row counts per panel. The userdata arrays and GameResInfo tables indexed by row must be at
    /// least this long.
    /// </summary>
    private int GetTypeCount()
    {
        switch (_ID)
        {
            case 0:
                return 8;
            case 1:
                return 26;
            case 2:
                return 5;
            case 3:
                return 9;
            case 4:
                return 3;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Rewrites the language-dependent texts on existing rows without rebuilding them.
    /// </summary>
    public void UpdateGameLanguage()
    {
        for (int i = 0; i < GetTypeCount(); i++)
        {
            switch (_ID)
            {
                case 0:
                    {
                        // Only the ad rows 0 and 4 are relabelled. Row 0's button shows its lock
                        // time while m_InComeDelay runs; row 4's follows PowerDoubleTime.
                        if (i == 0 || i == 4)
                        {
                            m_ItemList[i]._ItemNameText.text = GetBoostersName(i);
                            // Row 0 shows its countdown while the cooldown runs, otherwise
                            // "Boost". Row 4 shows "Extend" while power time runs, otherwise
                            // "Boost".
                            m_ItemList[i].m_ItemBut_Text.text = (i == 0 && userdata.m_InComeDelay > 0) ? GameMain.instance.FloatInHMS(userdata.m_InComeDelay)
                                : GameMain.instance.GetGameLanguageText((i == 4 && userdata.PowerDoubleTime > 0) ? "Extend" : "Boost");
                        }
                    }
                    break;
                case 1:
                    m_ItemList[i]._ItemNameText.text = GetBallName(i);
                    break;
                case 2:
                    m_ItemList[i]._ItemNameText.text = GetBigBallName(i);
                    break;
                case 3:
                    {
                        // Shop names and Extra badges are redrawn; prices and counters are left
                        // alone.
                        m_ItemList[i]._ItemNameText.text = GetShopItemName(i);
                        if (i > 1)
                        {//设置Extra
                            m_ItemList[i].m_ExtraText.text = GameMain.instance.GetGameLanguageText("EXtra") + " " + (GameResInfo.instance.ShopInfo[i - 2].multiple / 2);
                        }
                    }
                    break;
                case 4:
                    {
                        if (i == 0)
                        {//add dropdown
                            m_ItemList[i]._ItemNameText.text = GameMain.instance.GetGameLanguageText("Language");
                        }
                        else if (i == 1)
                        {//Music
                            m_ItemList[i]._ItemNameText.text = GameMain.instance.GetGameLanguageText("Mute");
                            m_ItemList[i].m_ItemBut_Text.text = GameMain.instance.GetSwtichAuidoText(userdata.audio);
                        }
                        else if (i == 2)
                        {//Search
                            m_ItemList[i]._ItemNameText.text = GameMain.instance.GetGameLanguageText("Privacy");
                            m_ItemList[i].m_ItemBut_Text.text = GameMain.instance.GetGameLanguageText("Check");
                        }

                    }
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Redraws one prestige row as unlocked and upgradable: colours follow affordability and the
    /// level text is shown. The button's interactable state is not changed.
    /// </summary>
    public void UpdatePrestigeItemComponent(int index)
    {//只变更按钮的状态
        m_ItemList[index].m_ItemBut_LevelUpImage.sprite = _LevelUpImage;
        if (MathfExpand.Compare(userdata.gold, userdata.goldIndex, userdata.currentBigBallCost[index], userdata.currentBigBallCostIndex[index]))
        {
            m_ItemList[index].m_ItemBut_LevelUpImage.color = m_YellowColor;
            m_ItemList[index].m_ItemBut_Text.color = Color.white;
        }
        else
        {
            m_ItemList[index].m_ItemBut_LevelUpImage.color = m_ButtonDisColor;
            m_ItemList[index].m_ItemBut_Text.color = m_ButtonDisColor;
        }

        m_ItemList[index]._ItemLevelText.gameObject.SetActive(true);
        m_ItemList[index]._ItemLevelText.text = "Level" + userdata.currentBigBallLevel[index];
        m_ItemList[index]._ItemDamageText.color = m_ItemList[index]._StartColor;
        m_ItemList[index]._ItemDamageText.text = GameMain.instance.GetCompanyStr(userdata.currentBigBallDamage[index], userdata.currentBigBallDamageIndex[index]);
        m_ItemList[index].m_ItemBut_Text.text = GameMain.instance.GetCompanyStr(userdata.currentBigBallCost[index], userdata.currentBigBallCostIndex[index]);
    }

    /// <summary>
    /// Resets userdata and the world first, so the refreshes below read the new-game values.
    /// </summary>
    public void CreateNewGame()
    {
        userdata.CreateNewGame();

        GameMain.worldRoot.CreateNewGame();//目标产生球干掉小球移动位置

		// Any pending free level-up offer on either ball panel is withdrawn and its reference
		// cleared.
		if (GameMain.uiMain.m_BallFreeItem != null)
		{
			GameMain.uiMain.m_BallFreeItem._IsFree = false;
			GameMain.uiMain.m_BallFreeItem._FreeButton.gameObject.SetActive(false);
            GameMain.uiMain.m_BallFreeItem._FreeMask.SetActive(false);
            GameMain.uiMain.m_BallFreeItem = null;
		}

		if (GameMain.uiMain.m_BigBallFreeItem != null)
		{
			GameMain.uiMain.m_BigBallFreeItem._IsFree = false;
			GameMain.uiMain.m_BigBallFreeItem._FreeButton.gameObject.SetActive(false);
            GameMain.uiMain.m_BigBallFreeItem._FreeMask.SetActive(false);
            GameMain.uiMain.m_BigBallFreeItem = null;
		}

		GameMain.uiMain.UpdateTopPanelInfo();//重置底栏信息

		// Reached through GetBallPanel and GetBigBallPanel, so this works from whichever panel
		// instance runs it.
		GameMain.uiMain.GetBallPanel().NewUpdateBallItemInfo();
		// A new game puts ball row 1 back to its first-purchase hint, "Tap Here".
		GameMain.uiMain.GetBallPanel().m_ItemList[1]._FreeMask.SetActive(true);
		GameMain.uiMain.GetBallPanel().m_ItemList[1]._FreeText.text = "Tap Here";
		GameMain.uiMain.GetBigBallPanel().NewUpdateBigBallItemInfo();
    }

    #endregion

}
