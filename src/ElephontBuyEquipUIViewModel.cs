/*
 * Drives the buy-equipment button on the event page. It shows the prices for one purchase tag and
 * follows the data manager's current buy-equip reward, showing or hiding itself to match. On
 * purchase it grants the first equipment id in the data manager's list that the player does not
 * own yet. InitBuyEquip must run before any click so the success callback and the reward listener
 * exist, and OnCloseEvent removes that listener.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BrireRel;

[RequireComponent(typeof(ElephontBuyEquipUIView))]
public class ElephontBuyEquipUIViewModel : ViewModeBase<ElephontBuyEquipUIView>
{
	[SerializeField] GoodsInfoItemManager goodsInfo;

	ElephontDataManager dataManager
	{
		get
		{
			return JinxServiceFactory.SharedJinxServiceFactory().GetElephontDataManager();
		}
	}
    
	#region 外部调用
	Action<int> mOnBuySuccess;
	public void InitBuyEquip(Action<int> onBuySuccess)
	{
		mOnBuySuccess = onBuySuccess;
		// OnCloseEvent unregisters this same method, so the handler passed here must stay
		// OnChangeReward.
		dataManager.RegisterCurBuyEquipEvent(OnChangeReward, -1, true);

		var gobjPurchaseTag = "EVENT_ADDITION_EQUIP_0";
		mUIView.SetLabZhiGouPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedRMBPriceString(gobjPurchaseTag,"0"));
		mUIView.SetLabDianQuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedPriceString(gobjPurchaseTag, "0"));
		mUIView.SetLabDouZuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedDouZuanPriceString(gobjPurchaseTag, "0"));
		mUIView.SetBuyStatus(JinxBillingService.SharedJinxBillingService.CanUseDianQuanGouMai(gobjPurchaseTag), JinxBillingService.IsPayForDouZuan);
		mUIView.ShowGobjZhiGouYuanJia(false);
		mUIView.ShowGobjDianQuanYuanJia(false);
		mUIView.ShowGobjDouZuanYuanJia(false);
	}
	public void OnCloseEvent()
	{
		dataManager.UnregisterCurBuyEquipEvent(OnChangeReward);
	}
	#endregion

	/// <summary>
	/// A null or empty reward id hides the button. Any other id is shown in goodsInfo as a single
	/// item.
	/// </summary>
	void OnChangeReward(string reward)
	{
		if (string.IsNullOrEmpty(reward))
		{
			mUIView.DoHide();
		}
		else
		{
			var _reward = new JinxReward { rewardType = reward, rewardCount = 1 };
			goodsInfo.SetRewardInfo(_reward);
			mUIView.DoShow();
		}
	}

	void OnClickBuyEquip()
	{
		// While the static is non-null, a Jiang cell is between its animation and its reward, so
		// purchases are ignored until ElephontJiangItemUIViewModel clears it.
		if (ElephontJiangItemUIViewModel.IsOnPlayingAnimation != null)
		{
			return;
		}
        const string PurchaseID = "EVENT_ADDITION_EQUIP_0";
		JinxBillingService.SharedJinxBillingService.YouDianDonxi(PurchaseID,
		msg =>
		{
			// The first callback's message must equal the purchase id. On a mismatch the message
			// is reported through GameGate and nothing is granted.
			if (msg != PurchaseID)
			{
				GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao===" + PurchaseID + "===" + msg);
				return;
			}

			FlurryStatisticsGame.DianQuan_DianQuanZhiFu(PurchaseID, "ElephontBuyEquipUIViewModel", "OnClickBuyEquip");

			GetReward(msg);

		},
		msg =>
		{
			// The second callback starts the RMB purchase of the same id. There the message must
			// equal the fee table's goods code, and a missing fee entry also stops the grant.
			JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(PurchaseID, _msg =>
			{
				var fee = LocDBFeeChargingOpt.instance.getFee(PurchaseID);

				if (fee == null || !fee.goodsCode.Equals(_msg))
				{
					GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao===" + PurchaseID + "===" + _msg);
					return;
				}

				FlurryStatisticsGame.GaoChengGGetReward(_msg, "ElephontBuyEquipUIViewModel", "OnClickBuyEquip");
				GetReward(_msg);
			}, null);

			FlurryStatisticsGame.PurchaseInfo(PurchaseID, "ElephontBuyEquipUIViewModel", "OnClickBuyEquip");

		});
	}

	/// <summary>
	/// Walks dataManager.itemIdList in order and grants only the first id that the statistics
	/// service reports as not owned. For example, with ids A, B and C where A is owned, B is
	/// granted and the loop stops. If every id is owned, the list stays empty and curReward stays
	/// empty.
	/// </summary>
	void GetReward(string msg)
	{
		var list = new List<JinxReward>();
		//寻找第一个未拥有的装备，直接获得
		var itemIdList = dataManager.itemIdList;
		var curReward = "";
		for (var i = 0; i < itemIdList.Length; i++)
		{
			var own = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetRewardIsOwn(itemIdList[i]);
			if (!own)
			{
				curReward = itemIdList[i];
				list.Add(new JinxReward { rewardType = curReward, rewardCount = 1 });
				break;
			}
		}

		chestPlayingUIManager.chestPlayingUIManagerInstance.SetLaiYuan("ElephontBuyEquipUIViewModel", "OnClickBuyEquip");
		chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(list, () =>
		{
			// After the reward page, the granted id is mapped back to its Jiang index. Only a
			// non-empty index records the purchase and passes the converted index to the callback
			// from InitBuyEquip.
			var itemIndex = dataManager.GetKaiJiangRewardIndex(curReward);
			if (!string.IsNullOrEmpty(itemIndex))
			{
				dataManager.OnBuyEquipSuccess(itemIndex);
				mOnBuySuccess?.Invoke(FaLaoHuHang.JieFaLaoZheng(itemIndex));
			}
		}, null, GetRewardWay.Normal);

		FlurryStatisticsGame.GaoChengGGetReward(msg, "ElephontBuyEquipUIViewModel", "OnClickBuyEquip");
	}
}
