/*
 * A weekly-sale item's view model that reads the sale's stored, encoded purchase count and
 * compares it with the sale's limit to enable or disable the buy button. Clicking buy repeats that
 * check, then tries the billing service's YouDianDonxi purchase; that call's second callback falls
 * back to the RMB purchase. Both success paths validate the returned string before calling
 * Dobussess. Dobussess records the purchase, applies RefreshSongBaoDI's price-tiered counter
 * updates and opens the reward page. Closing the reward page calls BuySuceessCllback, which
 * refreshes the button from the new count.
 */
using UnityEngine;
using BrireRel;
using System;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(HeiDongLimitCuXiaoItemUIView))]
public class HeiDongNewMeiZhouCuXiaoItemUIViewModel : HeiDongCuXiaoItemUIViewModelBase<HeiDongLimitCuXiaoConfig,HeiDongLimitCuXiaoItemUIView>
{

    /// <summary>
    /// Runs the base handling first, then recomputes whether the buy button is enabled for this
    /// data.
    /// </summary>
    public override void SetData(HeiDongLimitCuXiaoConfig data)
    {
        base.SetData(data);
        RefreshBuyBtn();
    }



    /// <summary>
    /// The stored count is decoded with FaLaoHuHang.JieFaLaoZi, and the user id is removed from the
    /// text before parsing. Example: if the decoded text is "2" followed by the uid, parsing gives
    /// 2. With a limit of 3 the button is enabled (2 &lt; 3), and at a count of 3 it is disabled.
    /// </summary>
    public void RefreshBuyBtn()
    {
        // 99 is kept when the uid is empty or "-1". Buying then stays enabled only if the limit is
        // above 99.
        int buyTimes = 99;
        string uid = userInfoService.GetJinxUserId();
        if (!string.IsNullOrEmpty(uid) && !"-1".Equals(uid))
        {
            buyTimes = IntTool.Parse(FaLaoHuHang.JieFaLaoZi(dataManager.GetMeiZhouCuXiaoGouMaiCiShu(mSaleData.SaleID)).Replace(uid, ""));
        }
        int limitTimes = FaLaoHuHang.JieFaLaoZheng(mSaleData.LimitTimes);
        mUIView.SetCanBuy(buyTimes < limitTimes);
    }

    protected override void ClickBuyButton()
    {

        // Same count and limit check as RefreshBuyBtn, repeated so a stale button state cannot
        // start a purchase past the limit.
        int buyTimes = 99;
        string uid = userInfoService.GetJinxUserId();
        if (!string.IsNullOrEmpty(uid) && !"-1".Equals(uid))
        {
            buyTimes = IntTool.Parse(FaLaoHuHang.JieFaLaoZi(dataManager.GetMeiZhouCuXiaoGouMaiCiShu(mSaleData.SaleID)).Replace(uid, ""));
        }
        int limitTimes = FaLaoHuHang.JieFaLaoZheng(mSaleData.LimitTimes);
        //目前这种写法只能计数
        if (buyTimes < limitTimes)
        {
            // The first callback is accepted only if the returned string equals the purchase ID.
            // Otherwise the mismatch is passed to ShowYouCHEATme and nothing is granted. The
            // second callback starts the RMB purchase instead.
            JinxBillingService.SharedJinxBillingService.YouDianDonxi(mSaleData.PurchaseID, (string msg) =>
            {
                if (msg != mSaleData.PurchaseID)
                {
                    GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao===" + mSaleData.PurchaseID + "===" + msg);
                    return;
                }
                FlurryStatisticsGame.DianQuan_DianQuanZhiFu(mSaleData.PurchaseID, "HeiDongMeiZhouCuXiaoItemUIViewModel", "ClickBuyButton");
                Dobussess(msg);
            }, (string msg) =>
            {
                // RMB success requires a fee record for this purchase ID whose goodsCode equals
                // the returned string. Failures go to BuyFailCallBack.
                JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(mSaleData.PurchaseID, delegate(string _msg)
                {
                    LocDBFeeCharging feeCharing = LocDBFeeChargingOpt.instance.getFee(mSaleData.PurchaseID);

                    //这里校验一下，确定找到了
                    if (feeCharing == null || !feeCharing.goodsCode.Equals(_msg))
                    {
                        GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao===" + mSaleData.PurchaseID + "===" + _msg);
                        return;
                    }
                    FlurryStatisticsGame.GaoChengGGetReward(_msg, "HeiDongMeiZhouCuXiaoItemUIViewModel", "ClickBuyButton");
                    Dobussess(_msg);
                }, this.BuyFailCallBack);
                // Logged as soon as the RMB purchase is started, without waiting for its
                // callbacks.
                FlurryStatisticsGame.PurchaseInfo(mSaleData.PurchaseID, "HeiDongMeiZhouCuXiaoItemUIViewModel", "ClickBuyButton");
            });
        }
    }

