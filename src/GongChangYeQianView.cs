/*
 * Shows one tab button's selected or unselected look and its red dot. It also reports which
 * GCHDYeQianType tab it stands for, as set in the inspector.
 */
using BrireRel;
using UnityEngine;

public class GongChangYeQianView : ViewBase
{
    [SerializeField]
    private GCHDYeQianType CurYeQianType;
    [SerializeField]
    private GameObject WeiXuanZhong;
    [SerializeField]
    private GameObject YiXuanZhong;
    [SerializeField]
    private GameObject RedPoint;

    public void SetButtonState(bool isChoose)
    {
        // The two state objects are always set opposite, so only one of them is active at a time.
        YiXuanZhong.SetActiveEx(isChoose);
        WeiXuanZhong.SetActiveEx(!isChoose);
    }

    public GCHDYeQianType GetCurYeQianTyp()
    {
        return CurYeQianType;
    }

    public void ShowRedPoint(bool show)
    {
        RedPoint.SetActiveEx(show);
    }
}
