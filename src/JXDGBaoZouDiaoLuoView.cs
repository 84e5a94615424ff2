/*
 * Shows a one-time reward count on either the left or right side and starts that side's animation,
 * handing the caller's callback to its animation event control. Only one side's count object is
 * active at a time. StopAnima halts both controls.
 */
using BrireRel;
using System;
using UnityEngine;

public class JXDGBaoZouDiaoLuoView : ViewBase
{
    [SerializeField] private UILabel _labOneceGetReardCountLeft;
    [SerializeField] private UILabel _labOneceGetReardCountRight;
    [SerializeField] private GameObject _gobjLeftRewardCount;
    [SerializeField] private GameObject _gobjRightRewardCount;

    [SerializeField] private AnimationEventControl _curLeftAnimaitonEventControl;
    [SerializeField] private AnimationEventControl _curRightAnimaitonEventControl;


    #region 外部调用

    public void ShowRewardCount(int Count, bool isLeftRight, Action PAnimaitonFuc)
    {
        // True selects the left label and the NianShouGetL clip. False selects the right label and
        // the NianShouGetR clip.
        if (isLeftRight)
        {
            _labOneceGetReardCountLeft.SetTextEx(Count);
        }
        else
        {
            _labOneceGetReardCountRight.SetTextEx(Count);
        }
        // Both objects are set on every call, so the side that was shown last is always hidden.
        _gobjLeftRewardCount.SetActiveEx(isLeftRight);
        _gobjRightRewardCount.SetActiveEx(!isLeftRight);
        if (isLeftRight)
        {
            _curLeftAnimaitonEventControl.IniteAnimaitonEvent(PAnimaitonFuc, "NianShouGetL");
        }
        else
        {
            _curRightAnimaitonEventControl.IniteAnimaitonEvent(PAnimaitonFuc, "NianShouGetR");
        }
    }

    public void StopAnima()
    {
        _curLeftAnimaitonEventControl.Stop();
        _curRightAnimaitonEventControl.Stop();
    }

    #endregion
}
