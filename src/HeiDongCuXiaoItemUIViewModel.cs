/*
 * Drives one normal HeiDong promotion item. SetData shows the gift count and sets the double
 * marker. A buy click tries YouDianDonxi first, and its second callback starts the RMB purchase
 * instead. A matching success on either route runs DoBuyCallBack. That method decides doubling
 * from the stored purchase count before adding to it, builds the reward list, adjusts the
 * guarantee values by price tier in RefreshSongBaoDI, and opens the reward page. Closing that page
 * calls BuySuceessCllback, which refreshes the double marker from the new count.
 */
using BrireRel;
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(HeiDongCuXiaoItemUIView))]
public class HeiDongCuXiaoItemUIViewModel : HeiDongCuXiaoItemUIViewModelBase<HeiDongCuXiaoConfig, HeiDongCuXiaoItemUIView>
{
    public override void SetData(HeiDongCuXiaoConfig data)
    {
        base.SetData(data);
        // The configured SongCount is passed through FaLaoHuHang.JieFaLaoZheng before it is shown,
        // not displayed raw.
        mUIView.SetLabSongCount(FaLaoHuHang.JieFaLaoZheng(data.SongCount));
        RefreshDoubleState();
    }

    /// <summary>
    /// Shows the double marker while the stored purchase count for this sale is below SongTimes.
    /// The stored string goes through FaLaoHuHang.JieFaLaoZi and then has the user id removed
    /// before parsing, so it only parses when it was stored together with this same user id.
    /// </summary>
    public void RefreshDoubleState()
    {
        // 99 is kept when there is no usable user id, so any SongTimes that resolves to 99 or less
        // shows as not doubled.
        int curCount = 99;
        string onlyUserId = userInfoService.GetJinxUserId();
        if (!string.IsNullOrEmpty(onlyUserId) && !"-1".Equals(onlyUserId))
        {
            curCount = IntTool.Parse(FaLaoHuHang.JieFaLaoZi(dataManager.GetNormalCuXiaoGouMaiCiShu(mSaleData.SaleID)).Replace(onlyUserId, ""));
        }
        int needCount = FaLaoHuHang.JieFaLaoZheng(mSaleData.SongTimes);
        // Example: a stored count of 0 with SongTimes resolving to 1 gives 0 < 1, so the marker is
        // on; after one purchase the count is 1 and it turns off.
        bool DoubleState = curCount < needCount;
        mUIView.SetDoubleState(DoubleState);
    }

    /// <summary>
    /// The first YouDianDonxi callback handles success on that route; the second does not fail the
    /// purchase but starts YouDianDonXiRMB for the same PurchaseID.
    /// </summary>
    protected override void ClickBuyButton()
    {
        JinxBillingService.SharedJinxBillingService.YouDianDonxi(mSaleData.PurchaseID, (msg) =>
        {
            // A success message that differs from this item's PurchaseID is reported through
            // ShowYouCHEATme and grants nothing.
            if (msg != mSaleData.PurchaseID)
            {
                GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao==="+ mSaleData.PurchaseID + "===" + msg);
                return;
            }
            FlurryStatisticsGame.DianQuan_DianQuanZhiFu(mSaleData.PurchaseID, "HeiDongCuXiaoItemUIViewModel", "ClickBuyButton");
            DoBuyCallBack(msg);
        }, (msg) =>
        {
            JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(mSaleData.PurchaseID, (_msg) =>
            {
                LocDBFeeCharging Charging = LocDBFeeChargingOpt.instance.getFee(mSaleData.PurchaseID);
                // RMB success is accepted only when a fee record exists for PurchaseID and its
                // goodsCode equals the returned message; otherwise nothing is granted.
                if (Charging == null || !Charging.goodsCode.Equals(_msg))
                {
                    GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao===" + mSaleData.PurchaseID + "===" + _msg);
                    return;
                }
                FlurryStatisticsGame.GaoChengGGetReward(_msg, "HeiDongCuXiaoItemUIViewModel", "ClickBuyButton");
                DoBuyCallBack(_msg);
            }, BuyFailCallBack);

            // PurchaseInfo is logged as soon as the RMB request is started, before its callback
            // runs.
            FlurryStatisticsGame.PurchaseInfo(mSaleData.PurchaseID, "HeiDongCuXiaoItemUIViewModel", "ClickBuyButton");
        }
        );
    }

