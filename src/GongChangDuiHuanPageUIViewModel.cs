/*
 * Runs the GongChang exchange page: a chain of exchange-coin items bought strictly in order, plus
 * YiChu slots bought in chosen quantities with other resources. InitDuiHuanItemList binds item
 * models to the data list and links them through NextItem, and the one entry open for purchase
 * becomes CurItem. Item clicks come back here, spend through CurGongChangData, and pass rewards,
 * red-dot state and popup text to callbacks registered by the Set methods. Stored counts become
 * ints through FaLaoHuHang.JieFaLaoZheng and are written back through JiaFaLao.
 */
using BrireRel;
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

[RequireComponent(typeof(GongChangDuiHuanPageUIView))]
public class GongChangDuiHuanPageUIViewModel : ViewModeBase<GongChangDuiHuanPageUIView>
{
	#region 数据属性及变量
	GongChangHDDataService CurGongChangData { get { return JinxServiceFactory.SharedJinxServiceFactory().GetCurGongChangHuodong(); } }

	[SerializeField]
	List<Transform> curDuiHuanItemPaPaList;

	[SerializeField]
	List<GongChangYiChuDuiHuanItemUIViewModel> YiChuItemModels;

	Action<JinxReward, string, string> mOnFaJiang;
	Action<List<JinxReward>, string, string> mOnFaListJiang;
	Action<bool> mShuaXinDuiHuanYeQianHongDian;
	Action<string> ShowSimplePopupWindow;

	/// <summary>
	/// Stays -1 here, so the first test in CheckNeedRefresh passes for any count of -1 or more.
	/// </summary>
	int CurCost = -1;
	BindableProperty<bool> mNeedShowChangeListBtn = new BindableProperty<bool>(true, false);

	/// <summary>
	/// The single entry in the Now state; it becomes null once ClickDuiHuanItem buys the last
	/// entry.
	/// </summary>
	GongChangeDuiHuanItemUIViewModel CurItem;

	bool isOpenYiChu;
	#endregion

	#region 生命周期
	protected override void OnInite()
	{
		base.OnInite();
		mNeedShowChangeListBtn.AddEvent(mUIView.OpenYiChuDuiHuan);
	}

	public override void AutoRefreshData()
	{
		base.AutoRefreshData();

		// Re-reads the balance so the current item's red dot matches it; the other items keep
		// their states.
		if (CurItem != null)
		{
			//刷新下当前兑换页签子项
			int CurDuiHuanBiCount = FaLaoHuHang.JieFaLaoZheng(CurGongChangData.GetDuiHuanCoin());
			CurItem.SetCanGet(CurDuiHuanBiCount >= CurItem.CurData.UIHuaFeiShuLiang);
		}

		mNeedShowChangeListBtn.Value = CurItem == null;

		if (!JinxServiceFactory.isOldGuide)
		{
			if (!ElmeTiaNeiHan.GetXiaoBaiAllWan(CurGongChangData.GetDuiHuanXiaoBaiModule()))
			{
				int xiaobaiStep = ElmeTiaNeiHan.GetXiaoBaiSte(CurGongChangData.GetDuiHuanXiaoBaiModule());
				// A stored step below 1 is raised to 1.
				if (xiaobaiStep < 1)
				{
					xiaobaiStep = 1;
				}
				GuideStepInvoker.StartGuideByChangeEquip(CurGongChangData.GetDuiHuanXiaoBaiModule(), xiaobaiStep, CurGongChangData.GetJinxBlaBlaBlaModelInfo(), CurGongChangData.GetBlaBlaDuiHuaName());
			}
		}
	}

	public void InitDuiHuanItemList(Action onCloseGoodsDetailWindow)
	{
		DuiHuanListInOrder<GongChangDuiHuanData> keys = CurGongChangData.GetDicDuiJiangLi();
		var tmpData = keys.Tail();

		GongChangeDuiHuanItemUIViewModel tmpItem = null;
		GongChangeDuiHuanItemUIViewModel itemPanel;

		// Slots are filled from last to first so that each item can take the already-built later
		// item as NextItem, while the data cursor steps back through Previous. With three entries,
		// i=2 gets the tail, i=1 its Previous and i=0 the entry before that, giving the links
		// item0→item1→item2. This needs at least keys.Count containers.
		for (int i = keys.Count - 1; i >= 0; i--)
		{
			if (tmpItem == null)
			{
				tmpItem = curDuiHuanItemPaPaList[i].GetChild(0).GetComponent<GongChangeDuiHuanItemUIViewModel>();
			}
			else
			{
				itemPanel = curDuiHuanItemPaPaList[i].GetChild(0).GetComponent<GongChangeDuiHuanItemUIViewModel>();
				itemPanel.NextItem = tmpItem;

				tmpItem = itemPanel;

				tmpData = tmpData.Previous;
			}
			tmpItem.SetData(tmpData, onCloseGoodsDetailWindow);
			ItemStateInit(ref tmpItem, ref tmpData);

			tmpItem.SetOnClickDuiHuanButton(ClickDuiHuanItem);
		}
	}

