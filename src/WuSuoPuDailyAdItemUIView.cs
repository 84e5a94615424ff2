/*
 * Sale item view whose public methods each push one value into a serialized widget: a second count
 * label, a times label, a countdown, and show or hide toggles for a button and the countdown area.
 */
using System;
using BrireRel;
using UnityEngine;

public class WuSuoPuDailyAdItemUIView : WuSuoPuSaleItemUIViewBase
{
    [SerializeField]
    private UILabel labHuoBiCount2;

    [SerializeField]
    private UILabel labGuangGaoTimes;

    [SerializeField]
    private DaoJishiTool daoJiShiTool;

    [SerializeField]
    private GameObject gobjDaoJiShi;

    [SerializeField]
    private GameObject gobjAdBtn;

    public void ShowAdBtn(bool show)
    {
        gobjAdBtn.SetActiveEx(show);
    }

    public void ShowGobjDaoJiShi(bool show)
    {
        gobjDaoJiShi.SetActiveEx(show);
    }

    public void SetLabHuoBiCount2(int count)
    {
        labHuoBiCount2.SetTextEx(count);
    }

    /// <summary>
    /// Enables the tool before starting it and activates its object afterwards, so a countdown left
    /// disabled or hidden runs and shows again; the optional callback, null by default, is passed
    /// straight to StartRefreshDaoJiShi.
    /// </summary>
    public void SetDaoJiShi(DateTime _endtime, Action _TimeUpDoCallBack = null)
    {
        daoJiShiTool.enabled = true;
        daoJiShiTool.StartRefreshDaoJiShi(_endtime, _TimeUpDoCallBack);
        daoJiShiTool.gameObject.SetActive(true);
    }

    public void SetAdTimes(int times)
    {
        labGuangGaoTimes.SetTextEx(times);
    }
}
