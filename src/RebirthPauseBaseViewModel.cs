/*
 * Runs one panel that serves either as a pause menu or as a revive prompt, chosen by
 * SetisPauseOrRebirthWindow. Its buttons and gamepad presses go to callbacks the caller supplies
 * through IniteRebirthWindow and InitePauseWindowFun. In revive mode, showing the panel starts a
 * five-second countdown in Update that refreshes a label and a slider each frame and fires the
 * close callback when time runs out; the LeiLi window can freeze and resume that countdown.
 * Sub-windows for settings, ShouGan, diamond purchases and LeiLi are created under serialized
 * parent transforms on first use and reused after that.
 */
using System;
using DG.Tweening;
using BrireRel;
using UnityEngine;
using UnityEngine.UI;

public class RebirthPauseBaseViewModel : ViewModeBase<RebirthPauseView>
{
    /// <summary>
    /// Stored by the init methods and invoked with ?. so a callback that was never set makes its
    /// button do nothing.
    /// </summary>
    private Action _RebirthClickFun1, _RebirthClickFun2, _rGuaanBiCallBack, _pCQuitGame,_pCResuGame;

    protected bool startReduceTime = false;     // 是否可以开启倒计时
    /// <summary>
    /// Seconds elapsed in the revive countdown; only SetisPauseOrRebirthWindow(false) sets it back
    /// to 0.
    /// </summary>
    protected float reliveWaitTime = 0f;
    /// <summary>
    /// Countdown length in seconds; Update derives both the label and the slider fill from it.
    /// </summary>
    protected const float reliveWaitBaseTime = 5f;

    protected AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
    protected GameStatisticsService CurGameStaticService => JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService();
    protected GAMEPLAYMODE CurGamePlayMode => CurGameStaticService.GetStartGameMode();

    /// <summary>
    /// 当前是暂停界面还是复活界面
    /// </summary>
    private bool isPauseWindows;
    /// <summary>
    /// True only between OnAfterShowView and OnReadyHideView, so gamepad presses during the show
    /// and hide transitions are ignored.
    /// </summary>
    private bool canCheckInput;
    protected override void OnInite()
    {
        base.OnInite();
        // Start with a full slider and a label of 5, matching reliveWaitBaseTime, before the first
        // Update tick.
        SetRebirthDaoJiShi(1);
        SetDaoJiShiLab(5);

        if (ElmeTiaDSer.IsUnlockHuiZhang())
        {
            _huiZhangVM.RefreshHuiZhangUi(JinxServiceFactory.SharedJinxServiceFactory().GetLeiLiDataManager().GetCurLeiLiData());
            _huiZhangVM.ShowView();
        }
        else
        {
            _huiZhangVM.HideView();
        }
        // Binds the red-point flag to the view, so later writes to its Value switch the red point
        // on or off.
        mNeedShowHuiZhangRedPoint.AddEvent(mUIView.ShowHuiZhangRedPoint);
        
        // These are static events; OnDestroy removes the same handlers so a destroyed panel is no
        // longer called.
        GameControllerChecker.OnClickA += JoystickOnClickA;
        GameControllerChecker.OnClickB += JoystickOnClickB;
        GameControllerChecker.OnClickX += JoystickOnClickX;
        GameControllerChecker.OnClickY += JoystickOnClickY;
    }
    
    private void OnDestroy()
    {
        GameControllerChecker.OnClickA -= JoystickOnClickA;
        GameControllerChecker.OnClickB -= JoystickOnClickB;
        GameControllerChecker.OnClickX -= JoystickOnClickX;
        GameControllerChecker.OnClickY -= JoystickOnClickY;
    }

    private void JoystickOnClickA()
    {
        // A and B act only in revive mode, Y only in pause mode, and X in both.
        if (!canCheckInput || isPauseWindows)
        {
            return;
        }
        ClickRebirthBth1Fun();
    }
    
    private void JoystickOnClickB()
    {
        if (!canCheckInput || isPauseWindows)
        {
            return;
        }
        ClickRebirthBth2Fun();
    }

