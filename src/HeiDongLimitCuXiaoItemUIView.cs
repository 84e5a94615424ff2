/*
 * Limited item view that swaps the buy button with the sold-out object and can run an optional
 * countdown.
 */
using BrireRel;
using System;
using UnityEngine;

public class HeiDongLimitCuXiaoItemUIView : HeiDongCuXiaoItemUIViewBase
{
    [SerializeField]
    GameObject gobjYiMaiChu;
    [SerializeField]
    GameObject gobjBuyBtn;
    [SerializeField]
    private DaoJishiToolNoLabel daoJiShiTool;

    /// <summary>
    /// The two objects always get opposite values, so only one of them is shown.
    /// </summary>
    public void SetCanBuy(bool canBuy) {
        gobjBuyBtn.SetActiveEx(canBuy);
        gobjYiMaiChu.SetActiveEx(!canBuy);
    }

    public void SetDaoJiShi(DateTime _endtime, Action _TimeUpDoCallBack = null)
    {
        // With no DaoJishiToolNoLabel assigned, the call does nothing and the callback never runs.
        if (daoJiShiTool != null) {
            daoJiShiTool.enabled = true;
            daoJiShiTool.StartRefreshDaoJiShi(_endtime, _TimeUpDoCallBack);
            daoJiShiTool.gameObject.SetActive(true);
        }
    }
}
