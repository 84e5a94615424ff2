/*
 * Daily purchase view that adds a reward amount label, a buy button and a countdown to the shared
 * sale buttons inherited from JXDGSaleUIViewBase.
 */
using System;
using BrireRel;
using UnityEngine;

public class JXDGSaleDailyGouMaiUIView : JXDGSaleUIViewBase
{
    [CustomLabel("兑换币文本")]
    [SerializeField]
    UILabel JXDGDuiHuanBiShuLiang;

    [CustomLabel("机械帝国存钱罐倒计时文本")]
    [SerializeField]
    GameObject JXDGCunQianGuangDaoJiShi;

    [CustomLabel("机械帝国购买按钮")]
    [SerializeField]
    GameObject JXDGGouMaiBth;

    [SerializeField]
    DaoJishiTool JXDGDaoJiShiTool;

    /// <summary>
    /// The buy button and the countdown object are mutually exclusive: exactly one of them is
    /// active.
    /// </summary>
    public void SetBtnShow(bool canBuy)
    {
        JXDGGouMaiBth.SetActiveEx(canBuy);
        JXDGCunQianGuangDaoJiShi.SetActiveEx(!canBuy);
    }
    public void SetJXDGDuiHuanBiShuLiang(string DuiHuanBiShuLiang)
    {
        JXDGDuiHuanBiShuLiang.SetTextEx(DuiHuanBiShuLiang);
    }

    public void SetDaoJiShi(DateTime _endtime, Action _TimeUpDoCallBack = null)
    {
        // Enables the tool and activates its object along with starting it, so a countdown left
        // inactive both runs and shows.
        JXDGDaoJiShiTool.enabled = true;
        JXDGDaoJiShiTool.StartRefreshDaoJiShi(_endtime, _TimeUpDoCallBack);
        JXDGDaoJiShiTool.gameObject.SetActive(true);
    }
}
