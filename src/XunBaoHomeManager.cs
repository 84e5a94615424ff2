/*
 * Builds and runs the home page of the treasure event. InitHomeManager hides the tips, keeps the
 * page's callbacks, then awaits the warehouse, the day, night and fever map prefabs, the skill
 * manager and the offline-earnings window before subscribing to the data manager. Map state events
 * choose the current map manager, and pause, guide, fever-purchase and ten-button callbacks are
 * forwarded to it. Fish rewards from online or offline idle time go to the warehouse and to every
 * map's backpack, and selling fish plays an effect whose end refreshes the coin count.
 * OnCloseEvent removes the subscriptions and closes each sub-manager.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BrireRel;
using UnityEngine;

public class XunBaoHomeManager : MonoBehaviour
{
    /// <summary>
    /// Looked up from the service factory on every access rather than stored.
    /// </summary>
    private XunBaoDataManager dataManager
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetXunBaoDataManager(); }
    }

    private Action mOnClickTipsBtn;
    private Action mShowHeiXiBaiWindow;
    private Action mOnAutoPopupLiXianWindow;
    private Action<Action> mShowBuyFeverWindow;

    /// <summary>
    /// The map manager now shown. It is null until the first map state event, which is why most
    /// callers use a null-conditional call.
    /// </summary>
    private IXunBaoDiTuManager curDiTuManager;
    bool mIsInGuide = false;

    bool mIsInHomePage = false;
    /// <summary>
    /// Counts fish-selling effects still playing: ShowSaleYuEffect raises it and OnFinishMaiYu
    /// lowers it. OnCloseEvent checks it so that effects cut off early still get their coins
    /// counted.
    /// </summary>
    int mMaiYuEffectCount = 0;

    /// <summary>
    /// Popping the offline-earnings window also needs the page on the home tab and no guide
    /// running. Otherwise rewards are applied without the window.
    /// </summary>
    bool canPopupLiXian = false;

    private XunBaoNormalDiTuManager BaiTianDiTuManager;
    private XunBaoNormalDiTuManager YeWanDiTuManager;
    private XunBaoFeverDiTuManager FeverDiTuManager;
    #region 界面元素
    // 三个地图parent
    [SerializeField]
    private Transform BaiTianDiTuParnet;

    [SerializeField]
    private Transform YeWanDiTuParnet;

    [SerializeField]
    private Transform FeverDiTuParnet;

    // 仓库manger
    [SerializeField]
    private XunBaoCangKuManager CangKuManager;

    [SerializeField]
    private XunBaoJiNengManager JiNengManager;

    [SerializeField]
    private Transform maiYuEffectParent;

    [SerializeField]
    private XunBaoLiXianShouYiManager guaJiShouYiWindow;

    [SerializeField]
    private GameObject gobjNotFishTips;

    [SerializeField]
    private GameObject gobjFishNotUnlockTips;

    [SerializeField]
    private GameObject gobjTipsBtnGuide;

    [SerializeField]
    private UIWidget adWingParent;
    [SerializeField]
    private XunBaoFeverTenButtonUIViewModel tenButton;
    #endregion


    #region 基础流程
    public async Task InitHomeManager(Action onCloseLiXianShouYiWindow, Action onClickTipsBtn, Action showHeiXiBaiWindow, Action onAutoPopupLiXianWindow, Action<Action> showBuyFeverWindow, Action onHuoBiBuZu)
    {
        guaJiShouYiWindow.gameObject.SetActive(false);
        gobjNotFishTips.gameObject.SetActive(false);
        gobjFishNotUnlockTips.gameObject.SetActive(false);
        gobjTipsBtnGuide.SetActive(false);

        mOnClickTipsBtn = onClickTipsBtn;
        mShowHeiXiBaiWindow = showHeiXiBaiWindow;
        mOnAutoPopupLiXianWindow = onAutoPopupLiXianWindow;
        mShowBuyFeverWindow = showBuyFeverWindow;
        canPopupLiXian = true;

        await InitAllManager(onCloseLiXianShouYiWindow,onHuoBiBuZu);

    }
    public void SetIsInGuide(bool isInGuide)
    {
        mIsInGuide = isInGuide;
    }
    /// <summary>
    /// Subscriptions come last so that a map state or idle-reward event finds the map managers
    /// already assigned by the awaited map loads.
    /// </summary>
    private async Task InitAllManager(Action onCloseLiXianShouYiWindow, Action onHuoBiBuZu)
    {
        InitCangKu();
        await InitDiTuManager();
        await InitJiNengManager(onHuoBiBuZu);
        InitLiXianShouYiWindow(onCloseLiXianShouYiWindow);
        
        dataManager.RegisterMapStateEvent(OnChangeXunBaoMapState);
        dataManager.RegisterZaiXianGuaJiAddReward(AddGuaJiReward);
        // Registered with this as the key, which OnCloseEvent uses to remove it.
        SingleTon<UIListenerData>.ShareSingleTon.GameisPause.AddEvent(this, PauseFun);
    }

   
    /// <summary>
    /// The page is hidden by moving it to local x 1000 instead of deactivating it. The ad wing
    /// timeout callback is registered only while the page is shown.
    /// </summary>
    public void ShowPage(bool show)
    {
        mIsInHomePage = show;

        if (show)
        {
            this.transform.SetLocalVector3_X(0);
            dataManager.CheckMapMode();//检查回来地图模式会不会变
            
            dataManager.RegisterOnTimeOutCallback(ShowHuoDongADWing);//当缓冲时间结束了才显示悬浮
        }
        else
        {
            this.transform.SetLocalVector3_X(1000);
            dataManager.UnregisterOnTimeOutCallback(ShowHuoDongADWing);
        }


    }
    /// <summary>
    /// Removes every subscription made in InitAllManager, plus the guide finish event added by
    /// RigisterGuideEvent.
    /// </summary>
    public void OnCloseEvent()
    {
        dataManager.UnregisterMapStateEvent(OnChangeXunBaoMapState);
        dataManager.UnregisterZaiXianGuaJiAddReward(AddGuaJiReward);
        dataManager.UnregisterOnGuideFinishEvent(OnGuideFinish);

        BaiTianDiTuManager.OnCloseEvent();
        YeWanDiTuManager.OnCloseEvent();
        FeverDiTuManager.OnCloseEvent();
        CangKuManager.OnCloseEvent();
        JiNengManager.OnCloseEvent();
        //计算实际收益
        if (mMaiYuEffectCount > 0)
        {
            // A non-zero count means some selling effects ended before OnFinishMaiYu could add
            // their coins.
            dataManager.CheckRealHeiMaoBiCount();
        }
        SingleTon<UIListenerData>.ShareSingleTon.GameisPause.RemoveEvent(this);
    }
    #endregion


    #region Tips按钮相关

    private void ShowJiNengTipsWindow()
    {
        mOnClickTipsBtn?.Invoke();
    }


    #endregion

    #region 特效相关
    private void PlayUpgradeTeXiao(Transform parent)
    {
        XunBaoJiNengShengJiEffect.StartShowEffect(parent);
    }
    #endregion


    #region 离线收益
    /// <summary>
    /// On resume, pending offline rewards are checked and the current map restarts its state. On
    /// pause, the offline window decides whether to close. PauseFun does the same for the game's
    /// own pause flag.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        if (!pauseStatus)
        {
            CheckLiXianShouYiWindow();
            curDiTuManager?.RestartZhuangTai();
        }
        else
        {
            guaJiShouYiWindow.CheckNeedCloseWindow();
        }

    }
    private void PauseFun(bool pauseStatus)
    {
        if (!pauseStatus)
        {
            CheckLiXianShouYiWindow();  
            curDiTuManager?.RestartZhuangTai();
        }
        else
        {
            guaJiShouYiWindow.CheckNeedCloseWindow();
        }
    }

    #endregion


    #region 黑猫白猫相关

    private void ClickShowHeiXiBaiWindow()
    {
        mShowHeiXiBaiWindow?.Invoke();
    }

    #endregion



    #region 地图相关
    /// <summary>
    /// The maps load one after another, and the ten button is wired only after all three exist,
    /// since its callbacks use them.
    /// </summary>
    private async Task InitDiTuManager()
    {
        //根据时间显示的三张地图
        await InitBaiTianDiTu();
        await InitYeWanDiTu();
        await InitFeverDiTu();

        // The first two callbacks pause and resume the current map around a fever ten-draw, each
        // only when the data manager's check returns true. The third sends ten mode to the day and
        // night maps and the warehouse, but not to the fever map.
        tenButton.InitTenBtn(
            () =>
            {
                //fever十连时暂停懒猫
                if (dataManager.PauseFeverGuaJi())
                {
                    curDiTuManager?.SetDiTuPause(true);
                }
            },
            () =>
            {
                //fever十连时暂停懒猫
                if (dataManager.CheckPauseFeverGuaJi())
                {
                    curDiTuManager?.SetDiTuPause(false);
                }
            },
            (bool isTenMode) =>
            {
                BaiTianDiTuManager.ChangeTenMode(isTenMode);
                YeWanDiTuManager.ChangeTenMode(isTenMode);
                CangKuManager.ChangeTenMode(isTenMode);
            }
            );
        tenButton.AutoRefreshData();
    }

    private async Task InitBaiTianDiTu()
    {
        // Each map is a prefab loaded as a child of its parent and kept inactive until a map state
        // selects it.
        BaiTianDiTuManager = await BaiTianDiTuParnet.AddChildEx<XunBaoNormalDiTuManager>("PrimitiveObjects/BigEvent/XunBao/~~AiNiLu--Morning");
        BaiTianDiTuManager.SetActiveEx(false);
        BaiTianDiTuManager.InitDiTuManager();
        // The day and night maps' refresh button opens the fever purchase window.
        BaiTianDiTuManager.SetOnClickRefreshBtnCallback(OnClickRefreshFeverBtn);
    }
    private async Task InitYeWanDiTu()
    {
        YeWanDiTuManager = await YeWanDiTuParnet.AddChildEx<XunBaoNormalDiTuManager>("PrimitiveObjects/BigEvent/XunBao/~~AiNiLu--Night"); ;
        YeWanDiTuManager.SetActiveEx(false);
        YeWanDiTuManager.InitDiTuManager();
        YeWanDiTuManager.SetOnClickRefreshBtnCallback(OnClickRefreshFeverBtn);
    }
    private async Task InitFeverDiTu()
    {
        FeverDiTuManager = await FeverDiTuParnet.AddChildEx<XunBaoFeverDiTuManager>("PrimitiveObjects/BigEvent/XunBao/~~AiNiLu--Fever"); ;
        FeverDiTuManager.SetActiveEx(false);
        FeverDiTuManager.InitDiTuManager();
    }
    /// <summary>
    /// Idle progress and the ten-button countdown pause while the fever purchase window is open.
    /// They resume from the window's close callback if CheckPauseFeverGuaJi allows it.
    /// </summary>
    private void OnClickRefreshFeverBtn()
    {
        //fever十连时暂停懒猫
        if (dataManager.PauseFeverGuaJi())
        {
            curDiTuManager?.SetDiTuPause(true);
            tenButton.PauseDaoJiShi(true);
        }
        mShowBuyFeverWindow?.Invoke(() =>
        {
            //fever十连时暂停懒猫
            if (dataManager.CheckPauseFeverGuaJi())
            {
                curDiTuManager?.SetDiTuPause(false);
                tenButton.PauseDaoJiShi(false);
            }
        });
    }
    public void PauseGuaJi(bool pause)
    {
        curDiTuManager?.SetDiTuPause(pause);
        tenButton.PauseDaoJiShi(pause);
    }

    /// <summary>
    /// The previous map is deactivated before switching, so only the newly chosen map is active.
    /// </summary>
    private void OnChangeXunBaoMapState(XunBaoMapState mapState)
    {
        if (curDiTuManager != null)
        {
            curDiTuManager.UnactiveDiTu();
        }

        switch (mapState)
        {
            case XunBaoMapState.BaiTian:
                curDiTuManager = BaiTianDiTuManager;
                OnExitFeverMode();
                break;
            case XunBaoMapState.YeWan:
                curDiTuManager = YeWanDiTuManager;
                OnExitFeverMode();
                break;
            case XunBaoMapState.Fever:
                curDiTuManager = FeverDiTuManager;
                OnEnterFeverMode();
                break;
        }

        if(curDiTuManager!=null)
            curDiTuManager.ActiveDiTu(PlayUpgradeTeXiao);

        void OnEnterFeverMode()
        {
            tenButton.SetFinishOnDaoJiShiCallback(null);
            tenButton.AutoRefreshData();
        }
        // When the ten button's state is set on leaving fever, the button hides after its
        // countdown finishes; otherwise it hides at once.
        void OnExitFeverMode()
        {
            if (tenButton.GetBtnState())
            {
                tenButton.SetFinishOnDaoJiShiCallback(() =>
                {
                    tenButton.HideView();
                });
            }
            else
            {
                tenButton.HideView();
            }
        }
    }

    /// <summary>
    /// 三个获得猫币的方法都变成添加放在背包的数量，自己的猫币数量由定时器统一刷新
    /// </summary>
    /// <param name="addCount">用于设值</param>
    private void AddBeiBaoValue(int addCount,int realAddCount)
    {
        // All three maps receive the amount, so whichever map shows next has the same backpack
        // value.
        BaiTianDiTuManager.AddBeiBaoValue(addCount, realAddCount);

        YeWanDiTuManager.AddBeiBaoValue(addCount, realAddCount);

        FeverDiTuManager.AddBeiBaoValue(addCount, realAddCount);
    }

    private void OnMaiChuYu(long maiChuCount)
    {
        BaiTianDiTuManager.OnMaiChuYu(maiChuCount);
        YeWanDiTuManager.OnMaiChuYu(maiChuCount);
        FeverDiTuManager.OnMaiChuYu(maiChuCount);
    }
    #endregion

    #region 仓库相关
    private void InitCangKu()
    {
        CangKuManager.InitCangKuManager(OnClickMaiYu,PlayUpgradeTeXiao);
    }
    /// <summary>
    /// Both tips are cleared first, so at most one shows. A locked fish shows the unlock tip and an
    /// empty stock shows the no-fish tip. Otherwise the selling effect plays and the maps are told
    /// how many fish were sold.
    /// </summary>
    private void OnClickMaiYu(bool isUnlock, long curCount, long totalDuiHuanBi, float shangYeJiaCheng,bool isTenMode)
    {
      
        gobjNotFishTips.SetActive(false);
        gobjFishNotUnlockTips.SetActive(false);
        if (isUnlock)
        {
            if (curCount > 0)
            {
                ShowSaleYuEffect(totalDuiHuanBi, shangYeJiaCheng,isTenMode);//显示卖鱼账户
                OnMaiChuYu(curCount);
            }
            else
            {
                gobjNotFishTips.SetActive(true);
            }
        }
        else
        {
            gobjFishNotUnlockTips.SetActive(true);
        }
    }
    private void ShowSaleYuEffect(long totalDuiHuanBi,float shangYeJiaCheng, bool isTenMode)
    {
        mMaiYuEffectCount++;
        XunBaoMaiYuEffect.ShowMaiYuEffect(maiYuEffectParent, totalDuiHuanBi, shangYeJiaCheng,isTenMode,OnFinishMaiYu);
    }

    /// <summary>
    /// Adds the sold coins when the effect ends and marks that effect as finished.
    /// </summary>
    private void OnFinishMaiYu(long addCount)
    {
        //计算收益
        dataManager.RefreshHeiMaoBiCount(true, addCount);
        mMaiYuEffectCount--;
    }
    #endregion


    #region 技能升级相关
    private async Task InitJiNengManager(Action onHuoBiBuZu)
    {
        await JiNengManager.InitJiNengManager(onHuoBiBuZu);
    }
    #endregion


    #region 离线收益相关
    private void InitLiXianShouYiWindow(Action onCloseLiXianShouYiWindow)
    {
        guaJiShouYiWindow.InitLiXianShouYiWindow(onCloseLiXianShouYiWindow);
    }

    public void CheckLiXianShouYiWindow()
    {
        // With or without the window, rewards pass through ComfirmLiXianGuaJiReward. It first
        // records the offline fish in bound data, then adds them the same way as online rewards.
        dataManager.CheckLiXianGuaJi(out long guaJiTime, out long guaJiCount, out List<XunBaoGuaJiReward> rewards);
        if (rewards.Count > 0)
        {
            if (mIsInHomePage && !mIsInGuide && canPopupLiXian)
            {
                mOnAutoPopupLiXianWindow?.Invoke();
                guaJiShouYiWindow.ShowLiXianShouYiWindow(rewards, guaJiTime, guaJiCount, ComfirmLiXianGuaJiReward);
            }
            else
            {
                ComfirmLiXianGuaJiReward(rewards);
            }
        }

        void ComfirmLiXianGuaJiReward(List<XunBaoGuaJiReward> addReward)
        {
            dataManager.AddLiXianYuCountToBindData();

            AddGuaJiReward(addReward);
        }
    }
    public void SetCanPopupLiXian(bool can)
    {
        canPopupLiXian = can;
    }
    #endregion


    #region 在线挂机收益相关

    /// <summary>
    /// Example: rewards (YuCount 3, RealAddYuCount 2) and (5, 4) tween 2 and 4 fish into the
    /// warehouse and pass totals 8 and 6 to the maps' backpacks.
    /// </summary>
    private void AddGuaJiReward(List<XunBaoGuaJiReward> addReward)
    {
        int addBeibao = 0;
        int realAddBeibao = 0;
        for (int i = 0; i < addReward.Count; i++)
        {
            var item = addReward[i];
            CangKuManager.TweenAddYuCount(item.YuId, item.RealAddYuCount);
            addBeibao += item.YuCount;
            realAddBeibao += item.RealAddYuCount;
        }
        AddBeiBaoValue(addBeibao, realAddBeibao);
    }
    #endregion


    #region 引导
    /// <summary>
    /// Calls curDiTuManager without a null check, so a map state must already have been set.
    /// </summary>
    public void RigisterGuideEvent()
    {
        dataManager.RegisterOnGuideFinishEvent(OnGuideFinish);
        curDiTuManager.RigisterGuideEvent();
        JiNengManager.RigisterGuideEvent();
        CangKuManager.RigisterGuideEvent();
    }
    /// <summary>
    /// Only the fish-selling guide step is handled: when it finishes, the tips button guide
    /// appears.
    /// </summary>
    private void OnGuideFinish(XunBaoEventGuideState guideState)
    {
        switch (guideState)
        {
            case XunBaoEventGuideState.GuideMaiYu:
                gobjTipsBtnGuide.SetActive(true);
                break;
        }


    }

    /// <summary>
    /// Opens the skill tips, hides the guide marker, stops listening for guide steps and advances
    /// the guide.
    /// </summary>
    private void OnClickGuide()
    {
        ShowJiNengTipsWindow();
        gobjTipsBtnGuide.SetActive(false);
        dataManager.UnregisterOnGuideFinishEvent(OnGuideFinish);
        dataManager.TrySetToNextGuide();
    }
    #endregion

    #region 活动广告悬浮窗
    /// <summary>
    /// Runs through the timeout callback registered in ShowPage and passes along the close action
    /// it receives.
    /// </summary>
    private void ShowHuoDongADWing(Action OnCloseADWing)
    {
        HuoDongAdWingUIViewModel.ShowHuoDongADWing(adWingParent,dataManager, OnCloseADWing);
    }
    #endregion
}
