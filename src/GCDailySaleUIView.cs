/*
 * Daily sale panel view that shows a second reward count, switches between the sold-out and buy
 * objects, and starts a countdown to an end time that can call back when it expires.
 */
using System;
using UnityEngine;
using BrireRel;

public class GCDailySaleUIView : GCSaleUIView 
{
    [SerializeField] GameObject gobjSoldOut;
    [SerializeField] GameObject gobjBuy;
    [SerializeField] UILabel labCount2;
    [SerializeField] DaoJishiTool DaoJiShi;

    public void SetLabCount2(string count)
    {
        labCount2.SetTextEx(count);
    }

    public void SetCanBuy(bool canBuy)
    {
        // The two objects always take opposite states, so only one of them shows.
        gobjSoldOut.SetActiveEx( !canBuy);
        gobjBuy.SetActiveEx( canBuy);
    }

    public void SetDaoJiShi(DateTime endTime, Action timeOutCallBack = null)
    {
        Debug.Log("endTime==="+endTime.ToString());
        DaoJiShi.enabled = true;
        DaoJiShi.StartRefreshDaoJiShi(endTime, timeOutCallBack);
        DaoJiShi.SetActiveEx(true);
    }
}
