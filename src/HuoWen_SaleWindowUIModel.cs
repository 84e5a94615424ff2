/*
 * Controls the sale window. It fills the normal and daily sale item slots from HuoWen_Manager,
 * runs the free-ad counter and countdown, the TouZi panel and the lucky gift purchase, and reports
 * outcomes to its owner through callback setters. Three bindable properties drive the view.
 * OnInite attaches their handlers, fills the lucky gift price and registers the DianQuan count
 * display, which OnDestroy unregisters. Sale items and the DianQuan popup are handed
 * SetBackBtnCallBack, so they can point the back button at this window's close again.
 */
using System;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;
using UnityEngine.UI;

public class HuoWen_SaleWindowUIModel : ViewModeBase<HuoWen_SaleWindowUI>
{
    [SerializeField]
    private List<HuoWen_SaleItemUIModel> SaleItems;
    [SerializeField]
    private List<HuoWen_DailySaleItemUIModel> DailySaleItems;
    [SerializeField]
    private HuoWenTouZiUIView TouZiWindow;
    /// <summary>
    /// 广告次数
    /// </summary>
    private BindableProperty<int> mWatchAdCount = new BindableProperty<int>(true, 0);
    /// <summary>
    /// 可否观看广告
    /// </summary>
    private BindableProperty<bool> mCanWatchAd = new BindableProperty<bool>(true, false);
    /// <summary>
    /// 可否投资
    /// </summary>
    private BindableProperty<bool> mCanTouZi = new BindableProperty<bool>(true, false);

    private Action mWatchAdCallBack;

    private Action OnCloseSaleWindow;
    private Action OnClickTouZi;
    private Action OnBuyLuckGiftCG;

    private HuoWen_Manager mHuoWenManager => JinxServiceFactory.SharedJinxServiceFactory().GetHuoWenManager();
    private QiaoYeBiManager dianQuanService => JinxServiceFactory.SharedJinxServiceFactory().GetCurQiaoGeBiManager();

    /// <summary>
    /// Local position for Window while the TouZi panel is hidden; Vector3.zero is used while it is
    /// shown.
    /// </summary>
    private Vector3 OnHideTouZiWindow = new Vector3(0, -108, 0);

    protected override void OnInite()
    {
        // The count handler switches between the ad button with its red point and the tomorrow
        // tip. For example, 3 shows the button and dot, and 0 shows only the tip.
        mWatchAdCount.AddEvent((int times) =>
        {
            mUIView.SetWatchCount(times);
            bool haveADCount = times > 0;
            mUIView.ShowAdButton(haveADCount);
            mUIView.ShowAdRedPoint(haveADCount);
            mUIView.ShowTomorrowTips(!haveADCount);
        }, -1, true);
        mCanWatchAd.AddEvent(mUIView.ShowGobjAd, -1, true);
        // The TouZi panel and the window offset always change together, so the layout matches
        // whether the panel is visible.
        mCanTouZi.AddEvent((bool can) =>
        {
            if (can)
            {
                TouZiWindow.DoShow();
                mUIView.SetWindowPosition(Vector3.zero);
            }
            else
            {
                TouZiWindow.DoHide();
                mUIView.SetWindowPosition(OnHideTouZiWindow);
            }
        }, -1, true);
        
        // The lucky gift price is looked up only here, so it is not refreshed while the window
        // stays alive.
        mUIView.SetLabLuckPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedPriceString(mHuoWenManager.GetXingYLBMaoTai(), "0"));
        
