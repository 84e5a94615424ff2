/*
 * Ten-slot map that shows each role's coins across slots through five slot-based coin views.
 * SetCoinState reveals and styles each role's coin in every slot listed in the state list.
 * OnGeyCoin resets one slot's visibility by comparing each role with curRoleLevel, then raises
 * mOnShiQuCoin.
 */
using System.Collections.Generic;
using UnityEngine;

public class WuSuoPuTenDiTu : WuSuoPuDiTuBase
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

    public void SetCoinState(List<Dictionary<WuSuoPuRoleType, WuSuoPuXinPianType>> coinState)
    {
        // The list index is the slot index passed to every coin view, so the list length sets how
        // many slots are updated.
        for (int i = 0; i < coinState.Count; i++)
        {
            foreach (var item in coinState[i])
            {
                // Roles missing from a slot's dictionary keep whatever that slot showed before.
                switch (item.Key)
                {
                    case WuSuoPuRoleType.Letty:
                        CoinLetty.SetXinPianState(i, item.Value);
                        CoinLetty.ShowXinPian(i, true);
                        break;
                    case WuSuoPuRoleType.FreeStyle:
                        CoinFreeStyle.SetXinPianState(i, item.Value);
                        CoinFreeStyle.ShowXinPian(i, true);
                        break;
                    case WuSuoPuRoleType.Work:
                        CoinWork.SetXinPianState(i, item.Value);
                        CoinWork.ShowXinPian(i, true);
                        break;
                    case WuSuoPuRoleType.KuLou:
                        CoinKuLou.SetXinPianState(i, item.Value);
                        CoinKuLou.ShowXinPian(i, true);
                        break;
                    case WuSuoPuRoleType.Lian:
                        CoinLian.SetXinPianState(i, item.Value);
                        CoinLian.ShowXinPian(i, true);
                        break;
                }
            }
        }

    }

    /// <summary>
    /// After a collection, a role's coin in that slot stays visible only if the role's enum value
    /// is at least curRoleLevel. With curRoleLevel 2, values 0 and 1 are hidden and the rest are
    /// shown.
    /// </summary>
    public void OnGeyCoin(int index)
    {
        CoinLetty.ShowXinPian(index, WuSuoPuRoleType.Letty >= (WuSuoPuRoleType)curRoleLevel);
        CoinFreeStyle.ShowXinPian(index, WuSuoPuRoleType.FreeStyle >= (WuSuoPuRoleType)curRoleLevel);
        CoinWork.ShowXinPian(index, WuSuoPuRoleType.Work >= (WuSuoPuRoleType)curRoleLevel);
        CoinKuLou.ShowXinPian(index, WuSuoPuRoleType.KuLou >= (WuSuoPuRoleType)curRoleLevel);
        CoinLian.ShowXinPian(index, WuSuoPuRoleType.Lian >= (WuSuoPuRoleType)curRoleLevel);
        // Notifies the listener after every role's visibility has been updated.
        mOnShiQuCoin?.Invoke();
    }
}
