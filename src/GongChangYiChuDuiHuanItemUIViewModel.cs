/*
 * Holds one YiChu slot's data and its chosen quantity, which starts at 1 and is stored as a
 * JiaFaLao-converted string. Bindable reward and cost counts push their values to the view, and
 * RefreshChooseCount scales both by the quantity. Clicks hand this model to the page model, which
 * does the spending and then calls OnDuiHuanSuccess to clamp the quantity again.
 */
using BrireRel;
using UnityEngine;
using System;

[RequireComponent(typeof(GongChangYiChuDuiHuanItemUIView))]
public class GongChangYiChuDuiHuanItemUIViewModel : ViewModeBase<GongChangYiChuDuiHuanItemUIView>
{
	#region 数据属性及变量
	BindableProperty<int> mCurDuiHuanRewardCount = new BindableProperty<int>(true, 0);
	BindableProperty<int> mCurCostCount = new BindableProperty<int>(true, 0);

	BindableProperty<bool> mIsDone = new BindableProperty<bool>(true, false);
	/// <summary>
	/// Read back through JieFaLaoZheng whenever the quantity is needed; the page model reads it
	/// through CurChooseCount.
	/// </summary>
	string mCurChooseCount = "";

	GongChangYiChuDuiHuanData mCurDuiHuanData;

	Action<GongChangYiChuDuiHuanItemUIViewModel> mOnClickDuiHuan;

	GongChangHDDataService CurGongChangData { get { return JinxServiceFactory.SharedJinxServiceFactory().GetCurGongChangHuodong(); } }
	#endregion

	#region 生命周期
	public GongChangYiChuDuiHuanData CurData { get { return mCurDuiHuanData; } }
	public string CurChooseCount { get { return mCurChooseCount; } }

	protected override void OnInite()
	{
		mCurChooseCount = FaLaoHuHang.JiaFaLao(1);
		mCurDuiHuanRewardCount.AddEvent(mUIView.SetDuiHuanTargetCount);
		mCurCostCount.AddEvent(mUIView.SetDuiHuanCost);
		mIsDone.AddEvent(mUIView.SetIsDone);
	}

	public void InitSetItem(GongChangYiChuDuiHuanData data,Action<GongChangYiChuDuiHuanItemUIViewModel> callBack)
    {
		mCurDuiHuanData = data;
		mOnClickDuiHuan = callBack;

		//根据已兑换次数及兑换上限确认是否已完成
		int MaxTimes = FaLaoHuHang.JieFaLaoZheng(data.DuiHuanLimitTimesMi);
		int CurTimes = FaLaoHuHang.JieFaLaoZheng(CurGongChangData.YiChuDuiHuanTimes(data.DuiHuanId));

		// A negative limit means unlimited, so such a slot is never done.
		mIsDone.Value= MaxTimes>=0 && CurTimes >= MaxTimes;

		GoodsInfo ItemInfo = SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(FaLaoHuHang.JieFaLaoZi(data.DuiHuanRewardTypeMi));

		mUIView.SetDuiHuanTarget(ItemInfo.spriteName, ItemInfo.AtlasType);
		mCurDuiHuanRewardCount.Value = FaLaoHuHang.JieFaLaoZheng(data.DuiHuanRewardCountMi);

		ItemInfo = SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(FaLaoHuHang.JieFaLaoZi(data.DuiHuanCostTypeMi));
		mUIView.SetDuiHuanCostType(ItemInfo.spriteName, ItemInfo.AtlasType);
		mCurCostCount.Value = FaLaoHuHang.JieFaLaoZheng(data.DuiHuanCostCountMi);

		mUIView.SetChooseCount(1);
		// The label gets the remaining count, not the used count.
		mUIView.SetLimitTimes(MaxTimes- CurTimes, MaxTimes);
	}
	#endregion 点击兑换按钮

	#region 按钮处理
	private void ClickDuiHuan()
	{
		mOnClickDuiHuan?.Invoke(this);
	}

	/// <summary>
	/// Re-reads the used count after the page model has recorded the purchase and clamps the
	/// quantity to what is left. For example, a limit of 5 with 4 used and a quantity of 3 leaves
	/// 1, so the quantity becomes 1. When nothing is left, the slot turns done and the quantity
	/// resets to 1. Unlimited slots keep their quantity, and their limit label is not refreshed.
	/// </summary>
	public void OnDuiHuanSuccess()
    {
		int CurChoose = FaLaoHuHang.JieFaLaoZheng(mCurChooseCount);
		int MaxTimes = FaLaoHuHang.JieFaLaoZheng(mCurDuiHuanData.DuiHuanLimitTimesMi);

		if (MaxTimes >= 0)
		{
			int CurTimes = FaLaoHuHang.JieFaLaoZheng(CurGongChangData.YiChuDuiHuanTimes(mCurDuiHuanData.DuiHuanId));
			int LeftTimes = MaxTimes - CurTimes;

			if (LeftTimes <= 0)
            {
				mIsDone.Value = true;

				mCurChooseCount = FaLaoHuHang.JiaFaLao(1);
				RefreshChooseCount(1);
			}
            else
            {
				if(LeftTimes < CurChoose)
                {
					CurChoose = LeftTimes;
                }

				mCurChooseCount = FaLaoHuHang.JiaFaLao(CurChoose);
				RefreshChooseCount(CurChoose);
			}
		   mUIView.SetLimitTimes( MaxTimes- CurTimes, MaxTimes);
		}
	}

	private void ClickJia()
	{
		int CurChoose = FaLaoHuHang.JieFaLaoZheng(mCurChooseCount);
		int MaxTimes = FaLaoHuHang.JieFaLaoZheng(mCurDuiHuanData.DuiHuanLimitTimesMi);
		int CurTimes = FaLaoHuHang.JieFaLaoZheng(CurGongChangData.YiChuDuiHuanTimes(mCurDuiHuanData.DuiHuanId));

		// The quantity rises only while the remaining times exceed it: a limit of 5 with 2 used
		// and a quantity of 3 tests 3 > 3, which is false, so it stays at 3.
		if (MaxTimes < 0 || MaxTimes - CurTimes > CurChoose)
		{
			CurChoose++;

			mCurChooseCount = FaLaoHuHang.JiaFaLao(CurChoose);
			RefreshChooseCount(CurChoose);
		}
	}

	private void ClickJian()
	{
		int CurChoose = FaLaoHuHang.JieFaLaoZheng(mCurChooseCount);
		// The quantity never drops below 1.
		if (CurChoose==1)
			return;

		CurChoose--;

		if (CurChoose >=1)
		{
			mCurChooseCount = FaLaoHuHang.JiaFaLao(CurChoose);
			RefreshChooseCount(CurChoose);
		}
	}

	void RefreshChooseCount(int count)
	{
		mUIView.SetChooseCount(count);
		mCurDuiHuanRewardCount.Value = FaLaoHuHang.JieFaLaoZheng(mCurDuiHuanData.DuiHuanRewardCountMi) * count;
		mCurCostCount.Value = FaLaoHuHang.JieFaLaoZheng(mCurDuiHuanData.DuiHuanCostCountMi) * count;
	}
	#endregion
}