        // 注册钱包UI显示
        QiaoYeBiManager.RegisterUI2DianJuanCount(mUIView.SetDianQuanCount, true);
    }

    private void OnDestroy()
    {
        // Pairs with the registration in OnInite, so QiaoYeBiManager no longer holds this view's
        // setter after destruction.
        QiaoYeBiManager.UnregisterUI2DianJuanCount(mUIView.SetDianQuanCount);
    }

    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        // Only the ad section flag is refreshed here. Counts, TouZi state and sales change only
        // through the explicit Init, Refresh and Set calls.
        mCanWatchAd.Value = mHuoWenManager.CanWatchAdGetHuoWenCoin();
    }

    /// <summary>
    /// 初始化投资窗口
    /// </summary>
    public void InitTouZiWindow()
    {
        // Panel figures come from the config, and the total label is base plus extra. For example,
        // base 100 and extra 50 show 150.
        BrownTouZiConfig touZiConfig = mHuoWenManager.GetTouZiConfig();
        TouZiWindow.ShowDaoJiShi(false);
        TouZiWindow.SetLabMaxCount(touZiConfig.UITouZiReturnBase.ToStringEX());
        TouZiWindow.SetLabButtonPrice(touZiConfig.UITouZiCost.ToStringEX());
        TouZiWindow.SetLabReturnCount(touZiConfig.UITouZiReturnExtra.ToStringEX());
        TouZiWindow.SetLabTotalGetCount((touZiConfig.UITouZiReturnBase + touZiConfig.UITouZiReturnExtra).ToStringEX());
        
        // Resets the panel to its buyable state: the countdown is off and only the TouZi button is
        // visible.
        TouZiWindow.ShowTouZiButton(true);
        TouZiWindow.ShowGotButton(false);
        TouZiWindow.ShowEndButton(false);
    }

    /// <summary>
    /// 设置是否购买过幸运礼包
    /// </summary>
    /// <param name="isBuy"></param>
    public void SetIsBuyLuckyGift(bool isBuy, bool CanBuy = false)
    {
        mUIView.ShowGobjGotLuck(isBuy);
        // The buy button needs both conditions, not bought and CanBuy. With the default CanBuy of
        // false it stays hidden even when isBuy is false.
        mUIView.ShowGobjBuyLuckButton(!isBuy & CanBuy);
    }

    /// <summary>
    /// 刷新广告次数，并启动倒计时
    /// </summary>
    public void RefreshAdTimes(bool needDaoJiShi)
    {
        // The count is applied first, then the tip is forced on and the button off, overriding the
        // count handler until the branch below decides.
        int watchTimes = mHuoWenManager.GetWatchADGetItemTime();
        mWatchAdCount.Value = watchTimes;
        mUIView.ShowTomorrowTips(true);
        mUIView.ShowAdButton(false);
        
        void OnFinishDaoJiShi()
        {
            mUIView.ShowTomorrowTips(false);
            mUIView.ShowAdButton(true);
        }
        if (watchTimes > 0)
        {
            if (needDaoJiShi)
            {
                // With views left and a countdown requested, the button returns five seconds after
                // the current server time. FaLaoHuHang.JieFaLaoChang's result is used as DateTime
                // ticks.
                var date = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
                mUIView.SetAdDaoJiShi(date.AddSeconds(5), OnFinishDaoJiShi);
            }
            else
            {
                OnFinishDaoJiShi();
            }
        }
        else
        {
            // 倒计时结束时，再去设置
            mUIView.SetAdDaoJiShi(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetNextDate(), InitAdButton);
        }
    }

    /// <summary>
    /// 刷新广告按钮
    /// </summary>
    public void InitAdButton()
    {
        RefreshAdTimes(false);
    }

    /// <summary>
    /// 初始化普通促销
    /// </summary>
    /// <param name="onBuySuccess"></param>
    public void InitNormalSale(Action<HuoWen_SaleData> onBuySuccess)
    {
        // Slots beyond the manager's list are hidden. For example, 4 slots and 3 HuoWenSaleDatas
        // fill slots 0 to 2 and hide slot 3, and data beyond the slot count is never shown.
        for (int i = 0, length = SaleItems.Count; i < length; i++)
        {
            HuoWen_SaleItemUIModel normalSale = SaleItems[i];
            if (i < mHuoWenManager.HuoWenSaleDatas.Count)
            {
                normalSale.SetSaleData(mHuoWenManager.HuoWenSaleDatas[i], onBuySuccess, SetBackBtnCallBack);
                normalSale.ShowView(true);
            }
            else
            {
                normalSale.HideView();
            }
        }
    }
    
    /// <summary>
    /// 设置每日促销
    /// </summary>
    /// <param name="onBuySuccess"></param>
    public void InitDailySale(Action<HuoWen_SaleData> onBuySuccess)
    {
        // Same slot filling as InitNormalSale, using HuoWenDailySaleDatas and the daily item
        // models.
        for (int i = 0, length = DailySaleItems.Count; i < length; i++)
        {
            HuoWen_DailySaleItemUIModel normalSale = DailySaleItems[i];
            if (i < mHuoWenManager.HuoWenDailySaleDatas.Count)
            {
                normalSale.SetSaleData(mHuoWenManager.HuoWenDailySaleDatas[i], onBuySuccess, SetBackBtnCallBack);
                normalSale.ShowView(true);
            }
            else
            {
                normalSale.HideView();
            }
        }
    }

    public void SetCanTouZi(bool canTouZi)
    {
        mCanTouZi.Value = canTouZi;
    }

    public void SetTouZiDaoJiShi(DateTime endTime)
    {
        TouZiWindow.ShowDaoJiShi(true);
        // When the countdown ends, the panel is hidden through mCanTouZi, which also moves Window
        // to the hidden offset.
        TouZiWindow.SetDaoJiShi(endTime, () =>
        {
            mCanTouZi.Value = false;
            TouZiWindow.ShowDaoJiShi(false);
        });
    }

    protected override void OnAfterShowView()
    {
        SetBackBtnCallBack();
    }

    /// <summary>
    /// 设置返回关闭统领UI
    /// </summary>
    private void SetBackBtnCallBack()
    {
        // Also passed as the close action to sale items and the DianQuan popup, so they can point
        // the back button at this window again.
        QiXunADManager.SetonClickAndBackBth(BtnClick_CloseSaleWindow);
    }

    public void SetCloseWindowCallBack(Action callBack)
    {
        OnCloseSaleWindow = callBack;
    }
    
    public void SetWatchAdCallBack(Action callBack)
    {
        mWatchAdCallBack = callBack;
    }

    protected void BtnClick_FreeAD()
    {
        mWatchAdCallBack?.Invoke();
    }

    private void BtnClick_CloseSaleWindow()
    {
        // The close callback is cleared after one call, so the owner must set it again before a
        // later close can notify it.
        HideView();
        OnCloseSaleWindow?.Invoke();
        OnCloseSaleWindow = null;
    }
    
    public void SetOnClickTouZi(Action callBack)
    {
        OnClickTouZi = callBack;
    }
    
    private void OnClickTouZiButton()
    {
        OnClickTouZi?.Invoke();
    }
    
    private void ClickBuyLuck()
    {
        // Lucky gift purchase by the manager's billing ID. A result that differs from the
        // requested ID is reported through ShowYouCHEATme and nothing is granted.
        JinxBillingService.SharedJinxBillingService.YouDianDonxi(mHuoWenManager.GetXingYLBMaoTai(), (string msg) =>
        {
            if (msg != mHuoWenManager.GetXingYLBMaoTai())
            {
                GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao===" + mHuoWenManager.GetXingYLBMaoTai() + "===" + msg);
                return;
            }
            
            FlurryStatisticsGame.DianQuan_DianQuanZhiFu(mHuoWenManager.GetXingYLBMaoTai(), "HuoWen_SaleWindowUIModel", "ClickBuyLuck");
            
            // The manager records the purchase first, then the view hides the buy button and shows
            // the got mark, and only then does the owner's callback run.
            mHuoWenManager.SetIsBuyLuckGift();
            SetIsBuyLuckyGift(true, false);
            OnBuyLuckGiftCG?.Invoke();
            }, (string msg) =>
            {
                // The failure path opens the DianQuan popup with SetBackBtnCallBack as its close
                // action.
                JinxCommonPopup.jinxCommonPopupInstance.ShowDianQuanSaleWindow(null, SetBackBtnCallBack, true);
            });
    }

    public void SetOnBuyLuckGiftSuccessCallback(Action callBack)
    {
        OnBuyLuckGiftCG = callBack;
    }
}
