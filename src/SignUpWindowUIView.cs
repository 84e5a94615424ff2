/*
 * Lets the view model switch the tips label's color tween on and off.
 */
using BrireRel;
using UnityEngine;

/// <summary>
/// 用户名注册界面
/// </summary>
public class SignUpWindowUIView : ViewBase
{
    [SerializeField]
    private TweenColor LabTips;

    public void EnableLabTips(bool _enable)
    {
        LabTips.enabled = _enable;
    }
}
