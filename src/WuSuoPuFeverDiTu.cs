/*
 * Variant of the map point in which each of five roles has a WuSuoPuFeverXinPianUIView holding
 * several slots. SetCurFeverMultiple shows the first feverMultiple slots of every role.
 * SetCoinState then treats each list position as a slot index and applies each dictionary's roles
 * to that slot, showing it. OnGeyCoin rechecks one slot across all five roles against curRoleLevel
 * and fires the stored callback. Every index passed in must be below the slot count of each role
 * it reaches.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using BrireRel;

public class WuSuoPuFeverDiTu : WuSuoPuDiTuBase
{
    [SerializeField]
    private WuSuoPuFeverXinPianUIView CoinLetty;

    [SerializeField]
    private WuSuoPuFeverXinPianUIView CoinFreeStyle;

    [SerializeField]
    private WuSuoPuFeverXinPianUIView CoinWork;

    [SerializeField]
    private WuSuoPuFeverXinPianUIView CoinKuLou;

    [SerializeField]
    private WuSuoPuFeverXinPianUIView CoinLian;

    public void SetCurFeverMultiple(int feverMultiple)
    {
        CoinLetty.SetCurFeverMultiple(feverMultiple);
        CoinFreeStyle.SetCurFeverMultiple(feverMultiple);
        CoinWork.SetCurFeverMultiple(feverMultiple);
        CoinKuLou.SetCurFeverMultiple(feverMultiple);
        CoinLian.SetCurFeverMultiple(feverMultiple);
    }

    public void SetCoinState(List<Dictionary<WuSuoPuRoleType,WuSuoPuXinPianType>> coinState)
    {
        // List entry i drives slot i; e.g. a list of two dictionaries sets slots 0 and 1, and a
        // role absent from a dictionary leaves its slot untouched.
        for (var i = 0; i < coinState.Count; i++)
        {
            foreach (var kvp in coinState[i])
            {
                switch (kvp.Key)
                {
                    case WuSuoPuRoleType.Letty:
                        CoinLetty.SetXinPianState(i, kvp.Value);
                        CoinLetty.ShowXinPian(i, true);
                        break;
                    case WuSuoPuRoleType.FreeStyle:
                        CoinFreeStyle.SetXinPianState(i, kvp.Value);
                        CoinFreeStyle.ShowXinPian(i, true);
                        break;
                    case WuSuoPuRoleType.Work:
                        CoinWork.SetXinPianState(i, kvp.Value);
                        CoinWork.ShowXinPian(i, true);
                        break;
                    case WuSuoPuRoleType.KuLou:
                        CoinKuLou.SetXinPianState(i, kvp.Value);
                        CoinKuLou.ShowXinPian(i, true);
                        break;
                    case WuSuoPuRoleType.Lian:
                        CoinLian.SetXinPianState(i, kvp.Value);
                        CoinLian.ShowXinPian(i, true);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Only the slot at index changes, and other slots keep their visibility. A role's slot stays
    /// shown when its enum value is at least curRoleLevel.
    /// </summary>
    public void OnGeyCoin(int index)
    {
        CoinLetty.ShowXinPian(index, (int)WuSuoPuRoleType.Letty >= curRoleLevel);
        CoinFreeStyle.ShowXinPian(index, (int)WuSuoPuRoleType.FreeStyle >= curRoleLevel);
        CoinWork.ShowXinPian(index, (int)WuSuoPuRoleType.Work >= curRoleLevel);
        CoinKuLou.ShowXinPian(index, (int)WuSuoPuRoleType.KuLou >= curRoleLevel);
        CoinLian.ShowXinPian(index, (int)WuSuoPuRoleType.Lian >= curRoleLevel);
        mOnShiQuCoin?.Invoke();
    }
}
