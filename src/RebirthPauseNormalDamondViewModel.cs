/*
 * Runs a five-second offer for a normal diamond pack during the rebirth pause, sized to the
 * diamonds needed. IniteNomarlDiamond sets the required amount and the callbacks. AutoRefreshData
 * then picks the first sale pack large enough and shows its prices, count and button layout.
 * Showing the view starts a countdown in Update that hides it and invokes PayFailBack at zero. A
 * click pauses the countdown and tries one payment route, falling back to a second; a verified
 * result grants the pack's diamonds and invokes PaySuccessBack.
 */
using System;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(RebirthPauseNormalDamondView))]
public class RebirthPauseNormalDamondViewModel : ViewModeBase<RebirthPauseNormalDamondView>
{
    private Action PaySuccessBack;
    private Action PayFailBack;
    private bool startReduceTime;
    private float BuyDiamondWaitTime;
    private GameObject gobjLoadingPage;
    /// <summary>
    /// Pack chosen by the last AutoRefreshData; null makes a click show the network popup.
    /// </summary>
    private HuoBiSaleData _RebirthDiamond;
    /// <summary>
    /// Minimum pack size. It stays 0 until IniteNomarlDiamond runs, in which case the first pack
    /// qualifies.
    /// </summary>
    private int NeedDiamondCount;
    private float BuyDiamondBaseTime = 5f;

