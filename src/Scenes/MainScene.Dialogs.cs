/*
 * Builds the reward, collect, prestige, rating, ad-loading and privacy dialogs in code: each panel
 * is made under the given root, and the labels, buttons and images its component reads are created
 * beneath it and stored in that component's fields. The panels are then stored on UIMain. Each
 * child is made under its parent's transform, so a button's label is a Text named "Text" under
 * that button, and the hierarchy paths follow these nesting calls. BuildDialogs hands the rating
 * prompt to BuildEvaluatePanel, and the privacy page's close button gets the only listener wired
 * here.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class MainScene
{
    /// <summary>
    /// The dialogs and masks; each starts hidden and is shown by the code that needs it.
    /// </summary>
    static void BuildDialogs(UIMain ui, Transform root)
    {
        // GameMain finds this one by name under the canvas.
        UIAwardTip award = UI<UIAwardTip>(root, "UIAwardTip", false);
        // Every award child is made under this transform, so the tip's content image and buttons
        // move and hide with it.
        Transform awardRoot = award.transform;
        award.contentImage = UI<Image>(awardRoot, "ContentImage");
        award.collectButton = NewButton(awardRoot, "CollectButton");
        award.doubleButton = NewButton(awardRoot, "DoubleButton");
        award.CloseButton = NewButton(awardRoot, "CloseButton");
        // The order fixes each label's index: 0 is the title, 1 the gold amount, 2 the collect
        // button's label and 3 the double button's label.
        award.awardTipAllText = new Text[]
        {
            Label(awardRoot, "TitleText"),
            Label(awardRoot, "GoldText"),
            Label(award.collectButton.transform, "Text"),
            Label(award.doubleButton.transform, "Text")
        };
        // Three empty slots; nothing here fills them, so each entry is null until a sprite is
        // assigned.
        award.awarwSprite = new Sprite[3];

        ui._CollectMask = UI<UICollectMaskPanel>(root, "CollectMask", false);
        UICollectMaskPanel mask = ui._CollectMask;
        // Unlike DiamondsPanel below, this call passes no false. Only its GameObject is kept, and
        // the next line takes its transform back out so the gold view's children can be made under
        // it.
        mask.m_GoldCollectPanel = UI(mask.transform, "GoldCollectPanel").gameObject;
        Transform goldPanel = mask.m_GoldCollectPanel.transform;
        mask._WelcomeText = Label(goldPanel, "WelcomeText");
        mask._GoldText = Label(goldPanel, "GoldText");
        mask._CollectButton = NewButton(goldPanel, "CollectButton");
        mask._DoubleGoldButton = NewButton(goldPanel, "DoubleGoldButton");
        mask.m_DiamondsPanel = UI(mask.transform, "DiamondsPanel", false).gameObject;
        // The diamond view gets its own CollectButton, named like the gold view's, so the two
        // differ only by parent: CollectMask/GoldCollectPanel/CollectButton and
        // CollectMask/DiamondsPanel/CollectButton.
        mask.m_D_DiamondsText = Label(mask.m_DiamondsPanel.transform, "DiamondsText");
        mask.m_D_CollectButton = NewButton(mask.m_DiamondsPanel.transform, "CollectButton");

        ui.m_FiveCollectMask = UI<UIFiveCollectMask>(root, "FiveCollectMask", false);
        UIFiveCollectMask five = ui.m_FiveCollectMask;
        five.m_GoldText = Label(five.transform, "GoldText");
        five.m_CollectButton = NewButton(five.transform, "CollectButton");
        // Each button label is a child named Text under its button, so moving or hiding a button
        // takes its label along.
        five.m_CollectButton_Text = Label(five.m_CollectButton.transform, "Text");
        five.m_FiveCollectButton = NewButton(five.transform, "FiveCollectButton");
        five.m_FiveCollectButton_Text = Label(five.m_FiveCollectButton.transform, "Text");

        ui.m_RewardPanel = UI<UIRamdomRewardPanel>(root, "RewardPanel", false);
        UIRamdomRewardPanel reward = ui.m_RewardPanel;
        // GoldBackground is made with an Image, but the panel keeps only its transform.
        reward.m_GoldBackground = UI<Image>(reward.transform, "GoldBackground").transform;
        reward.m_AsetText = Label(reward.transform, "AsetText");
        reward.m_AddGoldText = Label(reward.transform, "AddGoldText");
        reward.m_CloseButton = NewButton(reward.transform, "CloseButton");
        reward.m_PlayADSButton = NewButton(reward.transform, "PlayADSButton");
        reward.m_PlayADSBut_Text = Label(reward.m_PlayADSButton.transform, "Text");
        reward.collectButton = NewButton(reward.transform, "CollectButton");
        reward.collectText = Label(reward.collectButton.transform, "Text");

        ui._PerstigeTipsPanel = UI<UIPerstigeTipsPanel>(root, "PerstigeTipsPanel", false);
        UIPerstigeTipsPanel prestige = ui._PerstigeTipsPanel;
        prestige.m_TitleText = Label(prestige.transform, "TitleText");
        prestige.m_CenterText = Label(prestige.transform, "CenterText");
        prestige.m_ContinueButton = NewButton(prestige.transform, "ContinueButton");
        prestige.m_ContinueButText = Label(prestige.m_ContinueButton.transform, "Text");
        prestige.m_CancelButton = NewButton(prestige.transform, "CancelButton");
        prestige.m_CancelButText = Label(prestige.m_CancelButton.transform, "Text");

        // BuildEvaluatePanel returns the panel component; UIMain keeps only its GameObject.
        ui._EvaluatePanel = BuildEvaluatePanel(root).gameObject;

        // The loading mask gets no children here; only the component on its object is stored.
        ui.m_ADSLoadingMask = UI<UIADSLoadingMask>(root, "ADSLoadingMask", false);

        // The privacy page; its close button only hides it again.
        ui.EUAgreement = UI<Image>(root, "EUAgreement", false).gameObject;
        // The listener below captures this local, so the close button hides the object made here
        // even if ui.EUAgreement is later set to another one.
        GameObject agreement = ui.EUAgreement;
        // The button is not stored anywhere; its listener is the only use made of it.
        NewButton(agreement.transform, "CloseButton").onClick.AddListener(() => agreement.SetActive(false));
    }

    /// <summary>
    /// The rating prompt: five stars (each a button with its filled-star mask), the texts and
    /// icons it switches, its buttons and the suggestion form.
    /// </summary>
    static UIEvaluatePanel BuildEvaluatePanel(Transform root)
    {
        UIEvaluatePanel panel = UI<UIEvaluatePanel>(root, "EvaluatePanel", false);
        Transform body = panel.transform;
        panel.m_AssetText = Label(body, "AssetText");
        panel.m_ContentText = Label(body, "ContentText");
        panel.m_Text_StarsImage = UI<Image>(body, "StarsImage");
        panel.m_Text_DiamondImage = UI<Image>(body, "DiamondImage");
        panel.m_CloseBut = NewButton(body, "CloseButton");
        panel.m_NextTimeBut = NewButton(body, "NextTimeButton");
        panel.m_NextTimeBut_Text = Label(panel.m_NextTimeBut.transform, "Text");
        panel.m_ContinueBut = NewButton(body, "ContinueButton");
        panel.m_ContinueBut_Text = Label(panel.m_ContinueBut.transform, "Text");

        // Star buttons are made in order as Star_0 to Star_4 under this holder, so slot i of
        // m_StarsArray is the star named Star_i.
        Transform stars = UI(body, "Stars");
        panel.m_StarsArray = new UIEvaluateStarsButton[5];
        for (int i = 0; i < 5; i++)
        {
            Button button = NewButton(stars, "Star_" + i);
            // The star component is added to the button's own object, so it sits beside the Button
            // rather than under it.
            UIEvaluateStarsButton star = button.gameObject.AddComponent<UIEvaluateStarsButton>();
            star.m_StarsButton = button;
            // Each mask is made under its own star button and passes false, so all five masks
            // begin hidden.
            star.m_StarsMask = UI<Image>(button.transform, "StarsMask", false).gameObject;
            panel.m_StarsArray[i] = star;
        }
        panel.m_Finger = UI(body, "Finger");

        // The suggestion form starts hidden. Its AssetText and CloseButton are named like the
        // panel's own and differ only by sitting under SuggestPanel.
        panel.m_SuggestPanel = UI(body, "SuggestPanel", false).gameObject;
        Transform suggest = panel.m_SuggestPanel.transform;
        panel.m_S_AssetText = Label(suggest, "AssetText");
        // Only the placeholder Text under the InputField child is kept; the InputField object
        // itself is not stored.
        panel.m_InputFieldPlaceholder = Label(UI(suggest, "InputField"), "Placeholder");
        panel.m_S_CloseButton = NewButton(suggest, "CloseButton");
        panel.m_SendButton = NewButton(suggest, "SendButton");
        panel.m_SendButton_Text = Label(panel.m_SendButton.transform, "Text");
        return panel;
    }
}
