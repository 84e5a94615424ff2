/*
 * Button view whose SetDaoJiShi enables the countdown, starts it toward the end time with an
 * optional callback, and activates its GameObject.
 */
using System;
using UnityEngine;
using BrireRel;


public class HeiDongLimitFishCuXiaoBtnUIView : ViewBase
{
    [SerializeField]
    DaoJishiTool daoJiShiTool;

    public void SetDaoJiShi(DateTime _endtime, Action _TimeUpDoCallBack = null)
    {
        daoJiShiTool.enabled = true;
        daoJiShiTool.StartRefreshDaoJiShi(_endtime, _TimeUpDoCallBack);
        daoJiShiTool.gameObject.SetActive(true);

    }
}
