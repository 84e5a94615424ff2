/*
 * Binds the shared skill-item view model to the ChanNeng skill, with GuideStart as its guide
 * target.
 */
using UnityEngine;

[RequireComponent(typeof(WSPJiNengItemUIView))]
public class WSPChanNengJiNengUIViewModel : WSPJiNengItemUIViewModel
{
    protected override WuSuoPuJiNengType curJiNengType => WuSuoPuJiNengType.ChanNeng;

    protected override WuSuoPuEventGuideState mTargetFinishGuideState
    {
        get { return WuSuoPuEventGuideState.GuideStart; }
    }
}
