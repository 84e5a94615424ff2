/*
 * Exposes setters that a controller calls to drive the chest-opening sale panel: showing or hiding
 * the ten, all and fast-toggle options, writing costs into labels, and switching paired nodes. The
 * view holds no data of its own; every value comes in through these calls. The ad countdown is
 * started through SetAdDaoJiShi, separately from SetCanClickAdButton, which decides whether the
 * button or its countdown node is visible.
 */
using System;
using DG.Tweening;
using BrireRel;
using UnityEngine;
using Random = UnityEngine.Random;

public class HolidayBossSaleUIView : ViewBase
{
    [HeaderAttribute("开宝箱节点"), SpaceAttribute]
    [SerializeField] private UILabel labOpenOnceCost;
    [SerializeField] private UILabel labOpenTenCost;
    [SerializeField] private UILabel labOpenAllCost;
    [SerializeField] private GameObject gobjOpenAll;
    [SerializeField] private GameObject gobjOpenTen;
    [SerializeField] private GameObject gobjFastToggle;
    [SerializeField] private GameObject gobjFreeChest;
    [SerializeField] private GameObject gobjNormalOnce;
    [SerializeField] private DaoJishiTool AdDaoJiShi; //看广告的道计时
    [SerializeField] private GameObject GobjAdButton; //广告按钮的节点
    [SerializeField] private GameObject GobjAdDaoJiShi; //广告按钮道计时节点
    [SerializeField] private UILabel LabAdTimes; //次数

    public void ShowOpenTen(bool show)
    {
        gobjOpenTen.SetActiveEx(show);
    }

    public void ShowOpenAll(bool show)
    {
        gobjOpenAll.SetActiveEx(show);
    }

    public void ShowFastToggle(bool show)
    {
        gobjFastToggle.SetActiveEx(show);
    }

    public void SetOpenOnceCost(int cost)
    {
        labOpenOnceCost.SetTextEx(cost);
    }

    public void SetOpenTenCost(int cost)
    {
        labOpenTenCost.SetTextEx(cost);
    }

    public void SetOpenAllCost(int cost)
    {
        labOpenAllCost.SetTextEx(cost);
    }

    /// <summary>
    /// The free and paid single-open nodes are mutually exclusive: true shows the free node and
    /// hides the paid one, and false does the reverse.
    /// </summary>
    public void SetFreeChestStatus(bool isFree)
    {
        gobjFreeChest.SetActiveEx(isFree);
        gobjNormalOnce.SetActiveEx(!isFree);
    }

    /// <summary>
    /// Turns the timer component on, starts it counting toward endTime with onTimeOut passed along,
    /// then makes it visible.
    /// </summary>
    public void SetAdDaoJiShi(DateTime endTime, Action onTimeOut)
    {
        AdDaoJiShi.enabled = true;
        AdDaoJiShi.StartRefreshDaoJiShi(endTime, onTimeOut);
        AdDaoJiShi.SetActiveEx(true);
    }

    /// <summary>
    /// While the ad cannot be clicked, the countdown node takes the button's place; true reverses
    /// this.
    /// </summary>
    public void SetCanClickAdButton(bool canClick)
    {
        GobjAdButton.SetActiveEx(canClick);
        GobjAdDaoJiShi.SetActiveEx(!canClick);
    }

    public void SetShengYuAdTimes(int times)
    {
        LabAdTimes.SetTextEx(times);
    }
}
