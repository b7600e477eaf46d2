using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class MainScene
{
    static readonly string[] TOGGLE_NAMES = { "GainToggle", "BallToggle", "PrestigeToggle", "ShopToggle", "SettingToggle" };

    /// <summary>
    /// The canvas with UIMain and every part it binds. The bottom panels themselves are made by
    /// UIMain from the BottomPanel prefab under "BottomPanel/Content", which it finds by path.
    /// </summary>
    static Canvas BuildCanvas()
    {
        RectTransform canvasRect = UI(null, "Canvas");
        Canvas canvas = canvasRect.gameObject.AddComponent<Canvas>();
        UIMain ui = canvasRect.gameObject.AddComponent<UIMain>();
        Transform root = canvasRect;

        // Balls leaving the board at a prestige shrink into the screen centre (the world origin).
        ui._CenterPanelBody = UI(root, "CenterPanel");
        ui._ScreenCenter = UI(ui._CenterPanelBody, "ScreenCenter");

        BuildTopPanel(ui, root);
        BuildBottomPanel(ui, root);

        ui.m_MultiplePanel = UI(root, "MultiplePanel", false).gameObject;
        ui.m_MultipleText = Label(ui.m_MultiplePanel.transform, "MultipleText");
        ui.m_MultipleATK = Label(ui.m_MultiplePanel.transform, "MultipleATK");

        ui.m_TopMask = UI<Image>(root, "TopMask", false).gameObject;
        ui.m_BottomMask = UI<Image>(root, "BottomMask", false).gameObject;

        ui.pointDL = UI(root, "PointDL");
        ui.pointDR = UI(root, "PointDR");
        ui.pointUL = UI(root, "PointUL");
        ui.pointUR = UI(root, "PointUR");

        ui.m_DeveloperModePanel = UI(root, "DeveloperModePanel");
        ui.m_TimeScaleButton = NewButton(ui.m_DeveloperModePanel, "TimeScaleButton");
        ui.m_AddGoldButton = NewButton(ui.m_DeveloperModePanel, "AddGoldButton");
        ui.m_AddLevelButton = NewButton(ui.m_DeveloperModePanel, "AddLevelButton");
        ui.m_FPSPanle = Label(root, "FPSText");

        // FloatReward hooks the Button on its own object.
        ui.m_FloatReward = NewButton(root, "FloatReward", false).gameObject.AddComponent<FloatReward>();

        RectTransform addGold = UI(root, "AddGoldPanel", false);
        ui.m_AddGoldPanelRect = addGold;
        ui.m_AddGoldPanel = addGold.gameObject.AddComponent<AddGoldPanel>();
        ui.m_AddGoldPanel.m_GoldText = Label(addGold, "GoldText");
        ui.m_AddGoldPanel.m_MultipleText = Label(addGold, "MultipleText");

        BuildDialogs(ui, root);

        ui.m_Tips = UI<TipsManager>(root, "Tips", false);
        ui.m_Tips.m_AnimText = UI<Text>(ui.m_Tips.transform, "AnimText", false).gameObject;
        ui.m_Tips.m_AnimQuanQuan = UI<Image>(ui.m_Tips.transform, "AnimQuanQuan", false).gameObject;

        ui.m_UIGuide = BuildGuidePrefab();
        return canvas;
    }

    static void BuildTopPanel(UIMain ui, Transform root)
    {
        RectTransform top = UI(root, "TopPanel");
        ui._TopPanelRect = top;
        ui.m_TopGameGold = UI(top, "GameGold").gameObject;
        ui.m_TopGameGoldText = Label(ui.m_TopGameGold.transform, "Text");
        ui._AssetsImage = UI<Image>(top, "AssetsImage");
        ui._AssetsText = Label(top, "AssetsText");
        ui._GoldTipsText = Label(top, "GoldTipsText", false);
        ui._LevelText = Label(top, "LevelText");
        ui._LevelSlider = UI<Slider>(top, "LevelSlider");

        ui._CollectButton = NewButton(top, "CollectButton");
        ui._CollectButText = Label(ui._CollectButton.transform, "Text");
        PointerTrigger(ui._CollectButton.gameObject, ui, "EventTirggerPointDown", "EventTirggerPointUp");
    }

    /// <summary>
    /// The bottom body (1020 wide: three 340-wide items show, as ReSetContentPos reckons), the
    /// content the panels go in, and the tab bar: five toggles in a ToggleGroup, the balls tab on.
    /// </summary>
    static void BuildBottomPanel(UIMain ui, Transform root)
    {
        RectTransform bottom = UI(root, "BottomPanel");
        bottom.sizeDelta = new Vector2(1020, 0);
        ui._BottomPanelBody = bottom;
        UI(bottom, "Content");

        RectTransform bar = UI(bottom, "BottomToggle");
        ToggleGroup group = bar.gameObject.AddComponent<ToggleGroup>();
        ui._BottomToggle = bar.gameObject.AddComponent<UIBottomToggle>();
        ui._BottomToggle._StartColor = new Color(1f, 0.85f, 0.2f);
        ui._BottomToggle._TargetColor = new Color(0.6f, 0.6f, 0.6f);
        for (int i = 0; i < TOGGLE_NAMES.Length; i++)
        {
            Toggle toggle = UI<Toggle>(bar, TOGGLE_NAMES[i]);
            toggle.group = group;
            Label(UI<Image>(toggle.transform, "Background").transform, "Label");
            if (i == 4)
            {
                UI<Image>(toggle.transform, "SettingImage");
            }
        }
        bar.GetChild(1).GetComponent<Toggle>().isOn = true;

        ui.m_GainToggle = bar.GetChild(0);
        ui.m_PrestigeItem = bar.GetChild(2);
        ui.m_PrestigeTipsRed = UI<Image>(ui.m_PrestigeItem, "TipsRed", false).gameObject;
        ui.m_PrestigePoint = UI(bottom, "PrestigePoint");
        ui.m_GainBuffPoint = UI(bottom, "GainBuffPoint");
    }

    /// <summary>
    /// Pointer down and up on go call the named methods of target, wired as the inspector does,
    /// so that a clone of a prefab calls its own clone of target.
    /// </summary>
    static void PointerTrigger(GameObject go, Object target, string downMethod, string upMethod)
    {
        EventTrigger trigger = go.AddComponent<EventTrigger>();
        EventTrigger.Entry down = new EventTrigger.Entry();
        down.eventID = EventTriggerType.PointerDown;
        down.callback.AddPersistentListener(target, downMethod);
        trigger.triggers.Add(down);
        EventTrigger.Entry up = new EventTrigger.Entry();
        up.eventID = EventTriggerType.PointerUp;
        up.callback.AddPersistentListener(target, upMethod);
        trigger.triggers.Add(up);
    }
}
