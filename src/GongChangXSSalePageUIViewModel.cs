/*
 * Controls the time-limited sale page. AutoRefreshData decides whether the page is visible and
 * starts its countdown, and InitSaleItem binds the serialized limit-sale slots to the current
 * activity's time-limited sale data. A click buys an item only while its purchase count is below
 * its limit. Rewards go through the callback set by SetFaJiangCallBack, and CloseWindow hides the
 * page and fires the close callback once.
 */
using BrireRel;
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(GongChangXSSalePageUIView))]
public class GongChangXSSalePageUIViewModel : ViewModeBase<GongChangXSSalePageUIView>
{
    [SerializeField]
    private List<GCLimitSaleUIViewModel> LimitSaleItems;

    private Action OnCloseSaleWindow;
    private Action<List<JinxReward>, Action, string, string> mOnFaJiang;
    private Action mRefreshHuoBiCount;

    private GongChangHDDataService dataService => JinxServiceFactory.SharedJinxServiceFactory().GetCurGongChangHuodong();

    protected override void OnInite()
    {
        base.OnInite();
        QiaoYeBiManager.RegisterUI2DianJuanCount(mUIView.SetLabDianQuanCount, true);
    }

    private void OnDestroy()
    {
        QiaoYeBiManager.UnregisterUI2DianJuanCount(mUIView.SetLabDianQuanCount);
    }

    /// <summary>
    /// Static, so it is shared by every instance and outlives this object. Nothing in this class
    /// sets it back to false, so the page pops up automatically at most once.
    /// </summary>
    private static bool isShownLimitSaleWindow = false;

    /// <summary>
    /// The page qualifies only when GetXiaoBaiAllWan accepts the module, an end time exists and
    /// CanShowShenXianTipWindow is false. The first qualifying call shows the page and later ones
    /// hide it, but the countdown is set on every qualifying call.
    /// </summary>
    public override void AutoRefreshData()
    {
        if (ElmeTiaNeiHan.GetXiaoBaiAllWan(dataService.GetXiaoBaiModule()) &&
            dataService.TryGetTimeLimitSaleEndTime(out long endTime) &&
            dataService.CanShowShenXianTipWindow() == false)
        {
            if (isShownLimitSaleWindow == false)
            {
                isShownLimitSaleWindow = true;
                mUIView.DoShow();
            }
            else
            {
                mUIView.DoHide();
            }

            // new DateTime(long) reads endTime as ticks; CloseWindow is handed to the countdown
            // along with it.
            mUIView.SetDaoJiShi(new DateTime(endTime), CloseWindow);
        }
        else
        {
            mUIView.DoHide();
        }
    }

    public void SetFaJiangCallBack(Action<List<JinxReward>, Action, string, string> callBack)
    {
        mOnFaJiang = callBack;
    }

    /// <summary>
    /// Slot i shows data entry i. Slots beyond the data count are hidden, and data beyond the slot
    /// count is left out.
    /// </summary>
    public void InitSaleItem()
    {
        List<GongChangSaleData> xianshiSaleDatas = dataService.GetXianShiSaleDatas();

        for(int i = 0; i < LimitSaleItems.Count; i++)
        {
            GCLimitSaleUIViewModel item = LimitSaleItems[i];

            if(i < xianshiSaleDatas.Count)
            {
                GongChangSaleData saleData = xianshiSaleDatas[i];

                item.SetData(saleData);
                item.SetOnClickBuyButton(OnClickXianShiSaleItem);
                item.ShowView(true);
            }
            else
            {
                item.HideView();
            }
        }
    }

    /// <summary>
    /// Here MaxSongTimes acts as a purchase cap. With MaxSongTimes 3, a stored count of 3 makes the
    /// click do nothing, while a count of 2 starts the purchase. Payment is accepted on the same
    /// two checks as the other sale handlers.
    /// </summary>
    private void OnClickXianShiSaleItem(GongChangSaleData saleData, GCLimitSaleUIViewModel item)
    {
        int gouMaiCiShu = dataService.GetGouMaiCiShu(saleData.SaleID).JieFaLaoZheng();

        if (gouMaiCiShu < saleData.MaxSongTimes)
        {
            JinxBillingService.SharedJinxBillingService.YouDianDonxi(saleData.PurchaseID, (msg) =>
            {
                if (msg != saleData.PurchaseID)
                {
                    GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao===" + saleData.PurchaseID + "===" + msg);
                }
                else
                {
                    FlurryStatisticsGame.DianQuan_DianQuanZhiFu(saleData.PurchaseID, nameof(GongChangSaleManager), nameof(OnClickXianShiSaleItem));
                    _fun();
                }
            }, (msg) =>
            {
                JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(saleData.PurchaseID, _msg =>
                {
                    LocDBFeeCharging feecharging = LocDBFeeChargingOpt.instance.getFee(saleData.PurchaseID);

                    if (feecharging == null || feecharging.goodsCode.Equals(_msg) == false)
                    {
                        GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao===" + saleData.PurchaseID + "===" + _msg);
                    } else
                    {
                        FlurryStatisticsGame.GaoChengGGetReward(_msg, nameof(GongChangSaleManager), nameof(OnClickXianShiSaleItem));
                        _fun();
                    }
                }, null);

                FlurryStatisticsGame.PurchaseInfo(saleData.PurchaseID, nameof(GongChangSaleManager), nameof(OnClickXianShiSaleItem));
            });
        }

        void _fun()
        {
            // Increments the captured gouMaiCiShu read before the purchase and stores the new
            // value. Rewards are granted undoubled, and OnFinishFaJiang refreshes coins
            // afterwards.
            dataService.SetGouMaiCiShu(saleData.SaleID, (++gouMaiCiShu).JiaFaLao(), false);

            item.AutoRefreshData();

            FlurryStatisticsGame.GongChang_BuySale(nameof(GongChangSaleManager),nameof(OnClickXianShiSaleItem),saleData.SaleID ,saleData.PurchaseID);

            mOnFaJiang?.Invoke(saleData.NormalReward, OnFinishFaJiang, nameof(GongChangSaleManager), nameof(OnClickXianShiSaleItem));
        }
    }

    protected override void OnReadyShowView()
    {
        base.OnReadyShowView();

        // Re-points the click and back handler to CloseWindow each time the page is about to show.
        SetBackBtnToCloseWindow();
    }

    private void SetBackBtnToCloseWindow()
    {
        QiXunADManager.SetonClickAndBackBth(CloseWindow);
    }

    public void SetCloseWindowCallBack(Action callBack)
    {
        OnCloseSaleWindow = callBack;
    }

    public void SetRefreshHuoBiCount(Action callBack)
    {
        mRefreshHuoBiCount = callBack;
    }

    private void OnFinishFaJiang()
    {
        mRefreshHuoBiCount?.Invoke();
    }

    private void CloseWindow()
    {
        mUIView.DoHide();

        // The callback is cleared after it runs, so it fires once per SetCloseWindowCallBack, and
        // later closes only hide the page.
        if(OnCloseSaleWindow != null)
        {
            OnCloseSaleWindow();
            OnCloseSaleWindow = null;
        }
    }
}