    private void JoystickOnClickY()
    {
        if (!canCheckInput || !isPauseWindows)
        {
            return;
        }
        ClickReduceGame();
    }
    
    /// <summary>
    /// X acts as the close button: it quits the battle in pause mode, and in revive mode it fires
    /// the same close callback as an expired countdown.
    /// </summary>
    private void JoystickOnClickX()
    {
        if (!canCheckInput)
        {
            return;
        }
        //暂停界面关闭就是退出
        if (isPauseWindows)
        {
            ClickQuitBattleGame();
        }
        else
        {
            ClickCloseRebirthWindows();
        }
    }
    protected void Update()
    {
        if (startReduceTime)
        {
            // The label is truncated, so at 0.5 s it reads (int)4.5 = 4, and at 1.3 s it reads 3
            // while the slider is 1 - 1.3/5 = 0.74; in the last second the label shows 0.
            reliveWaitTime += Player.dt;
            SetDaoJiShiLab((int)(reliveWaitBaseTime - reliveWaitTime));
            SetRebirthDaoJiShi(1.0f - reliveWaitTime / reliveWaitBaseTime);
            if (reliveWaitTime >= reliveWaitBaseTime)
            {
                // The flag is cleared before the callback so close fires only once, even if the
                // panel stays visible.
                startReduceTime = false;
                ClickCloseRebirthWindows();
            }
        }
    }

    protected override void OnReadyShowView()
    {
        if (!isPauseWindows)
        {
            OnReadyShowRebirthView();
        }

        // The red point shows only when the LeiLi window can open and the saved flag is still set;
        // mLeiLiWindow is read without a null check, so InitLeiLiWindow must have created it
        // before the panel is shown.
        mNeedShowHuiZhangRedPoint.Value = mLeiLiWindow.CanShowWindow()&& JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().GetNeedShowRebirthHuiZhangRedPoint();
    }

    protected override void OnReadyHideView()
    {
        base.OnReadyHideView();
        canCheckInput = false;
    }

    protected override void OnAfterShowView()
    {
        base.OnAfterShowView();
        canCheckInput = true;
    }
    
    /// <summary>
    /// 是否是暂停界面
    /// </summary>
    /// <param name="isPause"></param>
    public void SetisPauseOrRebirthWindow(bool isPause)
    {
        // Switching to revive mode stops and rewinds the countdown, which OnReadyShowRebirthView
        // starts again; switching to pause mode leaves the countdown state as it is.
        isPauseWindows=isPause;
        if (!isPause)
        {
            startReduceTime = false;
            reliveWaitTime = 0;
        }
        mUIView.SetCurisPauseOrRebirth(isPause);
    }

    public virtual void IniteRebirthPauseBaseViewModel(string CurModelName,bool isFever)
    {
        mUIView.SetCurModelName(CurModelName);
    }
    
    protected override void OnAfterHideView()
    {
        // The revive-only cleanup runs only if the panel is in revive mode when it finishes
        // hiding.
        if (!isPauseWindows)
        {
            OnAfterHideRebirthView();
        }
    }

