/*
 * Drives one limited bag sale entry. SetData stores the sale record and a success callback, fills
 * in prices and counts, and then RefreshBuyBtn decides whether the entry shows as done, buyable or
 * sold out. A click checks the purchase count against the limit and starts an RMB purchase, whose
 * callback validates the returned goods code. OnBuySuccess then records the purchase, builds the
 * reward list and shows the reward page, and when that page completes, BuySuceessCllback refreshes
 * the buttons and invokes the stored callback. SetData must run before any click, because every
 * later step reads mSaleData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(BagLimitSaleItemUIView))]
public class BagLimitSaleItemUIViewModel : BrireRel.ViewModeBase<BagLimitSaleItemUIView>
{
    private BagLimitSaleData mSaleData;
    private Action mOnBuySuccess;
    private PandaSaleDataManager dataManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetPandaSaleDataManager();
        }
    }

    /// <summary>
    /// Prices are looked up in the billing service by purchase ID, with "0" as the second argument;
    /// the original-price object is always shown.
    /// </summary>
    public void SetData(BagLimitSaleData saleData, Action onBuySuccess)
    {
        mSaleData = saleData;
        mOnBuySuccess = onBuySuccess;
        mUIView.SetZhiGouPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedRMBPriceString(saleData.PurchaseID, "0"));
        mUIView.SetZhiGouYuanJia(JinxBillingService.SharedJinxBillingService.GetLocalizedRMBPriceString(saleData.YuanJiaPurchaseID, "0"));
        mUIView.ShowGobjZhiGouYuanJia(true);
        // The bag and DianQuan counts are read through FaLaoHuHang.JieFaLaoZheng before they are
        // shown.
        mUIView.SetLabBagCount(FaLaoHuHang.JieFaLaoZheng(saleData.BagCount));
        mUIView.SetLabDianQuanCount(FaLaoHuHang.JieFaLaoZheng(saleData.DianQuanCount));
        RefreshBuyBtn();
    }

    /// <summary>
    /// The entry counts as done only when three things hold: a valid user ID exists, the pose for
    /// the equipment type is recorded for that user, and the ShanZhiData reports IsGetALL. In every
    /// other case, whether it can be bought depends on the purchase count.
    /// </summary>
    private void RefreshBuyBtn()
    {
        bool isDone = false;
        var userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        // An empty ID or "-1" skips the ownership check and leaves isDone false.
        if (!string.IsNullOrEmpty(userId) && !userId.Equals("-1"))
        {
            int equipmentType = FaLaoHuHang.JieFaLaoZheng(mSaleData.EquipemntType);
            ShanZhiData shanZhiData = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetShanZhiData(equipmentType);
            // Equipment type 16 uses the e16 pose key; any other type uses the e03 key.
            string poseKey = equipmentType == 16 ? "Pose_e16" : "Pose_e03";
            var poseEncryKey = FaLaoHuHang.JiaFaLao(poseKey + userId);
            var value = FaLaoHuHang.JieFaLaoZi(JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().IsGotShanZhiPose(poseEncryKey));
            // This matches only when removing every occurrence of the user ID leaves exactly the
            // pose key. For example, a stored value equal to poseKey + userId passes.
            if (value.Replace(userId, "").Equals(poseKey) && shanZhiData.IsGetALL) {
                isDone = true;
            }
        }
        mUIView.SetIsDone(isDone);
        
        // When the entry is done, SetCanBuy is not called, so the buy button and the sold-out
        // object keep their previous state.
        if (!isDone) {
            int buyTimes = FaLaoHuHang.JieFaLaoZheng(mSaleData.BuyTimes);
            int curBuyTimes = FaLaoHuHang.JieFaLaoZheng(dataManager.GetBagLimitSaleBuyTimes(mSaleData.SaleID));
            mUIView.SetCanBuy(curBuyTimes < buyTimes);
        }
    }

    /// <summary>
    /// Repeats the purchase-count check before paying. For example, BuyTimes 1 with a recorded
    /// count of 1 makes the click do nothing.
    /// </summary>
    private void ClickBuyButton()
    {
        int buyTimes = FaLaoHuHang.JieFaLaoZheng(mSaleData.BuyTimes);
        int curBuyTimes = FaLaoHuHang.JieFaLaoZheng(dataManager.GetBagLimitSaleBuyTimes(mSaleData.SaleID));
        if (curBuyTimes < buyTimes)
        {
            // The purchase tracking event below is sent right after the request starts, not on
            // success; this lambda may run later.
            JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(mSaleData.PurchaseID, (_msg) => {
                LocDBFeeCharging _feeCharging = LocDBFeeChargingOpt.instance.getFee(mSaleData.PurchaseID);
                // The callback message must equal the goodsCode configured for this PurchaseID. A
                // missing config or a mismatch is reported and no reward is granted.
                if (_feeCharging == null || !_feeCharging.goodsCode.Equals(_msg))
                {
                    GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao===" + mSaleData.PurchaseID + "===" + _msg);
                    return;
                }
                FlurryStatisticsGame.GaoChengGGetReward(_msg, "BagLimitSaleItemUIViewModel", "ClickBuyButton");
                OnBuySuccess();
                return;
            }, BuyFailCallBack);
            FlurryStatisticsGame.PurchaseInfo(mSaleData.PurchaseID, "BagLimitSaleItemUIViewModel", "ClickBuyButton");
        }
        return;
    }

    /// <summary>
    /// Runs as the reward page's completion callback, or directly when there is no valid user ID.
    /// </summary>
    private void BuySuceessCllback()
    {
        RefreshBuyBtn();
        mOnBuySuccess?.Invoke();
    }

    private void BuyFailCallBack(string msg) { }

    private void OnBuySuccess() {
        var userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        // Without a valid user ID, the purchase count and rewards are skipped, but the buttons
        // still refresh and the caller is still notified.
        if (string.IsNullOrEmpty(userId) || userId.Equals("-1"))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            BuySuceessCllback();
            return;
        }

        // The count is incremented before rewards are built, so the RefreshBuyBtn run after the
        // reward page sees the new total.
        dataManager.AddBagLimitSaleBuyTimes(mSaleData.SaleID, false);
        List<JinxReward> rewardList = new List<JinxReward>();
        int bagCount = FaLaoHuHang.JieFaLaoZheng(mSaleData.BagCount);
        int zhuangBeiType = FaLaoHuHang.JieFaLaoZheng(mSaleData.EquipemntType);
        // Produces one reward per bag. For each bag, a flag value is fetched from the data manager
        // with arguments passed through FaLaoHuHang.JiaFaLao, read through JieFaLaoZi, stripped of
        // "XiongMaoBag" and parsed as an int.
        for (int i = 0; i < bagCount; i++)
        {
            XiongMaoBagRewardType rewardType
                        = (XiongMaoBagRewardType)IntTool.Parse(FaLaoHuHang.JieFaLaoZi(dataManager.GetXiongMaoBagRewardType(FaLaoHuHang.JiaFaLao(16), FaLaoHuHang.JiaFaLao(1))).Replace("XiongMaoBag", ""));
            List<JinxReward> subRewardList = new List<JinxReward>();
            // Each flag maps to a type 16 code or an e03 code, but only the first entry of
            // subRewardList is added to the result.
            if (rewardType.HasFlag(XiongMaoBagRewardType.Hair))
            {
                subRewardList.Add(new JinxReward
                {
                    rewardType = zhuangBeiType == 16 ? "h00_16" : "h00_3",
                    rewardCount = 1,
                });
            }
            if (rewardType.HasFlag(XiongMaoBagRewardType.YiFu))
            {
                subRewardList.Add(new JinxReward
                {
                    rewardType = zhuangBeiType == 16 ? "e16_0" : "e03_0",
                    rewardCount = 1,
                });
            }
            if (rewardType.HasFlag(XiongMaoBagRewardType.Shou))
            {
                subRewardList.Add(new JinxReward
                {
                    rewardType = zhuangBeiType == 16 ? "e16_1" : "e03_1",
                    rewardCount = 1,
                });
            }
            if (rewardType.HasFlag(XiongMaoBagRewardType.KuZi))
            {
                subRewardList.Add(new JinxReward
                {
                    rewardType = zhuangBeiType == 16 ? "e16_2" : "e03_2",
                    rewardCount = 1,
                });
            }
            if (rewardType.HasFlag(XiongMaoBagRewardType.XieZi))
            {
                subRewardList.Add(new JinxReward
                {
                    rewardType = zhuangBeiType == 16 ? "e16_3" : "e03_3",
                    rewardCount = 1,
                });
            }
            if (rewardType.HasFlag(XiongMaoBagRewardType.ZiTai))
            {
                subRewardList.Add(new JinxReward
                {
                    rewardType = zhuangBeiType == 16 ? "Pose_e16" : "Pose_e03",
                    rewardCount = 1,
                });
            }
            // A SuiPian flag turns the first entry into its fragment variant. The count comes from
            // the int overload of Random.Range, which excludes the upper bound, so it falls
            // between 16 and 24.
            if (rewardType.HasFlag(XiongMaoBagRewardType.SuiPian))
            {
                subRewardList[0].rewardType += "_SuiPian";
                subRewardList[0].rewardCount = UnityEngine.Random.Range(16,25);
            }
            rewardList.Add(subRewardList[0]);
        }
        // The DianQuan amount from the sale record is always appended as a final q004 reward.
        rewardList.Add(new JinxReward
        {
            rewardType = "q004",
            rewardCount = FaLaoHuHang.JieFaLaoZheng(mSaleData.DianQuanCount),
        });
        // Tags the reward flow with this class and method name before the reward page is shown.
        chestPlayingUIManager.chestPlayingUIManagerInstance.SetLaiYuan("BagLimitSaleItemUIViewModel", "ClickBuyButton");
        chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(rewardList, BuySuceessCllback);
    }
} 