    /// <summary>
    /// Picks a guarantee adjustment from this item's price. The price string comes from
    /// GetDianJuanJiaGe passed through QiaoGeNiuBi.LianHuaQingWenstr, has the current key string
    /// from GetCurDianJuanJiaGeMiYAO removed, and is then parsed as an int.
    /// </summary>
    void RefreshSongBaoDI()
    {
        //判断是否刷新掉落保底-------------如下方的价格的充值需要刷新保底
        string cuurency = QiaoGeNiuBi.LianHuaQingWenstr(JinxServiceFactory.SharedJinxServiceFactory().GetCurQiaoGeBiManager().GetDianJuanJiaGe(mSaleData.PurchaseID));
        string sb = JinxServiceFactory.SharedJinxServiceFactory().GetCurQiaoGeBiManager().GetCurDianJuanJiaGeMiYAO();
        cuurency = cuurency.Replace(sb , "");
        int currency = IntTool.Parse(cuurency);
        // Tiers are half-open: 7–29 adds 20, 30–67 adds 30, 68–197 adds one AddBaoDiSongMi entry,
        // 198–327 two, 328 and up three. A price of 6 or less matches no branch and changes
        // nothing.
        if (currency < 30 && currency > 6)
        {
            string onlyUserId = userInfoService.GetJinxUserId();
            // Every tier requires a user id, because each stored value is written as the number
            // followed by the user id before JiaFaLao. Without one the tier logs an error and
            // stops.
            if (string.IsNullOrEmpty(onlyUserId) || "-1".Equals(onlyUserId))
            {
                Debug.LogError("代码错误UDERID为空无法加密");
                return;
            }
            // Reads the stored value, strips the user id, adds 20, and writes it back in the same
            // number-then-userId form; for example, 15 becomes "35" followed by the user id.
            int songbaodiCommon = IntTool.Parse(FaLaoHuHang.JieFaLaoZi(HeiDongDataService.GetHeiDongLastGetSongBaoDiEveryOneToNowValue()).Replace(onlyUserId,""));
            //常规20次
            songbaodiCommon += 20;
            Debug.Log("=====买30元以下，常规减少20次====");
            HeiDongDataService.SetHeiDongLastGetSongBaoDiEveryOneToNowValue(FaLaoHuHang.JiaFaLao($"{songbaodiCommon}{onlyUserId}"), true);
        }
        else if (currency >= 30 && currency < 68)
        {
            string onlyUserId = userInfoService.GetJinxUserId();
            if (string.IsNullOrEmpty(onlyUserId) || "-1".Equals(onlyUserId))
            {
                Debug.LogError("代码错误UDERID为空无法加密");
                return;
            }
            Debug.Log("=====买30-68元，常规减少30次====");
            int songbaodiCommon = IntTool.Parse(FaLaoHuHang.JieFaLaoZi(HeiDongDataService.GetHeiDongLastGetSongBaoDiEveryOneToNowValue()).Replace(onlyUserId, ""));
            //常规30次
            songbaodiCommon += 30;
            HeiDongDataService.SetHeiDongLastGetSongBaoDiEveryOneToNowValue(FaLaoHuHang.JiaFaLao($"{songbaodiCommon}{onlyUserId}"), true);
            
        }
        else if (currency >= 68 && currency < 198)
        {
            string onlyUserId = userInfoService.GetJinxUserId();
            if (string.IsNullOrEmpty(onlyUserId) || "-1".Equals(onlyUserId))
            {
                Debug.LogError("代码错误UDERID为空无法加密");
                return;
            }
            // Unity's integer Random.Range excludes its upper bound, so needCount is 50 to 149.
            var needCount = UnityEngine.Random.Range(50, 150);
            Debug.Log("=====买68-198元，增加内购保底一次====此次需要达到=="+ needCount);
            HeiDongDataService.AddBaoDiSongMi(FaLaoHuHang.JiaFaLao($"{needCount}{onlyUserId}"), true);
            
        }
        else if (currency >= 198 && currency < 328)
        {
            string onlyUserId = userInfoService.GetJinxUserId();
            if (string.IsNullOrEmpty(onlyUserId) || "-1".Equals(onlyUserId))
            {
                Debug.LogError("代码错误UDERID为空无法加密");
                return;
            }
            var needCount = UnityEngine.Random.Range(50, 150);
            Debug.Log("=====198-328，增加内购保底第一次====此次需要达到=="+ needCount);
            HeiDongDataService.AddBaoDiSongMi(FaLaoHuHang.JiaFaLao($"{needCount}{onlyUserId}"), true);
            var needCount2 = UnityEngine.Random.Range(50, 150);
            Debug.Log("=====198-328，增加内购保底第二次====此次需要达到==" + needCount2);
            HeiDongDataService.AddBaoDiSongMi(FaLaoHuHang.JiaFaLao($"{needCount2}{onlyUserId}"), true);
        }
        else if (currency >= 328)
        {
            string onlyUserId = userInfoService.GetJinxUserId();
            if (string.IsNullOrEmpty(onlyUserId) || "-1".Equals(onlyUserId))
            {
                Debug.LogError("代码错误UDERID为空无法加密");
                return;
            }
            // The first of the three entries uses the lower range 30 to 99 and passes false, where
            // the other two pass true.
            var needCount = UnityEngine.Random.Range(30, 100);
            Debug.Log("=====328以上，增加内购保底第一次====此次需要达到==" + needCount);
            HeiDongDataService.AddBaoDiSongMi(FaLaoHuHang.JiaFaLao($"{needCount}{onlyUserId}"), false);
            var needCount2 = UnityEngine.Random.Range(50, 150);
            Debug.Log("=====328以上，增加内购保底第二次====此次需要达到==" + needCount2);
            HeiDongDataService.AddBaoDiSongMi(FaLaoHuHang.JiaFaLao($"{needCount2}{onlyUserId}"), true);
            var needCount3 = UnityEngine.Random.Range(50, 150);
            Debug.Log("=====328以上，增加内购保底第三次====此次需要达到==" + needCount3);
            HeiDongDataService.AddBaoDiSongMi(FaLaoHuHang.JiaFaLao($"{needCount3}{onlyUserId}"), true);
        }
    }

