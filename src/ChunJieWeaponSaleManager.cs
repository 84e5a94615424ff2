/*
 * Shows a one-weapon sale priced in three currencies for one payment id, with a countdown that
 * closes it at event end. ShowWindow stores both callbacks, fills in the prices and weapon info,
 * binds the back button and shows the view; the open animation plays and stops along with the
 * view. ClickBuyButton starts a DianQuan purchase, and its second delegate starts an RMB purchase.
 * Either successful path grants the weapon through SaleBuySuccessFun, and closing the reward page
 * leads to CloseWindow, which destroys the object.
 */
using System;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

public class ChunJieWeaponSaleManager : ViewModeBase<LiBaoBannerUIView_Weapon>
{
    [SerializeField] private Animation openAnimation;
    [SerializeField] private LiBaoItemInfoUIView_Weapon itemInfo;
    public const string HomePerfeabName = "UI/HomeLimitSale/HomeLimitSale_MaiChong";

    private ZuoLuoData mWeapon;
    private Action mOnCloseWindow;
    /// <summary>
    /// Runs when the reward page closes, before CloseWindow.
    /// </summary>
    private Action mOnCloseChestUI;
    public void ShowWindow(Action onCloseWindow, Action onCloseChestUI)
    {
        mOnCloseWindow = onCloseWindow;
        mOnCloseChestUI = onCloseChestUI;
        string zhiFuId = "HOLIDAYSALE_YINGHUO_CUXIAO";
        mUIView.SetDianQuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedPriceString(zhiFuId, "0"));
        mUIView.SetZhiGouPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedRMBPriceString(zhiFuId, "0"));
        mUIView.SetLabDouZuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedDouZuanPriceString(zhiFuId, "0"));
        mUIView.SetBuyButtonStatus(JinxBillingService.SharedJinxBillingService.CanUseDianQuanGouMai(zhiFuId), JinxBillingService.IsPayForDouZuan);
        mUIView.ShowZheKou(false);
        mUIView.ShowDianQuanYuanjia(false);
        mUIView.ShowZhiGouYuanjia(false);
        mUIView.ShowGobjDouZuanYuanJia(false);

        // The weapon is loaded by a fixed id, and mWeapon is later used for the name, the try
        // window and the reward.
        mWeapon = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(367);
        mUIView.SetLabName(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(mWeapon.PartName));
        itemInfo.SetItemInfo(mWeapon);
        HuoDongService huoDongSvr = JinxServiceFactory.SharedJinxServiceFactory().GetHuoDongService();
        // Ends one second after the event end time, then CloseWindow runs.
        DateTime serTime = huoDongSvr.EndActiveTime(false).AddSeconds(1);
        mUIView.SetDaoJiShi(serTime, CloseWindow);
        SetAndroidBackBtn();
        ShowView(true);
    }

    protected override void OnAfterShowView()
    {
        base.OnAfterShowView();
        if(openAnimation != null)
        {
            openAnimation.Play("CuXiaoShow");
        }
    }

    protected override void OnReadyHideView()
    {
        base.OnReadyHideView();
        if(openAnimation != null)
        {
            openAnimation.Stop();
        }
    }
    /// <summary>
    /// Called again when the try window closes, so the back button once more closes this sale
    /// window.
    /// </summary>
    void SetAndroidBackBtn()
    {
        AlneNorADManager.SetonClickAndBackBth(CloseWindow);
    }
    /// <summary>
    /// Hides the view before invoking the outer close callback, then destroys the GameObject.
    /// </summary>
    void CloseWindow()
    {
        HideView();
        mOnCloseWindow?.Invoke();
        Destroy(gameObject);
    }
    void ClickRetryWeaponTryAnima()
    {
        mUIView.DoHide();
        JinxCommonPopup.jinxCommonPopupInstance.ShowLiBaoBannerTryWeaponWindow(JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetDefaultEquipmentParts(0), mWeapon, JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(mWeapon.PartName), () =>
        {
            mUIView.DoShow();
            SetAndroidBackBtn();
        });
    }
    /// <summary>
    /// 点击购买
    /// </summary>
    void ClickBuyButton()
    {
        string zhiFuId = "HOLIDAYSALE_YINGHUO_CUXIAO";
        #region 点券购买
        JinxBillingService.SharedJinxBillingService.YouDianDonxi(zhiFuId, (msg) =>
        {

            // The DianQuan path requires the callback code to equal the payment id itself, while
            // the RMB path below compares it with the fee table's goodsCode instead.
            if (msg != zhiFuId)
            {
                GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao===" + zhiFuId + "===" + msg);
                return;
            }
            FlurryStatisticsGame.DianQuan_DianQuanZhiFu(zhiFuId, "ChunJieWeaponSaleManager", "ClickBuyButton");
            SaleBuySuccessFun(false);
        }
            , (string dianQuanMsg = "") =>
            {
                JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(zhiFuId,
                    (msg) =>
                    {
                        LocDBFeeCharging feeData = LocDBFeeChargingOpt.instance.getFee(zhiFuId);
                        if (null == feeData || !feeData.goodsCode.Equals(msg))
                        {
                            GameGate.sharedInstance.ShowYouCHEATme("YouDianDonXiRMB===" + zhiFuId + "===" + msg);
                            return;
                        }
                        FlurryStatisticsGame.GaoChengGGetReward(msg, "ChunJieWeaponSaleManager", "ClickBuyButton");
                        SaleBuySuccessFun(true);
                    },
                    null);
                FlurryStatisticsGame.PurchaseInfo(zhiFuId, "ChunJieWeaponSaleManager", "ClickBuyButton");
            });
        #endregion

        // isRMB only changes the analytics flag; both payment paths mark the weapon sale bought,
        // hide the window and grant the weapon once.
        void SaleBuySuccessFun(bool isRMB)
        {
            FlurryStatisticsGame.ZhiFuSuccess(isRMB, "2025ShengDanWeapon");
            JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().SetChunJieWeaponSaleIsBuy();
            this.gameObject.SetActive(false);
            List<JinxReward> tempListArray = new List<JinxReward>();
            tempListArray.Add(new JinxReward()
            {
                rewardType = mWeapon.UniqueId,
                rewardCount = 1
            });

            chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(tempListArray, () =>
            {
                mOnCloseChestUI?.Invoke();
                CloseWindow(); //如果购买开启宝箱结束界面
            });
        }
    }
}
