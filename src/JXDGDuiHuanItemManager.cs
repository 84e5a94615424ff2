/*
 * Two exchange entries for an activity shop, both reading and writing player state through the
 * JXDGDataLoginManager that the service factory returns on every property access.
 * JXDGDuiHuanItemViewModel is a one-time exchange paid in DuiHuanBi: it compares the balance with
 * the item cost, then deducts it, records the exchange, marks the item Done, tells the owner which
 * item comes next and passes the item's rewards on. JXDGYiChuDuiHuanItemUIViewModel is a
 * repeatable exchange with a chosen quantity changed by plus and minus clicks, bounded by a
 * per-item limit where a negative limit means unlimited. It charges in a configured goods type and
 * pays one reward scaled by the quantity. Both need their callbacks set, through SetCallback or
 * InitSetItem, before the exchange click.
 */
using BrireRel;
using System;
using System.Collections.Generic;
using UnityEngine;

public class JXDGDuiHuanItemView : HuoDongDuiHuanItemUIView
{

}

/// <summary>
/// One-time exchange entry whose cost is paid in DuiHuanBi; the view is driven by curDuiHuanState
/// and the red point.
/// </summary>
[RequireComponent(typeof(JXDGDuiHuanItemView))]
public class JXDGDuiHuanItemViewModel :
    HuoDongDuiHuanItemUIViewModel<JXDGDuiHuanItemView, JXDGDuiHuanData>
{

    /// <summary>
    /// Fetched again from the service factory on every access rather than cached.
    /// </summary>
    JXDGDataLoginManager curJXDGDataLoginManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetJXDGDataLoginManager();
        }
    }
    private System.Action<List<JinxReward>, string, string> _getRewardDo;
    System.Action<JXDGDuiHuanItemViewModel> mOnDuiHuanSuccess;
    /// <summary>
    /// Public so the owner can chain items, but hidden in the inspector; passed to
    /// mOnDuiHuanSuccess after a successful exchange and may be null.
    /// </summary>
    [HideInInspector]
    public JXDGDuiHuanItemViewModel Next;
    protected override void OnInite()
    {
        base.OnInite();
        // Every later change to curDuiHuanState, including the switch to Done after an exchange,
        // is pushed to the view.
        curDuiHuanState.AddEvent(mUIView.SetDuiHuanState);
    }

    public override void IniteDuiHuanItem(JXDGDuiHuanData curDuiHuanData, DuiHuanStateType duiHuanState, Action onCloseGoodsDetailWindow)
    {
        base.IniteDuiHuanItem(curDuiHuanData, duiHuanState, onCloseGoodsDetailWindow);
        // Runs after the base init so the red point reflects the new data and state.
        RefreshRedPoint();
    }

    /// <summary>
    /// ClickDuiHuanGetReward calls _getRewardDo without a null check, so this must be called before
    /// a successful exchange.
    /// </summary>
    public void SetCallback(System.Action<List<JinxReward>, string, string> getRewardDo, System.Action<JXDGDuiHuanItemViewModel> onDuiHuanSuccess)
    {
        mOnDuiHuanSuccess = onDuiHuanSuccess;
        _getRewardDo = getRewardDo;
    }

    /// <summary>
    /// The red point is on only while the state is Now and the balance covers the cost; for example
    /// a balance of 50 against a cost of 30 gives true, while any other state gives false whatever
    /// the balance. The result is also returned so a caller can combine several items.
    /// </summary>
    public bool RefreshRedPoint()
    {
        bool isHave = false;
        if (curDuiHuanState.Value == DuiHuanStateType.Now)
        {
            isHave = FaLaoHuHang.JieFaLaoZheng(curJXDGDataLoginManager.GetDuiHuanBiCount()) >=
                FaLaoHuHang.JieFaLaoZheng(_curDuiHuanData.CostCountMi);
        }
        mUIView.ShowRedPoint(isHave);
        return isHave;
    }


    /// <summary>
    /// Order on success: deduct the cost, record the exchange, hide the red point, set Done, notify
    /// the owner with Next, then hand over the rewards.
    /// </summary>
    protected override void ClickDuiHuanGetReward()
    {
        int curDuiHuanBiCount = FaLaoHuHang.JieFaLaoZheng(_curDuiHuanData.CostCountMi);
        int haveBiCount = FaLaoHuHang.JieFaLaoZheng(curJXDGDataLoginManager.GetDuiHuanBiCount());
        // Equal counts are enough; a balance of 30 against a cost of 30 succeeds.
        if (haveBiCount >= curDuiHuanBiCount)
        {
            // 扣除扇形币，兑换成功
            curJXDGDataLoginManager.AddDuiHuanCount(
                FaLaoHuHang.JiaFaLao(-curDuiHuanBiCount), 
                "JXDGDuiHuanItemViewModel", 
                "ClickItemDo");
            curJXDGDataLoginManager.DuiHuanItem(_curDuiHuanData.DuiHuanID);
            mUIView.ShowRedPoint(false);
            curDuiHuanState.Value = DuiHuanStateType.Done;
            mOnDuiHuanSuccess?.Invoke(Next);
            _getRewardDo.Invoke(_curDuiHuanData.DuiHuanRewards,
                "JXDGDuiHuanItemViewModel",
                "ClickItemDo");
        }
        else
        {
            // A shortfall changes nothing and only shows the localized tip.
            JinxCommonPopup.jinxCommonPopupInstance.
                ShowSimplePopup(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("JXDGDHBiBuZhuTips"));
        }
    }
}

