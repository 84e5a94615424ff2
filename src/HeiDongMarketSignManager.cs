/*
 * Drives a daily sign-in panel. On init, each child item under listParent gets the config at the
 * same position and a claim state based on today's day index, the last signed day index, and
 * whether server time has reached the event end. Two countdowns then run. One fires just past the
 * next day boundary and recomputes every item's state. The other replaces the end-time label with
 * the end tip when the event closes. InitMarketSignManager must run first, because it builds the
 * item list that the day refresh walks.
 */
using System;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

public class HeiDongMarketSignManager : MonoBehaviour
{
    [SerializeField] private UILabel labEndTimeTips;
    [SerializeField] private GameObject gobjEndTips;
    [SerializeField] private DaoJishiToolNoLabel dayIndexDaoJishiTool;
    [SerializeField] private DaoJishiToolNoLabel endTimeDaoJishiTool;
    [SerializeField] private Transform listParent;
    /// <summary>
    /// Filled by InitItemList in child order. It stays null until InitMarketSignManager has run,
    /// and RefreshDayIndex iterates it.
    /// </summary>
    private List<HeiDongMarketSignUIViewModel> signItemList;

    private HeiDongDataManager dataManager
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetHeiDongDataManager(); }
    }

    /// <summary>
    /// Order matters: the item list must exist before the day countdown can fire RefreshDayIndex
    /// against it.
    /// </summary>
    public void InitMarketSignManager()
    {
        InitItemList();
        SetDayIndexDaoJiShi();
        SetEndTimeDaoJiShi();
    }

    private void InitItemList()
    {
        signItemList = new List<HeiDongMarketSignUIViewModel>();
        DateTime realDate = new DateTime(FaLaoHuHang.
            JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.
                GetCurSvDateTime()));
        DateTime endActiveTime = JinxServiceFactory.SharedJinxServiceFactory()
            .GetHuoDongService().EndActiveTime();
        // Equal ticks count as timed out, so the event is treated as over at the exact end
        // instant.
        bool isTimeOut = realDate.Ticks >= endActiveTime.Ticks;
        List<HeiDongMarketSignConfig> allHeiDongMarketSignConfigs = dataManager.GetHeiDongMarketSignConfigs();
        int todayIndex = dataManager.GetMarketSignTodayIndex();
        int lastTodayIndex = dataManager.GetMarketSignLastTodayIndex();

        // Child i is paired with config i, so the config list needs at least as many entries as
        // listParent has children.
        for (int i = 0; i < listParent.childCount; i++)
        {
            HeiDongMarketSignUIViewModel signItem =
                listParent.GetChild(i).GetComponent<HeiDongMarketSignUIViewModel>();
            signItem.SetMarketSignConfig(allHeiDongMarketSignConfigs[i]);
            signItem.SetItemState(lastTodayIndex, todayIndex, isTimeOut);
            signItemList.Add(signItem);
        }
    }

    /// <summary>
    /// Recomputes only the claim states; the configs bound in InitItemList are kept as they are.
    /// </summary>
    private void RefreshDayIndex()
    {
        DateTime realDate = new DateTime(FaLaoHuHang.
            JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.
                GetCurSvDateTime()));
        DateTime endActiveTime = JinxServiceFactory.SharedJinxServiceFactory()
            .GetHuoDongService().EndActiveTime();
        bool isTimeOut = realDate.Ticks >= endActiveTime.Ticks;
        int todayIndex = dataManager.GetMarketSignTodayIndex();
        int lastTodayIndex = dataManager.GetMarketSignLastTodayIndex();
        for (int i = 0; i < signItemList.Count; i++)
        {
            signItemList[i].SetItemState(lastTodayIndex, todayIndex, isTimeOut);
        }
    }

    private void SetDayIndexDaoJiShi()
    {
        if (dayIndexDaoJishiTool != null)
        {
            dayIndexDaoJishiTool.enabled = true;
            // The target is the next date plus one second, so the callback lands just past the day
            // boundary instead of exactly on it.
            dayIndexDaoJishiTool.StartRefreshDaoJiShi(
                JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetNextDate()
                    .AddSeconds(1), RefreshDayIndex);
            dayIndexDaoJishiTool.gameObject.SetActive(true);
        }
    }

    private void SetEndTimeDaoJiShi()
    {
        DateTime destinTime = dataManager.GetMarketSignEndTime();
        string jsonDate = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
            .GetLanguage("TimeOverLiWu_Now");
        // The localized format string receives the end time in the general "G" date-and-time
        // pattern of the current culture.
        labEndTimeTips.SetTextEx(string.Format(jsonDate, destinTime.ToString("G")));
        labEndTimeTips.SetActiveEx(true);
        // The end tip stays hidden while the event runs; OnHuoDongTimeOut swaps the two.
        gobjEndTips.SetActive(false);
        if (endTimeDaoJishiTool != null)
        {
            endTimeDaoJishiTool.enabled = true;
            endTimeDaoJishiTool.StartRefreshDaoJiShi(
                destinTime,
                OnHuoDongTimeOut);
            endTimeDaoJishiTool.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Only the tip visibility changes here; item states and red points are not recomputed on
    /// timeout.
    /// </summary>
    private void OnHuoDongTimeOut()
    {
        labEndTimeTips.SetActiveEx(false);
        gobjEndTips.SetActive(true);
    }
}
