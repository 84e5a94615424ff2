/*
 * Thin view for one leaderboard card slot that toggles the red-point and chosen-state objects and
 * sets the name label through UIViewEx helpers, driven by its view model.
 */
using BrireRel;
using UnityEngine;

/// <summary>
/// ViewBase文件添加了得UI需要在编辑器执行一次菜单AutoBvUiViews/自动添加Binding以及绑定脚本
/// </summary>
public class LeaderboardCardItemUIView : ViewBase
{
    [SerializeField] private GameObject gobjRedPoint;
    [SerializeField] private GameObject gobjOnChoose;
    [SerializeField] private UILabel labName;


    public void ShowRedPoint(bool show)
    {
        UIViewEx.SetActiveEx(gobjRedPoint, show);
    }

    public void ShowOnChoose(bool show)
    {
        UIViewEx.SetActiveEx(gobjOnChoose, show);
    }

    public void SetCardName(string cardName)
    {
        UIViewEx.SetTextEx(labName, cardName);
    }
}
