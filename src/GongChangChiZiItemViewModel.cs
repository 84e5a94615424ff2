/*
 * Turns the activity's waiting exchange coins and the pool building's current-level capacity into
 * a fill fraction for the pool view, with or without a tween. SetRongLiang only forwards a
 * container height to the view.
 */
using BrireRel;
using UnityEngine;

/// <summary>
/// 一个池子模型：容器高度随池子等级，里面的水位是待领取兑换币占容量的比例
/// </summary>
[RequireComponent(typeof(GongChangChiZiItemView))]
public class GongChangChiZiItemViewModel : ViewModeBase<GongChangChiZiItemView>
{
    private GongChangHDDataService CurGongChangData
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetCurGongChangHuodong(); }
    }

    /// <summary>这个池子模型的品阶</summary>
    public JianZhuPinJie CurPinJie
    {
        get { return mUIView.GetCurPinJie(); }
    }

    public void SetRongLiang(float Heigh, bool isNeedTween)
    {
        mUIView.SetRongLiang(Heigh, isNeedTween);
    }

    public void RefreshChanLiangByTween(bool HaveTween)
    {
        int waitGet = FaLaoHuHang.JieFaLaoZheng(CurGongChangData.GetWaitGetDuiHuanCoin());
        int rongLiang = FaLaoHuHang.JieFaLaoZheng(CurGongChangData.GetJianZhuCurLevelData(JianZhuType.Pool).ShengJiDaDaoValue);
        // The fill is the share of capacity, clamped to 0..1. For example, 30 waiting with
        // capacity 120 gives 0.25, and 150 waiting gives 1. A capacity of 0 gives 0 instead of
        // dividing by zero.
        float heigh = rongLiang > 0 ? Mathf.Clamp01(waitGet * 1f / rongLiang) : 0f;
        if (HaveTween)
        {
            mUIView.SetGetChanLiangbyTween(heigh);
        }
        else
        {
            mUIView.SetGetChanLiang(heigh);
        }
    }
}
