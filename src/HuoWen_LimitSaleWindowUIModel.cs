/*
 * Runs the limited sale window. Call SetSaleEndTime before the refresh, because AutoRefreshData
 * starts the countdown from mEndTime and closes the window when it runs out. The view's currency
 * label is registered with QiaoYeBiManager in OnInite and unregistered in OnDestroy. InitSaleItem
 * fills the fixed item list in order and hides rows beyond the data. Each shown item hides this
 * view when it reports a shortfall, and receives OnCloseDianQuanPopupWindow to rebind the back
 * button and show the view again.
 */
using System;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

public class HuoWen_LimitSaleWindowUIModel : ViewModeBase<HuoWen_LimitSaleWindowUI>
{
    [SerializeField]
    List<HuoWen_LimitSaleItemUIModel> LimitSaleItems;

    private Action OnCloseSaleWindow;
    private DateTime mEndTime;

    /// <summary>
    /// 乔叶币服务
    /// </summary>
    private QiaoYeBiManager dianQuanService => JinxServiceFactory.SharedJinxServiceFactory().GetCurQiaoGeBiManager();

    public override void AutoRefreshData()
    {
        // Running out of time closes the window the same way the back button does.
        mUIView.SetDaoJiShi(mEndTime, BtnClick_CloseSaleWindow);
    }

    protected override void OnInite()
    {
        QiaoYeBiManager.RegisterUI2DianJuanCount(mUIView.SetDianQuanCount, true);
    }

    private void OnDestroy()
    {
        QiaoYeBiManager.UnregisterUI2DianJuanCount(mUIView.SetDianQuanCount);
    }

    public void InitSaleItem(List<HuoWen_SaleData> saleDatas, Action<HuoWen_SaleData> onBuySuccess)
    {
        for (int i = 0, length = LimitSaleItems.Count; i < length; i++)
        {
            HuoWen_LimitSaleItemUIModel huoWenSaleItemUI = LimitSaleItems[i];
            // Rows past the end of saleDatas are hidden, e.g. 4 rows with 3 sales hide the last
            // row.
            if (i < saleDatas.Count)
            {
                huoWenSaleItemUI.SetSaleData(saleDatas[i], onBuySuccess,OnCloseDianQuanPopupWindow);
                huoWenSaleItemUI.SetOnPopupDianQuanSaleWindowCallback(mUIView.DoHide);
                huoWenSaleItemUI.ShowView(true);
            }
            else
            {
                huoWenSaleItemUI.HideView();
            }
        }
    }

    private void OnCloseDianQuanPopupWindow()
    {
        // The back button is rebound before the view is shown again.
        SetBackBtnCallBack();
        mUIView.DoShow();
    }

    protected override void OnReadyShowView()
    {
        SetBackBtnCallBack();
    }

    private void SetBackBtnCallBack()
    {
        QiXunADManager.SetonClickAndBackBth(BtnClick_CloseSaleWindow);
    }

    public void SetCloseWindowCallBack(Action callBack)
    {
        OnCloseSaleWindow = callBack;
    }

    public void SetSaleEndTime(DateTime endTime)
    {
        mEndTime = endTime;
    }

    private void BtnClick_CloseSaleWindow()
    {
        HideView();
        if (OnCloseSaleWindow != null)
        {
            // The callback is cleared after one run, so if both the timeout and the back button
            // close the window it is invoked only once, until it is set again.
            OnCloseSaleWindow();
            OnCloseSaleWindow = null;
        }
    }
}