/// <summary>
/// Plain setters for a repeatable exchange row; it holds no state of its own.
/// </summary>
public class JXDGYiChuDuiHuanItemUIView : ViewBase
{
    [SerializeField]
    UISprLabView SprLabReward;
    [SerializeField]
    UILabel LabLimitTimes;
    [SerializeField]
    GameObject GobjUnlimit;
    [SerializeField]
    UISprLabView SprLabDuiHuanCost;
    [SerializeField]
    UILabel LabChooseCount;
    [SerializeField]
    GameObject GobjIsDone;
    [SerializeField]
    GameObject GobjNotDone;
    public void SetDuiHuanTarget(string spriteName, AtlasTypes atlasTypes)
    {
        SprLabReward.SetSprite(spriteName, atlasTypes);
    }

    public void SetDuiHuanTargetCount(int count)
    {
        SprLabReward.SetUILabel(count);
    }
    /// <summary>
    /// A negative max means no limit: the unlimited marker is shown and the label is cleared.
    /// Otherwise the label reads remaining over max, for example times 3 and max 5 give "3 / 5".
    /// </summary>
    public void SetLimitTimes(int times, int max)
    {
        if (max < 0)
        {
            UIViewEx.SetActiveEx(GobjUnlimit, true);
            UIViewEx.SetTextEx(LabLimitTimes, "");
        }
        else
        {
            UIViewEx.SetActiveEx(GobjUnlimit, false);
            UIViewEx.SetTextEx(LabLimitTimes, $"{times} / {max}");
        }

    }

    public void SetDuiHuanCostType(string spriteName, AtlasTypes atlasTypes)
    {
        SprLabDuiHuanCost.SetSprite(spriteName, atlasTypes);
    }
    public void SetDuiHuanCost(int cost)
    {
        SprLabDuiHuanCost.SetUILabel(cost);
    }

    public void SetChooseCount(int times)
    {
        UIViewEx.SetTextEx(LabChooseCount, times);
    }

    /// <summary>
    /// Exactly one of the two objects is active at a time.
    /// </summary>
    public void SetIsDone(bool isDone)
    {
        UIViewEx.SetActiveEx(GobjIsDone, isDone);
        UIViewEx.SetActiveEx(GobjNotDone, !isDone);
    }

}

/// <summary>
/// Repeatable exchange with a chosen quantity; the totals shown are the per-unit values multiplied
/// by that quantity.
/// </summary>
[RequireComponent(typeof(JXDGYiChuDuiHuanItemUIView))]
public class JXDGYiChuDuiHuanItemUIViewModel : ViewModeBase<JXDGYiChuDuiHuanItemUIView>
{
    private JXDGYiChuDuiHuanData mCurDuiHuanData;

    /// <summary>
    /// The bindable properties push every new value to the view through the events added in
    /// OnInite.
    /// </summary>
    private BindableProperty<int> mCurDuiHuanRewardCount = new BindableProperty<int>();
    private BindableProperty<int> mCurCostCount = new BindableProperty<int>();
    private BindableProperty<bool> mIsDone = new BindableProperty<bool>();
    /// <summary>
    /// Holds the chosen quantity in the form produced by FaLaoHuHang.JiaFaLao and is read back with
    /// JieFaLaoZheng; OnInite sets it to 1.
    /// </summary>
    private string mCurChooseCount = "";

