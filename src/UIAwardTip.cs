/*
 * Shows a reward popup for one of three award kinds, chosen by index 1, 2 or 3: a gold grant, a
 * ball speed-up timer, or a fixed gameGold amount. The reward is granted once or doubled when a
 * button is pressed. InitInfo must run first, because it stores the index, fills the texts and
 * sprite and makes the panel visible, and the button listeners set in Awake read that stored
 * index. Each Gain method grants directly for players below level 11 with no prestige. Otherwise
 * it asks UnityADSClass to show an ad and grants through the ad's first callback, or grants at
 * once when the show call returns 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIAwardTip : MonoBehaviour {
    /// <summary>
    /// Needs at least four entries: 0 is the heading, 1 the amount or description of the reward,
    /// and 2 and 3 the collect and double labels, all filled by InitInfo.
    /// </summary>
    public Text[] awardTipAllText;
    public Button collectButton;
    public Button doubleButton;
    public Button CloseButton;
    UserData userdata;
    /// <summary>
    /// Read as awarwSprite[index - 1], so entry 0 serves award 1, and the array must cover the
    /// highest index passed to InitInfo.
    /// </summary>
    public Sprite[] awarwSprite;
    public Image contentImage;
    /// <summary>
    /// Award kind set by InitInfo and read by the listeners at click time; any value other than 1
    /// to 3 makes collect and double only hide the panel.
    /// </summary>
    public int index;

    /// <summary>
    /// Base gameGold amount for award 3: 8 on collect, 16 on double; InitInfo also shows it as the
    /// amount.
    /// </summary>
    int diamondCount = 8;  
    /// <summary>
    /// Equals 300 and is added to SpeedDoubleTime once per multiple, so a doubled award adds 600.
    /// </summary>
    float awardTime = 5 * 60f;  

	/// <summary>
	/// Listeners are added once here. Each one hides the panel as soon as its handler returns, even
	/// when the grant is left to a later ad callback.
	/// </summary>
	void Awake () {
        userdata = UserData.instance;
        collectButton.onClick.AddListener(() =>
        {
            OnCollectButtonClick(index);
            gameObject.SetActive(false);
        });
        doubleButton.onClick.AddListener(() =>
        {
            OnDoubleButtonClick(index);
            gameObject.SetActive(false);
        });
        CloseButton.onClick.AddListener(() =>
        {
            // Close grants nothing and logs an event only for award kinds 1 to 3.
            if(index == 1)
                GameAnalyticsSDK.GameAnalytics.NewDesignEvent("click_main_collectGold_close");
            else if(index == 2)
                GameAnalyticsSDK.GameAnalytics.NewDesignEvent("event_speed_close");
            else if(index == 3)
                GameAnalyticsSDK.GameAnalytics.NewDesignEvent("event_diamond_close");
            gameObject.SetActive(false);
        });
	}

    /// <summary>
    /// Maps kinds 1 to 3 to their single grants; any other index does nothing.
    /// </summary>
    void OnCollectButtonClick(int _index)
    {
        switch(_index)
        {
            case 1:
                GainGold(1);
                break;
            case 2:
                GainSpeed(1);
                break;
            case 3:
                GainDiamond(1);
                break;
        }
    }


    /// <summary>
    /// Same mapping as collect but with multiple 2, which doubles each award.
    /// </summary>
    void OnDoubleButtonClick(int _index)
    {
        switch (_index)
        {
            case 1:
                GainGold(2);
                break;
            case 2:
                GainSpeed(2);
                break;
            case 3:
                GainDiamond(2);
                break;
        }
    }

    /// <summary>
    /// The parameter shadows the field, hence this.index. The panel is activated before the sprite
    /// lookup, so an index below 1 or past the sprite array throws after the panel is already
    /// visible. For an index without a case, text 1 keeps its previous content.
    /// </summary>
    public void InitInfo(int index)
    {
        awardTipAllText[0].text = GameMain.instance.GetGameLanguageText("AwardTipYouGet");
        awardTipAllText[2].text = GameMain.instance.GetGameLanguageText("AwardTipCollect");
        awardTipAllText[3].text = GameMain.instance.GetGameLanguageText("AwardTipDouble");
        this.index = index;
        
        gameObject.SetActive(true);
        
        contentImage.sprite = awarwSprite[index - 1];
        contentImage.SetNativeSize();
        switch (index)
        {
            case 1:
                // The amount text is formatted from the pair of current gold values held by
                // GameMain.
                awardTipAllText[1].text = GameMain.instance.GetCompanyStr(GameMain.instance._CurrentGold, GameMain.instance._CurrentGoldIndex); 
                break;
            case 2:
                awardTipAllText[1].text = GameMain.instance.GetGameLanguageText("AwardTipSpeed");
                break;
            case 3:
                awardTipAllText[1].text = diamondCount.ToString();
                break;
        }
    }

    /// <summary>
    /// Plays a coin effect from the collect button to the assets image. It then animates the
    /// displayed gold from the stored values toward the current gold times reward, saves through
    /// GameMain and refreshes the top panel.
    /// </summary>
    void GetCurrentGold(int reward = 1)
    {
        WorldRoot world = GameMain.worldRoot;
        // 15 effect objects for a single award, 50 for any other reward.
        int count = reward == 1 ? 15 : 50;
        Vector2 distination = GameMain.uiMain._CollectButton.transform.position;
        Vector2 goldTarget = GameMain.uiMain._AssetsImage.transform.position;
        world.StartGoldEffectOBJ(count, distination, goldTarget, reward != 1);

        GameMain.uiMain.LerpChangeGold(userdata.gold, userdata.goldIndex, GameMain.instance._CurrentGold * reward, GameMain.instance._CurrentGoldIndex, reward == 1 ? 3 : 4);
        // The lerp call has already read userdata.gold before this save runs, so the animation
        // starts from the value held before this award.
        GameMain.instance.CurrengGoldSaveInUserData(reward);
        GameMain.uiMain.UpdateTopPanelInfo();
    }

    //获取金币
    void GainGold(int multiple)
    {
        // Players below level 11 with no prestige get the reward directly and see no ad; everyone
        // else goes through one of the two ad branches below, which make the same call.
        if (multiple == 1)
        {
            if (userdata.level < 11 && userdata.GetPrestigeCount() == 0)
            {
                GetCurrentGold(1);
                return;
            }
            //点击普通奖励事件
            int _adsType = 0;
            if (userdata.level >= 11)
            {
                // The first callback grants the reward and the second is empty, so if the ad flow
                // ends through the second one, this path grants nothing.
                _adsType = UnityADSClass.m_Instance.NewShowInteritals(() =>
                {
                    GameAnalyticsSDK.GameAnalytics.NewDesignEvent("click_main_collectGold_collect : ADSType-1");
                    GetCurrentGold(1);

                }, () =>
                {
                }, "click_main_collectGold_collect");
            }
            else if (userdata.GetPrestigeCount() >= 1)
            {
                _adsType = UnityADSClass.m_Instance.NewShowInteritals(() =>
                {
                    GameAnalyticsSDK.GameAnalytics.NewDesignEvent("click_main_collectGold_collect : ADSType-1");
                    GetCurrentGold(1);

                }, () =>
                {
                }, "click_main_collectGold_collect");
            }
            // If no interstitial was shown, the reward is granted here right away.
            if (_adsType == 0)
            {
                GetCurrentGold(1);
            }
            // Logged on every collect that passes the early return, whether or not the grant has
            // run yet.
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("click_main_collectGold_collect_behave");
        }
        else if (multiple == 2)
        {
            if (userdata.level < 11 && userdata.GetPrestigeCount() == 0)
            {
                GetCurrentGold(2);
                return;
            }
            //点击双倍奖励事件
            int _adsType = 0;
            if (userdata.level >= 11)
            {
                // The lambda captures _adsType as a variable, so if the callback runs after
                // ShowVedioOrInteritals returns, the event string holds the returned value; if it
                // runs during the call, it reads 0.
                _adsType = UnityADSClass.m_Instance.ShowVedioOrInteritals(() =>
                {
                    GameAnalyticsSDK.GameAnalytics.NewDesignEvent("click_main_collectGold_double : ADSType-" + _adsType);
                    GetCurrentGold(2);
                    // In this branch alone the behave event is logged inside the callback, so it
                    // is sent only once the doubled grant has run.
                    GameAnalyticsSDK.GameAnalytics.NewDesignEvent("click_main_collectGold_double_behave");
                }, () =>
                {
                }, "click_main_collectGold_double");
            }
            else if (userdata.GetPrestigeCount() >= 1)
            {
                _adsType = UnityADSClass.m_Instance.ShowVedioOrInteritals(() =>
                {
                    GameAnalyticsSDK.GameAnalytics.NewDesignEvent("click_main_collectGold_double : ADSType-" + _adsType);
                    GetCurrentGold(2);
                }, () =>
                {
                }, "click_main_collectGold_double");
            }
            // The fallback grant runs only when neither a video nor an interstitial was shown.
            if (_adsType == 0)
            {
                GetCurrentGold(2);
            }
        }
    }

    void GetSpeed(int reward = 1)
    {
        // The ball speed-up is started only when the remaining time is below 1, so an award taken
        // while a boost is running just extends its time.
        if (UserData.instance.SpeedDoubleTime < 1)
        {
            GameMain.worldRoot.AllBallSpeedDouble(true, 4f);
        }
        UserData.instance.SpeedDoubleTime += awardTime * reward;
        // The current local time is stored as a string in version every time a speed award is
        // granted.
        UserData.instance.version = System.DateTime.Now.ToString();
    }

    void GainSpeed(int multiple)
    {
        if (multiple == 1)
        {
            if (userdata.level < 11 && userdata.GetPrestigeCount() == 0)
            {
                GetSpeed(1);
                return;
            }
            //点击普通奖励事件
            int _adsType = 0;
            if (userdata.level >= 11)
            {
                _adsType = UnityADSClass.m_Instance.NewShowInteritals(() =>
                {
                    GameAnalyticsSDK.GameAnalytics.NewDesignEvent("event_speed_collect : ADSType-1");
                    GetSpeed(1);

                }, () =>
                {
                }, "event_speed_collect");
            }
            else if (userdata.GetPrestigeCount() >= 1) 
            {
                _adsType = UnityADSClass.m_Instance.NewShowInteritals(() =>
                {
                    GameAnalyticsSDK.GameAnalytics.NewDesignEvent("event_speed_collect : ADSType-1");
                    GetSpeed(1);

                }, () =>
                {
                }, "event_speed_collect");
            }
            // Same fallback as in GainGold: a zero result from the show call grants the speed
            // award at once.
            if (_adsType == 0)
            {
                GetSpeed(1);
            }
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("event_speed_collect_behave");
        }
        else 
        {
            if (userdata.level < 11 && userdata.GetPrestigeCount() == 0)
            {
                GetSpeed(2);
                return;
            }
            //点击双倍奖励事件
            int _adsType = 0;
            if (userdata.level >= 11)
            {
                _adsType = UnityADSClass.m_Instance.ShowVedioOrInteritals(() =>
                {
                    GameAnalyticsSDK.GameAnalytics.NewDesignEvent("event_speed_double : ADSType-" + _adsType);
                    GetSpeed(2);
                }, () =>
                {
                }, "event_speed_double");
            }
            else if (userdata.GetPrestigeCount() >= 1)
            {
                _adsType = UnityADSClass.m_Instance.ShowVedioOrInteritals(() =>
                {
                    GameAnalyticsSDK.GameAnalytics.NewDesignEvent("event_speed_double : ADSType-" + _adsType);
                    GetSpeed(2);
                }, () =>
                {
                }, "event_speed_double");
            }
            if (_adsType == 0)
            {
                GetSpeed(2);
            }
            // Logged after every doubled speed click that passes the early return, whether or not
            // the grant has run yet.
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("event_speed_double_behave");
        }

    }


    void GetDiamond(int reward = 1)
    {
        // Adds 8 for a single award or 16 when doubled, then refreshes the display through
        // UpdateGameGold.
        userdata.gameGold += (diamondCount * reward);
        GameMain.uiMain.UpdateGameGold();
    }

    /// <summary>
    /// Uses the same gating as GainGold and GainSpeed: a direct grant below level 11 without
    /// prestige, otherwise an ad call whose first callback grants, plus an immediate grant when
    /// that call returns 0.
    /// </summary>
    void GainDiamond(int multiple)
    {
        if (multiple == 1)
        {
            if (userdata.level < 11 && userdata.GetPrestigeCount() == 0)
            {
                GetDiamond(1);
                return;
            }
            //点击普通奖励事件
            int _adsType = 0;
            if (userdata.level >= 11)
            {
                _adsType = UnityADSClass.m_Instance.NewShowInteritals(() =>
                {
                    GameAnalyticsSDK.GameAnalytics.NewDesignEvent("event_diamond_collect : ADSType-1");
                    GetDiamond(1);

                }, () =>
                {
                }, "event_diamond_collect");
            }
            else if (userdata.GetPrestigeCount() >= 1)
            {
                _adsType = UnityADSClass.m_Instance.NewShowInteritals(() =>
                {
                    GameAnalyticsSDK.GameAnalytics.NewDesignEvent("event_diamond_collect : ADSType-1");
                    GetDiamond(1);

                }, () =>
                {
                }, "event_diamond_collect");
            }
            if (_adsType == 0)
            {
                GetDiamond(1);
            }
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("event_diamond_collect_behave");
        }
        else
        {
            if (userdata.level < 11 && userdata.GetPrestigeCount() == 0)
            {
                GetDiamond(2);
                return;
            }
            //点击双倍奖励事件
            int _adsType = 0;
            if (userdata.level >= 11)
            {
                _adsType = UnityADSClass.m_Instance.ShowVedioOrInteritals(() =>
                {
                    GameAnalyticsSDK.GameAnalytics.NewDesignEvent("event_diamond_double : ADSType-" + _adsType);
                    GetDiamond(2);
                }, () =>
                {
                }, "event_diamond_double");
            }
            else if (userdata.GetPrestigeCount() >= 1)
            {
                _adsType = UnityADSClass.m_Instance.ShowVedioOrInteritals(() =>
                {
                    GameAnalyticsSDK.GameAnalytics.NewDesignEvent("event_diamond_double : ADSType-" + _adsType);
                    GetDiamond(2);
                }, () =>
                {
                }, "event_diamond_double");
            }
            // A zero result means no ad was shown, so the doubled amount of 16 is added here right
            // away.
            if (_adsType == 0)
            {
                GetDiamond(2);
            }
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("event_diamond_double_behave");
        }
    }

	
}