    private AudioService mAudioService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService(); }
    }

    public override void AutoRefreshData()
    {
        void SetDiamondItem(HuoBiSaleData _DiamondNormal)
        {
            if (_DiamondNormal != null)
            {
                Debug.Log("_DiamondNormal.costType===" + _DiamondNormal.UiCuXiaoMaoTaiId);
                // Prices are looked up by UiCuXiaoMaoTaiId with a fixed "0" price argument, unlike
                // the daily offer, which passes its own price.
                mUIView.SetDianQuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedPriceString(_DiamondNormal.UiCuXiaoMaoTaiId, "0"));
                mUIView.SetZhiGouPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedRMBPriceString(_DiamondNormal.UiCuXiaoMaoTaiId, "0"));
                mUIView.SetLabDouZuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedDouZuanPriceString(_DiamondNormal.UiCuXiaoMaoTaiId, "0"));
                mUIView.SetBuyButtonStatus(JinxBillingService.SharedJinxBillingService.CanUseDianQuanGouMai(_DiamondNormal.UiCuXiaoMaoTaiId), JinxBillingService.IsPayForDouZuan);
                mUIView.SetZunShiCount(IntTool.ToStringEX(_DiamondNormal.UiCuXiaoShuLiang));
                return;
            }
            mUIView.SetZhiGouPrice("- -");
            mUIView.SetDianQuanPrice("- -");
            mUIView.SetLabDouZuanPrice("- -");
            mUIView.SetBuyButtonStatus(false, false);
            mUIView.SetZunShiCount("- -");
        }

        base.AutoRefreshData();
        // The chosen pack depends on NeedDiamondCount, so IniteNomarlDiamond must have set it
        // before this refresh.
        _RebirthDiamond = GetNormalDiamondItem();
        SetDiamondItem(_RebirthDiamond);
    }

    public void IniteNomarlDiamond(int needDiamondCount, Action callSuccess = null, Action callFails = null)
    {
        PaySuccessBack = callSuccess;
        PayFailBack = callFails;
        NeedDiamondCount = needDiamondCount;
    }

    protected override void OnRest()
    {
    }

    /// <summary>
    /// Returns the first pack in list order whose UiCuXiaoShuLiang is at least NeedDiamondCount.
    /// For example, packs 60, 300 and 980 with a need of 100 give the 300 pack. It returns null
    /// when none qualifies or the list is empty.
    /// </summary>
    private HuoBiSaleData GetNormalDiamondItem()
    {
        IList<HuoBiSaleData> saleDatas = JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiSaleConfigService().GetZuanShiSaleDatas();
        for (int i = 0; i < saleDatas.Count; i++)
        {
            if (saleDatas[i].UiCuXiaoShuLiang >= NeedDiamondCount)
            {
                return saleDatas[i];
            }
        }
        return null;
    }

    protected override void OnAfterHideView()
    {
        base.OnAfterHideView();
        startReduceTime = false;
    }

    protected override void OnReadyShowView()
    {
        base.OnReadyShowView();
        // Reset on each show, so every appearance gets the full five seconds.
        BuyDiamondWaitTime = 0f;
        startReduceTime = true;
    }

    private void Update()
    {
        if (startReduceTime)
        {
            BuyDiamondWaitTime += Player.dt;
            // Example: 1.5 seconds in, the slider reads 1 - 1.5/5 = 0.7.
            mUIView.SetSliderDaoJiShi(1f - BuyDiamondWaitTime / BuyDiamondBaseTime);
            if (BuyDiamondWaitTime >= BuyDiamondBaseTime)
            {
                ClickCloseWindow();
            }
        }
    }

    private void DiamondNormalOnclick()
    {
        if (_RebirthDiamond == null)
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
            return;
        }
        string UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        // An empty or "-1" user id stops the purchase before the countdown is paused, because the
        // cost type and count below are read with the user id removed.
        if (string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
            return;
        }
        startReduceTime = false;
        // The purchase type comes from CuXiaoMaoTaiId passed through LianHuaQingWenstr, with every
        // occurrence of the user id stripped, not from the UiCuXiaoMaoTaiId used for display.
        string costType = QiaoGeNiuBi.LianHuaQingWenstr(_RebirthDiamond.CuXiaoMaoTaiId).Replace(UserID, "");
        LoadingPageShow();
        string purId = JinxBillingService.SharedJinxBillingService.GetPurchaseStringByRealmoneytype(costType);

        void GrantDiamonds()
        {
            LoadingPageHide();
            // The granted count is derived the same way from CuXiaoShuLiang at grant time, rather
            // than from the displayed UiCuXiaoShuLiang.
            int diamondCount = IntTool.Parse(QiaoGeNiuBi.LianHuaQingWenstr(_RebirthDiamond.CuXiaoShuLiang).Replace(UserID, ""));
            JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService().JiaZuanB1Zheng(FaLaoHuHang.JiaFaLao(diamondCount), "RebirthPauseNormalDamondViewModel", "DiamondNormalPaySuccess", true, true, true);
            FlurryStatisticsGame.Coin_Get_Way_BUYRMBSAL(diamondCount);
            mAudioService.PlayYinXiao("SFX_F_GetChest", 1f);
            HideView();
            PaySuccessBack?.Invoke();
        }

        void OnDianQuanSuccess(string msg)
        {
            // Accepted only when the callback echoes purId; anything else is reported through
            // ShowYouCHEATme and treated as failure.
            if (msg != purId)
            {
                GameGate.sharedInstance.ShowYouCHEATme(string.Concat("DianQuanChengGongHuiDiao===", purId, "===", msg));
                PayFail("");
                return;
            }
            FlurryStatisticsGame.DianQuan_DianQuanZhiFu(purId, "RebirthPauseNormalDamondViewModel", "DiamondNormalOnclick");
            GrantDiamonds();
        }

        void OnRmbSuccess(string msg)
        {
            LocDBFeeCharging fee = LocDBFeeChargingOpt.instance.getFee(purId);
            // Second-route results are checked against the fee record for purId; a missing record
            // or a mismatched goodsCode fails the purchase.
            if (fee == null || !fee.goodsCode.Equals(msg))
            {
                GameGate.sharedInstance.ShowYouCHEATme(string.Concat("ChengGongHuiDiao===", purId, "===", msg));
                PayFail("");
                return;
            }
            FlurryStatisticsGame.GaoChengGGetReward(msg, "RebirthPauseNormalDamondViewModel", "DiamondNormalOnclick");
            GrantDiamonds();
        }

        void OnDianQuanFail(string dianQuanMsg = "")
        {
            // First-route failure moves on to the second route with the same purId; only that
            // route's failure reaches PayFail.
            JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(purId, new Action<string>(OnRmbSuccess), new Action<string>(PayFail));
            FlurryStatisticsGame.PurchaseInfo(purId, "RebirthPauseNormalDamondViewModel", "DiamondNormalOnclick");
        }

        JinxBillingService.SharedJinxBillingService.YouDianDonxi(purId, new Action<string>(OnDianQuanSuccess), new Action<string>(OnDianQuanFail));
    }

    private void PayFail(string payType = "")
    {
        // The countdown resumes from the time already counted, not from zero.
        startReduceTime = true;
        LoadingPageHide();
        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupPayFailed();
    }

    private void ClickCloseWindow()
    {
        HideView();
        // Called on timeout; reports through PayFailBack without the pay-failed popup.
        PayFailBack?.Invoke();
    }

    private void LoadingPageHide()
    {
        JinxCommonPopup.JuhuaHide();
    }

    private void LoadingPageShow()
    {
        JinxCommonPopup.JuhuaShow();
    }
}
