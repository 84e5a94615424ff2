/*
 * Coordinates the factory production screen by activating and wiring its child view models and
 * managers. It forwards refresh calls to them. IniteShengChanManager must run first: it registers
 * the speed-up start and end callbacks that switch rainbow mode, plus the production-finished and
 * power-shortage callbacks. ShowShengChan then displays every part and syncs rainbow mode with the
 * current speed-up state. Rainbow mode switches the pool and list visuals, tells the caller, and
 * swaps the background music, tracked in the static CurMarketBGM. Each production cycle, collect
 * action or level-up refreshes pending coins, pool heights and the cached max flag that
 * HaveRedPoint returns.
 */
using System;
using BrireRel;
using UnityEngine;


public class GongChangShengChanManager : MonoBehaviour
{
    /// <summary>
    /// CurMarketBGM is static, so every instance shares one record of which track is playing;
    /// CheckBGM stops that name before playing another.
    /// </summary>
    public static string CurMarketBGM = "";

    [SerializeField] private GongChangShengChanTimeViewModel ShenChanTimeVM;

    [SerializeField] private GongChangDianLiangViewModel DianLiangVM;

    [SerializeField] private GongChangShengChanBiCountViewModel ShenChanBiVM;

    [SerializeField] private GongChangGuanZiListManager GuanZiListManager;

    [SerializeField] private GongChangChiZiModelManager ChiZiListManager;

    [SerializeField] private GongChangShengChanBuLangManager _BuLangModelManager;

    [SerializeField] private GongChangShengChanShouJiBthViewModel CurShouJiBthVM;

    [SerializeField] private GongChangShengChanTenButtonViewModel tenButton;


    private GongChangHDDataService CurGongChangData => JinxServiceFactory.SharedJinxServiceFactory()
        .GetCurGongChangHuodong();

    private Action OnClickShengChanGuide;

    private Action<int> OnClickShouJiLvShuiCallBack;

    private Action<bool> _ShenXianStateCallBack;

    private Action<string> ShowSimplePopupWindow;

    private Action _clickSkipBthDo;


    /// <summary>
    /// Set by RefreshBthMaxBthState and only read by HaveRedPoint. It stays false until the first
    /// refresh.
    /// </summary>
    private bool isMaxLvShui = false;

    #region 逻辑相关

    private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();

    public void IniteShengChanManager(Action<bool> ShenXianStateCallBack, Action<bool> onChangeTenState)
    {
        ShenChanTimeVM.gameObject.SetActiveEx(true);

        DianLiangVM.gameObject.SetActiveEx(true);

        ShenChanBiVM.gameObject.SetActiveEx(true);

        GuanZiListManager.gameObject.SetActiveEx(true);

        ChiZiListManager.gameObject.SetActiveEx(true);
        
        CurShouJiBthVM.gameObject.SetActiveEx(true);


   
        

        // Speed-up start turns rainbow mode on and speed-up end turns it off, through the BuLang
        // manager.
        SetStartJiaSuCallBack(() => { SetRainBowMode(true); });

        SetEndJiaSuCallBack(() => { SetRainBowMode(false); });

        SetOnChangeJiaSuBtnStateCallback();


        #region 产出倒计时

        SetShenChanTimeSuccessCB(ShengChanDownCallBack);

        #endregion


        #region 池子

        IniteChiZi();

        #endregion


        #region 布朗机

        IniteBuLang();

        #endregion

        #region 天鹅按钮

        InitTenBtn(onChangeTenState);

        #endregion


        #region 电量

        SetDianLiangVMSkipBthAciton();

        #endregion

        // Records the track playing now, so the first rainbow switch stops that track by name.
        CurMarketBGM = mAudioService.GetCurPlayingBgmName();

        // Assigned last, so any SetRainBowMode run before this line skips the state callback
        // through ?..
        _ShenXianStateCallBack = ShenXianStateCallBack;
    }

    /// <summary>
    /// Stores what to run when power is short. DianLiangBuZuCallback forwards to it, both from the
    /// power view's skip button and from a failed collect.
    /// </summary>
    public void SetDianLiangSkipBthAciton(Action SkipBthDo)
    {
        this._clickSkipBthDo = SkipBthDo;
    }

