/*
 * Investment panel view. It switches between the countdown and the ended tips, between the owned
 * and not-owned groups, and shows or hides the invest and end buttons. It also fills the amount
 * and price labels and runs a countdown tool. Callers set each part independently; the view holds
 * no state beyond its serialized references.
 */
using System;
using UnityEngine;
using BrireRel;

public class TouZiUIView : ViewBase
{
    [SerializeField] private GameObject GobjDaoJiShi;
    [SerializeField] private GameObject GobjEndTips;
    
    [SerializeField] private DaoJishiTool DaoJiShi;
    // 头部最大金额
    [SerializeField] private UILabel LabMaxCount;

    [SerializeField] private UILabel LabReturnCount;
    
    [SerializeField] private UILabel LabButtonPrice;
    
    [SerializeField] private UILabel LabEndButtonPrice;
    
    [SerializeField] private UILabel LabTotalGetCount;

    [SerializeField] private GameObject gobjNotOwn;
    [SerializeField] private GameObject gobjOwn;
    
    [SerializeField] private GameObject TouZiButton;
    [SerializeField] private GameObject EndButton;
    [SerializeField] private TweenColor TittleTweenColor;
    [SerializeField] private TweenPosition JianTouTween;
    public void SetDaoJiShiState(bool isEnd)
    {
        this.GobjDaoJiShi.SetActiveEx(!isEnd);
        this.GobjEndTips.SetActiveEx(isEnd);
    }
    public void SetLabMaxCount(string text)
    {
        this.LabMaxCount.SetTextEx(text);
    }
    public void SetLabReturnCount(string text)
    {
        this.LabReturnCount.SetTextEx(text);
    }
    /// <summary>
    /// Writes the same price text to both the invest button label and the end button label, so the
    /// two always match.
    /// </summary>
    public void SetLabButtonPrice(string text)
    {
        this.LabButtonPrice.SetTextEx(text);
        this.LabEndButtonPrice.SetTextEx(text);
    }
    public void SetLabTotalGetCount(string text)
    {
        this.LabTotalGetCount.SetTextEx(text);
    }
    /// <summary>
    /// Enables the tool component and starts it before activating its object; onTimeOut is passed
    /// to DaoJishiTool unchanged.
    /// </summary>
    public void SetDaoJiShi(DateTime endTime, Action onTimeOut)
    {
        DaoJiShi.enabled = true;
        this.DaoJiShi.StartRefreshDaoJiShi(endTime, onTimeOut);
        DaoJiShi.SetActiveEx<DaoJishiTool>(true);
    }
    public void ShowTouZiButton(bool show)
    {
        this.TouZiButton.SetActiveEx(show);
    }
    public void SetOwnState(bool isOwn)
    {
        this.gobjNotOwn.SetActiveEx(!isOwn);
        this.gobjOwn.SetActiveEx(isOwn);
    }
    public void ShowEndButton(bool show)
    {
        this.EndButton.SetActiveEx(show);
    }
    /// <summary>
    /// Inverted flag: passing true disables both tweens, and false re-enables them.
    /// </summary>
    public void TurnOffUITween(bool show)
    {
        TittleTweenColor.enabled = !show;
        JianTouTween.enabled = !show;
    }
}
