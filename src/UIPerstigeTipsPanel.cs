/*
 * Runs the prestige confirmation dialog: Start caches UserData and the main UI and wires Continue
 * and Cancel, and OnEnable refreshes the localized texts each time the dialog opens. Continue
 * rebuilds the big ball at m_Index from its base data, places it in the world, mirrors its stats
 * into UserData, clears the ball's unlock flag, refreshes the prestige item and saves.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


public class UIPerstigeTipsPanel : MonoBehaviour
{

    [Header("Component")]
    public Text m_TitleText;
    public Text m_CenterText;
    public Button m_ContinueButton;
    public Text m_ContinueButText;
    public Button m_CancelButton;
    public Text m_CancelButText;

    /// <summary>
    /// Which big ball to prestige; it must be set before Continue is pressed.
    /// </summary>
    [Header("External")]
    public int m_Index;

    [Header("Using Class")]
    UserData userdata;
    UIMain uimain;


    /// <summary>
    /// Reads GameMain.uiMain here, which UIMain sets in its Awake.
    /// </summary>
    private void Start()
    {
        userdata = UserData.instance;
        uimain = GameMain.uiMain;

        UpdateTextLanguage();

        m_ContinueButton.onClick.AddListener(() =>
        {
            Perstige();
        });

        m_CancelButton.onClick.AddListener(() =>
        {

            gameObject.SetActive(false);
        });

    }

    /// <summary>
    /// Text is refreshed on every open so a language change made while hidden shows up.
    /// </summary>
    private void OnEnable()
    {
        UpdateTextLanguage();
    }



    public void UpdateTextLanguage()
    {
        m_TitleText.text = GameMain.instance.GetGameLanguageText("Warning");
        m_CenterText.text = GameMain.instance.GetGameLanguageText("PerstigeTipsText");
        m_ContinueButText.text = GameMain.instance.GetGameLanguageText("Buy");
        m_CancelButText.text = GameMain.instance.GetGameLanguageText("Cancel");
    }

    /// <summary>
    /// Order matters: the world entry and UserData arrays receive the fresh ball's values before
    /// the item refresh and the save, so the saved state matches the world.
    /// </summary>
    void Perstige()
    {

        uimain.GetBigBallPanel().CreateNewGame();

        // A new body is spawned at the origin and parented under the world's big ball list.
        BigBallBody tempBigBall = Instantiate(GameMain.instance._BigBallBody, Vector3.zero, Quaternion.identity);
        tempBigBall.transform.parent = GameMain.worldRoot._BigBallList.transform;

        tempBigBall._Sprite.sprite = GameController.instance.GetBall_Prestige_Sprite("BigRocket_" + m_Index);

        tempBigBall._BallID = m_Index;
        // Damage and cost, each with its index, come from the base table, so prestige resets them
        // to the starting values for this ball.
        tempBigBall._Damage = GameResInfo.instance.BigBallBodyData[m_Index].damage;
        tempBigBall._DamageIndex = GameResInfo.instance.BigBallBodyData[m_Index].damageindex;
        tempBigBall._Cost = GameResInfo.instance.BigBallBodyData[m_Index].cost;
        tempBigBall._CostIndex = GameResInfo.instance.BigBallBodyData[m_Index].costindex;

        tempBigBall.UpdateBigBallInfo();



        GameMain.worldRoot._CurrentBigBallList[m_Index] = tempBigBall;

        userdata.currentBigBallDamage[m_Index] = tempBigBall._Damage;
        userdata.currentBigBallDamageIndex[m_Index] = tempBigBall._DamageIndex;
        userdata.currentBigBallCost[m_Index] = tempBigBall._Cost;
        userdata.currentBigBallCostIndex[m_Index] = tempBigBall._CostIndex;

        // Clearing the unlock flag also stops UIMain's prestige tip checks for this ball.
        userdata.unlockBigBall[m_Index] = false;

        uimain.GetBigBallPanel().UpdatePrestigeItemComponent(m_Index);

        userdata.SaveAsync();

        gameObject.SetActive(false);

    }
}
