/*
 * Drives the limited fish sale page. InitLimitFishCuXiao pairs each item view model with a config
 * and subscribes to sale end-time changes, which start a countdown that closes the page when it
 * runs out. ShowLimitFishCuXiao stores a close callback, refreshes every buy button and points the
 * back button at CloseWindow before showing the page. CloseWindow runs that callback and then
 * hides the page.
 */
using System;
using System.Collections.Generic;
using Stopwatch = System.Diagnostics.Stopwatch;
using UnityEngine;
using Newtonsoft.Json;


public class HeiDongLimitFishCuXiaoManager : MonoBehaviour
{
    [SerializeField]
    List<HeiDongLimitFishCuXiaoItemUIViewModel> LimitFishCuXiaoList = null;

    [SerializeField]
    DaoJishiTool LimitFishDaoJiShi = null;

    System.Action mOnCloseWindow = null;

    HeiDongDataManager dataManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetHeiDongDataManager();
        }
    }

    public void InitLimitFishCuXiao()
    {
        List<HeiDongLimitCuXiaoConfig> configs = dataManager.GetLimitFishCuXiaoConfigs();

        // Configs are matched by position, so the config list must hold at least as many entries
        // as LimitFishCuXiaoList, or configs[i] throws.
        for (int i = 0; i < LimitFishCuXiaoList.Count; i++)
        {
            HeiDongLimitFishCuXiaoItemUIViewModel item = LimitFishCuXiaoList[i];
            item.SetData(configs[i]);
            item.SetBackBtnToClosePage(SetBackBtnCallback);
        }

        HeiDongDataManager.RegisterLimitFishSaleEndTimeEvent(OnChangeSpecialSaleEndTime, -1, true);
    }

    private void OnDestroy()
    {
        // Removes the subscription made in InitLimitFishCuXiao, so this destroyed component stops
        // receiving end-time changes.
        HeiDongDataManager.UnregisterLimitFishSaleEndTimeEvent(OnChangeSpecialSaleEndTime);
    }

    private void SetBackBtnCallback()
    {
        QiXunADManager.SetonClickAndBackBth(CloseWindow);
    }

    void OnChangeSpecialSaleEndTime(long endTime)
    {
        if (LimitFishDaoJiShi != null)
        {
            LimitFishDaoJiShi.enabled = true;
            // The long is taken as DateTime ticks, and when the countdown expires it calls
            // CloseWindow.
            LimitFishDaoJiShi.StartRefreshDaoJiShi(new DateTime(endTime), CloseWindow);
            LimitFishDaoJiShi.gameObject.SetActive(true);
        }
    }

    public void RefreshAllBuyBtn()
    {
        for (int i = 0; i < LimitFishCuXiaoList.Count; i++)
        {
            LimitFishCuXiaoList[i].RefreshBuyBtn();
        }
    }

    public void ShowLimitFishCuXiao(System.Action onCloseWindow)
    {
        mOnCloseWindow = onCloseWindow;
        RefreshAllBuyBtn();
        SetBackBtnCallback();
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