    /// <summary>
    /// CheckBuLangComing runs after the pool is shown, and its SetRainBowMode call then applies
    /// rainbow visuals to the already shown pools and list.
    /// </summary>
    public void ShowShengChan()
    {
        ShowDianLiang();


        #region 产出币

        ShowHuoBiCountUI();

        #endregion


        #region 官资数量

        ShowGuanZiList();

        #endregion


        #region 池子展示生产

        ShowChiZiMode();

        #endregion

        CheckBuLangComing();


        #region 产出时间

        ShowShengChanTimes();

        #endregion

        ShowShoujiBth();
    }


    /// <summary>
    /// Runs when a production cycle finishes. The splash particle plays only if the battle has not
    /// ended, then the pending coins, pool heights and max flag are refreshed.
    /// </summary>
    private void ShengChanDownCallBack()
    {
        ShowZhangShuiPartical();

        RefreshCurShengChanShowData();
    }

    /// <summary>
    /// RefreshBthMaxBthState comes last, so the red-point flag reflects the values just refreshed.
    /// </summary>
    private void RefreshCurShengChanShowData()
    {
        RefreshWaitGetDuiHuanBi();

        RefreshChiZiChangLiangValue(true);

        RefreshBthMaxBthState();
    }

    #region 建筑升级统一处理回调

    /// <summary>
    /// A pool level-up changes the pool type and the maximum capacity, and the pending coin display
    /// is refreshed after the new maximum is applied.
    /// </summary>
    public void JianZhuLevelUp_PoolDo()
    {
        RefreshCurShowChiZiType(true);

        WaitGetHuoBiCountLevelUpDo();
    }

    public void JianZhuLevelUp_ChanNengDo()
    {
        RefreshGuanZiList(true);
    }

    public void JianZhuLevelUp_DianChangDo()
    {
        DianLiangLevelUp();
    }

    #endregion

    /// <summary>
    /// Called from the speed-up callbacks and from CheckBuLangComing. It changes pool and list
    /// visuals, notifies the caller, then picks the music.
    /// </summary>
    private void SetRainBowMode(bool isRainBow)
    {
     

        SetChiZiRainBowState(isRainBow);

        ShowGuanZiListRainBowState(isRainBow);

        ShowGuanZiListRainBowState(isRainBow);


        _ShenXianStateCallBack?.Invoke((isRainBow));

        CheckBGM();

        void CheckBGM()
        {
            // An empty or null name is replaced with "BGM_UIJinx", so Equals below never runs on
            // null and StopBGM gets a real name.
            if (string.IsNullOrEmpty(CurMarketBGM))
            {
                CurMarketBGM = "BGM_UIJinx";
                }

            // The track changes only when it differs from the target, so repeated calls do not
            // restart it. Example: with "BGM_GongChang" playing and isRainBow true, it stops
            // "BGM_GongChang" and plays "BGM_GongChnagParty".
            if (isRainBow)
            {
                if (!CurMarketBGM.Equals("BGM_GongChnagParty"))
                {
                    mAudioService.StopBGM(CurMarketBGM);

                    CurMarketBGM = "BGM_GongChnagParty";

                    mAudioService.PlayBGM(CurMarketBGM, 1.0f, true, true);
                }
            }
            else
            {
                if (!CurMarketBGM.Equals("BGM_GongChang"))
                {
                    mAudioService.StopBGM(CurMarketBGM);

                    CurMarketBGM = "BGM_GongChang";

                    mAudioService.PlayBGM(CurMarketBGM, 1.0f, true, true);

                }
            }
        }
    }

    #endregion

    #region 产出剩余时间

    private void ShowShengChanTimes()
    {
        ShenChanTimeVM.ShowView(true);
    }

    private void SetShenChanTimeSuccessCB(Action CallBack)
    {
        ShenChanTimeVM.SetSuccessShengChanDo(CallBack);
    }

    #endregion

    #region 电量

    private void ShowDianLiang()
    {
        DianLiangVM.ShowView(true);
    }

    private void DianLiangLevelUp()
    {
        DianLiangVM.DianChangLeveUpRefresh();
    }

    private void SetDianLiangVMSkipBthAciton()
    {
        DianLiangVM.SetClickSkipBthDo(DianLiangBuZuCallback);
    }

    private void UseDianLiang(string useCount)
    {
        DianLiangVM.UsePower(useCount);
    }

    private void DianLiangBuZuCallback()
    {
        _clickSkipBthDo?.Invoke();
    }

    #endregion

    #region 生产币

    private void ShowHuoBiCountUI()
    {
        ShenChanBiVM.ShowView(true);
    }

