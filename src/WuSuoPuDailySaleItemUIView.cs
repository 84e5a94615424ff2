/*
 * Sale item view that shows either a buy button or a countdown, plus a second count label; the
 * caller decides through SetCanBuy which of the two is visible.
 */
using System;
using BrireRel;
using UnityEngine;

public class WuSuoPuDailySaleItemUIView : WuSuoPuSaleItemUIViewBase
{
    [SerializeField]
    private UILabel labHuoBiCount2;

    [SerializeField]
    private DaoJishiTool daoJiShiTool;

    [SerializeField]
    private GameObject gobjDaoJiShi;

    [SerializeField]
    private GameObject gobjBuyBtn;

    /// <summary>
    /// The buy button and the countdown area always get opposite states, so the countdown takes the
    /// button's place while buying is unavailable.
    /// </summary>
    public void SetCanBuy(bool canBuy)
    {
        gobjBuyBtn.SetActiveEx(canBuy);
        gobjDaoJiShi.SetActiveEx(!canBuy);
    }

    public void SetLabHuoBiCount2(int count)
    {
        labHuoBiCount2.SetTextEx(count);
    }

    /// <summary>
    /// Same start sequence as the ad item: enable the tool, start it with the end time and optional
    /// callback, then activate its object.
    /// </summary>
    public void SetDaoJiShi(DateTime _endtime, Action _TimeUpDoCallBack = null)
    {
        daoJiShiTool.enabled = true;
        daoJiShiTool.StartRefreshDaoJiShi(_endtime, _TimeUpDoCallBack);
        daoJiShiTool.gameObject.SetActive(true);
    }
}
