/*
 * XinNeng skill view model that formats its values as a per-unit amount times a count.
 */
using UnityEngine;

[RequireComponent(typeof(WSPJiNengItemUIView))]
public class WSPXinNengJiNengUIViewModel : WSPJiNengItemUIViewModel
{
    protected override WuSuoPuJiNengType curJiNengType => WuSuoPuJiNengType.XinNeng;
    protected override void SetCurValue(WuSuoPuJiNengConfig config)
    {
        int allValue = config.NowLevelValue.JieFaLaoZheng();
        int base_value = config.NowLevelValue2.JieFaLaoZheng();
        // Integer division drops the remainder. For example, 1000 and 3 give 333, so the label
        // reads the unit string of 333 followed by "x3".
        int act_value = (allValue / base_value);
        mUIView.SetLabCurValue(string.Format("{0} x{1}", NumberUtil.GetUnitString(act_value, 1, 4), base_value));
    }
    protected override void SetNextValue(WuSuoPuJiNengConfig config)
    {
        // This uses the same formula as SetCurValue but writes to the next-value label.
        int allValue = config.NowLevelValue.JieFaLaoZheng();
        int base_value = config.NowLevelValue2.JieFaLaoZheng();
        int act_value = (allValue / base_value);
        mUIView.SetLabNextValue(string.Format("{0} x{1}", NumberUtil.GetUnitString(act_value, 1, 4), base_value));
    }

    protected override WuSuoPuEventGuideState mTargetFinishGuideState => WuSuoPuEventGuideState.GuideRongLiangJiNeng;
}
