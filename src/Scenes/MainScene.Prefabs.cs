using UnityEngine;
using UnityEngine.UI;

public static partial class MainScene
{
    /// <summary>
    /// One bottom panel: its scroll list (found by UIBottomPanel at "Scroll View/Viewport/Content"),
    /// the item, partition and shop-effect prefabs it instantiates, and the button colours.
    /// </summary>
    static GameObject BuildBottomPanelPrefab()
    {
        UIBottomPanel panel = UI<UIBottomPanel>(null, "BottomPanel");
        UI(UI(UI<ScrollRect>(panel.transform, "Scroll View").transform, "Viewport"), "Content");
        panel.m_YellowColor = new Color(1f, 0.8f, 0.1f);
        panel.m_ButtonDisColor = new Color(0.5f, 0.5f, 0.5f);
        panel.m_BottomItem = BuildBottomItemPrefab();

        panel._PartitionItem = UI<UIPartitionItem>(null, "PartitionItem");
        panel._PartitionItem.m_PartitionText = Label(panel._PartitionItem.transform, "Text");
        Engine.MakePrefab(panel._PartitionItem.gameObject);

        panel.m_ShopEffect = UI(null, "ShopEffect").gameObject;
        Engine.MakePrefab(panel.m_ShopEffect);
        return panel.gameObject;
    }

    /// <summary>
    /// One row of a bottom panel. Its button's pointer down and up go to the row's own
    /// EventTirggerPointDown/Up (hold to buy); the parts shown only for some rows start hidden.
    /// </summary>
    static UIBottomPanelItem BuildBottomItemPrefab()
    {
        UIBottomPanelItem item = UI<UIBottomPanelItem>(null, "BottomItem");
        Transform root = item.transform;
        item._Rect = item.GetComponent<RectTransform>();
        item._StartColor = new Color(1f, 0.8f, 0.1f);
        item.m_TextColor = Color.white;

        item._BackBackGround = UI<Image>(root, "BackGround");
        item._ItemNameText = Label(root, "NameText");
        item._ItemLevelText = Label(root, "LevelText");
        item._ItemDamageText = Label(root, "DamageText");
        item.m_ItemBackGround = UI(root, "ItemBackGround");
        item._ItemImage = UI<Image>(item.m_ItemBackGround, "ItemImage");

        item.m_ItemButton = NewButton(root, "ItemButton");
        Transform button = item.m_ItemButton.transform;
        item.m_ItemBut_Text = Label(button, "Text");
        item.m_ItemBut_LevelUpImage = UI<Image>(button, "LevelUpImage");
        item.m_ItemBut_ADSImage = UI<Image>(button, "ADSImage", false);
        item.m_ItemBut_DiamondImage = UI<Image>(button, "DiamondImage", false);
        PointerTrigger(item.m_ItemButton.gameObject, item, "EventTirggerPointDown", "EventTirggerPointUp");

        item._DropDown = UI<Dropdown>(root, "DropDown", false);
        item._DropDown.options.Add(new Dropdown.OptionData("简体中文"));
        item._DropDown.options.Add(new Dropdown.OptionData("English"));

        item.m_Extra = UI(root, "Extra", false).gameObject;
        item.m_ExtraText = Label(item.m_Extra.transform, "Text");

        item._FreeMask = UI<Image>(root, "FreeMask", false).gameObject;
        item._FreeText = Label(item._FreeMask.transform, "Text");
        item._FreeButton = NewButton(root, "FreeButton", false);
        item._FreeButton_Text = Label(item._FreeButton.transform, "Text");
        item._FreeButAnim = item._FreeButton.gameObject.AddComponent<Animation>();

        Engine.MakePrefab(item.gameObject);
        return item;
    }

    /// <summary>
    /// The tutorial, instantiated under the canvas by UIMain: a panel with the step buttons laid
    /// over the collect button (top) and the bottom rows; all start hidden.
    /// </summary>
    static UIGuide BuildGuidePrefab()
    {
        UIGuide guide = UI<UIGuide>(null, "UIGuide");
        guide.m_Panel = UI(guide.transform, "Panel", false).gameObject;
        guide.m_TopPanel = UI(guide.m_Panel.transform, "TopPanel");
        guide.m_BottomPanel = UI(guide.m_Panel.transform, "BottomPanel");

        guide.m_CollectButton = NewButton(guide.m_TopPanel, "CollectButton", false);
        guide.m_COllectBut_Text = Label(guide.m_CollectButton.transform, "Text");
        guide.m_LevelUpButton = NewButton(guide.m_BottomPanel, "LevelUpButton", false);
        guide.m_GainButton = NewButton(guide.m_BottomPanel, "GainButton", false);
        guide.m_GainBut_Text = Label(guide.m_GainButton.transform, "Text");
        guide.m_GainBuffButton = NewButton(guide.m_BottomPanel, "GainBuffButton", false);

        Engine.MakePrefab(guide.gameObject);
        return guide;
    }
}
