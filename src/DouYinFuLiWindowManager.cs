/*
 * Hosts three reward panels behind tab buttons and shows only one at a time. A BindableProperty
 * holds the selected WindowType, and tab clicks and both Show methods write to it. Its
 * ChangeWindow listener switches every panel and tab highlight together. Every panel is given
 * OnStartGetReward and OnGetRewardSuccess, so the whole manager hides while a reward page is up
 * and reappears afterwards.
 */
using BrireRel;
using System;
using UnityEngine;

public class DouYinFuLiWindowManager : WindowManagerBase
{
    [SerializeField]
    private DouYinFuLi_ZhuoMian gobjZhuoMianWin;

    [SerializeField]
    private DouYinFuLi_LuPing gobjLuPingWin;

    [SerializeField]
    private DouYinFuLi_SanBu gobjSanBuWin;

    [SerializeField]
    private UIGrid gobjYeQianPa;

    [SerializeField]
    private DouYinFuLiYeQian gobjSanBuBtn;

    [SerializeField]
    private DouYinFuLiYeQian gobjZhuoMianBtn;
    [SerializeField]
    private DouYinFuLiYeQian gobjLuPingBtn;

    /// <summary>
    /// Starts as ZhuoMian, and ChangeWindow is the listener added to it in Init.
    /// </summary>
    private BindableProperty<WindowType> mWindowType = new BindableProperty<WindowType>(true, WindowType.ZhuoMian);

    private bool isInit;
    /// <summary>
    /// The isInit guard makes tab click callbacks, red-point listeners and the ChangeWindow
    /// listener attach once, even though both Show methods call Init every time.
    /// </summary>
    private void Init()
    {
        if (isInit)
        {
            return;
        }
        isInit = true;
        gobjSanBuBtn.SetClickCB(ChangeToSanBuFuLi);
        DouYinFuLiDataManager.ShareSingleTon.RegisterTodaySanBuRewardIsGotEvent(gobjSanBuBtn.SetRewardIsGot);
        gobjZhuoMianBtn.SetClickCB(ChangeToZhuoMianFuLi);
        DouYinFuLiDataManager.ShareSingleTon.RegisterZhuoMianRewardIsGotEvent(gobjZhuoMianBtn.SetRewardIsGot);
        gobjLuPingBtn.SetClickCB(ChangeToLuPingFuLi);
        DouYinFuLiDataManager.ShareSingleTon.RegisterTodayLuPingRewardIsGotEvent(gobjLuPingBtn.SetRewardIsGot);

        mWindowType.AddEvent(ChangeWindow);
    }

    /// <summary>
    /// This is a single-panel entry. All three tabs are hidden and only the ZhuoMian panel is
    /// initialised. The caller's success callback runs before the manager reactivates itself.
    /// </summary>
    public void ShowZhuoMianWindow(Action onGetRewardSuccess, Action onCloseWindow)
    {
        Init();
        gobjSanBuBtn.SetActiveEx(false);
        gobjZhuoMianBtn.SetActiveEx(false);
        gobjLuPingBtn.SetActiveEx(false);
        // Requests the grid to re-lay out the tab row after the tab visibility changes above.
        gobjYeQianPa.repositionNow = true; 
        gobjZhuoMianWin.InitWindow(()=> {
            onGetRewardSuccess?.Invoke();
            OnGetRewardSuccess();
        }, OnStartGetReward);
        // Writing ZhuoMian here also switches back from a tab chosen during an earlier showing.
        mWindowType.Value = WindowType.ZhuoMian;
        base.ShowWindow(onCloseWindow);
    }

    public override void ShowWindow(Action onCloseWindow, params object[] args)
    {
        Init();
        // The SanBu and LuPing tabs appear only when the data manager's support flags are set,
        // while the ZhuoMian tab is always shown.
        gobjSanBuBtn.SetActiveEx(DouYinFuLiDataManager.IsSuppurCeBianLan);
        gobjZhuoMianBtn.SetActiveEx(true);
        gobjLuPingBtn.SetActiveEx(DouYinFuLiDataManager.IsSuppurLuPing);
        gobjYeQianPa.repositionNow = true;
        gobjZhuoMianWin.InitWindow(OnGetRewardSuccess, OnStartGetReward);
        gobjLuPingWin.InitWindow(OnGetRewardSuccess, OnStartGetReward);
        gobjSanBuWin.InitWindow(OnGetRewardSuccess, OnStartGetReward);
        mWindowType.Value = WindowType.ZhuoMian;
        base.ShowWindow(onCloseWindow, args);
    }

    public override void CloseWindow()
    {
        base.CloseWindow();
        // The base close runs first, and then the window is destroyed rather than hidden.
        Destroy(gameObject);
    }

    /// <summary>
    /// Every panel and tab compares against the same value. For example, LuPing shows only the
    /// LuPing panel and highlights only its tab, and the other two are hidden and unhighlighted.
    /// </summary>
    private void ChangeWindow(WindowType windowType)
    { 
        gobjZhuoMianWin.ShowWindow(windowType == WindowType.ZhuoMian);
        gobjZhuoMianBtn.SetYeQianOnChoose(windowType == WindowType.ZhuoMian);
        gobjLuPingWin.ShowWindow(windowType == WindowType.LuPing);
        gobjLuPingBtn.SetYeQianOnChoose(windowType == WindowType.LuPing);
        gobjSanBuWin.ShowWindow(windowType == WindowType.SanBu);
        gobjSanBuBtn.SetYeQianOnChoose(windowType == WindowType.SanBu);
    }

    private void ChangeToZhuoMianFuLi()
    {
        mWindowType.Value = WindowType.ZhuoMian;
    } 

    private void ChangeToLuPingFuLi()
    {
        mWindowType.Value = WindowType.LuPing;
    }

    private void ChangeToSanBuFuLi()
    {
        mWindowType.Value = WindowType.SanBu;
    }

    /// <summary>
    /// Hides the whole manager while a panel's reward page is shown, and OnGetRewardSuccess
    /// reactivates it from the page's callback.
    /// </summary>
    private void OnStartGetReward()
    {
        gameObject.SetActive(false);
    }

    private void OnGetRewardSuccess()
    {
        gameObject.SetActive(true);
    }

    private enum WindowType
    {
        ZhuoMian,
        LuPing,
        SanBu,
    }
}
