/*
 * Holds one collider's slot index and state dictionary, both set from outside. ShiQuCoin hands the
 * stored dictionary and the caller's callback to the data manager's ShiQuXinPian, then reports the
 * slot index through the callback given at init.
 */
using System;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

public class WSPCoinCollider : MonoBehaviour
{
    private Dictionary<WuSuoPuRoleType, WuSuoPuXinPianType> mCoinState;
    private Action<int> mOnGetCoin;

    int mIndex;
    private WuSuoPuDataManager dataManager
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetWuSuoPuDataManager(); }
    }

    public void InitCoinCollider(int index,Action<int> onGetCoin)
    {
        mIndex = index;
        mOnGetCoin = onGetCoin;
    }

    public void SetCoinState(Dictionary<WuSuoPuRoleType, WuSuoPuXinPianType> coinState)
    {
        mCoinState = coinState;
    }

    public void ShiQuCoin(Action<Dictionary<WuSuoPuRoleType, WuSuoPuXinPianType>, int, bool> onGetCoin)
    {
        dataManager.ShiQuXinPian(mCoinState, onGetCoin);
        // This runs after ShiQuXinPian and is skipped without error if InitCoinCollider was never
        // called.
        mOnGetCoin?.Invoke(mIndex);
    }
}
