/*
 * A button view that starts a countdown through its DaoJishiTool.
 */
using System;
using UnityEngine;

public class HeiDongSpecialCuXiaoBtnUIView : BrireRel.ViewBase
{
    [SerializeField]
    DaoJishiTool daoJiShiTool;


    /// <summary>
    /// Enables the tool and starts the countdown to _endtime with the optional time-up callback,
    /// then activates the tool's object.
    /// </summary>
    public void SetDaoJiShi(DateTime _endtime, Action _TimeUpDoCallBack = null)
    {
        this.daoJiShiTool.enabled = true;
        this.daoJiShiTool.StartRefreshDaoJiShi(_endtime, _TimeUpDoCallBack);
        this.daoJiShiTool.gameObject.SetActive(true);
    }

}
