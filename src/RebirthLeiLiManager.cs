/*
 * Drives a window that refreshes huiZhangVM with the current LeiLi data and shows three lists:
 * daily, normal and tiaoZhan. InitWindow gets each list's configs for the current game mode from
 * the data manager and rebuilds the lists. It must run before ShowWindow, whose layout uses the
 * list heights set during that rebuild. ShowWindow refreshes item progress, starts the daily
 * list's DaoJiShi and stacks the lists vertically. CanShowWindow is true when at least one list
 * has configs.
 */
using System;
using UnityEngine;
public class RebirthLeiLiManager : WindowManagerBase
{
    [SerializeField]
    private HuiZhangUIViewModel huiZhangVM;
    [SerializeField]
    private LeiLiBattleDailyRenWuLieBiao dailyRenWuLieBiao;
    [SerializeField]
    private LeiLiBattleNormalRenWuLieBiao normalRenWuLieBiao;
    [SerializeField]
    private LeiLiBattleTiaoZhanRenWuLieBiao tiaoZhanRenWuLieBiao;
    [SerializeField]
    private UIScrollView ScrollView;

    private LeiLiAllDataManager dataManager => JinxServiceFactory.SharedJinxServiceFactory().GetLeiLiDataManager();
    private GameStatisticsService CurGameStaticService => JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService();
    private GAMEPLAYMODE CurGamePlayMode => CurGameStaticService.GetStartGameMode();
    public override void ShowWindow(Action onCloseWindow, params object[] args)
    {
        base.ShowWindow(onCloseWindow, args);
        dailyRenWuLieBiao.RefreshRenWuUi();
        dailyRenWuLieBiao.StartDaoJiShi();
        normalRenWuLieBiao.RefreshRenWuUi();
        tiaoZhanRenWuLieBiao.RefreshRenWuUi();
        float curHeight = dailyRenWuLieBiao.GetPostionY();
        // Each list sits below the one before it by that list's height plus a 20 gap. For example,
        // daily at y 0 with height 320 puts normal at y -340.
        curHeight -= (dailyRenWuLieBiao.ListHeight + 20);
        normalRenWuLieBiao.SetPositionY(curHeight);
        curHeight -= (normalRenWuLieBiao.ListHeight + 20);
        tiaoZhanRenWuLieBiao.SetPositionY(curHeight);
        // Resets the scroll view after the lists have moved.
        ScrollView.ResetPosition();
    }

    public bool CanShowWindow()
    {
        return !dailyRenWuLieBiao.NeedHideList || !normalRenWuLieBiao.NeedHideList || !tiaoZhanRenWuLieBiao.NeedHideList;
    }

    public void InitWindow()
    {
        huiZhangVM.RefreshHuiZhangUi(dataManager.GetCurLeiLiData());

        // CloseWindow is passed as each list's item click callback. For lists built on
        // LeiLiBattleRenWuLieBiaoBase, clicking an item therefore closes this window.
        dailyRenWuLieBiao.SetRenWuList(dataManager.GetCurRenWuListBattleType(LeiLiRenWuType.Daily,CurGamePlayMode), CloseWindow);
        normalRenWuLieBiao.SetRenWuList(dataManager.GetCurRenWuListBattleType(LeiLiRenWuType.Normal, CurGamePlayMode), CloseWindow);
        tiaoZhanRenWuLieBiao.SetRenWuList(dataManager.GetCurRenWuListBattleType(LeiLiRenWuType.TiaoZhan, CurGamePlayMode), CloseWindow);

        dailyRenWuLieBiao.RefreshRenWuList();
        normalRenWuLieBiao.RefreshRenWuList();
        tiaoZhanRenWuLieBiao.RefreshRenWuList();
    }

    public override void CloseWindow()
    {
        base.CloseWindow();
        // Stops the DaoJiShi that ShowWindow started.
        dailyRenWuLieBiao.StopDaoJiShi();
    }
}
