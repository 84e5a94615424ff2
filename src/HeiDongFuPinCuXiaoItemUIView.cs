/*
 * Weekly item view with a countdown, a currency label, and a buy button paired with a got marker.
 * The two are always set to opposite visibility.
 */
using BrireRel;
using System;
using UnityEngine;

public class HeiDongFuPinCuXiaoItemUIView : HuoDongSaleWithRMBUIView
{
    [SerializeField]
    DaoJishiTool daoJiShiTool;
    [SerializeField]
    UILabel labHuoBiCount;
    [SerializeField]
    GameObject gobjBuyBtn;
    [SerializeField]
    GameObject gobjGot;

    /// <summary>
    /// Enables the countdown component, starts it toward _endtime with the optional callback, then
    /// activates its GameObject.
    /// </summary>
    public void SetDaoJiShi(DateTime _endtime, Action _TimeUpDoCallBack = null)
    {
        daoJiShiTool.enabled = true;
        daoJiShiTool.StartRefreshDaoJiShi(_endtime, _TimeUpDoCallBack);
        daoJiShiTool.gameObject.SetActive(true);

    }

    public void SetLabHuoBiCount(int count)
    {
        labHuoBiCount.SetTextEx(count);
    }

    public void ShowGobjBuyBtn(bool show) {
        gobjBuyBtn.SetActive(show);
        gobjGot.SetActive(!show);
    }
}
