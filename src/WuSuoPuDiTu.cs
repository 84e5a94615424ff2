/*
 * Drives five role-specific XinPian views on one map point. SetCoinState applies each dictionary
 * entry to the matching view and shows it, and roles missing from the dictionary keep their
 * previous state and visibility. OnGeyCoin then recomputes visibility from curRoleLevel, inherited
 * from WuSuoPuDiTuBase, and fires the stored mOnShiQuCoin callback so the owning manager learns of
 * the pickup.
 */
using System.Collections.Generic;
using DG.Tweening;
using BrireRel;
using UnityEngine;

public class WuSuoPuDiTu : WuSuoPuDiTuBase
{
    [SerializeField]
    private WuSuoPuXinPianUIView CoinLetty;

    [SerializeField]
    private WuSuoPuXinPianUIView CoinFreeStyle;

    [SerializeField]
    private WuSuoPuXinPianUIView CoinWork;

    [SerializeField]
    private WuSuoPuXinPianUIView CoinKuLou;

    [SerializeField]
    private WuSuoPuXinPianUIView CoinLian;
    
    public void SetCoinState(Dictionary<WuSuoPuRoleType, WuSuoPuXinPianType> coinState)
    {
        // A key outside the five listed cases matches no branch and is skipped.
        foreach (var kvp in coinState)
        {
            switch (kvp.Key)
            {
                case WuSuoPuRoleType.Letty:
                    CoinLetty.SetXinPianState(kvp.Value);
                    CoinLetty.gameObject.SetActive(true);
                    break;
                case WuSuoPuRoleType.FreeStyle:
                    CoinFreeStyle.SetXinPianState(kvp.Value);
                    CoinFreeStyle.gameObject.SetActive(true);
                    break;
                case WuSuoPuRoleType.Work:
                    CoinWork.SetXinPianState(kvp.Value);
                    CoinWork.gameObject.SetActive(true);
                    break;
                case WuSuoPuRoleType.KuLou:
                    CoinKuLou.SetXinPianState(kvp.Value);
                    CoinKuLou.gameObject.SetActive(true);
                    break;
                case WuSuoPuRoleType.Lian:
                    CoinLian.SetXinPianState(kvp.Value);
                    CoinLian.gameObject.SetActive(true);
                    break;
            }
        }
    }

    public void OnGeyCoin(int index)
    {
        SetCoinPointShow();
        mOnShiQuCoin?.Invoke();
    }

    /// <summary>
    /// A view stays shown when its role's enum value is at least curRoleLevel; e.g. with
    /// curRoleLevel 3, every role whose value is below 3 is hidden.
    /// </summary>
    public void SetCoinPointShow()
    {
        CoinLetty.gameObject.SetActive((int)WuSuoPuRoleType.Letty >= curRoleLevel);
        CoinFreeStyle.gameObject.SetActive((int)WuSuoPuRoleType.FreeStyle >= curRoleLevel);
        CoinWork.gameObject.SetActive((int)WuSuoPuRoleType.Work >= curRoleLevel);
        CoinKuLou.gameObject.SetActive((int)WuSuoPuRoleType.KuLou >= curRoleLevel);
        CoinLian.gameObject.SetActive((int)WuSuoPuRoleType.Lian >= curRoleLevel);
    }
}
