/*
 * Bootstraps the game from a scene object: it keeps a static instance, creates the GameMain object
 * with its persistence and resource data when none exists, fixes the frame rate, notifies the
 * Android activity, starts analytics and loads the packed sprite atlases. It also shows an
 * optional frame-rate readout, reports whether the network is unreachable and returns sprites from
 * two named atlases.
 */
using System;
using GameAnalyticsSDK;
using UnityEngine;

public class GameController : MonoBehaviour {

	public static GameController instance;

    public Purchaser m_Purchaser;

    public bool m_EditTest = false;

    public AudioSource m_AudioSource;

    public GameLanguage m_CurrentGameLanguage = GameLanguage.En;
    //网络时间
    private string m_NetWorkeTimeURL = "http://cgi.im.qq.com/cgi-bin/cgi_svrtime";
    public DateTime m_NetWorkeTime;
    //PP导入的图集

    [Header ("PPTextureManage")]
    public CommonWorkFlow.PPTextureManage m_PPTextureManage;

    [Header ("Canvas")]
    public Canvas m_MainCanvas;

	private void Awake ()
	{

		// The first instance wins; later ones keep running but do not replace the static
		// reference.
		if (instance == null) {
			instance = this;
		}

		// GamePersist and GameResInfo are initialised before GameMain is created, and only when no
		// GameMain exists yet, so a second one is not made on a later Awake.
		if (GameMain.instance == null)
        {
            GamePersist.Init();
            GameResInfo.Init();
			new GameObject ("GameMain", typeof(GameMain));

		}

		Application.targetFrameRate = 60; 
	
	
	
		// Calls the method IsReay on the current Android activity through JNI, then releases both
		// Java references.
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		jo.Call ("IsReay");
		jo.Dispose ();
		jc.Dispose ();
       
    }
	void Start ()
    {
        GameAnalytics.Initialize();
        Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", "Android");
        m_PPTextureManage.LoadAtlasSprite("Textures/Packer");
    }

    #region  FPS
    [Header("FPS")]
    public bool m_ShowFPS = false;
    int count = 0;
    float deltaTime = 0;
    public float showTime = 1f;
    void Update()
    {
        
        if (m_ShowFPS == false)
            return;

        // Averages over showTime: 60 frames in 1.0 s show FPS 60 and a 16.7 ms delay.
        count++;
        deltaTime += Time.deltaTime;
        if (deltaTime >= showTime)
        {
            float fps = count / deltaTime;
            float ms = deltaTime * 1000f / count;
            string fpsText = string.Format("Delay：{0:0.0} ms; FPS: {1:0.}", ms, fps);
            count = 0;
            deltaTime = 0;
            // The label is written only when GameMain and its UI already exist.
            if (GameMain.instance != null &&  GameMain.uiMain!=null)
                GameMain.uiMain.m_FPSPanle.text = fpsText;
        }
    }
    #endregion

 

    public bool NotNetWork()
    {
        // Only NotReachable counts as no network; carrier and local network both count as
        // connected.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public Sprite GetBoosters_Shop_Setting_Sprite(string spritename)
    {
        return m_PPTextureManage.LoadAtlasSprite("Textures/Packer/Boosters_Shop_SettingImage", spritename);
    }

   public  Sprite GetBall_Prestige_Sprite(string spritename)
    {
        return m_PPTextureManage.LoadAtlasSprite("Textures/Packer/RocketPacker", spritename);
    }


}