    protected virtual void OnReadyShowRebirthView()
    {
        void JinxRebirthVoidPlay(int reliveCount)
        {
            // Counts 0 to 2 each pick a voice clip, and any other count falls back to the clip
            // used for 0.
            switch (reliveCount)
            {
                case 0:
                    mAudioService.PlayYuYin("c000_VO_wantDie",1);
                    break;
                case 1:
                    mAudioService.PlayYuYin("c000_VO_wantDie2",1);
                    break;
                case 2:
                    mAudioService.PlayYuYin("c000_VO_wantDie1",1);
                    break;
                default:
                    mAudioService.PlayYuYin("c000_VO_wantDie",1);
                    break;
            }
        }
        int GetRebirthTime()
        {
            var curtime = FaLaoHuHang.JieFaLaoZheng(CurGameStaticService.GetRebirthTimeInThisRound());
            // Any value outside the listed cases maps to 0, the same clip as case 9999.
            int curTypeInt = curtime switch
            {
                1111 => 1,// 1是普通,
                2222 => 2,// 2是复活
                3333 => 3,// 3是新手
                9999 => 0,//  "c000_VO_wantDie",
                _ => 0
            };
            return curTypeInt;
        }
        // A running countdown is not restarted here, and reliveWaitTime is not reset, so a
        // reopened prompt continues from its elapsed time unless the mode was set again.
        if (!isPauseWindows && !startReduceTime)
        {
            startReduceTime = true;
        }
        SetAndroidBackBtn();
        if (CurGamePlayMode==GAMEPLAYMODE.DARK||CurGamePlayMode==GAMEPLAYMODE.FEVER)
        {
            // Random.Range with int bounds excludes the maximum, so this yields 0, 1 or 2, one of
            // the three distinct clips.
            var curRanInt = UnityEngine.Random.Range(0, 3);
            JinxRebirthVoidPlay(curRanInt);
        }
        else
        {
            JinxRebirthVoidPlay(GetRebirthTime());
        }
        // A heartbeat loop starts at half volume, and the background music is also lowered to 0.5
        // while the prompt is up.
        mAudioService.PlayLoopAudio("SFX_Heartbeat", 0.5f);
        mAudioService.SetVolumeByName("BGM_Jinx", 0.5f);
        MyButton.isFreeze = false;
    }
    
    private void SetAndroidBackBtn()
    {
        // Set true when the revive view is shown or the LeiLi window closes, and false in
        // OnAfterHideRebirthView.
        QiXunADManager.SetisOpenChest(true);
    }

    protected virtual void OnAfterHideRebirthView()
    {
        startReduceTime = false;
        QiXunADManager.SetisOpenChest(false);
    }

    public virtual void IniteRebirthWindow(string RebirthTypeJiM,int CostZuanCount,Action GuanBiCallBack,Action ClickFun1,Action ClickFun2)
    {
        _rGuaanBiCallBack = GuanBiCallBack;
        _RebirthClickFun1 = ClickFun1;
        _RebirthClickFun2 = ClickFun2;
        mUIView.SetFuhuoBthType(RebirthTypeJiM);
        // The same CostZuanCount goes to both the ad-based and the plain diamond cost labels.
        mUIView.SetZuanShiADFuHuoCost(CostZuanCount);
        mUIView.SetZuanShiFuHuoCost(CostZuanCount);
    }

    /// <summary>
    /// 外部控制时间停顿
    /// </summary>
    /// <param name="isStart"></param>
    public void SetRebirthStartReduceTimeState(bool isStart)
    {
        // ClickHuiZhang and OnCloseLeiLiWindow use this to freeze and resume the countdown;
        // reliveWaitTime is untouched, so the countdown resumes where it stopped.
        startReduceTime = isStart;
    }

    #region Laber

    void SetRebirthDaoJiShi(float SliderValue)
    {
        mUIView.SetCurFuHuoDaoJiShiSliderValue(SliderValue);
    }

    void SetDaoJiShiLab(int Second)
    {
        mUIView.SetDaoJiShiLab(Second);
    }

    #endregion

    #region Rebirth Window

    void ClickRebirthBth1Fun()
    {
        _RebirthClickFun1?.Invoke();
    }

    void ClickRebirthBth2Fun()
    {
        _RebirthClickFun2?.Invoke();
    }

    void ClickCloseRebirthWindows()
    {
        _rGuaanBiCallBack?.Invoke();
    }

    #endregion

    #region PauseWindow

    private RebirthPauseSettingViewModel CurPuaseSettingVM;
    private VwDialogs4ShouGanControl _gobjShouGanWindow;

    public virtual void InitePauseWindowFun(Action cQuitGame,Action cResuGame)
    {
        _pCQuitGame = cQuitGame;
        _pCResuGame = cResuGame;
    }

    void ClickReduceGame()
    {
        _pCResuGame?.Invoke();
    }