	/// <summary>
	/// Claimed entries become Finish. The first entry, or an entry whose predecessor is claimed,
	/// becomes Now: it sets CurItem and reports whether it can be afforded to the tab red dot. All
	/// other entries are Future. Because slots are visited backward, if several entries qualify,
	/// the earliest one is the CurItem left at the end.
	/// </summary>
	void ItemStateInit(ref GongChangeDuiHuanItemUIViewModel item, ref GongChangDuiHuanData data)
	{
		if (FaLaoHuHang.JieFaLaoZheng(CurGongChangData.YiDuiHuanJiangLi(data.DuiHuanID)) == 6666)//已经领取
		{
			item.SetItemState(GongChangeDuiHuanItemUIViewModel.ItemState.Finish);
			item.SetCanGet(false);
		}
		else
		{
			if (data.Previous == null || FaLaoHuHang.JieFaLaoZheng(CurGongChangData.YiDuiHuanJiangLi(data.Previous.DuiHuanID)) == 6666)  //还没领取并且是第一个独享或者第一个的前一个已经领取
			{
				item.SetItemState(GongChangeDuiHuanItemUIViewModel.ItemState.Now);
				int CurDuiHuanBiCount = FaLaoHuHang.JieFaLaoZheng(CurGongChangData.GetDuiHuanCoin());
				int NeedDuiHuanBiCount = FaLaoHuHang.JieFaLaoZheng(data.HuaFeiShuLiangMi);
				bool CanGet = CurDuiHuanBiCount >= NeedDuiHuanBiCount;
				item.SetCanGet(CanGet);

				CurItem = item;

				mShuaXinDuiHuanYeQianHongDian?.Invoke(CanGet);
			}
			else //还没领取并且不是当前状态
			{
				item.SetItemState(GongChangeDuiHuanItemUIViewModel.ItemState.Future);
				item.SetCanGet(false);
			}
		}
	}


	/// <summary>
	/// Slots take the list entries in order and any surplus slots are hidden; there must be at
	/// least as many slots as entries.
	/// </summary>
	public void InitYiChuDuiHuanItemList()
	{
		List<GongChangYiChuDuiHuanData> DuiHuanDatas = CurGongChangData.GetYiChuDuiHuanList();
		for (int i = 0; i < DuiHuanDatas.Count; i++)
		{
			YiChuItemModels[i].InitSetItem(DuiHuanDatas[i], ClickYiChuDuiHuan);
		}

		for (int i = DuiHuanDatas.Count; i < YiChuItemModels.Count; i++)
		{
			YiChuItemModels[i].HideView();
		}
	}
	#endregion

