/*
 * The paid variant of the JuanZeng button. InitJuanZengBtn stores the purchase id and shows its
 * localized RMB price, and it must run before any click because the purchase uses the stored id.
 * When the RMB purchase callback's message equals the fee table's goods code, it sets the JuanZeng
 * flag and grants one fixed reward. The base success callback fires after the reward page.
 */
using System.Collections.Generic;
using UnityEngine;

public class ElephontJuanZengBtn : ElephontJuanZengBtnBase
{
	[SerializeField] BuyButtonUIView ZhiGouBuyBtn;

	string mPurchaseId;
	#region 外部调用
	public void InitJuanZengBtn(string purchaseId)
	{
		mPurchaseId = purchaseId;
		ZhiGouBuyBtn.SetLabPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedRMBPriceString(purchaseId, "0"));
		ZhiGouBuyBtn.ShowGobjYuanJia(false);
	}
	#endregion

	protected override void OnClickBuy()
	{
		JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(mPurchaseId,
			_msg =>
			{
				var fee = LocDBFeeChargingOpt.instance.getFee(mPurchaseId);

				// A missing fee entry, or a message that differs from its goodsCode, is reported
				// through GameGate and grants nothing.
				if (fee == null || !fee.goodsCode.Equals(_msg))
				{
					GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao===" + mPurchaseId + "===" + _msg);
					return;
				}

				FlurryStatisticsGame.GaoChengGGetReward(_msg, "ElephontJuanZengBtn", "OnClickBuy");

				dataManager.SetIsBuyJuanZeng(true);
				chestPlayingUIManager.chestPlayingUIManagerInstance.SetLaiYuan("ElephontJuanZengBtn", "OnClickBuy");
				var list = new List<JinxReward>();
				list.Add(new JinxReward() { rewardType = "a591", rewardCount = 1 });
				chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(list, OnBuySuccess, null, GetRewardWay.Normal);
			},
			null
		);
		// Logged right after the purchase request is made, whatever its outcome.
		FlurryStatisticsGame.PurchaseInfo(mPurchaseId, "ElephontJuanZengBtn", "OnClickBuy");
	}
}
