// Stand-in for the in-app billing component: every purchase answers 0 (unpaid); nothing is ever bought here.
using System;
using UnityEngine;

public class Purchaser : MonoBehaviour
{
    /// <summary>
    /// The answer every purchase gets: 0 failed, 1 bought, 2 clicked. It stays 0 unless a test
    /// sets it on its own instance.
    /// </summary>
    public int m_Answer = 0;

    public void DoIapPurchase(int product, Action<int> callBack)
    {
        Debug.Log("billing: product " + product + " -> " + m_Answer);
        callBack(m_Answer);
    }
}
