/*
 * Buy button for the panda bag sale. InitPandaBagSaleData stores the success and failure
 * callbacks, shows the localized price and sets the buy state from equipIsAllDone. ClickBuyButton
 * starts a billing purchase with the same product id. On the success callback it builds a reward
 * list from the flags of a reward type fetched from the data manager, shows the reward page, logs
 * a statistic, adds panda points and counts the purchase. The failure callback only runs
 * mOnDianQuanBuZu.
 */
using System;
using LitJson;

[UnityEngine.RequireComponent(typeof(XiongMaoBagSaleItemUIView))]
public class XiongMaoBagSaleItemUIViewModel : XiongMaoBagSaleItemUIViewModelBase<XiongMaoBagSaleItemUIView>
{
    public override void InitPandaBagSaleData(System.Action buySuccessCallback, Action onDianQuanBuZu = null)
    {
        mOnBuySuccessCallback = buySuccessCallback;
        mOnDianQuanBuZu = onDianQuanBuZu;
        var miYao = dataManager.ZhiFuMiYao;
        // The product id is the LianHuaQingWenstr result for NormalSaleZhiFuId with every
        // occurrence of ZhiFuMiYao removed; ClickBuyButton derives it the same way, so the price
        // shown and the purchase made refer to one id only while both derivations match.
        string zhiFuId = QiaoGeNiuBi.LianHuaQingWenstr(dataManager.NormalSaleZhiFuId).Replace(miYao, "");

        mUIView.SetDianQuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedPriceString(zhiFuId, "0"));
        RefreshGouMaiCiShu();
    }

    /// <summary>
    /// 刷新砖石购买次数
    /// </summary>
    public void RefreshGouMaiCiShu()
    {
        // equipIsAllDone also returns true when no usable user id exists.
        mUIView.SetBuyStatus(equipIsAllDone);
    }

    protected override void ClickBuyButton()
    {
        var miYao = dataManager.ZhiFuMiYao;
        string zhiFuId = QiaoGeNiuBi.LianHuaQingWenstr(dataManager.NormalSaleZhiFuId).Replace(miYao, "");

        JinxBillingService.SharedJinxBillingService.YouDianDonxi(zhiFuId, (string msg) =>
        {
            // A returned message that differs from the requested id is passed to ShowYouCHEATme,
            // and nothing is granted.
            if (msg != zhiFuId)
            {
                GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao===" + zhiFuId + "===" + msg);
                return;
            }
            // The flags come from GetXiongMaoBagRewardType with the DengJi argument: the result
            // goes through JieFaLaoZi, loses the "XiongMaoBag" text and is parsed to an int. Each
            // set flag below adds one item; with XuanZe1 as n, Hair plus YiFu gives "h00_n" and
            // "en_0", each with count 1.
            XiongMaoBagRewardType rewardType = (XiongMaoBagRewardType)IntTool.Parse(FaLaoHuHang.JieFaLaoZi(dataManager.GetXiongMaoBagRewardType(FaLaoHuHang.JiaFaLao((int)PanDaZhiFuItemType.XuanZe1),FaLaoHuHang.JiaFaLao((int)PanDaZhiFuItemType.DengJi))).Replace("XiongMaoBag", ""));
            var rewardList = new System.Collections.Generic.List<JinxReward>();
            if (rewardType.HasFlag(XiongMaoBagRewardType.Hair))
            {
                rewardList.Add(new JinxReward
                {
                    rewardType = "h00_" + (int)PanDaZhiFuItemType.XuanZe1,
                    rewardCount = 1
                });
            }
            if (rewardType.HasFlag(XiongMaoBagRewardType.YiFu))
            {
                rewardList.Add(new JinxReward
                {
                    rewardType = "e" + (int)PanDaZhiFuItemType.XuanZe1 + "_0",
                    rewardCount = 1
                });
            }
            if (rewardType.HasFlag(XiongMaoBagRewardType.Shou))
            {
                rewardList.Add(new JinxReward
                {
                    rewardType = "e" + (int)PanDaZhiFuItemType.XuanZe1 + "_1",
                    rewardCount = 1
                });
            }
            if (rewardType.HasFlag(XiongMaoBagRewardType.KuZi))
            {
                rewardList.Add(new JinxReward
                {
                    rewardType = "e" + (int)PanDaZhiFuItemType.XuanZe1 + "_2",
                    rewardCount = 1
                });
            }
            if (rewardType.HasFlag(XiongMaoBagRewardType.XieZi))
            {
                rewardList.Add(new JinxReward
                {
                    rewardType = "e" + (int)PanDaZhiFuItemType.XuanZe1 + "_3",
                    rewardCount = 1
                });
            }
            if (rewardType.HasFlag(XiongMaoBagRewardType.ZiTai))
            {
                rewardList.Add(new JinxReward
                {
                    rewardType = "Pose_e" + (int)PanDaZhiFuItemType.XuanZe1,
                    rewardCount = 1
                });
            }
            if (rewardType.HasFlag(XiongMaoBagRewardType.SuiPian))
            {
                // SuiPian allows at most one item; with more, ShowYouCHEATme is called and the
                // callback returns before rewards, statistics or points.
                if (rewardList.Count > 1)
                {
                    GameGate.sharedInstance.ShowYouCHEATme("XiuXiongMaoChouJiang");
                    return;
                }
                // Each item becomes a fragment reward with "_SuiPian" appended and a count from
                // the int overload of Random.Range, which excludes the upper bound, so 16 to 24.
                for (int i = 0; i < rewardList.Count; i++)
                {
                    rewardList[i].rewardType = rewardList[i].rewardType + "_SuiPian";
                    rewardList[i].rewardCount = UnityEngine.Random.Range(16, 25); ;
                }
            }

            // OnBuySuccess, given to the reward page, invokes mOnBuySuccessCallback.
            chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(rewardList, OnBuySuccess);
            FlurryStatisticsGame.DianQuan_DianQuanZhiFu(zhiFuId, "XiongMaoBagSaleItemUIViewModel", "ClickBuyButton");

            string userID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
            // This check runs after the reward page and statistic, so a missing or "-1" user id
            // skips only the point and purchase-count updates.
            if (string.IsNullOrEmpty(userID) || "-1".Equals(userID))
            {
                UnityEngine.Debug.LogError("代码错误UDERID为空无法加密");
                return;
            }
            string itemStr = QiaoGeNiuBi.LianHuaQingWenstr(dataManager.NormalSaleJiFenCount).Replace(miYao, "");
            // The points argument is BoJiBan applied to the user id followed by the
            // NormalSaleJiFenCount string with ZhiFuMiYao removed.
            dataManager.AddPandaJiFen(QiaoGeNiuBi.BoJiBan(userID + itemStr));
            dataManager.AddBuyXiongMao100BagSaleTimes();
        }, (string msg) =>
        {
            // Failure callback; the stored action may be null because InitPandaBagSaleData
            // defaults it to null.
            if (mOnDianQuanBuZu != null)
                mOnDianQuanBuZu();
        });
    }

    private void OnBuySuccess()
    {
        if (mOnBuySuccessCallback != null)
            mOnBuySuccessCallback();
    }
}