    private System.Action<List<JinxReward>, string, string> _getRewardDo;
    JXDGDataLoginManager curJXDGDataLoginManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetJXDGDataLoginManager();
        }
    }
    protected override void OnInite()
    {
        mCurChooseCount = FaLaoHuHang.JiaFaLao(1);
        mCurDuiHuanRewardCount.AddEvent(mUIView.SetDuiHuanTargetCount);
        mCurCostCount.AddEvent(mUIView.SetDuiHuanCost);
        mIsDone.AddEvent(mUIView.SetIsDone);
    }
    /// <summary>
    /// Stores the data and the reward callback, then fills the view. The item counts as done only
    /// for a non-negative limit that has been reached: a limit of 5 with 5 used is done, and a
    /// limit of -1 is never done.
    /// </summary>
    public void InitSetItem(JXDGYiChuDuiHuanData data, System.Action<List<JinxReward>, string, string> getRewardDo)
    {
        mCurDuiHuanData = data;
        _getRewardDo = getRewardDo;
        int limitTimes = FaLaoHuHang.JieFaLaoZheng(data.DuiHuanLimitTimesMi);
        int haveTimes = FaLaoHuHang.JieFaLaoZheng(
            curJXDGDataLoginManager.YiChuDuiHuanTimes(data.DuiHuanId));
        mIsDone.Value = (limitTimes >= 0 && haveTimes >= limitTimes);


        GoodsInfo curDuiHuanRewardGoodsInfo = SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(
            FaLaoHuHang.JieFaLaoZi(data.DuiHuanRewardTypeMi));
        mUIView.SetDuiHuanTarget(
            curDuiHuanRewardGoodsInfo.spriteName,
            curDuiHuanRewardGoodsInfo.AtlasType);
        mCurDuiHuanRewardCount.Value = FaLaoHuHang.JieFaLaoZheng(data.DuiHuanRewardCountMi);

        GoodsInfo curCostGoodsInfo = SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(
            FaLaoHuHang.JieFaLaoZi(data.DuiHuanCostTypeMi));
        mUIView.SetDuiHuanCostType(
            curCostGoodsInfo.spriteName,
            curCostGoodsInfo.AtlasType);
        mCurCostCount.Value = FaLaoHuHang.JieFaLaoZheng(data.DuiHuanCostCountMi);
        mUIView.SetChooseCount(1);
        // For an unlimited item limitTimes is negative, so the view shows the unlimited marker
        // whatever the first argument is.
        mUIView.SetLimitTimes(limitTimes - haveTimes, limitTimes);

    }

    /// <summary>
    /// Steps: check the remaining exchange count, pay the cost, then give the reward. The local
    /// functions capture curChooseCount; RefreshDuiHuanTimes can write to it and FaJiang reads it,
    /// so their call order at the end matters.
    /// </summary>
    void ClickDuiHuan()
    {
        int curChooseCount = FaLaoHuHang.JieFaLaoZheng(mCurChooseCount);
        // 1，检查可兑换次数
        // 2, 花钱买东西
        // 3,奖励item
        void RefreshDuiHuanTimes()
        {
            int limitTimes = FaLaoHuHang.JieFaLaoZheng(mCurDuiHuanData.DuiHuanLimitTimesMi);
            if (limitTimes >= 0)
            {

                int haveTimes = FaLaoHuHang.JieFaLaoZheng(
                    curJXDGDataLoginManager.YiChuDuiHuanTimes(mCurDuiHuanData.DuiHuanId));
                int change = limitTimes - haveTimes;
                if (change <= 0)
                {
                    mIsDone.Value = true;
                    mCurChooseCount = FaLaoHuHang.JiaFaLao(1);
                    RefreshChooseCount(1);
                }
                else
                {
                    if (change < curChooseCount)
                    {
                        curChooseCount = change;
                    }
                    mCurChooseCount = FaLaoHuHang.JiaFaLao(curChooseCount);
                    RefreshChooseCount(curChooseCount);
                }
                mUIView.SetLimitTimes(limitTimes - haveTimes, limitTimes);
            }
        }
        // Without a reward callback nothing is built. Otherwise a single reward of the configured
        // type is made, its count being the per-unit reward times curChooseCount; for example 20
        // per unit and 3 chosen give 60.
        void FaJiang()
        {
            if (_getRewardDo == null)
                return;

            List<JinxReward> jxdgRewards = new List<JinxReward>();
            JinxReward jxdgReward = new JinxReward();
            jxdgReward.rewardType = FaLaoHuHang.JieFaLaoZi((mCurDuiHuanData.DuiHuanRewardTypeMi));
            jxdgReward.rewardCount = FaLaoHuHang.JieFaLaoZheng(mCurDuiHuanData.DuiHuanRewardCountMi) * curChooseCount;
            jxdgRewards.Add(jxdgReward);
            _getRewardDo?.Invoke(
                jxdgRewards,
            "JXDGYiChuDuiHuanItemUIViewModel",
            "ClickDuiHuan");
        }
        // The total price is the per-unit cost times the quantity, for example 3 × 100 = 300,
        // checked against the balance of the cost goods type.
        int limitCount = FaLaoHuHang.JieFaLaoZheng(mCurDuiHuanData.DuiHuanCostCountMi);
        int needCount = curChooseCount * limitCount;
        string costName = FaLaoHuHang.JieFaLaoZi(mCurDuiHuanData.DuiHuanCostTypeMi);
        int haveCount = FaLaoHuHang.JieFaLaoZheng(
            curJXDGDataLoginManager.GetHuoDongRewardCount(costName));
        if (needCount <= haveCount)
        {
            // The cost is taken off by adding its negative, and the exchange count grows by the
            // chosen quantity, before the remaining count is refreshed and the reward is paid.
            curJXDGDataLoginManager.AddHuoDongReward(costName,
                FaLaoHuHang.JiaFaLao(-needCount),
                "JXDGYiChuDuiHuanItemUIViewModel",
                "ClickDuiHuan");
            curJXDGDataLoginManager.AddYiChuDuiHuanTimes(
                mCurDuiHuanData.DuiHuanId, FaLaoHuHang.JiaFaLao(curChooseCount));
            RefreshDuiHuanTimes();
            FaJiang();
        }
        else
        {
            // On a shortfall the tip key depends on whether the cost goods is the DuiHuanBi goods.
            if (costName.Equals(curJXDGDataLoginManager.GetDuiHuanBiGoodsInfo().goodListID))
            {
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("JXDGDHBiBuZhuTips");
            }
            else
            {
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("JXDGSJBiBuZhuTips");
            }
        }
    }

    /// <summary>
    /// The quantity rises only while it is below the remaining count, or without limit when
    /// limitTimes is negative. For example a limit of 5, 2 used and 3 chosen give 3 &gt; 3, which
    /// is false, so the quantity stays at 3.
    /// </summary>
    void ClickJia()
    {
        int curChooseCount = FaLaoHuHang.JieFaLaoZheng(mCurChooseCount);
        int limitTimes = FaLaoHuHang.JieFaLaoZheng(mCurDuiHuanData.DuiHuanLimitTimesMi);
        int haveTimes = FaLaoHuHang.JieFaLaoZheng(
            curJXDGDataLoginManager.YiChuDuiHuanTimes(mCurDuiHuanData.DuiHuanId));
        if (limitTimes < 0 || limitTimes - haveTimes > curChooseCount)
        {
            curChooseCount++;
            mCurChooseCount = FaLaoHuHang.JiaFaLao(curChooseCount);
            RefreshChooseCount(curChooseCount);
        }
    }

    /// <summary>
    /// The quantity never goes below 1; at 1 the click does nothing, and any value below 1 also
    /// stays unchanged.
    /// </summary>
    void ClickJian()
    {
        int curChooseCount = FaLaoHuHang.JieFaLaoZheng(mCurChooseCount);
        if (curChooseCount == 1)
        {
            return;
        }
        curChooseCount--;
        if (curChooseCount >= 1)
        {
            mCurChooseCount = FaLaoHuHang.JiaFaLao(curChooseCount);
            RefreshChooseCount(curChooseCount);
        }
    }

    /// <summary>
    /// Updates the shown quantity and both totals; a reward of 20 and a cost of 100 per unit with
    /// count 3 show 60 and 300.
    /// </summary>
    void RefreshChooseCount(int count)
    {
        mUIView.SetChooseCount(count);
        mCurDuiHuanRewardCount.Value = FaLaoHuHang.JieFaLaoZheng(mCurDuiHuanData.DuiHuanRewardCountMi) * count;
        mCurCostCount.Value = FaLaoHuHang.JieFaLaoZheng(mCurDuiHuanData.DuiHuanCostCountMi) * count;
    }
}
