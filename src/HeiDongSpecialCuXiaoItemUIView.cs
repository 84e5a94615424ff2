/*
 * A sale item view that adds a currency-count label and a countdown to the RMB sale view.
 */
using BrireRel;
using System;
using UnityEngine;

public class HeiDongSpecialCuXiaoItemUIView : HuoDongSaleWithRMBUIView
{
    [SerializeField]
    UILabel labHuoBiCount;

    [SerializeField]
    DaoJishiTool daoJiShiTool;

    /// <summary>
    /// Enables the tool, starts the countdown with the optional time-up callback, and activates its
    /// object.
    /// </summary>
    public void SetDaoJiShi(DateTime _endtime, Action _TimeUpDoCallBack = null)
    {
        this.daoJiShiTool.enabled = true;
        this.daoJiShiTool.StartRefreshDaoJiShi(_endtime, _TimeUpDoCallBack);
        this.daoJiShiTool.gameObject.SetActive(true);
    }

    public void SetLabHuoBiCount(int count)
    {
        labHuoBiCount.SetTextEx(count);
    }

}
