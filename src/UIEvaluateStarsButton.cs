/*
 * Scene references for one rating star: rect, fill overlay and button.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIEvaluateStarsButton : MonoBehaviour
{
    public RectTransform m_Rect;
    public GameObject m_StarsMask;
    public Button m_StarsButton;
}