	#region 兑换页签兑换物品事件
	/// <summary>
	/// A purchase needs the predecessor to be claimed (or no predecessor) and enough coin, and each
	/// failure shows its own popup text. On success the coin is spent by adding the negated cost,
	/// the entry is recorded as claimed, CurItem moves to NextItem, and the reward list goes to the
	/// list reward callback.
	/// </summary>
	private void ClickDuiHuanItem(GongChangeDuiHuanItemUIViewModel item)
	{
		GongChangDuiHuanData data = item.CurData;
		if (data.Previous == null || FaLaoHuHang.JieFaLaoZheng(CurGongChangData.YiDuiHuanJiangLi(data.Previous.DuiHuanID)) == 6666)
		{
			int CurDuiHuanBiCount = FaLaoHuHang.JieFaLaoZheng(CurGongChangData.GetDuiHuanCoin());
			int NeedDuiHuanBiCount = FaLaoHuHang.JieFaLaoZheng(data.HuaFeiShuLiangMi);
			if (CurDuiHuanBiCount >= NeedDuiHuanBiCount)
			{
				FlurryStatisticsGame.GongChang_DuiHuan(GetType().Name, "ClickDuiHuanItem", data.DuiHuanID, data.HuaFeiShuLiangMi, CurGongChangData.GetDuiHuanCoin());

				CurGongChangData.AddGongChangDuiHuanCoin(FaLaoHuHang.JiaFaLao(-NeedDuiHuanBiCount), GetType().Name, "ClickDuiHuanItem");
				CurGongChangData.SetYiDuiHuanJiangLi(data.DuiHuanID, true);
				item.SetItemState(GongChangeDuiHuanItemUIViewModel.ItemState.Finish);

				CurItem = item.NextItem;

				if (CurItem != null)//不是最后一个了
				{
					CurItem.SetItemState(GongChangeDuiHuanItemUIViewModel.ItemState.Now);


					//够的话顺便刷新掉红点
					CurDuiHuanBiCount = CurDuiHuanBiCount - NeedDuiHuanBiCount;
					// Uses the balance from before spending minus the cost instead of re-reading
					// it: 50 coin with a cost of 30 leaves 20, so a next item costing 25 gets no
					// red dot.
					if (CurDuiHuanBiCount >= CurItem.CurData.UIHuaFeiShuLiang)
					{
						CurItem.SetCanGet(true);
						mShuaXinDuiHuanYeQianHongDian?.Invoke(true);
					}
					else
					{
						mShuaXinDuiHuanYeQianHongDian?.Invoke(false);
					}
				}
				else
				{
					mShuaXinDuiHuanYeQianHongDian?.Invoke(false);
					mNeedShowChangeListBtn.Value = true;
				}


				mOnFaListJiang?.Invoke(data.DuiHuanRewards, GetType().Name, "ClickDuiHuanItem");
			}
            else
            {

				ShowSimplePopupWindow?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("GongChang_DuiHuanBuZu"));
			}
		}
        else
        {
			ShowSimplePopupWindow?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("GongChang_GetBeforeFirst"));

		}
	}
	#endregion

	public void SetFaJiangCallBack(Action<JinxReward, string, string> callBack, Action<List<JinxReward>, string, string> callBack2)
	{
		mOnFaJiang = callBack;
		mOnFaListJiang = callBack2;
	}

	public void SetShuaXinDuiHuanYeQianHongDian(Action<bool> callBack)
	{
		mShuaXinDuiHuanYeQianHongDian = callBack;
	}
	/// <summary>
	/// Recomputes both red dots from the service balance; the argument only decides whether the
	/// recompute runs.
	/// </summary>
	public void CheckNeedRefresh(int CuiDuiHuanBiCount)
	{
		if(CuiDuiHuanBiCount>=CurCost&& CurItem!=null)
		{
			int CurDuiHuanBiCount = FaLaoHuHang.JieFaLaoZheng(CurGongChangData.GetDuiHuanCoin());
			CurItem.SetCanGet(CurDuiHuanBiCount >= CurItem.CurData.UIHuaFeiShuLiang);
			mShuaXinDuiHuanYeQianHongDian?.Invoke(CurDuiHuanBiCount >= CurItem.CurData.UIHuaFeiShuLiang);
		}
	}

	public void SetShowSimplePopupWindow(Action<string> callBack)
    {
		ShowSimplePopupWindow = callBack;
    }

	#region 以旧兑换页签兑换物品事件
	/// <summary>
	/// The cost is quantity times unit cost, so 3 of an item costing 20 needs 60. On success the
	/// cost is deducted, the quantity is added to the used count, the reward is scaled by the same
	/// quantity, and the item model is told so it can clamp its selection.
	/// </summary>
	private void ClickYiChuDuiHuan(GongChangYiChuDuiHuanItemUIViewModel itemModel)
	{
		int DuiHuanTimes = FaLaoHuHang.JieFaLaoZheng(itemModel.CurChooseCount);
		int DuiHuanCostCount = FaLaoHuHang.JieFaLaoZheng(itemModel.CurData.DuiHuanCostCountMi);
		int NeedCost = DuiHuanTimes * DuiHuanCostCount;

		string DuiHuanCostType = FaLaoHuHang.JieFaLaoZi(itemModel.CurData.DuiHuanCostTypeMi);

		//检测兑换物品数量是否足够
		int CurCostCount = FaLaoHuHang.JieFaLaoZheng(CurGongChangData.GetHuoDongRewardCount(DuiHuanCostType));
		if (NeedCost <= CurCostCount)
		{
			//消耗足够进行兑换
			CurGongChangData.AddHuoDongReward(DuiHuanCostType, FaLaoHuHang.JiaFaLao(-NeedCost), "GongChangYiChuDuiHuanItemUIViewModel", "ClickDuiHuan");
			CurGongChangData.AddYiChuDuiHuanTimes(itemModel.CurData.DuiHuanId, FaLaoHuHang.JiaFaLao(DuiHuanTimes));

			JinxReward reward = new JinxReward();
			reward.rewardType = FaLaoHuHang.JieFaLaoZi(itemModel.CurData.DuiHuanRewardTypeMi);
			reward.rewardCount = FaLaoHuHang.JieFaLaoZheng(itemModel.CurData.DuiHuanRewardCountMi) * DuiHuanTimes;
			//发放奖励
			mOnFaJiang?.Invoke(reward, "GongChangYiChuDuiHuanItemUIViewModel", "ClickDuiHuan");

			// 兑换成功
			itemModel.OnDuiHuanSuccess();

		}
		else
		{
			//消耗不足弹出提示窗口
			switch (DuiHuanCostType)
			{
				// Cost types other than these two show no popup.
				case "GongChangDuiHuanBi":
					ShowSimplePopupWindow?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("GongChang_DuiHuanBuZu"));
					break;
				case "GongChangYuanShi":
					ShowSimplePopupWindow?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("GongChangYuanShiBuZhu"));
					break;
			}
		}
	}
	#endregion
}
