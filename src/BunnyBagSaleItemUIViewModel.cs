/*
 * View model for a normal bag sale paid in DianQuan that grants e03 items. It derives the payment
 * ID from NormalSaleZhiFuId by calling LianHuaQingWenstr and removing the ZhiFuMiYao string, shows
 * the price, and hides the buy button once equipIsAllDone holds. On a successful payment it
 * validates the returned ID, builds rewards from a flag value, shows the reward page, and then
 * adds JiFen and a purchase count. On failure it invokes the insufficient-DianQuan callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(XiongMaoBagSaleItemUIView))]
public class BunnyBagSaleItemUIViewModel : BunnyBagSaleItemUIViewModelBase<XiongMaoBagSaleItemUIView>
{
    public override void InitPandaBagSaleData(Action buySuccessCallback, Action onDianQuanBuZu = null)
    {
        mOnBuySuccessCallback = buySuccessCallback;
        mOnDianQuanBuZu = onDianQuanBuZu;
        // ClickBuyButton repeats this same derivation, so both must stay in step for the shown
        // price to match the charged item.
        string suijiShu = dataManager.ZhiFuMiYao;
        string zhiFuId = dataManager.NormalSaleZhiFuId.LianHuaQingWenstr().Replace(suijiShu, "");
        mUIView.SetDianQuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedPriceString(zhiFuId, "0"));
        RefreshGouMaiCiShu();
    }

    public void RefreshGouMaiCiShu()
    {
        mUIView.SetBuyStatus(equipIsAllDone);
    }

    protected override void ClickBuyButton()
    {
        string suijiShu = dataManager.ZhiFuMiYao;
        string zhiFuId = dataManager.NormalSaleZhiFuId.LianHuaQingWenstr().Replace(suijiShu, "");
        JinxBillingService.SharedJinxBillingService.YouDianDonxi(zhiFuId, (msg) => {
            // A success message that differs from the requested ID is reported and nothing is
            // granted.
            if (msg != zhiFuId)
            {
                GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao===" + zhiFuId + "===" + msg);
                return;
            }
            // The limited sale passes 16 and 1 here, while this code passes 3 and 0 through
            // FaLaoHuHang.JiaFaLao; every reward code below is an e03 variant.
            XiongMaoBagRewardType rewardType
            = (XiongMaoBagRewardType)IntTool.Parse(FaLaoHuHang.JieFaLaoZi(dataManager.GetXiongMaoBagRewardType(FaLaoHuHang.JiaFaLao(3), FaLaoHuHang.JiaFaLao(0))).Replace("XiongMaoBag", ""));
            List<JinxReward> rewardList = new List<JinxReward>();
            if (rewardType.HasFlag(XiongMaoBagRewardType.Hair))
            {
                rewardList.Add(new JinxReward
                {
                    rewardType = "h00_3",
                    rewardCount = 1,
                });
            }
            if (rewardType.HasFlag(XiongMaoBagRewardType.YiFu))
            {
                rewardList.Add(new JinxReward
                {
                    rewardType = "e03_0",
                    rewardCount = 1,
                });
            }
            if (rewardType.HasFlag(XiongMaoBagRewardType.Shou))
            {
                rewardList.Add(new JinxReward
                {
                    rewardType = "e03_1",
                    rewardCount = 1,
                });
            }
            if (rewardType.HasFlag(XiongMaoBagRewardType.KuZi))
            {
                rewardList.Add(new JinxReward
                {
                    rewardType = "e03_2",
                    rewardCount = 1,
                });
            }
            if (rewardType.HasFlag(XiongMaoBagRewardType.XieZi))
            {
                rewardList.Add(new JinxReward
                {
                    rewardType = "e03_3",
                    rewardCount = 1,
                });
            }
            if (rewardType.HasFlag(XiongMaoBagRewardType.ZiTai))
            {
                rewardList.Add(new JinxReward
                {
                    rewardType = "Pose_e03",
                    rewardCount = 1,
                });
            }
            if (rewardType.HasFlag(XiongMaoBagRewardType.SuiPian))
            {
                // A fragment result is accepted only with a single item, and more than one entry
                // stops the grant before any page is shown. For example, Hair with SuiPian gives
                // one h00_3_SuiPian reward with a count from 16 to 24.
                if (rewardList.Count > 1)
                {
                    GameGate.sharedInstance.ShowYouCHEATme("XiuXiongMaoChouJiang");
                    return;
                }
                for (int i = 0; i < rewardList.Count; i++)
                {
                    rewardList[i].rewardType += "_SuiPian";
                    rewardList[i].rewardCount = UnityEngine.Random.Range(16, 25);
                }
            }
            // The reward page opens before JiFen and the purchase count are recorded, and
            // OnBuySuccess fires only when that page completes.
            chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(rewardList, OnBuySuccess);

            FlurryStatisticsGame.DianQuan_DianQuanZhiFu(zhiFuId, "XiongMaoBagSaleItemUIViewModel", "ClickBuyButton");

            // Without a valid user ID, the rewards are still shown but no JiFen or purchase count
            // is added.
            var userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
            if (string.IsNullOrEmpty(userId) || userId.Equals("-1"))
            {
                Debug.LogError("代码错误UDERID为空无法加密");
                return;
            }
            // The JiFen count is derived the same way as the payment ID, then joined to the user
            // ID and passed through BoJiBan before it is added.
            string jiFen = dataManager.NormalSaleJiFenCount.LianHuaQingWenstr().Replace(suijiShu, "");
            dataManager.AddBunnyJiFen((userId + jiFen).BoJiBan());
            dataManager.AddBuyBunny100BagSaleTimes();

        }, (msg) => {
            if (mOnDianQuanBuZu != null)
            {
                mOnDianQuanBuZu();
            }
        });
    }

    void OnBuySuccess()
    {
        if (mOnBuySuccessCallback != null)
        {
            mOnBuySuccessCallback();
        }
    }
} 
