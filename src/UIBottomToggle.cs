/*
 * Links the bottom toggle bar to the bottom panels. Start collects one Toggle per child of the
 * group and colours each child's label, plus child 4's setting image, by whether that toggle is
 * on. It also sets the localized label text and subscribes each toggle. When a toggle turns on,
 * every label is recoloured and the panel whose index matches the on toggle's child index is
 * opened.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIBottomToggle : MonoBehaviour
{
    public ToggleGroup _ToggleGroup;
    /// <summary>
    /// Assigned in Start from child 4 only; ChangeSettingImageColor touches it for index 4 alone,
    /// so a group with fewer children never reaches it.
    /// </summary>
    private Image _SettingImage;

    public Color _StartColor;
    public Color _TargetColor;

    private List<Toggle> _ToggleList = new List<Toggle>();

    public List<Toggle> m_ToogleList
    {
        get { return this._ToggleList; }
        set { this._ToggleList = value; }
    }

    /// <summary>
    /// Filled in step with _ToggleList, one label per toggle, so both lists must keep the same
    /// order and count for the index-based loops.
    /// </summary>
    private List<Text> _ToggleLabel = new List<Text>();

    private void Awake()
    {
        // Falls back to a ToggleGroup on this object when none is assigned.
        if (this._ToggleGroup == null)
        {
            this._ToggleGroup = this.GetComponent<ToggleGroup>();
        }
    }

    private void Start()
    {
        this._ToggleList = new List<Toggle>();

        for (int i = 0; i < this._ToggleGroup.transform.childCount; ++i)
        {
            this._ToggleList.Add(this._ToggleGroup.transform.GetChild(i).GetComponent<Toggle>());
            // Each child needs a Toggle and a Text at Background/Label; if either is missing, this
            // line throws.
            this._ToggleLabel.Add(this._ToggleList[i].transform.Find("Background/Label").GetComponent<Text>());
            if (i == 4)
            {
                this._SettingImage = this._ToggleList[i].transform.Find("SettingImage").GetComponent<Image>();
            }

            if (this._ToggleList[i].isOn)
            {
                this._ToggleLabel[i].color = this._StartColor;
                ChangeSettingImageColor(i, this._StartColor);
            }
            else
            {
                this._ToggleLabel[i].color = this._TargetColor;
                ChangeSettingImageColor(i, this._TargetColor);
            }

            this._ToggleLabel[i].text = StartGameLanguage(i);

            this._ToggleList[i].onValueChanged.AddListener((bool isOn) => {

                ToggleValueChanged(isOn);
            });
        }
    }

    private void ToggleValueChanged(bool isOn)
    {
        // Only the turn-on event acts, so the off event of the previously selected toggle changes
        // nothing.
        if (isOn)
        {
            for (int i = 0; i < this._ToggleList.Count; ++i)
            {
                if (this._ToggleList[i].isOn)
                {
                    GameMain.uiMain.OpenBottomPanel(i);
                    this._ToggleLabel[i].color = this._StartColor;
                    ChangeSettingImageColor(i, this._StartColor);
                }
                else
                {
                    this._ToggleLabel[i].color = this._TargetColor;
                    ChangeSettingImageColor(i, this._TargetColor);
                }
            }
        }
    }

    private void ChangeSettingImageColor(int index, Color color)
    {
        if (index == 4)
        {
            this._SettingImage.color = color;
        }
    }

    private string StartGameLanguage(int index)
    {
        switch (index)
        {
            case 0:
                return GameMain.instance.GetGameLanguageText("Gain");
            case 1:
                return GameMain.instance.GetGameLanguageText("Balls");
            case 2:
                return GameMain.instance.GetGameLanguageText("Prestige");
            case 3:
                return GameMain.instance.GetGameLanguageText("Shop");
            // Index 4 and higher get an empty label.
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Reapplies every label's text from the current language.
    /// </summary>
    public void UpdateGameLanguage()
    {
        for (int i = 0; i < _ToggleLabel.Count; ++i)
        {
            this._ToggleLabel[i].text = StartGameLanguage(i);
        }
    }
}
