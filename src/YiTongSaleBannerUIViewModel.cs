/*
 * Runs the YiTong sale banner. It sets the local price, makes the Android back button close the
 * window, and handles the purchase. A paid result counts only if it matches the goodsCode of the
 * local fee record. It then activates YiTong, shows a fixed reward list, and closes the window
 * after the reward page.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using BrireRel;
using UnityEngine;

public class YiTongSaleBannerUIViewModel : ViewModeBase<YiTongSaleBannerUIView>
{
    private System.Action CloseWindowCallBack;

    public void SetCloseWindowCallback(System.Action closeWindowCallBack)
    {
        this.CloseWindowCallBack = closeWindowCallBack;
    }
    
    /// <summary>
    /// The back-button handler is set after the view is shown, so back closes this banner.
    /// </summary>
    protected override void OnAfterShowView()
    {
        base.OnAfterShowView();
        this.SetAndroidBackBtn();
    }
    
    protected override void OnInite()
    {
        base.OnInite();
        var saleType = "YI_TONG_SALE";
        
        // The price text comes from the billing service for this sale type; "0" is passed along
        // with it.
        this.mUIView.SetLabZhiGouPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedRMBPriceString(saleType, "0"));
    }
    
    private void SetAndroidBackBtn() {
        AlneNorADManager.SetonClickAndBackBth(CloseWindow);
    }

    /// <summary>
    /// Runs the close callback first, then destroys this banner's GameObject.
    /// </summary>
    private void CloseWindow()
    {
        CloseWindowCallBack?.Invoke();
        UnityEngine.Object.Destroy(base.gameObject);
    }
    
    /// <summary>
    /// The purchase analytics are logged when the button is pressed, before the purchase result
    /// comes back.
    /// </summary>
    private void ClickBuyButton()
    {
        var saleType = "YI_TONG_SALE";
        JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(saleType, msg =>
        {
            LocDBFeeCharging locDBFeeCharging = LocDBFeeChargingOpt.instance.getFee(saleType);
            // A missing fee record, or a returned code that differs from its goodsCode, is
            // reported and grants nothing.
            if (locDBFeeCharging == null || !locDBFeeCharging.goodsCode.Equals(msg))
            {
                GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao===" + saleType + "===" + msg);
                return;
            }
            
            FlurryStatisticsGame.GaoChengGGetReward(msg, "YiTongSaleBannerUIViewModel", "ClickBuyButton");
            this.mUIView.DoHide();
            
            FlurryStatisticsGame.ZhiFuSuccess(true, saleType);
            // YiTong is activated before the reward page opens; closing that page calls
            // CloseWindow.
            JinxServiceFactory.SharedJinxServiceFactory().GetYiTongDataManager().SetActiveStatus(true);
            var rewardList = new List<JinxReward>()
            {
                new JinxReward()
                {
                    rewardType = "q004",
                    rewardCount = 160,
                },
                new JinxReward()
                {
                    rewardType = "FD_eyesball5_frog",
                    rewardCount = 1,
                }
            };
            chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(rewardList , CloseWindow);
        });
        FlurryStatisticsGame.PurchaseInfo(saleType, "YiTongSaleBannerUIViewModel", "ClickBuyButton");
    }
}
