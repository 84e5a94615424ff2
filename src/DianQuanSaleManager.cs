/*
 * Extends the base sale page with the recharge-reward block. After base setup it initializes
 * LeiChongManager, passing the buy-success and get-success callbacks as that block's chest show
 * and hide handlers. It refreshes the block after each purchase is received and realigns the
 * scroll list once all recharge rewards are claimed.
 */
using System;
using UnityEngine;

public class DianQuanSaleManager : DianQuanSaleManagerBase
{
    [SerializeField]
    protected DianQuanLeiChongManager LeiChongManager;

    [SerializeField]
    protected UIScrollView ZhuaYiHa;

    [SerializeField]
    private ZiDongDuiqiUITable ZiDongDuiQi;

    public override void InitDianQuanSalePage(Action<bool> refreshYeQianRedPoint, Action onBuyDianQuanSuccessCallBack, Action onGetDianQuanSuccess)
    {
        base.InitDianQuanSalePage(refreshYeQianRedPoint,onBuyDianQuanSuccessCallBack,onGetDianQuanSuccess);
        LeiChongManager.InitLeiChongItem(refreshYeQianRedPoint, onBuyDianQuanSuccessCallBack, onGetDianQuanSuccess, OnGetLeiChongAllReward);//刷新累充数据
    }

    protected override void OnGetLeiChongAllReward()
    {
        base.OnGetLeiChongAllReward();
        RefreshListPosDuiQi();
    }

    protected override void OnGetDianQuanSuccess()
    {
        base.OnGetDianQuanSuccess();
        LeiChongManager.RefreshLeiChongInfo();
    }
    /// <summary>
    /// 重置滚动列表对齐
    /// </summary>
     public void RefreshListPosDuiQi()
    {
        // The pivot is set before ResetPosition so the reset aligns the content to the top-left.
        ZhuaYiHa.contentPivot = UIWidget.Pivot.TopLeft;
        ZhuaYiHa.ResetPosition();
        ZiDongDuiQi.ResetPosition();
    }
}
