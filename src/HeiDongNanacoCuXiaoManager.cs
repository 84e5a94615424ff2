/*
 * Sets up a page of HeiDongNewMeiZhouCuXiaoItemUIViewModel items. InitMeiZhouCuXiao binds each
 * item to its config by index, hands every item the caller's back-button action and starts a page
 * countdown toward GetNextDayOfWeekDate(Monday). ShowNanacoCuXiao stores a close callback,
 * refreshes every buy button and activates the page.
 */
using System;
using System.Collections.Generic;
using Stopwatch = System.Diagnostics.Stopwatch;
using UnityEngine;
using Newtonsoft.Json;


public class HeiDongNanacoCuXiaoManager : MonoBehaviour
{
    [SerializeField]
    List<HeiDongNewMeiZhouCuXiaoItemUIViewModel> MeiZhouCuXiaoList = null;

    [SerializeField]
    DaoJishiTool MeiZhouDaoJiShi = null;

    System.Action mOnCloseWindow = null;
    HeiDongDataManager dataManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetHeiDongDataManager();
        }
    }

    public void InitMeiZhouCuXiao(System.Action setBackBtnToCloseEvent)
    {
        List<HeiDongLimitCuXiaoConfig> configs = dataManager.GetMeiZhouCuXiaoConfigs();
        // configs[i] is read for every list entry, so the config list needs at least as many
        // entries as MeiZhouCuXiaoList.
        for (int i = 0; i < MeiZhouCuXiaoList.Count; i++)
        {
            HeiDongNewMeiZhouCuXiaoItemUIViewModel item = MeiZhouCuXiaoList[i];
            item.SetData(configs[i]);
            item.SetBackBtnToClosePage(setBackBtnToCloseEvent);
        }

        if (MeiZhouDaoJiShi != null)
        {
            MeiZhouDaoJiShi.enabled = true;
            // This call passes no expiry callback, unlike the limited fish page, whose countdown
            // closes the page.
            MeiZhouDaoJiShi.StartRefreshDaoJiShi(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetNextDayOfWeekDate(DayOfWeek.Monday));
            MeiZhouDaoJiShi.gameObject.SetActive(true);
        }
    }

    public void RefreshAllBuyBtn()
    {
        for (int i = 0; i < MeiZhouCuXiaoList.Count; i++)
        {
            MeiZhouCuXiaoList[i].RefreshBuyBtn();
        }
    }

    public void ShowNanacoCuXiao(System.Action onCloseWindow)
    {
        mOnCloseWindow = onCloseWindow;
        RefreshAllBuyBtn();
        ShowPage(true);
    }

    void CloseWindow()
    {
        mOnCloseWindow?.Invoke();
        ShowPage(false);
    }

    public void ShowPage(bool show)
    {
        gameObject.SetActive(show);
    }
}