    /// <summary>
    /// Parses the item's price from QiaoGeNiuBi.LianHuaQingWenstr's output after removing the
    /// manager's current key string, then applies one tier. The tiers are: 7 to 29 adds 20 to the
    /// stored counter; 30 to 67 adds 30; 68 to 197 adds one AddBaoDiSongMi entry; 198 to 327 adds
    /// two entries; 328 and above adds three. A price of 6 or less changes nothing.
    /// </summary>
    void RefreshSongBaoDI()
    {
        string curstr = QiaoGeNiuBi.LianHuaQingWenstr(JinxServiceFactory.SharedJinxServiceFactory().GetCurQiaoGeBiManager().GetDianJuanJiaGe(mSaleData.PurchaseID));

        string chenjia = JinxServiceFactory.SharedJinxServiceFactory().GetCurQiaoGeBiManager().GetCurDianJuanJiaGeMiYAO();

        int cur = IntTool.Parse(curstr.Replace(chenjia, ""));

        if (cur < 30 && cur > 6)
        {
            string uid = userInfoService.GetJinxUserId();
            // Every value written here is encoded with the uid appended, so without a uid the tier
            // logs an error and returns without writing.
            if (string.IsNullOrEmpty(uid) || "-1".Equals(uid))
            {
                Debug.LogError("代码错误UDERID为空无法加密");
                return;
            }

            // Example: a decoded counter of 25 plus 20 gives 45. It is re-encoded as "45" followed
            // by the uid, the same layout the read strips.
            int lim = IntTool.Parse(FaLaoHuHang.JieFaLaoZi(HeiDongDataService.GetHeiDongLastGetSongBaoDiEveryOneToNowValue()).Replace(uid, ""));
            lim += 20;

            Debug.Log("=====买30元以下，常规减少20次====");
            HeiDongDataService.SetHeiDongLastGetSongBaoDiEveryOneToNowValue(FaLaoHuHang.JiaFaLao(string.Format("{0}{1}", lim, uid)), true);

        }

        if (cur >= 30 && cur < 68)
        {
            string uid = userInfoService.GetJinxUserId();
            if (string.IsNullOrEmpty(uid) || "-1".Equals(uid))
            {
                Debug.LogError("代码错误UDERID为空无法加密");
                return;
            }
            Debug.Log("=====买30-68元，常规减少30次====");
            int lim = IntTool.Parse(FaLaoHuHang.JieFaLaoZi(HeiDongDataService.GetHeiDongLastGetSongBaoDiEveryOneToNowValue()).Replace(uid, ""));
            lim += 30;
            HeiDongDataService.SetHeiDongLastGetSongBaoDiEveryOneToNowValue(FaLaoHuHang.JiaFaLao(string.Format("{0}{1}", lim, uid)), true);
        }

        if (cur >= 68 && cur < 198)
        {
            string uid = userInfoService.GetJinxUserId();
            if (string.IsNullOrEmpty(uid) || "-1".Equals(uid))
            {
                Debug.LogError("代码错误UDERID为空无法加密");
                return;
            }
            // Random.Range with int arguments excludes the maximum, so the target falls in 50 to
            // 149.
            int lim = UnityEngine.Random.Range(50, 150);
            Debug.Log("=====买68-198元，增加内购保底一次====此次需要达到==" + lim);
            HeiDongDataService.AddBaoDiSongMi(FaLaoHuHang.JiaFaLao(string.Format("{0}{1}", lim, uid)), true);

        }

        if (cur >= 198 && cur < 328)
        {
            string uid = userInfoService.GetJinxUserId();
            if (string.IsNullOrEmpty(uid) || "-1".Equals(uid))
            {
                Debug.LogError("代码错误UDERID为空无法加密");
                return;
            }
            int lim = UnityEngine.Random.Range(50, 150);
            Debug.Log("=====198-328，增加内购保底第一次====此次需要达到==" + lim);
            HeiDongDataService.AddBaoDiSongMi(FaLaoHuHang.JiaFaLao(string.Format("{0}{1}", lim, uid)), true);

            int lim2 = UnityEngine.Random.Range(50, 150);
            Debug.Log("=====198-328，增加内购保底第二次====此次需要达到==" + lim2);
            HeiDongDataService.AddBaoDiSongMi(FaLaoHuHang.JiaFaLao(string.Format("{0}{1}", lim2, uid)), true);



        }

        if (cur >= 328)
        {
            string uid = userInfoService.GetJinxUserId();
            if (string.IsNullOrEmpty(uid) || "-1".Equals(uid))
            {
                Debug.LogError("代码错误UDERID为空无法加密");
                return;
            }
            // The first entry of this tier uses a lower range (30 to 99) and passes false, unlike
            // the other entries.
            int lim = UnityEngine.Random.Range(30, 100);
            Debug.Log("=====328以上，增加内购保底第一次====此次需要达到==" + lim);
            HeiDongDataService.AddBaoDiSongMi(FaLaoHuHang.JiaFaLao(string.Format("{0}{1}", lim, uid)), false);

            int lim1 = UnityEngine.Random.Range(50, 150);
            Debug.Log("=====328以上，增加内购保底第二次====此次需要达到==" + lim1);
            HeiDongDataService.AddBaoDiSongMi(FaLaoHuHang.JiaFaLao(string.Format("{0}{1}", lim1, uid)), true);

            int lim2 = UnityEngine.Random.Range(50, 150);
            Debug.Log("=====328以上，增加内购保底第三次====此次需要达到==" + lim2);
            HeiDongDataService.AddBaoDiSongMi(FaLaoHuHang.JiaFaLao(string.Format("{0}{1}", lim2, uid)), true);
        }
    }

    /// <summary>
    /// Called when the reward page from Dobussess finishes, so the button refresh sees the count
    /// added there.
    /// </summary>
    protected override void BuySuceessCllback()
    {
        base.BuySuceessCllback();
        RefreshBuyBtn();

    }

    /// <summary>
    /// The count is recorded before the tier update and the reward page, so the refresh after the
    /// page closes reflects this purchase. msg is the purchase ID or goods code returned by billing
    /// and is only used for statistics.
    /// </summary>
    void Dobussess(string msg)
    {
        string typeName = GetType().Name;
        dataManager.AddCuXiaoGouMaiCiShu(mSaleData.SaleID, typeName, "ClickBuyButton", false);
        RefreshSongBaoDI();
        FlurryStatisticsGame.GaoChengGGetReward(msg, typeName, "ClickBuyButton");
        chestPlayingUIManager.chestPlayingUIManagerInstance.SetLaiYuan(typeName, "ClickBuyButton");
        chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(mSaleData.NormalReward, BuySuceessCllback, null, GetRewardWay.Normal);
    }
}
