/*
 * Exposes setters for the holiday sign window's widgets: the unlock-progress title, label and
 * slider, a countdown, the grid of day slots, lock and red-dot markers on the two sign buttons,
 * and two make-up cost markers. The window view model drives every widget through these calls.
 * SignItemsParent hands it the grid's transform so it can clone, read and hide day slots.
 */
using UnityEngine;
using System;
using BrireRel;

public class HolidaySignWindowUIView : ViewBase
{
    #region 领取
    [SerializeField]
    private UILabel labRechargeAmountTitle;
    [SerializeField]
    private UILabel labRechargeAmount;
    [SerializeField]
    private UISlider sliRechargeAmount;
    #endregion


    [SerializeField]
    private DaoJishiTool daoJiShiTool;

    #region 签到箱子
    [SerializeField]
    private GameObject gobjClock;
    [SerializeField]
    private UIGrid signItemsParent;
    public Transform SignItemsParent { get { return signItemsParent.transform; } }
    [SerializeField]
    private GameObject gobjBigSignButtonLock;

    [SerializeField]
    private GameObject gobjNormalButtonRedPoint;
    [SerializeField]
    private GameObject gobjBigButtonRedPoint;
    #endregion

    [SerializeField]
    private GameObject NormaoBuQianCost;

    [SerializeField]
    private GameObject BigBuQianCost;


    public void SetRechargeTitle(string titleContent)
    {
        labRechargeAmountTitle.SetTextEx(titleContent);
    }

    public void SetRechargeAmount(string jinduContent)
    {
        labRechargeAmount.SetTextEx(jinduContent);
    }

    public void SetAmountJinDuSlider(float jindu)
    {
        sliRechargeAmount.SetValueEx(jindu);
    }
    
    /// <summary>
    /// The countdown component is enabled before it starts, so its updates can run. The window view
    /// model passes a callback that hides the clock and shows both make-up cost markers.
    /// </summary>
    public void SetDaoJiShi(DateTime endTime, Action timeOutCallBack)
    {
        daoJiShiTool.enabled = true;
        daoJiShiTool.StartRefreshDaoJiShi(endTime, timeOutCallBack);
        daoJiShiTool.SetActiveEx(true);
    }
    public void ShowClock(bool show)
    {
        gobjClock.SetActiveEx(show);
    }
    /// <summary>
    /// Setting repositionNow makes NGUI's UIGrid lay out its children again on its next update.
    /// This is needed after slots are cloned or hidden, so the grid has no gaps.
    /// </summary>
    public void SortSignList()
    {
        signItemsParent.repositionNow = true;
    }

    public void ShowBigSignButtonLock(bool show)
    {
        gobjBigSignButtonLock.SetActiveEx(show);
    }

    public void ShowNormalButtonRedPoint(bool show)
    {
        gobjNormalButtonRedPoint.SetActiveEx(show);
    }

    public void ShowBigButtonRedPoint(bool show)
    {
        gobjBigButtonRedPoint.SetActiveEx(show);
    }

    public void ShowNormalBuQian(bool show)
    {
        NormaoBuQianCost.SetActiveEx(show);
    }

    public void ShowBigBuQian(bool show)
    {
        BigBuQianCost.SetActiveEx(show);
    }
}
