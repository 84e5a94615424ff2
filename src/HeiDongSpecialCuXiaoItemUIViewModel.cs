/*
 * The special-sale popup item loads the special config and hides itself on init. Each time it is
 * shown it subscribes to the end-time event, which restarts a countdown that hides the view.
 * Purchases follow the same two billing paths as the weekly item, without a count limit check or
 * tier updates. After the reward page, it runs the caller's success callback and closes through
 * the caller's back callback.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(HeiDongSpecialCuXiaoItemUIView))]
public class HeiDongSpecialCuXiaoItemUIViewModel : HuoDongSaleWithRMBUIViewModel<HeiDongLimitCuXiaoConfig, HeiDongSpecialCuXiaoItemUIView>
{
    Action mBackBtnToClosePage;

    Action mBuySuccessCallback;

    HeiDongDataManager dataManager { get { return JinxServiceFactory.SharedJinxServiceFactory().GetHeiDongDataManager(); } }

    JinxUserInfoService userInfoService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService();
        }
    }

    protected override void OnInite()
    {
        base.OnInite();
        // Data is set before hiding, so the view holds the config even while hidden.
        SetData(dataManager.GetSpecialCuXiaoConfig());
        HideView();
    }

    public void SetBackBtnToClosePage(Action backBtnToClosePage)
    {
        mBackBtnToClosePage = backBtnToClosePage;
    }

    public void SetOnBuySuccessCallback(Action buySuccessCallback)
    {
        mBuySuccessCallback = buySuccessCallback;
    }

    protected override void OnAfterShowView()
    {
        base.OnAfterShowView();
        //注册倒计时
        HeiDongDataManager.RegisterSpecialSaleEndTimeEvent(OnChangeSpecialSaleEndTime, 1, true);

    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        HeiDongDataManager.UnregisterSpecialSaleEndTimeEvent(this.OnChangeSpecialSaleEndTime);
    }

    public override void SetData(HeiDongLimitCuXiaoConfig saleData)
    {
        base.SetData(saleData);
        // saleData is dereferenced directly, so a null config throws here.
        mUIView.SetLabHuoBiCount(saleData.HuoBiCount);
    }

    private void OnChangeSpecialSaleEndTime(long endTime)
    {
        mUIView.SetDaoJiShi(new DateTime(endTime), mUIView.DoHide);
    }

    private void ClickBuyButton()
    {
        JinxBillingService.SharedJinxBillingService.YouDianDonxi(mSaleData.PurchaseID, (string msg) => {
            // A mismatch between the returned string and the purchase ID is reported to
            // ShowYouCHEATme and grants nothing.
            if (msg != mSaleData.PurchaseID)
            {
                GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao===" + mSaleData.PurchaseID + "===" + msg);
                return;
            }
            FlurryStatisticsGame.DianQuan_DianQuanZhiFu(mSaleData.PurchaseID, nameof(HeiDongSpecialCuXiaoItemUIViewModel), "ClickBuyButton");
            Dobussess();
        }, (string dianQuanMsg) =>
        {
            JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(mSaleData.PurchaseID, delegate (string msg)
            {
                // The RMB path succeeds only when a fee record exists and its goodsCode matches
                // the returned string.
                LocDBFeeCharging feeCharing = LocDBFeeChargingOpt.instance.getFee(mSaleData.PurchaseID);
                //这里校验一下，确定找到了
                if (feeCharing == null || !feeCharing.goodsCode.Equals(msg))
                {
                    GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao===" + mSaleData.PurchaseID + "===" + msg);
                    return;
                }
                FlurryStatisticsGame.GaoChengGGetReward(msg, nameof(HeiDongSpecialCuXiaoItemUIViewModel), "ClickBuyButton");
                Dobussess();
            }, null);
        }
        );
    }

    /// <summary>
    /// The caller's success callback runs before the window hides and the back callback fires.
    /// </summary>
    private void BuySuceessCllback()
    {
        mBuySuccessCallback?.Invoke();
        CloseWindow();
    }

    private void CloseWindow()
    {
        HideView();
        mBackBtnToClosePage?.Invoke();
    }

    /// <summary>
    /// Records the purchase count, then opens the reward page whose completion calls
    /// BuySuceessCllback.
    /// </summary>
    void Dobussess()
    {
        dataManager.AddCuXiaoGouMaiCiShu(mSaleData.SaleID, nameof(HeiDongSpecialCuXiaoItemUIViewModel), "ClickBuyButton", false);
        chestPlayingUIManager.chestPlayingUIManagerInstance.SetLaiYuan(nameof(HeiDongSpecialCuXiaoItemUIViewModel), "ClickBuyButton");
        chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(mSaleData.NormalReward, BuySuceessCllback, null, GetRewardWay.Normal);
    }
}
