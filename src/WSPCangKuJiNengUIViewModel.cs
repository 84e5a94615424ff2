/*
 * Skill item view model for the CangKu skill type: it formats the config's NowLevelValue through
 * NumberUtil.GetUnitString for both the current and next value labels on the required
 * WSPJiNengItemUIView, and names GuideChanLiangJiNeng as its target guide state.
 */
using UnityEngine;
using BrireRel;

[RequireComponent(typeof(WSPJiNengItemUIView))]
public class WSPCangKuJiNengUIViewModel : WSPJiNengItemUIViewModel
{
    protected override WuSuoPuJiNengType curJiNengType => WuSuoPuJiNengType.CangKu;


    protected override void SetCurValue(WuSuoPuJiNengConfig config)
    {
        mUIView.SetLabCurValue(NumberUtil.GetUnitString(config.NowLevelValue.JieFaLaoZheng(), 1, 4));
    }

    protected override void SetNextValue(WuSuoPuJiNengConfig config)
    {
        mUIView.SetLabNextValue(NumberUtil.GetUnitString(config.NowLevelValue.JieFaLaoZheng(), 1, 4));

    }

    protected override WuSuoPuEventGuideState mTargetFinishGuideState
    {
        get { return WuSuoPuEventGuideState.GuideChanLiangJiNeng; }
    }
}