    /// <summary>
    /// 结束并且退出战斗,只有暂停状态下存在
    /// </summary>
    void ClickQuitBattleGame()
    {
        _pCQuitGame?.Invoke();
    }

    /// <summary>
    /// 点击设置
    /// </summary>
    void ClickSetFunction()
    {
        // The panel hides first, and the settings window receives mUIView.DoShow so it can bring
        // the panel back when it closes.
        mUIView.DoHide();
        if (CurPuaseSettingVM == null)
        {
            // On the first call the window is created, initialised and shown from the load
            // callback; later calls only show the stored instance.
            _tranSettingWindowsParent.AddChildEx<RebirthPauseSettingViewModel>("UI/NewRebirth/Settinglist", (obj) =>
            {
                CurPuaseSettingVM = obj;
                CurPuaseSettingVM.IniteSettingWindows(mUIView.DoShow, ShowShouGan);
                CurPuaseSettingVM.ShowView();
            },false);
        }
        else
        {
            CurPuaseSettingVM.ShowView();
        }
    }

    void ShowShouGan()
    {
        if (_gobjShouGanWindow == null)
        {
            _tranShouGanWindowsParent.AddChildEx<VwDialogs4ShouGanControl>("UI/ShouGan", (obj) =>
            {
                _gobjShouGanWindow = obj;
                _gobjShouGanWindow.Init();
                // Settings is hidden while the ShouGan window is open, and OnCloseShouGanWindow
                // shows it again.
                CurPuaseSettingVM.HideView();
                _gobjShouGanWindow.ShowShowGanControl(OnCloseShouGanWindow);
            },false);
        }
        else
        {
            CurPuaseSettingVM.HideView();
            _gobjShouGanWindow.ShowShowGanControl(OnCloseShouGanWindow);
        }
    }

    /// <summary>
    /// 关掉后显示当运行设置ui
    /// </summary>
    void OnCloseShouGanWindow()
    {
        CurPuaseSettingVM.ShowView();
        SetAndBackToResume();

    }
    void SetAndBackToResume()
    {
        // After returning from ShouGan, the settings window's ClosePage is registered as the
        // handler for the back button.
        QiXunADManager.SetonClickAndBackBth(CurPuaseSettingVM.ClosePage);
    }

    #endregion

    #region 复活页面购买钻石页面

    private RebirthPauseDaliyDamondViewModel RebirthDailyDiamondVM;
    private RebirthPauseNormalDamondViewModel RebirthNormalDiamond;

    public void IniteBuyDailyDianmondAndShow(Action BuyDiamondSuccessCallBack,Action BuyDiamondFailCallBack)
    {
        if (RebirthDailyDiamondVM == null)
        {
            _tranRebirthDailyDiamondParent.AddChildEx<RebirthPauseDaliyDamondViewModel>("UI/NewRebirth/DiamondDaliy",
                (_gobjBuyDaily) =>
                {
                    // Moves the popup to z = -1000 relative to its parent.
                    _gobjBuyDaily.transform.localPosition = new Vector3(0,0,-1000);
                    RebirthDailyDiamondVM = _gobjBuyDaily;
                    RebirthDailyDiamondVM.IniteDiamondOnclickCallBack(BuyDiamondSuccessCallBack, BuyDiamondFailCallBack);
                    RebirthDailyDiamondVM.ShowView();
                },false);
        }
        else
        {
            // The instance is reused, but the callbacks are rebound on every call so the latest
            // caller's success and failure handlers run.
            RebirthDailyDiamondVM.IniteDiamondOnclickCallBack(BuyDiamondSuccessCallBack, BuyDiamondFailCallBack);
            RebirthDailyDiamondVM.ShowView();
        }
    }
    public void IniteBuyDiamondSaleAndShow(int NeedDianmondCount, Action BuyDiamondSuccessCallBack,Action BuyDiamondFailCallBack)
    {
        if (RebirthNormalDiamond == null)
        {
            _tranRebirthNormalDiamondParent.AddChildEx<RebirthPauseNormalDamondViewModel>("UI/NewRebirth/DiamondNormal",
                (_gobjBuyNormalDiamond) =>
                {
                    _gobjBuyNormalDiamond.transform.localPosition = new Vector3(0,0,-1000);
                    RebirthNormalDiamond = _gobjBuyNormalDiamond;
                    // The required diamond count is applied again on each call, both on creation
                    // and on reuse.
                    RebirthNormalDiamond.IniteNomarlDiamond(NeedDianmondCount, BuyDiamondSuccessCallBack, BuyDiamondFailCallBack);
                    RebirthNormalDiamond.ShowView();
                },false);
        }
        else
        {
            RebirthNormalDiamond.IniteNomarlDiamond(NeedDianmondCount, BuyDiamondSuccessCallBack, BuyDiamondFailCallBack);
            RebirthNormalDiamond.ShowView();
        }
    }

