/*
 * Fans a list of state dictionaries out over a serialized list of child colliders, giving each its
 * list position as its index so a pickup reports which slot fired.
 */
using System;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

public class WSPCoinFeverCollider : MonoBehaviour
{
    [SerializeField]
    private List<WSPCoinCollider> CoinColliders;

    public void InitCoinCollider(Action<int> onGetCoin)
    {
        for (int i = 0; i < CoinColliders.Count; i++)
        {
            CoinColliders[i].InitCoinCollider(i, onGetCoin);
        }
    }

    public void SetCoinState(List<Dictionary<WuSuoPuRoleType, WuSuoPuXinPianType>> coinState)
    {
        for (var i = 0; i < CoinColliders.Count; i++)
        {
            // Colliders past the end of the state list are hidden, and extra states are ignored;
            // e.g. 3 states over 5 colliders shows slots 0-2 and hides 3-4.
            if (i < coinState.Count)
            {
                CoinColliders[i].SetCoinState(coinState[i]);
                CoinColliders[i].gameObject.SetActive(true);
            }
            else
                CoinColliders[i].gameObject.SetActive(false);
        }
    }
}