    /// <summary>
    /// Passed as the close callback of the reward page in DoBuyCallBack, so the marker is refreshed
    /// after the count has already been incremented.
    /// </summary>
    protected override void BuySuceessCllback()
    {
        base.BuySuceessCllback();
        RefreshDoubleState();
    }

    /// <summary>
    /// Grants one purchase. It computes doubling, increments the counter, builds the rewards,
    /// adjusts the guarantees and then opens the reward page, in that order.
    /// </summary>
    private void DoBuyCallBack(string msg) {
        //-------------------双倍
        int curCount = 99;
        string onlyUserId = userInfoService.GetJinxUserId();
        if (!string.IsNullOrEmpty(onlyUserId) && !"-1".Equals(onlyUserId))
        {
            curCount = IntTool.Parse(FaLaoHuHang.JieFaLaoZi(dataManager.GetNormalCuXiaoGouMaiCiShu(mSaleData.SaleID)).Replace(onlyUserId, ""));
        }
        int needCount = FaLaoHuHang.JieFaLaoZheng(mSaleData.SongTimes);
        // DoubleState must be read before AddCuXiaoGouMaiCiShu. With count 0 and SongTimes 1 it
        // reads 0 < 1 and doubles; reading after the increment would give 1 < 1 and lose the
        // doubling.
        bool DoubleState = curCount < needCount;
        //-------------------双倍-------------
        dataManager.AddCuXiaoGouMaiCiShu(mSaleData.SaleID, "HeiDongCuXiaoItemUIViewModel", "ClickBuyButton", false);
        


        List<JinxReward> buyRewards = new List<JinxReward>();
        for (int i = 0; i < mSaleData.NormalReward.Count; i++)
        {
            // A new JinxReward is built from each configured entry, and only that object's
            // rewardCount is doubled.
            JinxReward reward = new JinxReward(mSaleData.NormalReward[i]);

            if (DoubleState)
            {
                reward.rewardCount = reward.rewardCount * 2;
            }
            buyRewards.Add(reward);
        }
        // The guarantee adjustment runs before the reward page is shown.
        RefreshSongBaoDI();
        chestPlayingUIManager.chestPlayingUIManagerInstance.SetLaiYuan("HeiDongCuXiaoItemUIViewModel", "ClickBuyButton");
        chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(buyRewards, BuySuceessCllback, null, GetRewardWay.Normal);
    }
}