    private void RefreshWaitGetDuiHuanBi()
    {
        ShenChanBiVM.RefreshWaitGetDuiHuanBi(true);
    }

    private void WaitGetHuoBiCountLevelUpDo()
    {
        ShenChanBiVM.LevelUpRefreshMaxRongLiang();

        RefreshWaitGetDuiHuanBi();
    }

    #endregion

    #region 官资区域

    private void ShowGuanZiList()
    {
        GuanZiListManager.ShowGuanZiList();
    }

    private void RefreshGuanZiList(bool isLevelUp)
    {
        GuanZiListManager.RefreshGuanZiList(isLevelUp);
    }

    private void ShowGuanZiListRainBowState(bool isRaiBow)
    {
        GuanZiListManager.ShowGuanZiListRainBowState(isRaiBow);
    }
    #endregion

    #region 池子

    private void IniteChiZi()
    {
        ChiZiListManager.IniteGongChangChiZiModelManager();
    }

    private void ShowChiZiMode()
    {
        ChiZiListManager.gameObject.SetActive(true);

        ChiZiListManager.ShowChizi();
    }

    private void RefreshChiZiChangLiangValue(bool NeedTween)
    {
        ChiZiListManager.RefreshChiZiChangLiangValue(NeedTween);
    }

    private void RefreshCurShowChiZiType(bool isShengJi)
    {
        ChiZiListManager.RefreshCurShowChiZiData(isShengJi);
    }

    private void SetChiZiRainBowState(bool isRainBow)
    {
        ChiZiListManager.ShowChiZiRainBowState(isRainBow);
    }
    
    private void ShowZhangShuiPartical()
    {
        // No splash particle plays once the battle has ended.
        if (!CurGongChangData.IsEndBattle())
        {
            ChiZiListManager.ShowZhangShuiPartical();
        }
    }


    #endregion

    private void ClickGetWaitCoinBth()
    {
        // A result of 0 or less means no more can be collected, so a popup shows and the guide
        // callback below is skipped.
        var CanShengChanLingqu = CurGongChangData.LessCanLingQuDuiHuanBi();

        if (CanShengChanLingqu <= 0)
        {
            ShowSimplePopupWindow?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                .GetLanguage("GongChangLvShuiShengChanMax"));

            return;
        }

        // Every 100 pending coins and 100 power make one collected unit, and any remainder under
        // 100 stays pending.
        var itemDuihuanCount = 100;

        // Example: if the reads give 350 pending coins, 250 power and a limit of 5, units =
        // 350/100 = 3, then min(3, 250/100 = 2) = 2, which is under 5. It spends 200 power, adds 2
        // coins to both coin totals, and removes 200 from pending, leaving 150.
        var CanLvShui = FaLaoHuHang.JieFaLaoZheng(CurGongChangData.GetWaitGetDuiHuanCoin()) / itemDuihuanCount;

