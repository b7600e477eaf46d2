/*
 * Connects the game to an Android activity that loads and shows banner (type 0), interstitial
 * (type 1) and video (type 2) ads, and pays the in-game rewards tied to them. Requests go out
 * through MessageToAndroid, which calls a method on the UnityPlayer current activity. Replies come
 * back as JSON strings to receivedAdMsg. The availability flags, m_AdPlace and the pending
 * callbacks are shared state: ShowADS records the place of the ad it requests, and the later reply
 * uses that place to choose which reward method runs. Gold amounts are mantissa and index pairs
 * combined through MathfExpand and written to UserData.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using GameBasic;
using GameAnalyticsSDK;

public class UnityADSClass : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so if more than one instance exists, the last one to wake is the one
    /// used.
    /// </summary>
    public static UnityADSClass m_Instance; //单例

    /// <summary>
    /// ADS总开关
    /// </summary>
    public bool m_ADSPlaying;

    /// <summary>
    /// 广告是否准备好
    /// </summary>
    public bool m_HasBanner;
    /// <summary>
    /// Set from msgType 0 availability replies and cleared by ShowADS when that type is requested,
    /// so a shown ad counts as used until Android reports that another has loaded.
    /// </summary>
    public bool m_HasScreenADS;
    public bool m_HasVideoADS;

    /// <summary>
    /// Written by ShowADS and read when a msgType 1 or 2 reply arrives to pick the reward handler;
    /// the callback-based methods pass -1, which matches no case, so only their callbacks run.
    /// </summary>
    public int m_AdPlace;

    //播放视频成功的回调
    System.Action m_NotADSCallBack;
    /// <summary>
    /// Retry timer for the banner, created when Android reports no banner loaded and ticked from
    /// Update; its action sets this field back to null, so Update stops ticking it once it has run.
    /// </summary>
    TimedAction m_BannerAction=null;

    /// <summary>
    /// Set by NewShowVideoADS, NewShowInteritals and ShowVedioOrInteritals, and set to null by
    /// ShowADSAndReward, so a reward-place ad never runs callbacks left over from an earlier
    /// request.
    /// </summary>
    UnityAction m_SuccessCallBack;
    UnityAction m_FailureCallBack;

    void Awake()
    {
        // Published before anything else runs, so other objects can reach the ad bridge through
        // m_Instance from their own Start onward.
        m_Instance = this;
        if (GameController.instance.m_EditTest)
        {
            
        }
    }
   

    /// <summary>
    /// 开关DeBug信息
    /// </summary>
    public void OpenDeBug(string str)
    {
        // int.Parse throws on text that is not an integer; "0" turns debug output off and any
        // other integer turns it on.
        if(int.Parse(str)==0)
        {
            DeBug.m_OpenDeBug = false;
        }
        else
        {
            DeBug.m_OpenDeBug = true;
        }
    }

    public void ToAndroidMessage(string str)
    {
        // Forwards the string unchanged as the single argument of the activity's logEvent method.
        MessageToAndroid("logEvent", str);
    }
    /// <summary>
    /// The array elements become the separate Java arguments of the named activity method; the
    /// current activity is looked up again on every call.
    /// </summary>
    public void MessageToAndroid(string name, object[] message)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call(name, message);
    }
    public void MessageToAndroid(string name, string message)
    {
        //Call 单参
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // Wraps the single string in an array so the Java method receives exactly one argument.
        jo.Call(name, new object[] { message });
    }

    /// <summary>
    /// 显示广告
    /// </summary>
    public void ShowADS(int adType, int adPlace)
    {
        // Stored before the request is sent, because the Android reply carries only the ad type
        // and the place must be recovered from here.
        m_AdPlace = adPlace;
        m_ADSPlaying = true;
        // Marks the requested type as spent, so later availability checks see no ad of that type
        // until Android reports another has loaded.
        if (adType == 0)
        {
            m_HasBanner = false;
        }
        else if (adType == 1)
        {
            m_HasScreenADS = false;
        }
        else if (adType == 2)
        {
            m_HasVideoADS = false;
        }

        // The booster, auto-attack and free-gold buttons follow video availability; after a video
        // is requested the flag is false, so these buttons turn off while it plays. The free-gold
        // button also needs at least one free use left.
        if (!GameController.instance.m_EditTest)
        {
            GameMain.uiMain.GetBoostersPanel().m_PowerItem.m_ItemButton.interactable = m_HasVideoADS;
            GameMain.uiMain.GetBoostersPanel().m_Income.m_ItemButton.interactable = m_HasVideoADS;
            GameMain.uiMain.GetBallPanel().m_AutoATKItem.m_ItemButton.interactable = m_HasVideoADS;
            GameMain.uiMain.GetShopPanel().m_FreeGameGoldItem.m_ItemButton.interactable = (UserData.instance.currentfreeCount >= 1 )? m_HasVideoADS : false;
        }

     

        // Sends a payload such as {"adType":2,"adPlace":4} to the activity's showAds method.
        JSONObject jsonOb = new JSONObject();
        jsonOb.AddField("adType", adType);
        jsonOb.AddField("adPlace", adPlace);
        MessageToAndroid("showAds", jsonOb.ToString());
    }

    /// <summary>
    /// 展示广告并获得奖励 ,android回馈广告消失并返回奖励状态
    /// adPlace  :  1  强制广告
    /// adPlace  :  2  点击收获  
    ///  adPlace  :  3  倍增收益  
    /// adPlace  :  4  点击AD1   
    //  adPlace  :  5  点击AD2    
    //  adPlace  :  6  点击AD3    
    //  adPlace  :  7  点击钻石     
    //  adPlace  :  8  点击可收获金币  
    //  adPlace  :  9  宝箱奖励   
    /// </summary>
    public void ShowADSAndReward(int adPlace, Action notADSCallBack = null)
    {
        // Runs before any branch, so every request is logged with the current ad flags and network
        // state.
        DeBug.LogError("ReMoveADS : " + UserData.instance.removeADS +" ;  NotNetWork : " +GameController.instance.NotNetWork() +" ; m_HasVideoADS : " + m_HasVideoADS + " ; m_HasScreenADS : " + m_HasScreenADS + " ; adPlace : " + adPlace);
        m_NotADSCallBack = notADSCallBack;
        m_SuccessCallBack = null;
        m_FailureCallBack = null;
        // With ads removed, places 2, 8 and 9 skip the ad entirely and only the supplied callback
        // runs; no reward method runs here.
        if (UserData.instance.removeADS && (adPlace == 2 || adPlace == 8 || adPlace == 9))
        {
            if (notADSCallBack != null)
            {
                notADSCallBack();
            }
            return;
        }
        
            // In edit-test mode no ad is requested: each place gets its reward directly with
            // reward 1, as if a one-times interstitial had finished, and places 10 and 11 just run
            // the supplied callback.
            if (GameController.instance.m_EditTest)
            {
                switch (adPlace)
                {
                    case 2://点击收获
                        OfflineCollect(1, 1);
                        break;
                    case 3://倍增收获
                        OfflineCollectDouble(1);
                        break;
                    case 4://自动攻击
                        GetBuff(adPlace, 1);
                        break;
                    case 5://速度翻倍
                        GetBuff(adPlace, 1);
                        break;
                    case 6://增加临时加成
                        GetBuff(adPlace, 1);
                        break;
                    case 7://钻石获取
                        GetFreeDiamonds(1);
                        break;
                    case 8://主界面收获金币
                        CollectADSReward(2, 1);
                        break;
                    case 9://奖励金币翻倍
                        RamdomReward(1);
                        break;
                    case 10://金币不足 通过广告免费得到金币
                        notADSCallBack();
                        break;
                    case 11://奖励五倍
                        notADSCallBack();
                        break;
                }
                return;
            }
        
            // Without a network connection, only places 2, 8, 9 and 10 run the fallback callback;
            // any other place does nothing.
            if (GameController.instance.NotNetWork())
            {
                if (notADSCallBack != null && (adPlace == 2 || adPlace == 8 || adPlace == 9 || adPlace == 10))
                {
                    notADSCallBack();
                }
                return;
            }
      

        //记NOADS
        if (adPlace == 4 || adPlace == 5 || adPlace == 6|| adPlace == 7 || adPlace == 10 || adPlace == 101)
        {
            UserData.instance.version = DateTime.Now.ToString();
        }

        // A video is preferred for every place except 2. Example: place 4 with a video loaded
        // sends showAds with adType 2, and the buff is granted later in receivedAdMsg.
        if (m_HasVideoADS && adPlace != 2)
        {
            ShowADS(2, adPlace);
            return;
        }
        else if (m_HasScreenADS)
        {
            if (adPlace == 2 || adPlace == 8 || adPlace == 9)
            {
                ShowADS(1, adPlace);
                return;
            }
        }
        else
        {
            // Place 2 with neither a video nor an interstitial pays the offline gold once and
            // returns.
            if (adPlace == 2)
            {
                OfflineCollect(1, 1);
                return;
            }
        }

        // Only reached when at least one ad type is missing. Example: place 8 with no ads pays the
        // collect gold once and logs it as NoAD, while place 4 with only an interstitial loaded
        // matches no case and grants nothing.
        if (!m_HasScreenADS || !m_HasVideoADS)
        {
            switch (adPlace)
            {
                case 2://点击收获
                    OfflineCollect(1, 1);
                    break;
                case 8://收获金币
                    CollectADSReward(1, 1, true);
                    break;
                case 9://奖励金币
                    RamdomReward(1, true);
                    break;
                case 10://金币不足 通过广告免费得到金币
                    notADSCallBack();
                    GameAnalytics.NewDesignEvent("adlvup_click : ADSType-NoAD");
                    break;
                case 11://奖励五倍
                    notADSCallBack();
                    break;
            }
        }
    }

    /// <summary>
    /// Drives the banner retry timer; nothing else in this class needs a per-frame update.
    /// </summary>
    void Update()
    {
        if (m_BannerAction != null)
        {
            m_BannerAction.Update();
        }
    }

    /// <summary>
    /// 收到Android消息
    /// </summary>
    public void receivedAdMsg(string message)
    {
        // Every reply carries msgType and adType. Type 0 reports whether an ad has loaded, type 1
        // reports the result of a finished ad with a reward flag, and type 2 reports play status.
        JSONObject json = new JSONObject(message);
        int msgType = (int)json["msgType"].n;
        int adType = (int)json["adType"].n;
        if (msgType == 0)
        {
            int hasAd = (int)json["hasAd"].n;
            if (adType == 0)
            {
                if (hasAd == 0)
                {
                    m_HasBanner = false;
                    // When no banner has loaded, Android is asked again through isLoaded after the
                    // timer delay, using the same single-argument call as other messages.
                    m_BannerAction = new TimedAction(() =>
                    {
                        MessageToAndroid("isLoaded", "{\"adType\": 0}");
                        m_BannerAction = null;
                    }, 5f, 5f);
                }
                else if (hasAd == 1)
                {
                    m_HasBanner = true;
                    // A newly loaded banner is shown at once through ShowADS, which also sets
                    // m_AdPlace to 1, sets m_ADSPlaying and clears m_HasBanner.
                    ShowADS(0, 1);
                }

                Debug.LogError("Banner Is Ready? " + m_HasBanner);
            }
            else if (adType == 1)
            {
                if (hasAd == 0)
                {
                    m_HasScreenADS = false;
                }
                else if (hasAd == 1)
                {
                    m_HasScreenADS = true;
                }

                Debug.LogError("ScreenADS Is Ready? " + m_HasScreenADS);
            }
            else if (adType == 2)
            {
                if (hasAd == 0)
                {
                    m_HasVideoADS = false;
                    // The UI is touched only once GameMain, its UI root and the bottom panels
                    // exist, because availability replies can arrive before those are built.
                    if(GameMain.instance != null && GameMain.uiMain != null && GameMain.uiMain._BottomPanels.Count >0)
                    {
                        GameMain.uiMain.GetBoostersPanel().m_PowerItem.m_ItemButton.interactable = false;
                        GameMain.uiMain.GetBoostersPanel().m_Income.m_ItemButton.interactable = false;
                        GameMain.uiMain.GetBallPanel().m_AutoATKItem.m_ItemButton.interactable = false;
                        GameMain.uiMain.GetShopPanel().m_FreeGameGoldItem.m_ItemButton.interactable = (UserData.instance.currentfreeCount >= 1) ? m_HasVideoADS : false;
                    }
                }
                else if (hasAd == 1)
                {
                    m_HasVideoADS = true;

                    if (GameMain.instance != null && GameMain.uiMain != null)
                    {
                        if ( GameMain.uiMain._BottomPanels.Count > 0)
                        {
                            GameMain.uiMain.GetBoostersPanel().m_PowerItem.m_ItemButton.interactable = true;
                            // The income button is re-enabled only if its cooldown has run out,
                            // even though a video is now available.
                            GameMain.uiMain.GetBoostersPanel().m_Income.m_ItemButton.interactable = UserData.instance.m_InComeDelay <= 0;
                            GameMain.uiMain.GetBallPanel().m_AutoATKItem.m_ItemButton.interactable = true;
                            GameMain.uiMain.GetShopPanel().m_FreeGameGoldItem.m_ItemButton.interactable = (UserData.instance.currentfreeCount >= 1) ? m_HasVideoADS : false;
                        }

                        // The collect mask may not exist yet; the five-collect button is enabled
                        // without a check.
                        if (GameMain.uiMain._CollectMask != null)
                        {
                            GameMain.uiMain._CollectMask._DoubleGoldButton.interactable = true;
                        }


                        GameMain.uiMain.m_FiveCollectMask.m_FiveCollectButton.interactable = true;

                    }
                }
                Debug.LogError("VideoADS Is Ready? " + m_HasVideoADS);
            }
        }
        else if (msgType == 1)
        {
            // The reward flag is 1 when the ad counts as completed and any other value otherwise;
            // it is passed on to the reward methods, which treat 0 as no bonus.
            int reward = (int)json["reward"].n;
            if (reward == 1)
            {
                // The success and failure callbacks set by NewShowVideoADS, NewShowInteritals or
                // ShowVedioOrInteritals are cleared once this reply has run them.
                if (m_SuccessCallBack != null)
                { 
                    m_SuccessCallBack();
                }
            }
            else
            {
                if (m_FailureCallBack != null)
                {
                    m_FailureCallBack();
                }
            }
            m_SuccessCallBack = null;
            m_FailureCallBack = null;
            // Cleared before the reward is paid, so a reward handler that starts a new ad, such as
            // the x5 button from place 3, finds no ad marked as playing.
            m_ADSPlaying = false;
            switch (m_AdPlace)
            {
                case 1://强制广告
                    break;
                case 2://点击收获
                    // adType also serves as the gold multiplier: 1 for an interstitial and 2 for a
                    // video.
                    OfflineCollect(adType, reward);
                    break;
                case 3://倍增收益
                    OfflineCollectDouble(reward);
                    break;
                case 4://自动攻击
                    GetBuff(m_AdPlace, reward);
                    break;
                case 5://速度翻倍
                    GetBuff(m_AdPlace, reward);
                    break;
                case 6://增加临时加成倍数
                    GetBuff(m_AdPlace, reward);
                    break;
                case 7://钻石获取
                    GetFreeDiamonds(reward);
                    break;
                case 8://收获金币
                    CollectADSReward(adType, reward);
                    break;
                case 9://奖励金币翻倍
                    // A completed ad multiplies the chest gold by adType (2 for a video), as place 8
                    // does; otherwise the chest gold is paid once.
                    if (reward == 1)
                    {
                        BonusReward(adType);
                    }
                    else
                    {
                        RamdomReward(adType);
                    }
                    break;
                case 10://金币不足 通过广告免费得到金币
                    // The callback runs only for a completed ad; a skipped or failed one gives
                    // nothing for places 10 and 11.
                    if (m_NotADSCallBack != null&&reward != 0)
                    {
                        m_NotADSCallBack();
                    }
                    break;
                case 11://奖励五倍
                    if (m_NotADSCallBack != null && reward != 0)
                    {
                        m_NotADSCallBack();
                    }
                    break;
            }
        }
        else if (msgType == 2)
        {
            // Status 0 is the only status that clears m_ADSPlaying; status 1 sets it for any
            // non-banner ad.
            int adPlayStatus = (int)json["adPlayStatus"].n;
            int platform = (int)json["adPlatform"].n;
            if (adPlayStatus == 0)
            {
                // An interstitial reported with a platform value other than -1 pays the full
                // reward for places 2, 8 and 9 from this message, with reward fixed at 1.
                if (platform != -1 && adType == 1)
                {
                    if (m_AdPlace == 2)
                    {
                        OfflineCollect(adType, 1);
                    }
                    else if (m_AdPlace == 8)
                    {
                        CollectADSReward(adType, 1);
                    }
                    else if (m_AdPlace == 9)
                    {
                        RamdomReward(adType);
                    }
                }

                // Platform -1 pays the same way for any interstitial or video, except that place 9
                // is logged as a no-ad payout.
                if (platform == -1 && adType >= 1)
                {
                    if (m_AdPlace == 2)
                    {
                        OfflineCollect(adType, 1);
                    }
                    else if (m_AdPlace == 8)
                    {
                        CollectADSReward(adType, 1);
                    }
                    else if (m_AdPlace == 9)
                    {
                        RamdomReward(adType, true);
                    }
                }
                m_ADSPlaying = false;
            }
            else if (adPlayStatus == 1)
            {
                if (adType > 0)
                {
                    m_ADSPlaying = true;
                    Debug.LogError("接受Android信息 m_ADSPlaying = " + m_ADSPlaying);
                }
            }
        }
    }

    /// <summary>
    /// 离线奖励
    /// </summary>
    public void OfflineCollect(int adType, int reward)
    {
        // The analytics event is sent even when there is nothing to collect.
        GameAnalytics.NewDesignEvent("click_offline_collect : " + GameMain.instance.GetLevelInterval(UserData.instance.level));
        // With no stored offline gold, the method returns before hiding the collect mask or
        // clearing m_ADSPlaying.
        if (UserData.instance._TotalDamage <= 0)
        {
            return;
        }

        // reward 0 pays the stored amount once. Otherwise it is multiplied by adType. Example: a
        // stored 3.5 at index 4 with a video (adType 2) adds 7.0 at index 4, and a 50-coin effect
        // plays instead of 20.
        if (reward == 0)
        {
            GameMain.worldRoot.StartGoldEffectOBJ(20, GameMain.uiMain._CollectMask._GoldText.transform.position,
                GameMain.uiMain._AssetsImage.transform.position);
            GameMain.uiMain.LerpChangeGold(UserData.instance.gold, UserData.instance.goldIndex, UserData.instance._TotalDamage,
                UserData.instance._TotalDamageIndex);
            UserData.instance.gold = MathfExpand.ADD(UserData.instance.gold, UserData.instance.goldIndex, UserData.instance._TotalDamage,
                UserData.instance._TotalDamageIndex);
            // ADDIndex is read right after ADD, which the code relies on to give the index of the
            // sum just computed, so no other ADD call may come between them.
            UserData.instance.goldIndex = MathfExpand.ADDIndex;
        }
        else
        {
            if (adType == 2)
            {
                GameMain.uiMain.m_AddGoldPanel.OpenAddGoldPanel(GameMain.instance.GetCompanyStr(UserData.instance._TotalDamage, UserData.instance._TotalDamageIndex), 2);
            }

            GameMain.worldRoot.StartGoldEffectOBJ(adType == 1 ? 20 : 50,
                GameMain.uiMain._CollectMask._GoldText.transform.position,
                GameMain.uiMain._AssetsImage.transform.position, adType != 1 ? true : false);
            GameMain.uiMain.LerpChangeGold(UserData.instance.gold, UserData.instance.goldIndex, UserData.instance._TotalDamage * adType,
                UserData.instance._TotalDamageIndex);
            UserData.instance.gold = MathfExpand.ADD(UserData.instance.gold, UserData.instance.goldIndex,
                UserData.instance._TotalDamage * adType,
                UserData.instance._TotalDamageIndex);
            UserData.instance.goldIndex = MathfExpand.ADDIndex;
        }
        // The stored offline gold is zeroed after payment so it cannot be collected twice, and
        // saving is flagged.
        UserData.instance._TotalDamage = 0;
        UserData.instance._TotalDamageIndex = 0;
        GameMain.instance._CanSaveUserData = true;
        GameMain.uiMain.GetBallPanel().NewUpdateBallItemInfo();
        GameMain.uiMain.GetBigBallPanel().NewUpdateBigBallItemInfo();
        GameMain.uiMain._CollectMask.gameObject.SetActive(false);
        m_ADSPlaying = false;
    }

    /// <summary>
    /// 离线奖励X2
    /// </summary>
    public void OfflineCollectDouble(int reward)
    {
        GameAnalytics.NewDesignEvent("click_offline_collectDouble : " +GameMain.instance.GetLevelInterval(UserData.instance.level));
        // A non-completed ad returns here and leaves the collect mask open.
        if (reward == 0)
        {
            return;
        }

        // Opens the choice panel showing twice the stored amount. Collect pays x2 through
        // GetOfflineGold, while the second button asks for a place-11 ad whose callback,
        // OfflineCollectFive, runs when the ad completes or when no ad is available. Without a
        // network connection, place 11 does nothing.
        GameMain.uiMain.m_FiveCollectMask.StartFiveCollectMask(UserData.instance._TotalDamage * 2, UserData.instance._TotalDamageIndex,
            () =>
            {
                GetOfflineGold();
                GameMain.uiMain.m_FiveCollectMask.gameObject.SetActive(false);

                GameAnalytics.NewDesignEvent("X5_click_collect");
            },
            () =>
            {
                ShowADSAndReward(11, OfflineCollectFive);

                GameAnalytics.NewDesignEvent("X5_click_X5");
            }
            , 2, true);
        GameMain.uiMain._CollectMask.gameObject.SetActive(false);
        m_ADSPlaying = false;
    }

    /// <summary>
    /// p is the multiplier for the stored offline gold. The add-gold panel is given the
    /// unmultiplied amount as text together with p.
    /// </summary>
    public void GetOfflineGold(int p = 2)
    {
        GameMain.uiMain.m_AddGoldPanel.OpenAddGoldPanel(GameMain.instance.GetCompanyStr(UserData.instance._TotalDamage, UserData.instance._TotalDamageIndex),p);
        GameMain.worldRoot.StartGoldEffectOBJ(50,
            GameMain.uiMain._CollectMask._GoldText.transform.position,
            GameMain.uiMain._AssetsImage.transform.position, true);
        GameMain.uiMain.LerpChangeGold(UserData.instance.gold, UserData.instance.goldIndex, UserData.instance._TotalDamage * p,
            UserData.instance._TotalDamageIndex);
        UserData.instance.gold = MathfExpand.ADD(UserData.instance.gold, UserData.instance.goldIndex,
            UserData.instance._TotalDamage * p,
            UserData.instance._TotalDamageIndex);
        UserData.instance.goldIndex = MathfExpand.ADDIndex;
        // The stored amount is zeroed only after it has been used for both the animation and the
        // addition.
        UserData.instance._TotalDamage = 0;
        UserData.instance._TotalDamageIndex = 0;
        GameMain.instance._CanSaveUserData = true;
        GameMain.uiMain.GetBallPanel().NewUpdateBallItemInfo();
        GameMain.uiMain.GetBigBallPanel().NewUpdateBigBallItemInfo();
    }


    /// <summary>
    /// Pays five times the stored offline gold and closes the choice panel.
    /// </summary>
    public void OfflineCollectFive()
    {
        GetOfflineGold(5);
        GameMain.uiMain.m_FiveCollectMask.gameObject.SetActive(false);
        m_ADSPlaying = false;
    }


    /// <summary>
    /// 获取Buff
    /// </summary>
    public void GetBuff(int adPlace, int reward)
    {
        // Only a completed ad grants a buff; every branch adds its GainInfo value to the existing
        // time instead of replacing it.
        if (reward == 0)
        {
            return;
        }

        if (adPlace == 4)
        {
            // GainInfo index is adPlace - 4: place 4 uses entry 0 and place 5 uses entry 1. Place 6
            // uses entry 3 directly.
            UserData.instance.AutoATKTime += GameResInfo.instance.GainInfo[adPlace - 4].value;
            GameMain.worldRoot.AutoTap(true);
            GameAnalytics.NewDesignEvent("click_buff_click : " + GameMain.instance.GetLevelInterval(UserData.instance.level));
        }
        else if (adPlace == 5)
        {
            UserData.instance.SpeedDoubleTime += GameResInfo.instance.GainInfo[adPlace - 4].value;
            GameMain.worldRoot.AllBallSpeedDouble(true, 2);
            // The speed buff is always applied, but its analytics event is skipped while
            // adoptTipsIndex is 4.
            if(UserData.instance.adoptTipsIndex!=4)
            {
                GameAnalytics.NewDesignEvent("click_buff_speed : " + GameMain.instance.GetLevelInterval(UserData.instance.level));
            }
        }
        else if (adPlace == 6)
        {
            UserData.instance.PowerDoubleTime += GameResInfo.instance.GainInfo[3].value;
            // The power buff sets temporaryMultiple to 1 in addition to extending its timer.
            UserData.instance.temporaryMultiple = 1;
            GameAnalytics.NewDesignEvent("click_buff_reward : " + GameMain.instance.GetLevelInterval(UserData.instance.level));
        }

        m_ADSPlaying = false;
    }

    /// <summary>
    /// 钻石
    /// </summary>
    public void GetFreeDiamonds(int reward)
    {
        // Only a completed ad pays; the 4 game gold is saved for the lerp display before it is
        // added to UserData.
        if (reward == 0)
        {
            return;
        }
        GameMain.uiMain._CollectMask.SaveGameGoldLerpData(UserData.instance.gameGold, UserData.instance.gameGold + 4,
            4);
        GameMain.uiMain._CollectMask.OpenPanel(2);
        // Each claim uses one free use and resets the refresh time. Example: with 1 use left the
        // count drops to 0, the shop entry closes and its button is disabled.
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
        // The button stays enabled only while uses remain and a video is loaded.
        GameMain.uiMain.GetShopPanel().m_FreeGameGoldItem.m_ItemButton.interactable = (UserData.instance.currentfreeCount != 0) ? m_HasVideoADS : false;

        GameAnalytics.NewDesignEvent("click_free_diamond : " + GameMain.instance.GetLevelInterval(UserData.instance.level));
        m_ADSPlaying = false;
    }

    /// <summary>
    /// 收获按钮奖励
    /// </summary>
    public void CollectADSReward(int adType, int reward ,bool noads= false)
    {
        // With no uncollected gold, the method returns before logging or clearing m_ADSPlaying.
        if (GameMain.instance._CurrentGold == 0)
        {
            return;
        }
        // reward 0 saves the current gold once with a 3-second animation. Otherwise it is
        // multiplied by adType. Example: a video doubles it, plays 50 coins instead of 15,
        // animates for 4 seconds and passes 2 to the save.
        if (reward == 0)
        {
            GameMain.worldRoot.StartGoldEffectOBJ(15, GameMain.uiMain._CollectButton.transform.position,
                GameMain.uiMain._AssetsImage.transform.position);
            GameMain.uiMain.LerpChangeGold(UserData.instance.gold, UserData.instance.goldIndex,GameMain.instance. _CurrentGold,
                GameMain.instance._CurrentGoldIndex,3f);
            GameMain.instance.CurrengGoldSaveInUserData();
            GameMain.uiMain.UpdateTopPanelInfo();
        }
        else
        {
            if (adType == 2)
            {
                GameMain.uiMain.m_AddGoldPanel.OpenAddGoldPanel(GameMain.instance.GetCompanyStr(GameMain.instance._CurrentGold,
                    GameMain.instance._CurrentGoldIndex), 2);
            }

            GameMain.worldRoot.StartGoldEffectOBJ(adType == 1 ? 15: 50, GameMain.uiMain._CollectButton.transform.position,
                GameMain.uiMain._AssetsImage.transform.position, adType != 1 ? true : false);
            GameMain.uiMain.LerpChangeGold(UserData.instance.gold, UserData.instance.goldIndex, GameMain.instance._CurrentGold * adType,
                GameMain.instance._CurrentGoldIndex,adType != 1 ? 4f:3f);
            GameMain.instance.CurrengGoldSaveInUserData(adType);
            GameMain.uiMain.UpdateTopPanelInfo();
        }

        // The analytics label uses the ad type unless noads is set, in which case it reads NoAD.
        GameAnalytics.NewDesignEvent("click_main_collectGold : ADSType-"+ (!noads ? adType.ToString() : "NoAD") + " : " + GameMain.instance.GetLevelInterval(UserData.instance.level));
        m_ADSPlaying = false;
    }

    /// <summary>
    /// 宝箱奖励
    /// </summary>
    public void RamdomReward(int adType, bool noads = false)
    {
        // Always pays the reward panel's gold once; adType only changes the analytics label. This
        // method leaves m_ADSPlaying unchanged.
        GameMain.worldRoot.StartGoldEffectOBJ(15, GameMain.uiMain.m_RewardPanel.m_AddGoldText.transform.position,
        GameMain.uiMain._AssetsImage.transform.position);
        GameMain.uiMain.LerpChangeGold(UserData.instance.gold, UserData.instance.goldIndex, GameMain.uiMain.m_RewardPanel.m_AddGold,
            GameMain.uiMain.m_RewardPanel.m_AddGoldIndex,3f);
        UserData.instance.gold = MathfExpand.ADD(UserData.instance.gold, UserData.instance.goldIndex, GameMain.uiMain.m_RewardPanel.m_AddGold,
            GameMain.uiMain.m_RewardPanel.m_AddGoldIndex);
        UserData.instance.goldIndex = MathfExpand.ADDIndex;
        GameMain.uiMain.GetBallPanel().NewUpdateBallItemInfo();
        GameMain.uiMain.GetBigBallPanel().NewUpdateBigBallItemInfo();
        GameMain.uiMain.UpdateTopPanelInfo();
        GameMain.uiMain.m_RewardPanel.gameObject.SetActive(false);

        GameAnalytics.NewDesignEvent("Bonus_reward : ADSType-"+ (!noads ? adType.ToString() : "NoAD"));
    }

    /// <summary>
    /// 宝箱领奖
    /// </summary>
    public void BonusReward(int reward)
    {
        // The parameter is used as a multiplier: place 9 passes the ad type here. Example: a panel
        // amount of 1.5 at index 3 with a video (2) adds 3.0 at index 3 and plays 25 coins instead
        // of 15.
        GameMain.worldRoot.StartGoldEffectOBJ(reward == 1 ? 15 : 25, GameMain.uiMain.m_RewardPanel.m_AddGoldText.transform.position,
          GameMain.uiMain._AssetsImage.transform.position, reward != 1 ? true : false);
        GameMain.uiMain.LerpChangeGold(UserData.instance.gold, UserData.instance.goldIndex, GameMain.uiMain.m_RewardPanel.m_AddGold * reward,
            GameMain.uiMain.m_RewardPanel.m_AddGoldIndex,3f);
        UserData.instance.gold = MathfExpand.ADD(UserData.instance.gold, UserData.instance.goldIndex, GameMain.uiMain.m_RewardPanel.m_AddGold * reward,
            GameMain.uiMain.m_RewardPanel.m_AddGoldIndex);
        UserData.instance.goldIndex = MathfExpand.ADDIndex;
        GameMain.uiMain.GetBallPanel().NewUpdateBallItemInfo();
        GameMain.uiMain.GetBigBallPanel().NewUpdateBigBallItemInfo();
        GameMain.uiMain.UpdateTopPanelInfo();
        GameMain.uiMain.m_RewardPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Only a completed ad pays; the coin effect starts at the world origin because no source
    /// button is involved.
    /// </summary>
    public void GetIncome(int reward)
    {
        if (reward == 0)
        {
            return;
        }

        GameMain.worldRoot.StartGoldEffectOBJ(50, Vector2.zero,
           GameMain.uiMain._AssetsImage.transform.position);
        // Per-second ball damage * 2 * 600 seconds gives double income for 10 minutes. The value
        // is then normalised into mantissa and index, animated and added to UserData.gold.
        float damage = GameMain.worldRoot.StatisticsBallDamage() * 2* 600;//共计10分钟
        // The index is computed from the unnormalised damage before AsFloat overwrites it, so
        // these two calls must stay in this order.
        int index = GameMain.worldRoot.totalDamageIndex;
        index = MathfExpand.GetIndex(damage, index);
        damage = MathfExpand.AsFloat(damage);
        GameMain.uiMain.LerpChangeGold(UserData.instance.gold, UserData.instance.goldIndex, damage, index,3f);
        UserData.instance.gold = MathfExpand.ADD(UserData.instance.gold, UserData.instance.goldIndex, damage, index);
        UserData.instance.goldIndex = MathfExpand.ADDIndex;
        GameMain.uiMain.GetBallPanel().NewUpdateBallItemInfo();
        GameMain.uiMain.GetBigBallPanel().NewUpdateBigBallItemInfo();
        GameMain.uiMain.UpdateTopPanelInfo();
    }


    /// <summary>
    /// 显示新的视频广告接口
    /// </summary>
    public void NewShowVideoADS(UnityAction SuccessCallBack , UnityAction FailureCallBack)
    {
        // The callbacks are stored before any branch, so a later msgType 1 reply runs them and
        // then clears them.
        m_SuccessCallBack = SuccessCallBack;
        m_FailureCallBack= FailureCallBack;
        // In edit-test mode, success runs at once with no ad; if no success callback is given, the
        // real path below is taken.
        if (GameController.instance.m_EditTest && m_SuccessCallBack != null)
        {
            m_SuccessCallBack();
            return;
        }

        if (m_HasVideoADS)
        {
            UserData.instance.version = DateTime.Now.ToString();
            // Place -1 matches no case in receivedAdMsg, so only the stored callbacks act on the
            // result.
            ShowADS(2, -1);
        }
        else
        {
            // With no video loaded, failure runs synchronously before the method returns.
            if (m_FailureCallBack != null)
            {
                m_FailureCallBack();
            }
            m_ADSPlaying = false;
        }
    }
    /// <summary>
    /// 显示插屏广告 并返回是否需要表现延迟，需要延迟返回1 不需要返回0
    /// 通过SuccessCallBack   FailureCallBack 的回调  执行操作
    /// </summary>
    public int NewShowInteritals(UnityAction SuccessCallBack=null, UnityAction FailureCallBack=null,string ADStr = "")
    {
        
        m_SuccessCallBack = SuccessCallBack;
        m_FailureCallBack = FailureCallBack;

        // Returns 1 when an interstitial was requested, and the callbacks run later from the
        // Android reply; it returns 0 after failure has already run synchronously. There is no
        // edit-test shortcut here.
        if (m_HasScreenADS)
        {
            ShowADS(1, -1);
            return 1;
        }
        else
        {
            if (m_FailureCallBack != null)
            {
                m_FailureCallBack();
            }
            m_ADSPlaying = false;
            GameAnalytics.NewDesignEvent(ADStr + " : ADSType-NoAD");
            return 0;
        }

 
    }

    /// <summary>
    /// 展示插屏或者视频，优先展示视频，互斥
    /// </summary>
    public int ShowVedioOrInteritals(UnityAction SuccessCallBack = null, UnityAction FailureCallBack = null, string ADStr = "")
    { 
        m_SuccessCallBack = SuccessCallBack;
        m_FailureCallBack = FailureCallBack;
        // Returns 2 for a video, 1 for an interstitial and 0 when neither is loaded; only the
        // video path records the time in UserData.version.
        if (m_HasVideoADS)
        {
            UserData.instance.version = DateTime.Now.ToString();
            ShowADS(2, -1);
            return 2;
        }
        else if(m_HasScreenADS)
        {
            ShowADS(1, -1);
            return 1;
        }
        else
        {
            // When neither ad type is loaded, failure runs synchronously and a NoAD event is
            // logged under the caller's label.
            if (m_FailureCallBack != null)
            {
                m_FailureCallBack();
            }
            m_ADSPlaying = false;
            GameAnalytics.NewDesignEvent(ADStr + " : ADSType-NoAD");
            return 0;
        }


    }
}
