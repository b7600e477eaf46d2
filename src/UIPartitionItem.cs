/*
 * Holds a Text reference for a partition item.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPartitionItem : MonoBehaviour {

    public Text m_PartitionText;

}