        if (CanLvShui > 0)
        {
            // Values are read through FaLaoHuHang.JieFaLaoZheng and written back through JiaFaLao,
            // as the stores expect.
            var CanUselvShui = FaLaoHuHang.JieFaLaoZheng(CurGongChangData.GetCurDianLiang());

            CanLvShui = Math.Min(CanLvShui, CanUselvShui / itemDuihuanCount);

            if (CanLvShui > CanShengChanLingqu)
            {
                CanLvShui = CanShengChanLingqu;
            }

            if (CanLvShui > 0)
            {
                var itemCainBi = CanLvShui * itemDuihuanCount;

                var CanGetLvBi = FaLaoHuHang.JiaFaLao(CanLvShui);

                var CurItemCost = FaLaoHuHang.JiaFaLao(itemCainBi);

                UseDianLiang(CurItemCost);

                CurGongChangData.AddGongChangDuiHuanCoin(CanGetLvBi, "GongChangShengChanManager", "ClickGetWaitCoinBth", false);

                CurGongChangData.AddGongChangLingQuDuiHuanCoin(CanGetLvBi);

                CurGongChangData.AddGongChangWaitGetDuiHuanCoin(FaLaoHuHang.JiaFaLao(-itemCainBi), true);


                RefreshCurShengChanShowData();

                OnClickShouJiLvShuiCallBack?.Invoke(CanLvShui);
            }
            else
            {
                // There are enough pending coins for a unit but not enough power, so the
                // power-shortage action runs instead.
                DianLiangBuZuCallback();
            }
        }
        else
        {
            ShowSimplePopupWindow?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                .GetLanguage("GongChang_MeiYouLvShui"));
        }


        // Runs after a collect, after a power shortage and after the no-coins popup, but not after
        // the early return for the limit.
        OnClickShengChanGuide?.Invoke();
    }

    public void SetOnClickShengChanGuide(Action callBack)
    {
        this.OnClickShengChanGuide = callBack;
    }

    public void SetOnClickShouJiLvShuiCallBack(Action<int> callBack)
    {
        this.OnClickShouJiLvShuiCallBack = callBack;
    }

    #region 布朗机

    private void IniteBuLang()
    {
        _BuLangModelManager.IniteBuLangManager();
    }

    /// <summary>
    /// Pauses or resumes both the BuLang countdown and the Ten button countdown together.
    /// </summary>
    public void SetDaoJiShiIsPause(bool PisPause)
    {
        _BuLangModelManager.SetDaoJiShiIsPause(PisPause);

        tenButton.PauseDaoJiShi(PisPause);
    }

    /// <summary>
    /// While speed-up time remains, BuLang shows and rainbow mode is on. Otherwise, including when
    /// no end time is available, CanShowShenXian decides whether BuLang shows and rainbow mode is
    /// off. SetRainBowMode always runs, so each ShowShengChan resyncs visuals and music.
    /// </summary>
    private void CheckBuLangComing()
    {
        var isNowRainBownMode = false;
        
        if (CurGongChangData.GetShenXianJiaSuEndLeftTimes(out var CurTicks))
        {
            if (FaLaoHuHang.JieFaLaoChang(CurTicks) > 0)
            {
                _BuLangModelManager.ShowBuLang();

                isNowRainBownMode = true;
            }
            else
            {
                _BuLangModelManager.HideBuLang();

                CheckShenXianNeedComing();
            }
        }
        else
        {
            CheckShenXianNeedComing();
        }

        SetRainBowMode(isNowRainBownMode);
    }

    private void CheckShenXianNeedComing()
    {
        if (CurGongChangData.CanShowShenXian())
        {
            _BuLangModelManager.ShowBuLang();
        }
        else
        {
            _BuLangModelManager.HideBuLang();
        }
    }

    public void SetStartJiaSuCallBack(Action StartCallBack)
    {
        _BuLangModelManager.SetStartJiaSuCallBack(StartCallBack);
    }

    public void SetEndJiaSuCallBack(Action EndCallBack)
    {
        _BuLangModelManager.SetEndJiaSuCallBack(EndCallBack);
    }

    public void SetOnChangeJiaSuBtnStateCallback()
    {
        _BuLangModelManager.SetOnChangeJiaSuBtnStateCallback(OnChangeJiaSuBtnState);
    }

    #endregion


    #region 天鹅按钮

    private void InitTenBtn(Action<bool> onChangeTenState)
    {
        // Countdowns pause through the first action and resume through the second.
        // onChangeTenState is passed through to the caller unchanged.
        tenButton.InitTenBtn(() => { SetDaoJiShiIsPause(true); }, (() => { SetDaoJiShiIsPause(false); }),
            onChangeTenState);


        // Data is refreshed right away, so the button state is current before ShowShengChan.
        tenButton.AutoRefreshData();
    }

    /// <summary>
    /// The Ten button is refreshed when the speed-up button becomes available and hidden when it
    /// does not.
    /// </summary>
    private void OnChangeJiaSuBtnState(bool state)
    {
        if (state)
        {
            tenButton.AutoRefreshData();
        }
        else
        {
            tenButton.HideView();
        }
    }

    #endregion

    #region 收集按钮

    public void ShowShoujiBth()
    {
        CurShouJiBthVM.ShowView(true);
    }

    public void RefreshBthMaxBthState()
    {
        // Caches whether the collect button is at its max, and this cache becomes the red-point
        // answer.
        isMaxLvShui = CurShouJiBthVM.RefreshMaxCount();
    }
    
    public void ShowShengChanBtnGuide(bool show)
    {
        CurShouJiBthVM.ShowGuideBtn(show);
    }

    #endregion
    
    
    #region 红点

    public bool HaveRedPoint()
    {
        // Returns the cached flag. It is only as current as the last RefreshBthMaxBthState, which
        // runs on each production cycle and each successful collect.
        return isMaxLvShui;
    }

    

    #endregion


    public void SetShowSimplePopupWindow(Action<string> callBack)
    {
        this.ShowSimplePopupWindow = callBack;
    }
}
