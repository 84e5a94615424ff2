/*
 * Skill-item view model for the GaiLv skill. It shows the current and next values as multipliers
 * with two decimals, and its guide target is GuideXinNengJiNeng.
 */
using UnityEngine;

[RequireComponent(typeof(WSPJiNengItemUIView))]
public class WSPGaiLvJiNengUIViewModel : WSPJiNengItemUIViewModel
{
    protected override WuSuoPuJiNengType curJiNengType => WuSuoPuJiNengType.GaiLv;

    protected override WuSuoPuEventGuideState mTargetFinishGuideState
    {
        get { return WuSuoPuEventGuideState.GuideXinNengJiNeng; }
    }

    protected override void SetCurValue(WuSuoPuJiNengConfig config)
    {
        // The value is read as a float, so 1.5 is shown as "x1.50".
        var gailv = config.NowLevelValue.JieFaLaoFu();
        mUIView.SetLabCurValue("x" + floatTool.ToStringEX(gailv, "F2"));
    }

    protected override void SetNextValue(WuSuoPuJiNengConfig config)
    {
        // The base class passes the next level's config here, so NowLevelValue holds the next
        // value.
        var gailv = config.NowLevelValue.JieFaLaoFu();
        mUIView.SetLabNextValue("x" + floatTool.ToStringEX(gailv, "F2"));
    }

}
