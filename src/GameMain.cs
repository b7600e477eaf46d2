/*
 * Keeps one persistent game controller that runs the idle game's clock. Awake claims the static
 * instance, loads UserData and prefabs, and builds five timed actions; Update ticks the logic
 * scheduler and each action that is still present every frame. The main action calls
 * UpdateBuffTime, which counts down the boost, income and free-reward timers, refreshes their UI,
 * and copies world HP and damage into userdata so that a save holds the latest state. When focus
 * returns, StartOpenCollectPanel subtracts the wall-clock time since userdata.version from the
 * same timers and may open the offline collect panel; pause and quit take a snapshot of ball
 * damage, restamp version and save. Large numbers travel as a float plus a unit index, formatted
 * with suffixes from CompanyData, and the text helpers choose Chinese or English from
 * _CurrentGameLanguage.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CProj;
using System.Reflection.Emit;
using GameAnalyticsSDK;


public class GameMain : MonoBehaviour
{
    
    public System.Action _ChenkGoldPay;

    /// <summary>
    /// Set by the first Awake. A later GameMain logs an error and destroys its own component, so
    /// this reference stays on the first one.
    /// </summary>
    public static GameMain instance = null;
    /// <summary>
    /// Assigned outside this class. UpdateBuffTime null-checks it for some calls but reads its
    /// damage, HP and square fields directly, so it has to be set before the main timed action
    /// first fires.
    /// </summary>
    public static WorldRoot worldRoot = null;

    

    public static List<System.Action> initActions = new List<System.Action>();

    /// <summary>
    /// Assigned outside this class. UpdateBuffTime and the timed actions dereference it without
    /// checks.
    /// </summary>
    public static UIMain uiMain = null;
	public static UIAwardTip _uiAwardTip = null;

    /// <summary>
    /// Default only. Awake replaces it with the system-language choice on a first game, or with the
    /// saved value afterwards.
    /// </summary>
    public GameLanguage _CurrentGameLanguage = GameLanguage.En;

    public AudioSource m_AudioSource;


	private bool paused = false;
	
	/// <summary>
	/// Setting this forces Time.timeScale to 0 or 1, so unpausing drops any 2x or 3x speed chosen
	/// through AddTimeScale.
	/// </summary>
	public bool Paused
	{
		get
		{
			return paused;
		}
		set
		{
			paused = value;
			Time.timeScale = paused ? 0 : 1;
		}
    }
    /// <summary>
    /// Frame counter passed to the logic scheduler. It is read before it is incremented, so the
    /// first frame reports 0.
    /// </summary>
    private int mLogicLoopIndex = 0;
    public CProj.LogicScheduler mLogicScheduler = new CProj.LogicScheduler();

    public int logicLoopIndex
    {
        get
        {
            return mLogicLoopIndex;
        }
    }

    /// <summary>
    /// The five timed actions are created in Awake and advanced from Update. The one-minute and
    /// two-minute actions are public so other code can reach them.
    /// </summary>
    private GameBasic.TimedAction m_MainTimeAction;
    private GameBasic.TimedAction m_ThreeMinAction;
    public GameBasic.TimedAction m_TwoMinAction;
    public GameBasic.TimedAction m_OneMinAction;
    private GameBasic.TimedAction m_BannerAction;
    /// <summary>
    /// Stays Common unless StartResolvingPowerType finds an exact screen size match.
    /// </summary>
    public ResolvingPowerType m_ResLvingPowerType = ResolvingPowerType.Common;

    /// <summary>
    /// Prefab references. Awake loads them from Resources only when none was assigned in the
    /// Inspector.
    /// </summary>
    public BallBody _BallBody;
    public BigBallBody _BigBallBody;


    List<BallBody> _ballBodyList = new List<BallBody>();
    public List<BallBody> _BallBodyList
    {
        get
        {
            return _ballBodyList;
        }

        set
        {
            _ballBodyList = value;
        }
    }

    /// <summary>
    /// Gold gathered but not yet banked, kept as a value plus a unit index (_currentGoldIndex) in
    /// the form MathfExpand and GetCompanyStr use. CurrengGoldSaveInUserData adds it to
    /// userdata.gold and zeroes both.
    /// </summary>
    private float _currentGold = 0;

    public float _CurrentGold
    {
        get
        {
            return _currentGold;
        }

        set
        {
            _currentGold = value;
        }
    }

    private int _currentGoldIndex = 0;
    public int _CurrentGoldIndex
    {
        get
        {
            return _currentGoldIndex;
        }

        set
        {
            _currentGoldIndex = value;
        }
    }



    /// <summary>
    /// When true, pause and quit stamp userdata.version with the current time, which becomes the
    /// reference point for the next offline catch-up.
    /// </summary>
    public bool _CanSaveUserData;
    /// <summary>
    /// Set once a catch-up opens the collect panel. Start checks it so it does not run a second
    /// catch-up.
    /// </summary>
    private bool m_OpenCollectPanel;
    /// <summary>
    /// Cached UserData.instance, filled in Awake after Init has run UserData.Init.
    /// </summary>
    private UserData userdata; 



    private float Profit = 0;
    private int ProfitIndex = 0;
    /// <summary>
    /// Sixteen bucket labels. Index i covers levels up to (i+1)*10, and the last label also takes
    /// every higher level.
    /// </summary>
    private string[] LevelInterval = new string[] { "Lv10", "Lv20", "LV30", "Lv40", "Lv50", "Lv60", "Lv70", "Lv80", "Lv90", "Lv100", "Lv110", "Lv120", "Lv130", "Lv140", "Lv150", "Lv150+" };

    /// <summary>
    /// Raised by the two-minute and one-minute timed actions, and read by BallLevelUpCanShowADS and
    /// BallADSFreeLevelUp.
    /// </summary>
    public bool m_BallLevelUpCanShowADS;
    public bool m_BallADSFreeLevelUp;

    /// <summary>
    /// Returns false with no network, or within the first 180 seconds of Time.time, which stops
    /// advancing while timeScale is 0. Next, on a day of the month other than m_FirstDay with big
    /// ball 1 still locked, any index returns true once the level reaches 31 or m_LockLevel+5.
    /// Otherwise index 0 needs level 11, index 1 needs big ball 0 locked and level 11, and index 2
    /// needs big ball 1 locked and level 21. Example: level 25, m_LockLevel 18, a new day and ball
    /// 1 locked gives true, since 25 &gt;= 23.
    /// </summary>
    public bool EvaluateBool(int index)
    {
        if (GameController.instance.NotNetWork())
        {
            return false;
        }

        if (Time.time < 180)
        {
            return false;
        }

        // Compares only the day of the month, so the same day number in another month counts as
        // the same day.
        if (System.DateTime.Now.Day != userdata.m_FirstDay)
        {
            if (userdata.unlockBigBall[1]==false && userdata.level >= 21)
            {
                // Level 31 is checked here too, since the else-if below is never reached while
                // unlockBigBall[1] is false.
                if(userdata.level >= userdata.m_LockLevel+5 || userdata.level >= 31)
                {
                    return true;
                }
            }
            else if (userdata.unlockBigBall[1] == false && userdata.level >= 31)
            {
                return true;
            }
        }

        if (index == 0)
        {
            if (userdata.level >= 11)
            {
                return true;
            }
        }
        else if (index == 1)
        {
            if (userdata.unlockBigBall[0] == false && userdata.level >= 11)
            {
                return true;
            }
        }
        else if (index == 2)
        {
            if (userdata.unlockBigBall[1] == false && userdata.level >= 21)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Scans for the first bucket whose upper bound (i+1)*10 is at least the level. Level 25 stops
    /// at i = 2 and returns LV30; level 0 or below returns Lv10; levels 151 to 160, and anything
    /// above, end on Lv150+.
    /// </summary>
    public string GetLevelInterval(int level)
    {
        // Fallback for levels above 160, where the loop finds no bucket.
        int currentindex = LevelInterval.Length - 1;

        for (int i = 0; i < LevelInterval.Length; i++)
        {
            if (level <= (i+1)*10)
            {
                currentindex = i;
                break;
            }
        };

        return LevelInterval[currentindex];
    }
    

    /// <summary>
    /// Order matters here. Init runs UserData.Init before userdata is read from UserData.instance.
    /// GameController.instance and its main canvas must already exist, because the award tip is
    /// looked up under that canvas.
    /// </summary>
    private void Awake()
    {

        if (instance == null)
        {
			instance = this;
			DontDestroyOnLoad(this.gameObject);
            Init();
		}
		else {
			Debug.LogError ("Create multiple GameMain object");
			Destroy(this);
		}
		if (_uiAwardTip == null)
		{
			// Looks for a direct child named UIAwardTip. Transform.Find returns null when the
			// child is absent, and calling GetComponent on that would throw.
			_uiAwardTip = GameController.instance.m_MainCanvas.transform.Find("UIAwardTip").GetComponent<UIAwardTip>();
		}


        if(_BallBody==null)
        {
            _BallBody = Resources.Load<BallBody>("Prefabs/BallBody/BallBody");
        }
        if (_BigBallBody == null)
        {
            _BigBallBody = Resources.Load<BigBallBody>("Prefabs/BallBody/BigBallBody");
        }



        // Calls UpdateBuffTime, which takes one off each countdown per call, so those countdowns
        // stay in seconds only while this action fires once per second.
        m_MainTimeAction = new GameBasic.TimedAction
        (
           delegate ()
           {
               UpdateBuffTime();
           }
            , 1.5f//1.5s
            , 1f//1s
        );

        // Shows a banner once if one is loaded, then clears its own field so Update stops ticking
        // it. If no banner was ready at that moment, it is not retried.
        m_BannerAction=new GameBasic.TimedAction
        (
           delegate ()
           {
               if(UnityADSClass.m_Instance.m_HasBanner==true)
               {
                   UnityADSClass.m_Instance.ShowADS(0, 1);
               }

               m_BannerAction = null;
           }
            , 5f//5s
            , 5f//5s
        );



        // Enables free ad level-ups, then checks the free ball and big ball offers. When
        // MathfExpand.Compare returns true for the player's gold against that item's current cost,
        // the free button and mask are hidden and _IsFree is cleared; otherwise the free button is
        // shown.
        m_OneMinAction = new GameBasic.TimedAction
        (
           delegate ()
           {
               
               m_BallADSFreeLevelUp = true;

               if (uiMain.m_BallFreeItem != null)
               {
                   if (MathfExpand.Compare(userdata.gold, userdata.goldIndex, userdata.currentBallCost[uiMain.m_BallFreeItem._ItemID], userdata.currentBallCostIndex[uiMain.m_BallFreeItem._ItemID]))
                   {
                       uiMain.m_BallFreeItem._IsFree = false;
                       uiMain.m_BallFreeItem._FreeButton.gameObject.SetActive(false);
                       uiMain.m_BallFreeItem._FreeMask.SetActive(false);
                   }
                   else
                   {
                       uiMain.m_BallFreeItem._IsFree = true;
                       uiMain.m_BallFreeItem._FreeButton.gameObject.SetActive(true);
                   }
               }

               if (uiMain.m_BigBallFreeItem != null)
               {
                   if (MathfExpand.Compare(userdata.gold, userdata.goldIndex, userdata.currentBigBallCost[uiMain.m_BigBallFreeItem._ItemID], userdata.currentBigBallCostIndex[uiMain.m_BigBallFreeItem._ItemID]))
                   {
                       uiMain.m_BigBallFreeItem._IsFree = false;
                       uiMain.m_BigBallFreeItem._FreeButton.gameObject.SetActive(false);
                       uiMain.m_BigBallFreeItem._FreeMask.SetActive(false);
                   }
                   else
                   {
                       uiMain.m_BigBallFreeItem._IsFree = true;
                       uiMain.m_BigBallFreeItem._FreeButton.gameObject.SetActive(true);
                   }
               }
           }
            , 60f//1分钟后
            , 60f//1分钟
                );

        // Only raises m_BallLevelUpCanShowADS, which BallLevelUpCanShowADS also requires.
        m_TwoMinAction = new GameBasic.TimedAction
        (
           delegate ()
           {

               m_BallLevelUpCanShowADS = true;
           }
            , 120f//2分钟后
            , 120f//2分钟
                );





        // Shows the floating reward and restarts itself with Start. In edit-test mode this happens
        // unconditionally. Otherwise it needs a level above 15 and an available interstitial or
        // video ad, and it logs a Bonus_appear design event. When those checks fail, Start is not
        // called here.
        m_ThreeMinAction = new GameBasic.TimedAction
        (
           delegate ()
           {
               if(GameController.instance.m_EditTest==true)
               {
                   uiMain.m_FloatReward.gameObject.SetActive(true);
                   m_ThreeMinAction.Start();
               }
               else
               {
                   if (userdata.level > 15)
                   {
                       if (UnityADSClass.m_Instance.m_HasScreenADS == true || UnityADSClass.m_Instance.m_HasVideoADS == true)
                       {
                           GameAnalytics.NewDesignEvent("Bonus_appear");
                           uiMain.m_FloatReward.gameObject.SetActive(true);
                           m_ThreeMinAction.Start();
                       }
                   }
               }
           }
            , 60f//1分钟
            , 1f//1s
        );



        // Runs before user data is read, since it depends only on Screen.
        StartResolvingPowerType();

        userdata = UserData.instance;
        // Restores the uncollected gold pair saved earlier.
        _currentGold = userdata.currentCollect;
        _currentGoldIndex = userdata.currentCollectIndex;

        // A first game picks Chinese when the system language is Chinese, otherwise English, and
        // stores the enum as an int. Later runs cast that int back.
        if(userdata.firstGame==true)
        {
            if(Application.systemLanguage== SystemLanguage.Chinese)
            {
                _CurrentGameLanguage = GameLanguage.Cn;
            }
            else
            {
                _CurrentGameLanguage = GameLanguage.En;
            }

            userdata.currentGameLanguage = (int)_CurrentGameLanguage;
        }
        else
        {
            _CurrentGameLanguage = (GameLanguage)userdata.currentGameLanguage;
        }

	}

    /// <summary>
    /// Matches exact portrait pixel sizes only; a landscape or any other size keeps the current
    /// value, which is Common by default. The three phone matches also log through LogError, while
    /// the two iPad matches do not.
    /// </summary>
    private void StartResolvingPowerType()
    {
        if (Screen.width == 1125 && Screen.height == 2436)
        {
            m_ResLvingPowerType = ResolvingPowerType.IphoneX;
            Debug.LogError("ResolvingPowerType: IphoneX");
        }
        else if (Screen.width == 1440 && Screen.height == 2880)
        {
            m_ResLvingPowerType = ResolvingPowerType.GooglePixel;
            Debug.LogError("ResolvingPowerType: GooglePixel");
        }
        else if (Screen.width == 1080 && Screen.height == 2160)
        {
            m_ResLvingPowerType = ResolvingPowerType.AndroidAllScreen;
            Debug.LogError("ResolvingPowerType: AndroidAllScreen");
        }
        else if (Screen.width == 768 && Screen.height == 1024)
        {
            m_ResLvingPowerType = ResolvingPowerType.IpadMINI;
        }
        else if (Screen.width == 1536 && Screen.height == 2048)
        {
            m_ResLvingPowerType = ResolvingPowerType.Ipad;
        }
    }

    void Init()
	{
		Debug.LogFormat ("{0}: Init", typeof(GameMain).Name);
        // Counters driven by Update, such as mLogicLoopIndex, advance once per frame, so their
        // pace follows this target.
        Application.targetFrameRate = 60;//锁画面刷新率

        // Borrows the AudioSource from GameController, so PlayButtonAudio plays that source's
        // clip.
        m_AudioSource = GameController.instance.m_AudioSource;

        UserData.Init();
    }

	/// <summary>
	/// Runs the offline catch-up unless an earlier one already opened the collect panel. It then
	/// counts the still-locked big balls into m_PrestigeTipsIndex; with unlockBigBall [true, false,
	/// false] the count ends at 2.
	/// </summary>
	void Start()
	{

        // Each catch-up moves userdata.version to now, so a second run straight after the first
        // sees almost no elapsed time.
        if (m_OpenCollectPanel == false)
        {
            StartOpenCollectPanel();
            Debug.LogError("GaemMain Start");
        }

        userdata.m_PrestigeTipsIndex = 0;
        for (int i=0;i< userdata.unlockBigBall.Count;i++)
        {
            if (userdata.unlockBigBall[i] == false)
            {
                userdata.m_PrestigeTipsIndex++;
            }
        }
    }

    /// <summary>
    /// Plays only when the saved audio setting is on. PlayOneShot lets quick repeated clicks
    /// overlap instead of restarting the clip.
    /// </summary>
    public void PlayButtonAudio()
    {
        if(userdata.audio)
        {
            m_AudioSource.PlayOneShot(m_AudioSource.clip);
        }
    }

	// Update is called once per frame
	void Update () {
        // The scheduler runs before the index increments. Then each timed action that is not null
        // advances; the null checks matter because the banner action clears itself after firing.
        OnLocalLoop();
        mLogicLoopIndex++;
        if (m_MainTimeAction!=null)
        {
            m_MainTimeAction.Update();
        }
        if (m_ThreeMinAction != null)
        {
            m_ThreeMinAction.Update();
        }
        if (m_BannerAction != null)
        {
            m_BannerAction.Update();
        }
        if (m_TwoMinAction != null)
        {
            m_TwoMinAction.Update();
        }
        if (m_OneMinAction != null)
        {
            m_OneMinAction.Update();
        }
    }


    /// <summary>
    /// Looks up the key's entry in GameLanguageDataDIC and returns its Cn or En text. Any other
    /// language gives the literal Null.
    /// </summary>
    public string GetGameLanguageText(string value)
    {
        if (_CurrentGameLanguage == GameLanguage.Cn)
        {
            return GameResInfo.instance.GameLanguageDataDIC[value].Cn;
        }
        else if (_CurrentGameLanguage == GameLanguage.En)
        {
            return GameResInfo.instance.GameLanguageDataDIC[value].En;
        }
        return "Null";
    }


    /// <summary>
    /// One tick of the main timed action. Each countdown drops by one and its panel shows the rest
    /// through FloatInHMS. On expiry, the Boost label comes back, doubled ball speed or auto tap
    /// stops, or the temporary multiple is zeroed. The tick also drains the free-reward refresh
    /// timer, runs the level check, and copies hit damage, square HP and boss HP into userdata so a
    /// save made now restores the current fight.
    /// </summary>
    void UpdateBuffTime()
    {
        // While the income delay runs, the income button is disabled, greyed, and shows the
        // remaining time. Once the delay falls below 1, the button comes back only if a video ad
        // is available. A negative value is reset to 0.
        if (userdata.m_InComeDelay > 0)
        {
            userdata.m_InComeDelay--;

            if ((uiMain.GetBoostersPanel().m_Income.m_ItemButton.interactable == true))
            {
                uiMain.GetBoostersPanel().m_Income.m_ItemButton.interactable = false;
                uiMain.GetBoostersPanel().m_Income.m_ItemBut_Text.color = uiMain.GetBoostersPanel().m_ButtonDisColor;
                uiMain.GetBoostersPanel().m_Income.m_ItemBut_ADSImage.color = uiMain.GetBoostersPanel().m_ButtonDisColor;
            }

            uiMain.GetBoostersPanel().m_Income.m_ItemBut_Text.text = FloatInHMS(userdata.m_InComeDelay);

            if (userdata.m_InComeDelay < 1)
            {
                uiMain.GetBoostersPanel().m_Income.m_ItemButton.interactable = UnityADSClass.m_Instance.m_HasVideoADS;
                uiMain.GetBoostersPanel().m_Income.m_ItemBut_Text.text = GetGameLanguageText("Boost");
                uiMain.GetBoostersPanel().m_Income.m_ItemBut_Text.color = uiMain.GetBoostersPanel().m_Income.m_TextColor;
                uiMain.GetBoostersPanel().m_Income.m_ItemBut_ADSImage.color = uiMain.GetBoostersPanel().m_Income.m_TextColor;
            }
        }
        else
        {
            userdata.m_InComeDelay = 0;
        }


        // Only the tick that takes the timer below 1 resets ball speed; later ticks just hold it
        // at 0.
        if (userdata.SpeedDoubleTime>0)
		{
			userdata.SpeedDoubleTime--;
			if (userdata.SpeedDoubleTime < 1)
			{
                if (worldRoot != null)
                {
                    worldRoot.AllBallSpeedDouble(false, 2f);
				}
			}
		}
		else
		{
			userdata.SpeedDoubleTime = 0;
		}
		// The else branch runs on every tick while the timer is at 0, so the Boost label and
		// AutoTap(false) are reapplied each time.
		if (userdata.AutoATKTime>0)
		{
			userdata.AutoATKTime--;
            uiMain.GetBallPanel().m_AutoATKItem._ItemDamageText.text = GetGameLanguageText("Time") + FloatInHMS(userdata.AutoATKTime);
            uiMain.GetBallPanel().m_AutoATKItem.m_ItemBut_Text.text = GetGameLanguageText("Extend");
        }
		else
		{
            uiMain.GetBallPanel().m_AutoATKItem._ItemDamageText.text = GameResInfo.instance.GainInfo[0].buttext;
            uiMain.GetBallPanel().m_AutoATKItem.m_ItemBut_Text.text = GetGameLanguageText("Boost");
            worldRoot.AutoTap(false);
        }



        // Only counts down; this tick does not show the remaining revenue time anywhere.
        if (userdata.RevenueDoubleTime > 0)
        {
            userdata.RevenueDoubleTime--;
        }

        // A running power boost shows its remaining time with an Extend label. When idle, the
        // multiple panel is hidden if currentMultiple is 0 and refreshed either way, and the Boost
        // label is restored.
        if (userdata.PowerDoubleTime>0)
		{
			userdata.PowerDoubleTime--;
            uiMain.GetBoostersPanel().m_PowerItem._ItemDamageText.text = GetGameLanguageText("Time") + FloatInHMS(userdata.PowerDoubleTime);
            uiMain.GetBoostersPanel().m_PowerItem.m_ItemBut_Text.text = GetGameLanguageText("Extend");
        }
		else
		{
            // With the power boost idle, temporaryMultiple is zeroed every tick unless the revenue
            // boost, which shares it, still runs.
            if (userdata.RevenueDoubleTime <= 0)
            {
                userdata.temporaryMultiple = 0;
            }
            userdata.PowerDoubleTime = 0;

            if (userdata.currentMultiple == 0)
            {
                uiMain.m_MultiplePanel.gameObject.SetActive(false);
            }
            uiMain.UpdateMultiplePanel();
            uiMain.GetBoostersPanel().m_PowerItem._ItemDamageText.text = GameResInfo.instance.GainInfo[3].buttext;
            uiMain.GetBoostersPanel().m_PowerItem.m_ItemBut_Text.text = GetGameLanguageText("Boost");
        }

        if (worldRoot != null)
        {
            worldRoot.CheckLevel();
        }




		// While the award tip is open on page 1, its second text follows the live uncollected gold
		// on each tick.
		if (_uiAwardTip != null)
		{
			if (_uiAwardTip.gameObject.activeSelf==true)
			{
				if (_uiAwardTip.index == 1)
				{
					_uiAwardTip.awardTipAllText[1].text = instance.GetCompanyStr(instance._CurrentGold, instance._CurrentGoldIndex);
				}
			}
		}



        // The free reward refreshes only while fewer than freeCount uses remain. Example with
        // freeCount 3, no uses left and 2 seconds to go: the next tick leaves 1 second and keeps
        // the offer closed. The tick after that refills to 3, opens the offer, and enables the
        // button if a video ad is ready.
        if (userdata.currentfreeCount<userdata.freeCount)
        {
            if (uiMain != null)
            {
                if (userdata.currentfreeCount > 0)
                {
                    uiMain.GetShopPanel().FreeDiamondOpen();
                }

                if (userdata.freeRefreshTime>0)
                {
                    userdata.freeRefreshTime--;
                    if (userdata.freeRefreshTime <= 0)
                    {
                        userdata.freeRefreshTime = 0;
                        userdata.currentfreeCount = userdata.freeCount;
                        uiMain.GetShopPanel().FreeDiamondOpen();
                        uiMain.GetShopPanel().m_FreeGameGoldItem.m_ItemButton.interactable = UserData.instance.currentfreeCount == 0 ? false : UnityADSClass.m_Instance.m_HasVideoADS;
                    }

                    if (userdata.currentfreeCount <= 0)
                    {
                        uiMain.GetShopPanel().FreeDiamondClose();
                    }
                }
            }
        }


        // Mirrors the world's current hit damage, total square HP and boss HP into userdata on
        // every tick, so whichever save runs next stores them.
        userdata._CurrentHitDamage = worldRoot._CurrentHitDamage;
        userdata._CurrentHitDamageIndex = worldRoot._CurrentHitDamageIndex;

        userdata._SquareTotalHP = worldRoot._LifeSquareTotalHP;
        userdata._SquareTotalHPIndex = worldRoot._LifeSquareTotalHPIndex;

        userdata.m_BossHP = worldRoot.m_BossBlock._CurrentHP;
        userdata.m_BossHPIndex = worldRoot.m_BossBlock._CurrentHPIndex;


        // userdata.currentSquareHPList and its index list must hold at least as many entries as
        // _squareParent. Dead squares are saved with 0 HP.
        for (int i = 0; i < worldRoot._squareParent.Count; i++)
        {
            userdata.currentSquareHPList[i] = worldRoot._squareParent[i]._CurrentHP;
            userdata.currentSquareHPIndexList[i] = worldRoot._squareParent[i]._CurrentHPIndex;

            if(worldRoot._squareParent[i]._IsDie==true)
            {
                userdata.currentSquareHPList[i] = 0;
                userdata.currentSquareHPIndexList[i] = 0;
            }
        }


        // Both play counters grow by one per tick.
        userdata.gameTime++;
        userdata.levelTime++;


    }

	/// <summary>
	/// Adds the time scale.
	/// </summary>
	public void AddTimeScale()
	{
		// Steps the speed through 1, 2, 3 and back to 1. From a paused 0 it goes to 1, but the
		// paused field stays true.
		Time.timeScale += 1;
		if (Time.timeScale > 3)
		{
			Time.timeScale = 1;
		}
	}


	/// <summary>
	/// 将时间秒格式化成 Time格式
	/// </summary>
	/// <param name="time"></param>
	/// <returns></returns>
	public string FloatInHMS(float time)
	{

		// Splits seconds into hours, minutes and seconds, flooring each. For example, 3725 gives 1
		// hour with 125 left, then 2 minutes and 5 seconds, printed as 1:2:5.
		float hours=0;

		float minutes=0;

		float seconds=time;


		//剩余的秒数
		float sumOfRemainingTime = time % 3600;

		//小时数
		hours = Mathf.Floor(time / 3600f);

		//分钟数
		minutes = Mathf.Floor(sumOfRemainingTime / 60f);

		//秒数
		seconds = Mathf.Floor(sumOfRemainingTime % 60f);

		// The 00 literals are plain int zeros, so no part is padded to two digits.
		return string.Format("{0}:{1}:{2}",(hours>0f?hours:00), (minutes > 0f ? minutes : 00),seconds);
	}
	/// <summary>
	/// 秒转分秒
	/// </summary>
	/// <returns></returns>
	public string FloatInMS(float time)
	{

		// Drops whole hours through time % 3600, so 3725 prints as 2:5 with no hour part.
		float minutes=0;

		float seconds=time;


		//剩余的秒数
		float sumOfRemainingTime = time % 3600;


		//分钟数
		minutes=Mathf.Floor(sumOfRemainingTime / 60f);

		//秒数
		seconds = Mathf.Floor(sumOfRemainingTime % 60f);

		return string.Format("{0}:{1}",(minutes>0f?minutes:00),seconds);
	}

	/// <summary>
	/// 计算离线期间的收益
	/// </summary>
	public void StartOpenCollectPanel()
    {
        // Offline catch-up. It first enables the boost buttons according to video-ad availability.
        // It then measures the time since userdata.version and subtracts that span from each
        // running timer, clearing any effect whose timer ran out. If no ad was playing, the
        // absence was long enough and no collect mask is showing, it scales the saved damage by
        // the absence and opens the collect panel.
        if (instance != null && uiMain!=null && uiMain.GetBoostersPanel() != null)
        {
            uiMain.GetBoostersPanel().m_PowerItem.m_ItemButton.interactable = UnityADSClass.m_Instance.m_HasVideoADS;
            uiMain.GetBoostersPanel().m_Income.m_ItemButton.interactable = UnityADSClass.m_Instance.m_HasVideoADS && userdata.m_InComeDelay <= 0;
            uiMain.GetBallPanel().m_AutoATKItem.m_ItemButton.interactable = UnityADSClass.m_Instance.m_HasVideoADS;
        }

        // Convert.ToDateTime parses with the current culture and throws FormatException on text it
        // cannot read. version is written with DateTime.ToString in that same culture.
        DateTime regTime = System.Convert.ToDateTime(userdata.version);
		// Every timer below is reduced by this same wall-clock span, so changing the device clock
		// moves them all alike. The reference then moves to now, so a later catch-up without a
		// save in between takes off only the time since this one.
		TimeSpan span = System.DateTime.Now - regTime;
		userdata.version = System.DateTime.Now.ToString();

		// On return with InGooglePlay set, the flag is cleared. InGetEvaluat and 20 gameGold are
		// granted only if more than 3 seconds passed.
		if (userdata.InGooglePlay==true)
        {
            userdata.InGooglePlay = false;	
			if (span.TotalSeconds > 3)
			{
				userdata.InGetEvaluat = true;
				userdata.gameGold += 20;
                if (uiMain != null)
                {
                    uiMain.UpdateGameGold();
                }
			}
		}


        if (userdata.m_InComeDelay>0)
        {
            userdata.m_InComeDelay -= (float)span.TotalSeconds;
            if (userdata.m_InComeDelay < 1)
            {
                userdata.m_InComeDelay = 0;
            }
        }


        // Subtracted even when it is already 0, so any catch-up with the timer at 0 resets
        // currentfreeCount to freeCount.
        userdata.freeRefreshTime -= (float)span.TotalSeconds;
        if (userdata.freeRefreshTime < 1)
        {
            userdata.freeRefreshTime = 0;
            userdata.currentfreeCount = userdata.freeCount;

            if (uiMain != null)
            {
                // The shop panel is opened only once bottom panels exist.
                if (uiMain._BottomPanels.Count > 0)
                {
                    uiMain.GetShopPanel().FreeDiamondOpen();
                }
            }
        }



        //激活自动战斗
        if (userdata.AutoATKTime > 0)
		{
			// Only the auto-attack labels change here. Auto tap itself is switched off by the next
			// UpdateBuffTime tick once the timer is 0.
			userdata.AutoATKTime -= (float)span.TotalSeconds;
			if (userdata.AutoATKTime > 0)
			{
                if (uiMain.GetBallPanel() != null)
                {
                    uiMain.GetBallPanel().m_AutoATKItem._ItemDamageText.text = GetGameLanguageText("Time") + FloatInHMS(userdata.AutoATKTime);
                    uiMain.GetBallPanel().m_AutoATKItem.m_ItemBut_Text.text = GetGameLanguageText("Extend");
                }
			}
			else
			{
				userdata.AutoATKTime = 0;

                if (uiMain.GetBallPanel() != null)
                {
                    uiMain.GetBallPanel().m_AutoATKItem._ItemDamageText.text = GameResInfo.instance.GainInfo[0].buttext;
                    uiMain.GetBallPanel().m_AutoATKItem.m_ItemBut_Text.text = GetGameLanguageText("Boost");
                }
            }
        }

		//1.激活加速
        if (userdata.SpeedDoubleTime>0)
        {
            userdata.SpeedDoubleTime -= (float)span.TotalSeconds;
			if (userdata.SpeedDoubleTime <= 0)
			{
				userdata.SpeedDoubleTime = 0;
                if (worldRoot != null)
                {
                    worldRoot.AllBallSpeedDouble(false, 2f);
				}
			}
		}
		//2.是否以收益X2
        if (userdata.RevenueDoubleTime>0)
        {
            // Revenue expiry zeroes temporaryMultiple right away, even if the power boost is still
            // running.
            userdata.RevenueDoubleTime -= (float)span.TotalSeconds;
			if (userdata.RevenueDoubleTime <= 0)
			{
				userdata.RevenueDoubleTime = 0;
                userdata.temporaryMultiple = 0;
			}
		}
		//2.是否以伤害X倍
        if (userdata.PowerDoubleTime>0)
        {
            userdata.PowerDoubleTime -= (float)span.TotalSeconds;
            // This threshold is < 1, while speed and revenue use <= 0, so a power boost with under
            // one second left also ends here.
            if (userdata.PowerDoubleTime < 1)
            {
                userdata.PowerDoubleTime = 0;
                userdata.temporaryMultiple = 0;

                if (userdata.currentMultiple == 0)
                {
                    uiMain.m_MultiplePanel.gameObject.SetActive(false);
                }
                uiMain.UpdateMultiplePanel();
            }
		}







        DeBug.LogError("检查ADS是否正在播放 : "+ UnityADSClass.m_Instance.m_ADSPlaying);
        // While m_ADSPlaying is set, the offline reward is skipped. The flag is cleared at the end
        // of this method, so only this one catch-up is affected.
        if (UnityADSClass.m_Instance.m_ADSPlaying == false)
        {
            DeBug.LogError("总共离线秒数 : " + span.TotalSeconds);
            // 0.08 minutes is about 4.8 seconds; shorter absences, such as a quick focus flip,
            // grant no offline collection. While a reward is still on screen, _TotalDamage already
            // holds it and is not scaled again.
            if (span.TotalMinutes >= 0.08 && !uiMain._CollectMask.gameObject.activeSelf && !uiMain.m_FiveCollectMask.gameObject.activeSelf)
            {
                DeBug.LogError("用户数据记录的总伤害 : " + userdata._TotalDamage);
                // _TotalDamage holds the ball damage total captured at pause or quit, and the
                // reward is that value times twice the seconds away. Example: 50 at index 0 with
                // 60 seconds away gives 6000, before AsForFloat rescales it into the value/index
                // pair.
                userdata._TotalDamage *= 2 * (float)span.TotalSeconds;
                // The new index comes from MathfExpand.MathfForIndex, read immediately after the
                // AsForFloat call.
                userdata._TotalDamage =MathfExpand.AsForFloat(userdata._TotalDamage, userdata._TotalDamageIndex);
                userdata._TotalDamageIndex = MathfExpand.MathfForIndex;


                // The panel opens only for a reward above 1 in the float part. m_OpenCollectPanel
                // then stops Start from repeating the catch-up.
                if (userdata._TotalDamage > 1)
                {
                    uiMain.SwitchCollectMask(true, false);

                    m_OpenCollectPanel = true;
                }
            }
        }

       
        UnityADSClass.m_Instance.m_ADSPlaying = false;
    }


    /// <summary>
    /// Only regaining focus triggers the catch-up. Losing focus does nothing here; saving happens
    /// in OnApplicationPause.
    /// </summary>
    void OnApplicationFocus(bool focusStatus)
	{
        Debug.LogError("OnApplicationFocus : "+focusStatus);

        if (focusStatus == true)
        {
            StartOpenCollectPanel();
        }
	}

	/// <summary>
	/// 保存时间和用户数据
	/// </summary>
	/// <param name="pauseStatus"></param>
	void OnApplicationPause(bool pauseStatus)
	{
		// On pause, unless an ad is playing, this closes any open collect mask and stores the
		// current ball damage total when it is positive. It also restamps version if saving is
		// enabled or this is the first game, clearing firstGame. The save starts on every pause,
		// whether an ad is playing or not.
		if (pauseStatus==true)
        {
            if (UnityADSClass.m_Instance.m_ADSPlaying == false)
            {
                // Hiding the masks lets the next catch-up grant a fresh offline reward instead of
                // skipping it.
                if (uiMain._CollectMask.gameObject.activeSelf == true)
                {
                    uiMain._CollectMask.gameObject.SetActive(false);
                }
                if (uiMain.m_FiveCollectMask.gameObject.activeSelf == true)
                {
                    uiMain.m_FiveCollectMask.gameObject.SetActive(false);
                }

                // A zero total leaves the previously saved damage pair in place.
                if (worldRoot.StatisticsBallDamage() > 0)
                {
                    userdata._TotalDamage = worldRoot.StatisticsBallDamage();
                    userdata._TotalDamageIndex=worldRoot.totalDamageIndex;
                }

                if (_CanSaveUserData == true)
                {
                    userdata.version = System.DateTime.Now.ToString();
                }

                if (userdata.firstGame == true)
                {
                    userdata.version = System.DateTime.Now.ToString();
                    userdata.firstGame = false;
                }
            }

            userdata.SaveAsync();
        }
	}
	/// <summary>
	/// 保存用户数据（2）
	/// </summary>
	void OnApplicationQuit()
	{
        // Same snapshot and version stamping as a pause, but without the ad check or closing the
        // collect masks.
        if (worldRoot.StatisticsBallDamage() > 0)
        {
            userdata._TotalDamage = 0;
            userdata._TotalDamage = worldRoot.StatisticsBallDamage();
            userdata._TotalDamageIndex = worldRoot.totalDamageIndex;
        }

		if (_CanSaveUserData == true)
        {
			userdata.version = System.DateTime.Now.ToString();
		}

		if (userdata.firstGame == true)
		{
			userdata.version = System.DateTime.Now.ToString();
			userdata.firstGame = false;
		}

        userdata.SaveAsync();
	}

    /// <summary>
    /// 数值转化
    /// </summary>
    public string NumericalConversion(float num)
	{
		// Divides by 1000 while the value exceeds 999, at most CompanyData.Count times, and counts
		// the steps as the unit index. Example: 1234567 becomes 1.234567 after two steps and
		// prints as 1.2 plus CompanyData[2].company. A value of 999 or less prints as a whole
		// number with no suffix.
		int company = 0;

		double valueDamage = num;

		for (int i = 0; i < GameResInfo.instance.CompanyData.Count; i++)
		{
			if (valueDamage > 999)
			{
				valueDamage *= 0.001f;
				company++;
			}
		}

		if (company != 0)
		{
			return valueDamage.ToString("0.0") + GameResInfo.instance.CompanyData[company].company;
		}
		else {
			return valueDamage.ToString("0");
		}
	}

     
    public int GetMathfIndex(int currentindex)
    {
        return currentindex;
    }
    /// <summary>
    /// 带单位的数值输出
    /// </summary>
    /// <param name="num"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    public string GetCompanyStr(float num, int index)
    {
        // Picks the number of decimals by size: index 0 shows none; otherwise above 99.9 shows
        // none, above 9.9 shows one, and anything smaller shows two. Example: at index 2, 12.345
        // prints 12.3 and 5.678 prints 5.68, each followed by CompanyData[index].company.
        return num.ToString(
                index == 0 ? "0" : (num > 99.9) ? "0" : (num > 9.9) ? "0.0" : "0.00"
                ) +
                GameResInfo.instance.CompanyData[index].company;
    }



    /// <summary>
    /// 数值转化
    /// </summary>
    public string NumericalConversion(double num)
    {
        // Same scaling as the float overload, applied to a double.
        int company = 0;

        double valueDamage = num;

        for (int i = 0; i < GameResInfo.instance.CompanyData.Count; i++)
        {
            if (valueDamage > 999)
            {
                valueDamage *= 0.001f;
                company++;
            }
        }

        if (company != 0)
        {
            return valueDamage.ToString("0.0") + GameResInfo.instance.CompanyData[company].company;
        }
        else {
            return valueDamage.ToString("0");
        }
    }

    public string NumericalConversionS(float num)
    {
        // Scales from 1000 upward rather than above 999. Besides returning the text, it writes the
        // computed unit index into userdata.goldIndex.
        int company = 0;

        for (int i = 0; i < GameResInfo.instance.CompanyData.Count; i++)
        {
            if (num >= 1000)
            {
                num *= 0.001f;
                company++;
            }
        }

        userdata.goldIndex = company;

        if (company != 0)
        {
            return num.ToString("0.0") + GameResInfo.instance.CompanyData[company].company;
        }
        else {
            return num.ToString("0");
        }
    }

    /// <summary>
    /// Returns the display name of the current language, or Null for any other.
    /// </summary>
    public string GetGameLanguageText()
    {
        if (_CurrentGameLanguage== GameLanguage.Cn)
        {
            return "简体中文";
        }
        else if(_CurrentGameLanguage == GameLanguage.En)
        {
            return "English";
        }
        else
        {
            return "Null";
        }
    }

    /// <summary>
    /// 获取设置按钮的文字
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public string GetSettingTitleText(int index)
    {
        // Maps settings rows 0 to 3 to localized keys; any other index returns Null.
        switch (index)
        {
            case 0:
                return GetGameLanguageText("RemoveADS");
            case 1:
                return GetGameLanguageText("Language");
            case 2:
                return GetGameLanguageText("Mute");
            case 3:
                return GetGameLanguageText("Privacy");
            default:
                return "Null";
        }
    }
    /// <summary>
    /// true gives the Close word and false the Open word in the current language; other languages
    /// fall through to Null.
    /// </summary>
    public String GetSwtichAuidoText(bool onoff)
    {
        if (onoff==true)
        {
            if (_CurrentGameLanguage == GameLanguage.Cn)
            {
                return "关";
            }
            else if (_CurrentGameLanguage == GameLanguage.En)
            {
                return "Close";
            }
        }
        else
        {
            if (_CurrentGameLanguage == GameLanguage.Cn)
            {
                return "开";
            }
            else if (_CurrentGameLanguage == GameLanguage.En)
            {
                return "Open";
            }
        }


        return "Null";

    }

    /// <summary>
    /// Hands the frame index to the scheduler's OnLoginLoop once per frame.
    /// </summary>
    private void OnLocalLoop()
    {
        mLogicScheduler.OnLoginLoop(mLogicLoopIndex);
    }

    public static void Quit()
	{
		Application.Quit();
	}


	/// <summary>
	/// Adds the uncollected gold, multiplied by doubel, to userdata.gold, and takes the new index
	/// from MathfExpand.ADDIndex right after the ADD call. It then records the amount before
	/// multiplication as currentCollect, zeroes the live pair, and refreshes both ball panels so
	/// their costs are checked against the new gold.
	/// </summary>
	public void CurrengGoldSaveInUserData( int doubel = 1 )
	{
		userdata.gold = MathfExpand.ADD(userdata.gold,userdata.goldIndex,_currentGold * doubel,_currentGoldIndex);
        userdata.goldIndex = MathfExpand.ADDIndex;

        userdata.currentCollect = _currentGold;
        userdata.currentCollectIndex = _currentGoldIndex;

        _currentGold = 0;
		_currentGoldIndex = 0;
		uiMain.GetBallPanel().NewUpdateBallItemInfo();
        uiMain.GetBigBallPanel().NewUpdateBigBallItemInfo();

    }

    /// <summary>
    /// Chooses cnname or enname from GainInfo by language.
    /// </summary>
    public string GetGainName(int index)
    {
        if (_CurrentGameLanguage == GameLanguage.Cn)
        {
            return GameResInfo.instance.GainInfo[index].cnname;
        }
        else if (_CurrentGameLanguage == GameLanguage.En)
        {
            return GameResInfo.instance.GainInfo[index].enname;
        }
        else
        {
            return "Null";
        }
    }
    /// <summary>
    /// 获取Buff的时间
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public float GetGainItemBuffTime(int index)
    {
        // Index 0 is auto attack, 1 is speed and 2 is revenue. Any other index, including the
        // power boost, returns 0.
        if (index == 0)
        {
            return userdata.AutoATKTime;
        }
        else if (index == 1)
        {
            return userdata.SpeedDoubleTime;
        }
        else if (index == 2)
        {
            return userdata.RevenueDoubleTime;
        }
        else
        {
            return 0;
        }
    }
    public string GetGainItemTimeText()
    {
        if (_CurrentGameLanguage == GameLanguage.Cn)
        {
            return "时间:";
        }
        else if (_CurrentGameLanguage == GameLanguage.En)
        {
            return "Time:";
        }
        else
        {
            return "Null";
        }
    }

    public string GetGainItemButText()
    {
        if (_CurrentGameLanguage == GameLanguage.Cn)
        {
            return "延长";
        }
        else if (_CurrentGameLanguage == GameLanguage.En)
        {
            return "Extend";
        }
        else
        {
            return "Null";
        }
    }

    public string GetGainItemButTextN()
    {
        if (_CurrentGameLanguage == GameLanguage.Cn)
        {
            return "增益";
        }
        else if (_CurrentGameLanguage == GameLanguage.En)
        {
            return "Boost";
        }
        else
        {
            return "Null";
        }
    }

    /// <summary>
    /// Reads the localized name from BallBodyData or BigBallBodyData; other languages give Null.
    /// </summary>
    public string GetBallName(int index,bool isBigball=false)
    {
        if(isBigball==false)
        {
            if (_CurrentGameLanguage == GameLanguage.Cn)
            {
                return GameResInfo.instance.BallBodyData[index].cnname;
            }
            else if (_CurrentGameLanguage == GameLanguage.En)
            {
                return GameResInfo.instance.BallBodyData[index].enname;
            }
        }
        else
        {
            if (_CurrentGameLanguage == GameLanguage.Cn)
            {
                return GameResInfo.instance.BigBallBodyData[index].cnname;
            }
            else if (_CurrentGameLanguage == GameLanguage.En)
            {
                return GameResInfo.instance.BigBallBodyData[index].enname;
            }
        }

        return "Null";

    }

    /// <summary>
    /// Players with no prestige who are still at level 11 or below never see this ad. Everyone else
    /// needs an interstitial ready and the flag raised by the two-minute action.
    /// </summary>
    public bool BallLevelUpCanShowADS()
    {
        if(userdata.GetPrestigeCount() ==0 && userdata.level <= 11)
        {
            return false;
        }
        else
        {
            if(UnityADSClass.m_Instance.m_HasScreenADS==true)
            {
                if(m_BallLevelUpCanShowADS==true)
                {
                 return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
             return false;
            }
        }
    }

    /// <summary>
    /// Same gate as BallLevelUpCanShowADS, but it needs a video ad and the flag raised by the
    /// one-minute action.
    /// </summary>
    public bool BallADSFreeLevelUp()
    {
        if (userdata.GetPrestigeCount() == 0 && userdata.level <= 11)
        {
            return false;
        }
        else
        {
            if (UnityADSClass.m_Instance.m_HasVideoADS== true)
            {
                if (m_BallADSFreeLevelUp == true)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
    }

}