    public void HideDiamondPage()
    {
        // Each purchase page is hidden only if it has already been created; calling this before
        // either exists does nothing.
        if (RebirthNormalDiamond != null)
        {
            RebirthNormalDiamond.HideView();
        }
        if (RebirthDailyDiamondVM != null)
        {
            RebirthDailyDiamondVM.HideView();
        }
    }
    #endregion

    #region 雷厉的勋章页面
    [SerializeField]
    private Transform _tranRebirthDailyDiamondParent, _tranRebirthNormalDiamondParent, _tranSettingWindowsParent, _tranShouGanWindowsParent, _tranHuiZhangWindowsParent;
    [SerializeField]
    private HuiZhangUIViewModel _huiZhangVM;
    private RebirthLeiLiManager mLeiLiWindow;
    /// <summary>
    /// Starts as true, but OnReadyShowView overwrites it every time the panel is shown.
    /// </summary>
    BindableProperty<bool> mNeedShowHuiZhangRedPoint = new BindableProperty<bool>(true);
    public void InitLeiLiWindow()
    {
        _tranHuiZhangWindowsParent.AddChildEx<RebirthLeiLiManager>("UI/NewRebirth/ReBirthHuiZhang", (gobj) =>
        {
            gobj.transform.localPosition = new Vector3(0,0,-1000);
            mLeiLiWindow = gobj;
            mLeiLiWindow.InitWindow();
            // The window object is made active while its content stays hidden; ClickHuiZhang opens
            // it later through ShowWindow.
            mLeiLiWindow.SetActiveEx(true);
            mLeiLiWindow.ShowGobjWindow(false);
        },false);
    }

    public void HideLeiLiWindow()
    {
        if (mLeiLiWindow != null)
        {
            mLeiLiWindow.ShowGobjWindow(false);
        }
    }
    /// <summary>
    /// 点击勋章
    /// </summary>
    void ClickHuiZhang()
    {
        // If the window cannot open, a localized popup appears instead and the countdown keeps
        // running.
        if (mLeiLiWindow.CanShowWindow())
        {
            if (!isPauseWindows)
            {
                SetRebirthStartReduceTimeState(false);
            }
            // The saved flag is cleared the first time the window opens, and the binding is
            // updated so the red point disappears at once.
            if (JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().GetNeedShowRebirthHuiZhangRedPoint())
            {
                JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().SetNeedShowRebirthHuiZhangRedPoint(false);
                mNeedShowHuiZhangRedPoint.Value = false;
            }
            mUIView.DoHide();
            mLeiLiWindow.ShowWindow(OnCloseLeiLiWindow);
        }
        else
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("BattleNotRenWuTips");
        }
    }

    /// <summary>
    /// 雷厉关闭
    /// </summary>
    void OnCloseLeiLiWindow()
    {
        if (!isPauseWindows)
        {
           // The countdown resumes only in revive mode; the panel is shown again and the
           // back-button flag is set back to true.
           SetRebirthStartReduceTimeState(true);
        }
        mUIView.DoShow();
        SetAndroidBackBtn();
    }

    #endregion
}
