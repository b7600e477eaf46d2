/*
 * Drives a step-by-step tutorial overlay whose progress lives in UserData.adoptTipsIndex. A timed
 * action created in Start repeatedly checks the player level and that index. It shows the matching
 * guide button through OpenTipsButton and points the tips manager at its target. Clicking a guide
 * button runs the action assigned from outside, hides the button and moves on. OnEnable hides all
 * guide buttons so only the current step's button reappears, and Awake enlarges the panels for
 * tall screens.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System;
using GameBasic;

public class UIGuide : MonoBehaviour
{
    public GameObject m_Panel;
    public RectTransform m_TopPanel;
    public RectTransform m_BottomPanel;

    public TipsManager m_Tips;

    public Button m_CollectButton;
    public Text m_COllectBut_Text;
    public Button m_GainButton;
    public Text m_GainBut_Text;
    public Button m_LevelUpButton;
    public Button m_GainBuffButton;

    public System.Action m_CollectAct;
    public System.Action m_GainAct;
    public System.Action m_LevelUpAct;
    public System.Action m_BuffAct;

    private TimedAction m_GuideTimeAct;

    private UserData userdata;

    void Awake()
    {
        userdata = UserData.instance;

        // On these tall-screen types the level-up and buff buttons move up 25 units, the top panel
        // moves down 50 while growing 100 taller, and the bottom panel moves up 25 while growing
        // 50 taller.
        if (GameMain.instance.m_ResLvingPowerType == ResolvingPowerType.IphoneX || GameMain.instance.m_ResLvingPowerType == ResolvingPowerType.GooglePixel||GameMain.instance.m_ResLvingPowerType == ResolvingPowerType.AndroidAllScreen)
        {

            RectTransform LevelUpRT = m_LevelUpButton.GetComponent<RectTransform>();

            LevelUpRT.anchoredPosition = new Vector2(LevelUpRT.anchoredPosition.x, LevelUpRT.anchoredPosition.y + 25);

            RectTransform gainBuffRT = m_GainBuffButton.GetComponent<RectTransform>();
            gainBuffRT.anchoredPosition = new Vector2(gainBuffRT.anchoredPosition.x, gainBuffRT.anchoredPosition.y + 25);

            m_TopPanel.anchoredPosition = new Vector2(m_TopPanel.anchoredPosition.x, m_TopPanel.anchoredPosition.y - 50);
            m_TopPanel.sizeDelta = new Vector2(m_TopPanel.sizeDelta.x, m_TopPanel.sizeDelta.y + 100);

            m_BottomPanel.anchoredPosition = new Vector2(m_BottomPanel.anchoredPosition.x, m_BottomPanel.anchoredPosition.y + 25);
            m_BottomPanel.sizeDelta = new Vector2(m_BottomPanel.sizeDelta.x, m_BottomPanel.sizeDelta.y + 50);
        }

    }

    void OnEnable()
    {
        m_CollectButton.gameObject.SetActive(false);
        m_GainButton.gameObject.SetActive(false);
        m_LevelUpButton.gameObject.SetActive(false);
        m_GainBuffButton.gameObject.SetActive(false);
    }
   

    void Start()
    {
        // Collect click: shows the level-up button, points the tips at it, and advances the index
        // from 1 to 2.
        m_CollectButton.onClick.AddListener(() =>
        {
            m_CollectAct();
            m_CollectButton.gameObject.SetActive(false);
            OpenTipsButton(2);

            m_Tips.StartTips(m_LevelUpButton.transform.position);
            userdata.adoptTipsIndex++;
        });

        // Gain click shows the buff button and points at it without advancing the index, so the
        // step at index 4 stays current until the buff is taken.
        m_GainButton.onClick.AddListener(() =>
        {
            m_GainAct();
            m_GainButton.gameObject.SetActive(false);
            OpenTipsButton(3);
            m_Tips.StartTips(m_GainBuffButton.transform.position);
        });

        // Level-up click: hides the overlay, advances the index from 2 to 3 and points the tips at
        // the life square in mode 1.
        m_LevelUpButton.onClick.AddListener(() =>
        {
            m_LevelUpAct();
            m_Panel.SetActive(false);
            m_LevelUpButton.gameObject.SetActive(false);

            userdata.adoptTipsIndex++;
            m_Tips.StartTips(GameMain.worldRoot.GetLifeSquarePos(), 1);
        });

        // Buff click finishes the guide: index 4 becomes 5 and adoptTips is cleared.
        m_GainBuffButton.onClick.AddListener(() =>
        {
            m_BuffAct();
            m_Panel.SetActive(false);
            m_GainBuffButton.gameObject.SetActive(false);

            userdata.adoptTipsIndex++;
            userdata.adoptTips = false;
            m_Tips.CloseTips();
        });

        m_GuideTimeAct = new TimedAction(() =>
        {
            // Each check tests the stored index, so on a pass only the block for the current step
            // fires, apart from the level 7 case below.
            if (userdata.level >= 2 && userdata.adoptTipsIndex == 1)
            {
                OpenTipsButton(0);
                m_Tips.StartTips(m_CollectButton.transform.position);
            }
            if (userdata.level >= 2 && userdata.adoptTipsIndex == 2)
            {
                OpenTipsButton(2);
                m_Tips.StartTips(m_LevelUpButton.transform.position);
            }
            if (userdata.level >= 2 && userdata.adoptTipsIndex == 3)
            {
                m_Tips.StartTips(GameMain.worldRoot.GetLifeSquarePos(), 1);
            }
            // Checked before the general index-4 block: at level 7 or above it moves the index to
            // 5 first, so that block no longer matches and the buff step is skipped.
            if (userdata.level >= 7 && userdata.adoptTipsIndex == 4)
            {
                userdata.adoptTipsIndex++;
                userdata.adoptTips = false;
            }
            // Step 4, the buff: the gain button points at the boosters tab; on that tab the buff
            // button shows instead.
            if (userdata.level >= 2 && userdata.adoptTipsIndex == 4)
            {
                OpenTipsButton(1);
                OpenTipsButton(3);
                m_Tips.StartTips(GameMain.uiMain.m_BottomToggleIndex == 0 ? GameMain.uiMain.m_GainBuffPoint.position : GameMain.uiMain.m_GainToggle.position);
            }
            // While the tips manager is in anim mode 1, its text and circle objects are kept
            // switched on.
            if (m_Tips.m_AnimIndex == 1)
            {
                if (!m_Tips.m_AnimText.activeSelf)
                    m_Tips.m_AnimText.SetActive(true);
                if (!m_Tips.m_AnimQuanQuan.activeSelf)
                    m_Tips.m_AnimQuanQuan.SetActive(true);
            }
        }, 0);
    }

    private void Update()
    {
        if (m_GuideTimeAct != null)
            m_GuideTimeAct.Update();
    }

    public void OpenTipsButton(int index)
    {
        // The panel is shown for every index, including unknown ones that show no button.
        m_Panel.SetActive(true);

        switch (index)
        {
            case 0:
                m_CollectButton.gameObject.SetActive(true);
                // Label is the localized Collect word above the current gold, formatted with its
                // unit index.
                m_COllectBut_Text.text = GameMain.instance.GetGameLanguageText("Collect") + "\n" + GameMain.instance.GetCompanyStr(GameMain.instance._CurrentGold, GameMain.instance._CurrentGoldIndex);
                break;
            case 1:
                // Visible only when the bottom toggle index is not 0; case 3 is the reverse, so at
                // most one of the gain and buff buttons shows.
                m_GainButton.gameObject.SetActive(GameMain.uiMain.m_BottomToggleIndex == 0 ? false : true);
                m_GainBut_Text.text = GameMain.instance.GetGameLanguageText("Gain");
                break;
            case 2:
                m_LevelUpButton.gameObject.SetActive(true);
                break;
            case 3:
                m_GainBuffButton.gameObject.SetActive(GameMain.uiMain.m_BottomToggleIndex == 0 ? true : false);
                break;
            default:
                break;
        }
    }


}
