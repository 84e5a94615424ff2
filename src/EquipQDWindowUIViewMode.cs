/*
 * Runs the sign window: it fills the item slots from the manager's configs, keeps a today-done
 * flag bound to the view, and handles single-day signing and a paid claim of all remaining days.
 * Both claim paths write sign state through EquipQDManager first, hide the view, then show the
 * reward page, whose close callback invokes mQianDaoCGCallBack. AutoRefreshData and
 * RefreshTimeLabel read the manager again for the done flag, the remaining-days label and the
 * localized price.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BrireRel;

public class EquipQDWindowUIViewMode : ViewModeBase<EquipQDWindowUIView>
{
    [SerializeField]
    private List<EquipQDItemModel> ItemList;

    [SerializeField]
    private UILabel mTimeLable;

    [SerializeField]
    private UILabel mPriceLable;

    private EquipQDItemModel todayItem;

    private BindableProperty<bool> mTodayIsDone = new BindableProperty<bool>(true, false);

    private Action mOnCloseWindow;

    private Action mQianDaoCGCallBack;

    private const string ClaimAllPurchaseId = "SALE_CHUNJIE_BOX_0";

    private EquipQDManager mManager => JinxServiceFactory.SharedJinxServiceFactory().GetEquipSignManager();

    public override void AutoRefreshData()
    {
        // Any state other than the JiaFaLao(475) value counts as signed, matching the manager.
        bool todayIsSigned = mManager.GetTodayIsSigned() != FaLaoHuHang.JiaFaLao(475);
        mTodayIsDone.Value = todayIsSigned;
        if (todayItem != null)
        {
            todayItem.SetIsDone(todayIsSigned);
            if (todayIsSigned)
            {
                // After signing, the today item evaluates again whether it shows coin or its
                // normal reward.
                todayItem.RefreshRewardDisplay();
            }
        }

        RefreshTimeLabel();

        if (mPriceLable)
        {
            mPriceLable.text = JinxBillingService.SharedJinxBillingService.GetLocalizedRMBPriceString(ClaimAllPurchaseId, "0");
        }
    }

    /// <summary>
    /// Assigns the click-and-back handler to CloseWindow each time the view is shown, and refreshes
    /// the label.
    /// </summary>
    protected override void OnAfterShowView()
    {
        base.OnAfterShowView();
        SetAndBackBtn();
        RefreshTimeLabel();
    }

    private void SetAndBackBtn()
    {
        QiXunADManager.SetonClickAndBackBth(CloseWindow);
    }

    protected override void OnInite()
    {
        mTodayIsDone.AddEvent(mUIView.SetTodayIsDone, -1, true);
        InitSignItemList();
        RefreshTimeLabel();
    }

    private void RefreshTimeLabel()
    {
        if (mTimeLable == null)
        {
            return;
        }

        int remainDays = mManager.GetRemainingParticipateDays();
        // A negative count means no running personal span, so the label is hidden.
        if (remainDays < 0)
        {
            UIViewEx.SetActiveEx(mTimeLable.gameObject, false);
        }
        else
        {
            UIViewEx.SetActiveEx(mTimeLable.gameObject, true);
            mTimeLable.text = string.Format(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("EquipQianDao_RemainingDays"), remainDays);
        }
    }

    private void InitSignItemList()
    {
        List<EquipQDConfig> configs = mManager.GetEquipSignConfigs();
        Debug.Log("configs.COunt:" + configs.Count);
        int todayIndex = FaLaoHuHang.JieFaLaoZheng(mManager.GetTodaySignDayIndex());
        bool todayIsDone = mManager.GetTodayIsSigned() != FaLaoHuHang.JiaFaLao(475);
        todayItem = null;
        // Config i goes to slot i; configs beyond the slot count are not shown.
        for (int i = 0; i < configs.Count; i++)
        {
            if (i >= ItemList.Count)
            {
                break;
            }

            EquipQDConfig cfg = configs[i];
            bool isToday = cfg.TianShu == todayIndex;
            EquipQDItemModel itemModel = ItemList[i];
            itemModel.Inite();
            itemModel.SetCurConfig(cfg);
            itemModel.SetIsToday(isToday);
            // Same rule as the manager's day-claimed check: earlier days, or today once signed.
            itemModel.SetIsDone(cfg.TianShu < todayIndex || (cfg.TianShu == todayIndex && todayIsDone));
            if (isToday)
            {
                todayItem = itemModel;
            }
        }
    }

    private void ClickSign()
    {
        Debug.Log("点击签到");
        if (!mManager.IsEquipSignAvailable())
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("HolidaySignCloseTips_Christmas");
            return;
        }

        // todayItem stays null when no config's TianShu equals today's index.
        if (todayItem == null || mManager.IsSignedAllDay())
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("AllSignIsFinish");
            return;
        }

        if (mManager.GetTodayIsSigned() == FaLaoHuHang.JiaFaLao(475))
        {
            EquipQDConfig cfg = mManager.GetEquipSignConfigs().Find((EquipQDConfig c) => c.TianShu == FaLaoHuHang.JieFaLaoZheng(mManager.GetTodaySignDayIndex()));
            if (cfg == null)
            {
                return;
            }

            // Ownership and the reward are read before SetTodayIsSign, since afterwards today
            // counts as claimed and ShouldShowCoinUi would return the stored substitute flag
            // instead of checking ownership.
            bool claimedAsSubstitute = mManager.IsRewardOwned(cfg);
            JinxReward realReward = mManager.GetClaimReward(cfg);
            mManager.SetTodayIsSign(false, claimedAsSubstitute);
            HideView();
            List<JinxReward> rewardList = new List<JinxReward>();
            rewardList.Add(realReward);
            // After signing, the day index returns the stored count, which equals the day just
            // signed.
            FlurryStatisticsGame.FlurryFengMoSign(FaLaoHuHang.JieFaLaoZheng(mManager.GetTodaySignDayIndex()), realReward);
            chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(rewardList, delegate
            {
                this.mQianDaoCGCallBack?.Invoke();
            }, null, GetRewardWay.New7EquipSign);
        }
    }

    private bool TryValidateClaimAllPurchase()
    {
        if (!mManager.IsEquipSignAvailable())
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("HolidaySignCloseTips_Christmas");
            return false;
        }

        if (mManager.IsSignedAllDay() || !mManager.CanClaimAllRemaining())
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("AllSignIsFinish");
            return false;
        }

        return true;
    }

    private void ClickBuyAllButton()
    {
        // Called directly with an empty message once validation passes; it starts the purchase of
        // ClaimAllPurchaseId. Its success callback grants rewards only when payMsg equals the
        // local fee entry's goodsCode, and otherwise reports through ShowYouCHEATme. The failure
        // callback does nothing.
        void OnDianQuanFailed(string msg)
        {
            JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(ClaimAllPurchaseId, delegate(string payMsg)
            {
                LocDBFeeCharging localFee = LocDBFeeChargingOpt.instance.getFee(ClaimAllPurchaseId);
                if (localFee == null || !localFee.goodsCode.Equals(payMsg))
                {
                    GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao===SALE_CHUNJIE_BOX_0===" + payMsg);
                    return;
                }
                FlurryStatisticsGame.GaoChengGGetReward(payMsg, "EquipQDWindowUIViewMode", "ClickBuyAllButton");
                OnClaimAllPaymentSuccess();
            }, delegate
            {
            });
            FlurryStatisticsGame.PurchaseInfo(ClaimAllPurchaseId, "EquipQDWindowUIViewMode", "ClickBuyAllButton");
        }

        if (!TryValidateClaimAllPurchase())
        {
            return;
        }

        OnDianQuanFailed("");
    }

    private void OnClaimAllPaymentSuccess()
    {
        List<JinxReward> rewards;
        // Returns without any UI when the manager finds nothing left to claim.
        if (!mManager.TryClaimAllRemainingRewards(out rewards))
        {
            return;
        }

        chestPlayingUIManager.chestPlayingUIManagerInstance.SetLaiYuan("EquipQDWindowUIViewMode", "ClickBuyAllButton");
        HideView();
        chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(rewards, delegate
        {
            // Rebuilds slots and labels after the reward page closes so every day shows as done.
            InitSignItemList();
            AutoRefreshData();
            this.mQianDaoCGCallBack?.Invoke();
        }, null, GetRewardWay.New7EquipSign);
    }

    /// <summary>
    /// Claims through the manager directly, with no purchase or availability popups.
    /// </summary>
    public bool TryClaimAllRemaining(out List<JinxReward> rewards)
    {
        return mManager.TryClaimAllRemainingRewards(out rewards);
    }

    public void SetCloseWindowCallBack(Action callBack)
    {
        mOnCloseWindow = callBack;
    }

    public void SetQianDaoCGCallBack(Action callBack)
    {
        mQianDaoCGCallBack = callBack;
    }

    /// <summary>
    /// Runs the close callback before hiding and destroying this object.
    /// </summary>
    private void CloseWindow()
    {
        mOnCloseWindow?.Invoke();
        HideView();
        UnityEngine.Object.Destroy(base.gameObject);
    }
}
