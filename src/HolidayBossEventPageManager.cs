/*
 * Runs an event page that switches between four sub-pages (boss, reward, model, sale) and owns
 * every popup layered over them, including a time-limited sale, the brown card window, a lucky
 * window and reward windows. Each popup registers its own close action through
 * AlneNorADManager.SetonClickAndBackBth, and each close path calls OnClosePopupWindow to hand that
 * slot back to DoHide, which destroys the page. Purchases and chest openings go through
 * OpenChestPlayingUI, which moves the page off-screen while the chest UI plays and restores it
 * before the caller's callback runs. A guide state machine keyed on GuideStepType moves forward
 * through guide-panel finish callbacks and tool clicks. Reward drops are queued and spawned one at
 * a time, and the coin label is animated as each one lands.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using BrireRel;
using UnityEngine;

public class HolidayBossEventPageManager : BrireRel.ViewBase,IHuoDongManager
{
    [SerializeField]private HolidayBossViewMode bossUiMode;
    [SerializeField]private HolidayBossSaleUIViewMode saleUiMode;
    [SerializeField]private HolidayBossModelPageViewMode modelUiMode;
    [SerializeField]private HolidayBossRewardViewMode rewardUiMode;

    [SerializeField]private HolidayBossYeQianLocalizationUIChanger YeQianLocalUIChanger;
    [SerializeField]private UILabel labCoinCount;
    [SerializeField]private Animator JuanZhouAnimator;
    [SerializeField]private GameObject gobjWanFaTipsWindow;//玩法提示窗口
    [SerializeField]private HolidayBossLuckyWindow gobjLuckyWindow;//幸运窗口
    [SerializeField]private HolidayBossTipsPopViewModel CurHolidayBossTipsPopVM;
    [SerializeField]private HolidayBossTimeLimitSaleWindow TimeLimitSaleWindow;//限时折扣窗口
    [SerializeField]private HolidayBossChestRewardWindowUIViewMode ChestRewardWindow;//宝箱窗口
    [SerializeField]private GameObject TimeLimitSaleButton; //限时折扣按钮
    [SerializeField]private DaoJishiTool DaoJishiTool; //倒计时
    [SerializeField]private GameObject gobjQuanFuTips;//全服皮肤提示
    [SerializeField]private ShineLikeADaimon Shine;//图标光
    [SerializeField]private GameObject GobjHuoBi;//控制币的开关
    [SerializeField]private BrownWindowUIViewModel brownWindow;//褐色名片
    [SerializeField]private GameObject brownLuckyTips;//褐色Tips
    [SerializeField]private Transform DiaoLuoRewardParent;//掉落奖励父节点
    [SerializeField]private HolidayBossDuiHuanPageUIViewModel DuiHuanWindow;//兑换窗口
    [SerializeField]private GameObject BrownButtonRedPoint;//褐色按钮红点
    [Header("背景颜色控制")]
    [SerializeField]private UIWidget JuanZhouBg;//卷轴底
    [SerializeField]private List<UIWidget> bgYunList;
    /// <summary>
    /// Holds the coin count shown in the label; DoInitialize subscribes labCoinCount to it, so
    /// every assignment to Value, including each DOTween step, rewrites the label text.
    /// </summary>
    private BindableProperty<int> mCoinCount = new BindableProperty<int>(true, 0);

    public HolidayBossServiceManager mDataService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetHolidayBossService(); }
    }

    private AudioService mAudioService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService(); }

    }
    /// <summary>
    /// The page's music key: OnEnterPage stops the UI music and loops this key, and DoHide stops it
    /// and starts the UI music again.
    /// </summary>
    public const string MarketBGM = "BGM_e50";

    /// <summary>
    /// Set by ShowHuoDong and invoked by DoHide after the page object is destroyed.
    /// </summary>
    private Action mOnCloseWindow;
    /// <summary>
    /// True while the guide runs; ShowLuckyWindow does nothing and OnGuideAttackBoss only reacts
    /// while it is set.
    /// </summary>
    private bool IsInGuide = false;

    /// <summary>
    /// The explicit values leave gaps, so the numbers run None=0, StartGuide=1, StartAttackGuide=2,
    /// ClickGuideMu=3, ClickGuideHuo=5, ClickGuideXuan=7, WaitBossDie=8, GetBombTool=9,
    /// FinishGetBombTool=10, ClickGuideAXuan=11, WaitBossDie2=12, EndGuide=13. The stored step is
    /// converted by number, and ShowGuideWindow sends the member name as a string, so changing a
    /// number or a name changes both.
    /// </summary>
    enum GuideStepType
    {
        None,
        StartGuide,//开始引导
        StartAttackGuide,//开始点击引导
        ClickGuideMu,//引导木
        ClickGuideHuo = 5,
        ClickGuideXuan = 7,
        WaitBossDie,//等待杀死Boss
        GetBombTool,//获得炸弹道具
        FinishGetBombTool,//完成获得炸弹道具引导
        ClickGuideAXuan,//点击引导壬
        WaitBossDie2,//等待杀死Boss
        EndGuide,//引导结束
    }


    private GuideStepType mCurGuideSet=GuideStepType.None;//进度分为直接跳转到最新状态，或继续更新进度

    /// <summary>
    /// Loads the step lazily from mDataService.GetXiaoBaiSte() while the cached value is None. A
    /// stored 0 maps back to None, so each read asks the service again until a setter stores a real
    /// step.
    /// </summary>
    private GuideStepType CurGuideSet {
        get
        {
            if (mCurGuideSet == GuideStepType.None)
            {
                mCurGuideSet = (GuideStepType)Enum.ToObject(typeof(GuideStepType),mDataService.GetXiaoBaiSte());
            }

            return mCurGuideSet;
        }
        set { mCurGuideSet = value; }
    }

    private HolidayBossYeQianUIView tempYeQianUI{get{return YeQianLocalUIChanger.Cur;}}

    /// <summary>
    /// Clears any drop items still animating, sets the coin label to the current count without a
    /// tween, and lets the reward page refresh its kill count.
    /// </summary>
    void OnDisable()
    {
        RecycleDiaoLuoReward();
        RefreshNewYearCoinCountLab(false);
        rewardUiMode.AllowRefreshQuanFuKillCountNow();
    }
    enum PageType
    {
        Reward,//奖励
        Boss,//击杀boss
        Model,//换装
        Sale//折扣
    }
    /// <summary>
    /// Passes this manager to each sub-page, and gives the exchange window the boss page's
    /// tool-list refresh and this page's tip popup as callbacks. Each sale item's buy button starts
    /// enabled only when that sale ID is not yet marked bought. The brown button red point stays on
    /// until OnClickBrownMingPian records the first click.
    /// </summary>
    protected override void DoInitialize()
    {
        modelUiMode.InitPage(this);
        rewardUiMode.InitPage(this);
        saleUiMode.InitPage(this);
        bossUiMode.InitPage(this);
        DuiHuanWindow.InitPage(this,bossUiMode.RefreshToolList, ShowSimpTips);
        
        #region 限时折扣，打包

        TimeLimitSaleWindow.Initialize();
        TimeLimitSaleWindow.SetRichSale(mDataService.RichHolidayBossSaleConfig,
            !mDataService.GetTimeLimitSaleIsBuy(mDataService.RichHolidayBossSaleConfig.SaleID), OnClickBuyTimeLimitSale);
        TimeLimitSaleWindow.SetPoorSale(mDataService.PoorHolidayBossSaleConfig,
            !mDataService.GetTimeLimitSaleIsBuy(mDataService.PoorHolidayBossSaleConfig.SaleID), OnClickBuyTimeLimitSale);

        #endregion

        #region 褐色名片

        brownWindow.Inite( );
        brownWindow.SetTouZi(mDataService.GetTouZiCost,OnClickTouZi);
        brownWindow.SetLuckyGift(mDataService.GetBrownLuckyConfigs(),OnBuySuccessLuckyChestGift);
        brownWindow.SetOnClickOpenChest(OpenLuckyChest);
        brownWindow.SetOnClickTips(OnClickBrownLuckyTips);

        #endregion

        gobjLuckyWindow.SetLowHair(mDataService.LowHair);
        gobjLuckyWindow.SetHightHair(mDataService.HightHair);
        gobjLuckyWindow.SortHair();
        gobjLuckyWindow.InitRoleModel();

        mCoinCount.AddEvent((x =>
        {
            labCoinCount.SetTextEx(x);
        }));
        BrownButtonRedPoint.SetActiveEx(!JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().GetIsClickHolidayBossBrownButton());
        
        bossUiMode.ShowChangeButton(true);
    }

    /// <summary>
    /// The close callback is stored before Initialize and DoShow run, so DoHide can call it from
    /// any later close.
    /// </summary>
    public void ShowHuoDong(Action onShowWindow, Action onCloseWindow)
    {
        mOnCloseWindow = onCloseWindow;
        Initialize();
        onShowWindow?.Invoke();
        DoShow();
    }

    /// <summary>
    /// OnClosePopupWindow runs before HideAllPopupWindow, so the back button already maps to DoHide
    /// when every popup is forced shut. OnEnterPage then starts the music and picks either the
    /// guide or the time-limited sale.
    /// </summary>
    public override void DoShow()
    {
        base.DoShow();

        ClickBossPage();
        
        mDataService.ActiveEvent();
        //新年活动页面第一次进入
        FlurryStatisticsGame.NianShouFirstEnter();
        
        //弹出框界面处理
        OnClosePopupWindow();
        HideAllPopupWindow();

        RefreshNewYearCoinCountLab(false);

        OnEnterPage();
    }

    void HideAllPopupWindow()
    {
#region 全部关闭
        gobjWanFaTipsWindow.SetActiveEx(false);
        gobjLuckyWindow.DoHide();
        CurHolidayBossTipsPopVM.HideView();
        TimeLimitSaleWindow.DoHide();
        TimeLimitSaleButton.SetActiveEx(false);
        ChestRewardWindow.HideView();
        gobjQuanFuTips.SetActiveEx(false);
        brownWindow.HideView();
        brownLuckyTips.SetActiveEx(false);
#endregion
       
    }

    /// <summary>
    /// While the boss page reports NeedStopChangePage the call returns without hiding anything, so
    /// the back button is ignored during that state. Otherwise the page destroys its own object and
    /// then runs the stored close callback, restores the UI music, posts the two home notifications
    /// and gives the back button back to the game.
    /// </summary>
    public override void DoHide()
    {
        if (bossUiMode.NeedStopChangePage)
        {
            return;
        }
        base.DoHide();
        Destroy(gameObject);
        mOnCloseWindow?.Invoke();
        mAudioService.StopBGM(MarketBGM);
        mAudioService.PlayUIBGM();
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH); //显示皇冠战力
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_UI_SHOW);

        AlneNorADManager.SetAndBackBthQuitGame();
    }
    /// <summary>
    /// Every popup close path ends here, so the back button maps to DoHide again once no popup is
    /// open.
    /// </summary>
    public void OnClosePopupWindow()
    {
        AlneNorADManager.SetonClickAndBackBth(DoHide);
    }
    
    /// <summary>
    /// The guide starts only when JinxServiceFactory.isOldGuide is false and
    /// ElmeTiaNeiHan.GetXiaoBaiAllWan reports the guide module unfinished. The time-limited sale is
    /// checked only on the branch that skips the guide.
    /// </summary>
    private void OnEnterPage()
    {
        mAudioService.StopUIBGM();
        mAudioService.PlayBGM(MarketBGM,1f,true);

        if (!JinxServiceFactory.isOldGuide
            &&!ElmeTiaNeiHan.GetXiaoBaiAllWan(mDataService.GetXiaoBaiModule()))
        {
            AlneNorADManager.SetIsInGuide(true);

            ShowGuide();
        }
        else
        {
            IsInGuide = false;
            AlneNorADManager.SetIsInGuide(false);
            RefreshLimitTimeSale();
        }

        bossUiMode.InitShowNianShouUI();
    }

    public void RefreshLimitTimeSale()
    {
        // Does nothing when the service has no end time, when the end time is not later than
        // server time, or when both sale packs are bought. The countdown's finish action hides the
        // sale button.
        if (mDataService.TryGetTimeLimitSaleEndTime(out DateTime EndTime))
        {

            // The value FaLaoHuHang.JieFaLaoChang returns goes into the single-argument DateTime
            // constructor, which reads it as ticks.
            var SvDateTime = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
            if (EndTime>SvDateTime&&!mIsBuyAll)
            {
               TimeLimitSaleWindow.SetDaoJiShi(EndTime);
               ShowTimeLimitSaleButton(true);
               DaoJishiTool.enabled = true;
               DaoJishiTool.StartRefreshDaoJiShi(EndTime,
                   ()=> { ShowTimeLimitSaleButton(false); });
               DaoJishiTool.gameObject.SetActive(true);
                // IsShowTimeLimitSale is static, so the sale window opens by itself at most once
                // per run of the app, even though each close destroys this page instance.
                if (!IsShowTimeLimitSale)
                {
                    IsShowTimeLimitSale = true;
                    ShowTimeLimitSaleWindow();
                }

            }
        }
    }

    public void ShowTimeLimitSaleButton(bool show)
    {
        TimeLimitSaleButton.SetActiveEx(show);
    }

    public void RefreshToolList()
    {
        bossUiMode.RefreshToolList();
    }

    public void ChangeBgYunColor(Color32 color)
    {
        foreach (var yun in bgYunList)
        {
            yun.color = color;
        }
    }

    public void ChangeJuanZhouBgColor(Color32 color)
    {
        if (JuanZhouBg != null)
        {
            JuanZhouBg.color = color;
        }
    }
    
    public void ChangeShineColor(Color32 color)
    {
        if (Shine != null)
        {
            Shine.SetShineColor(color);
        }
    }


    /// <summary>
    /// With a tween, DOTween moves mCoinCount from its current value to the new count over 0.05 s,
    /// and each step rewrites the label through the bound event. Without one, the count is set at
    /// once. Both paths then pass the count to the sale page's open-all cost.
    /// </summary>
    public void RefreshNewYearCoinCountLab(bool needTween)
    {
        int curCount = FaLaoHuHang.JieFaLaoZheng(mDataService.NaCC());
        if (needTween)
        {
            DOTween.To(() => mCoinCount.Value, (x) =>
            {
                mCoinCount.Value = x;
            }, curCount, 0.05F);
        }
        else
        {
            mCoinCount.Value = curCount;
        }
        saleUiMode.RefreshOpenAllCost(curCount);
    }

    /// <summary>
    /// Animates the label directly from befor to after and leaves mCoinCount unchanged. Drop
    /// animations call this when they finish.
    /// </summary>
    public void TweenNewYearCoinCountLab(int befor,int after)
    {
        labCoinCount.DONumber(befor, after, 0.05f);
        saleUiMode.RefreshOpenAllCost(FaLaoHuHang.JieFaLaoZheng(mDataService.NaCC()));
    }

    public void ClickWanFaTipsButton()
    {
        gobjWanFaTipsWindow.SetActiveEx(true);
        AlneNorADManager.SetonClickAndBackBth(HideWanFaTipsWindow);
    }

    void HideWanFaTipsWindow()
    {
        gobjWanFaTipsWindow.SetActiveEx(false);
        OnClosePopupWindow();
    }

    public void OnKillBoss()
    {
        rewardUiMode.RefreshCanGetRewardList();
        rewardUiMode.RefreshJinDu();
    }

    /// <summary>
    /// Suppressed during the guide so the window cannot cover the guide steps.
    /// </summary>
    public void ShowLuckyWindow(string normalGaiLv, string zhiZhenGaiLv)
    {
        if (IsInGuide)
        {
            return;
        }
        gobjLuckyWindow.SetNormalBaiFenBI(normalGaiLv);
        gobjLuckyWindow.SetZhiZhenBaiFenBi(zhiZhenGaiLv);
        gobjLuckyWindow.DoShow();
        AlneNorADManager.SetonClickAndBackBth(CloseLuckyWindow);
    }

    void CloseLuckyWindow()
    {
        gobjLuckyWindow.DoHide();
        OnClosePopupWindow();
    }
    
    /// <summary>
    /// 限时折扣打包窗口
    /// </summary>
    /// <param name="item"></param>
    void OnClickBuyTimeLimitSale(AbstHolidayBossSaleItem item)
    {
        // Both callbacks passed to YouDianDonxi can complete the purchase. The first accepts only
        // a message equal to the item's RealMoneyId. The second starts YouDianDonXiRMB, whose
        // callback accepts only when the local fee record exists and its goodsCode equals the
        // message. On a mismatch either path shows a ShowYouCHEATme notice with the ID and message
        // and grants nothing.
        JinxBillingService.SharedJinxBillingService.YouDianDonxi(item.CurConfig.RealMoneyId, (msg =>
        {
            if (msg!=item.CurConfig.RealMoneyId)
            {
                //充值异常
                GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao==="+item.CurConfig.RealMoneyId+"==="+msg);
                return;
            }
            FlurryStatisticsGame.GaoChengGGetReward(msg,"HolidayBossEventPageManager","OnClickBuyTimeLimitSale");
            OnBuySaleSuccess();
        }),(dianQuanMsg=>
        {
            JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(item.CurConfig.RealMoneyId, (msg =>
            {
                //拆分订单
                LocDBFeeCharging tempfee = LocDBFeeChargingOpt.instance.getFee(item.CurConfig.RealMoneyId);
                if (tempfee != null && tempfee.goodsCode.Equals(msg))
                {
                    FlurryStatisticsGame.GaoChengGGetReward(msg,"HolidayBossEventPageManager","OnClickBuyTimeLimitSale");
                    OnBuySaleSuccess();
                }
                else
                {
                    GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao==="+item.CurConfig.RealMoneyId +"==="+ msg);
                }
                
            }),null);
            FlurryStatisticsGame.PurchaseInfo(item.CurConfig.RealMoneyId,"HolidayBossEventPageManager","OnClickBuyTimeLimitSale");
        }));



        // Records the purchase and marks the sale ID bought before the chest UI opens. The
        // refreshes wait for the chest UI to close; among them, the buy button goes inactive
        // because the ID now reads as bought.
        void OnBuySaleSuccess()
        {
            mDataService.AddBuySaleTimes(item.CurConfig.SaleID);
            mDataService.SetTimeLimitSaleIsBuy(item.CurConfig.SaleID,true);
            OpenChestPlayingUI(item.CurConfig.SaleRewards, () =>
            {
                item.RefreshBuyButton(!mDataService.GetTimeLimitSaleIsBuy(item.CurConfig.SaleID));
                RefreshToolList();
                RefreshNewYearCoinCountLab(true);
                ShowSaleYeQianRedPoint(true);
                // The floating sale button is hidden only when this purchase completes both packs;
                // after one pack it stays visible.
                if (mIsBuyAll)
                {
                    ShowTimeLimitSaleButton(false);
                }
            },"HolidayBossEventPageManager","OnClickBuyTimeLimitSale");
        }
    }

    /// <summary>
    /// True only when both the rich and the poor sale IDs are marked bought.
    /// </summary>
    public bool mIsBuyAll => mDataService.GetTimeLimitSaleIsBuy(mDataService.RichHolidayBossSaleConfig.SaleID)
                             && mDataService.GetTimeLimitSaleIsBuy(mDataService.PoorHolidayBossSaleConfig.SaleID);

    static bool IsShowTimeLimitSale;
    void ShowTimeLimitSaleWindow()
    {
        TimeLimitSaleWindow.DoShow();
        AlneNorADManager.SetonClickAndBackBth(HideTimeLimitSaleWindow);
    }

    void HideTimeLimitSaleWindow()
    {
        TimeLimitSaleWindow.DoHide();
        OnClosePopupWindow();
    }


    /// <summary>
    /// When the chest window closes, the caller's callback runs first, then the tool list is
    /// refreshed and the back button is handed back to DoHide.
    /// </summary>
    public void ShowChestRewardWindow(Dictionary<string, JinxReward> rewards, Action onConfirmReward=null)
    {
        ChestRewardWindow.SetRewards(rewards);
        ChestRewardWindow.SetOnCloseWindow(() =>
        {
            onConfirmReward?.Invoke();
            RefreshToolList();
            OnClosePopupWindow();
        });
        ChestRewardWindow.ShowView();
    }

    public void ShowQuanFuTips()
    {
        gobjQuanFuTips.SetActiveEx(true);
        AlneNorADManager.SetonClickAndBackBth(CloseQuanFuTips);
    }

    void CloseQuanFuTips()
    {
        gobjQuanFuTips.SetActiveEx(false);
        OnClosePopupWindow();
    }

    void ShowGuide()
    {
        // Set before the guide panel opens so the lucky window stays suppressed and tool clicks
        // are routed to OnGuideAttackBoss.
        IsInGuide = true;
        ShowGuideWindow();
    }


    /// <summary>
    /// Holds at most one countdown; StartUpdateCD stops the previous one before starting a new one,
    /// so two callers never tick the same display.
    /// </summary>
    private Coroutine mUpdateCDCoroutine;
    public void StartUpdateCD(Action<string,float> onUpdate,Action onFinish)
    {
        if (mUpdateCDCoroutine != null) StopCoroutine(mUpdateCDCoroutine);
        mUpdateCDCoroutine = StartCoroutine(UpdateCD(onUpdate,onFinish));
    }

    /// <summary>
    /// Counts down 20 steps one second apart, passing the number and its share of 20: step 20 gives
    /// ("20", 1.0) and step 1 gives ("1", 0.05). It then sends ("", 0), waits 0.2 s and calls
    /// onFinish, about 20.2 s in all.
    /// </summary>
    IEnumerator UpdateCD(Action<string,float> onUpdate,Action onFinish)
    {
        int MaxTime = 20;
        for (int i = 20; i > 0; i--)
        {
            onUpdate.Invoke($"{i}",i/(float)MaxTime);

            yield return new WaitForSeconds(1F);
        }
        onUpdate.Invoke("", 0);
        yield return new WaitForSeconds(0.2F);
        onFinish.Invoke();
    }

    // 新手引导设置的面板结束回调
    private void GuideOnFinishCallBack()
    {
        // Runs when a guide panel closes and acts on the step being shown. The steps that need a
        // tool click (StartAttackGuide through ClickGuideXuan, and ClickGuideAXuan) only highlight
        // the tool; OnGuideAttackBoss advances them when it is tapped. The WaitBossDie steps
        // advance when the boss page reports its change finished.
        switch (CurGuideSet)
        {
            case GuideStepType.StartGuide:
                //开始新手引导，添加默认值
                var tempAddReward = FaLaoHuHang.JiaFaLao(1);
                {
                    mDataService.ZengT("C1",tempAddReward,"HolidayBossEventPageManager","GuideOnFinishCallBack");
                    mDataService.ZengT("C2",tempAddReward,"HolidayBossEventPageManager","GuideOnFinishCallBack");
                    mDataService.ZengT("C3",tempAddReward,"HolidayBossEventPageManager","GuideOnFinishCallBack");
                    mDataService.ZengT("C4",tempAddReward,"HolidayBossEventPageManager","GuideOnFinishCallBack");
                }
                RefreshToolList();
                
                    StartAttackGuide();
                break;
            case GuideStepType.StartAttackGuide: //点击攻击BOSS设置
                mC_Shui.ShowGuideQuanQuan(true);
                break;
            case GuideStepType.ClickGuideMu:
                mC_Mu.ShowGuideQuanQuan(true);
                break;
            case GuideStepType.ClickGuideHuo:
                mC_Huo.ShowGuideQuanQuan(true);
                break;
            case GuideStepType.ClickGuideXuan:
                mC_Xuan.ShowGuideQuanQuan(true);
                break;
            case GuideStepType.WaitBossDie:
                bossUiMode.SetOnFinishBossTuiChange(StartGetBombToolGuide);
                break;
                
            case GuideStepType.GetBombTool:
                // This call switches CurGuideSet to FinishGetBombTool and sets OnFinishGetBombTool
                // before the guide chest rewards are granted and shown.
                StartFinishGetBombToolGuide();
                foreach (KeyValuePair<string,JinxReward> pair in mDataService.GuideChestReward)
                {
                    mDataService.AddHuoDongReward(pair.Value.rewardType,FaLaoHuHang.JiaFaLao(pair.Value.rewardCount),"HolidayBossEventPageManager","GuideOnFinishCallBack");
                }
                ShowChestRewardWindow(mDataService.GuideChestReward,()=>
                {
                    // The callback is cleared after its first use, so confirming the chest window
                    // starts the ClickGuideAXuan step at most once.
                    if (OnFinishGetBombTool!=null)
                    {
                        OnFinishGetBombTool();
                        OnFinishGetBombTool = null;
                    }
                });
                break;
            case GuideStepType.FinishGetBombTool:
                // Advances here only if the chest window was already confirmed and the callback
                // cleared; otherwise confirming the chest window advances the guide.
                if (OnFinishGetBombTool==null)
                {
                    StartClickGuideAXuan();
                }
                break;
            case GuideStepType.ClickGuideAXuan:
                mA_Xuan.ShowGuideQuanQuan(true);
                break;
            case GuideStepType.WaitBossDie2:
                bossUiMode.SetOnFinishBossTuiChange(StartEndGuide);
                break;

            case GuideStepType.EndGuide:
                // Ends the guide locally and in AlneNorADManager, so the lucky window and normal
                // back-button handling return.
                IsInGuide = false;
                AlneNorADManager.SetIsInGuide(false);
                break;
       
        }
    }

    void ClickRewardPage()
    {
        StartChangePage(PageType.Reward);
    }

    void ClickBossPage()
    {
        StartChangePage(PageType.Boss);
    }

    void ClickChestPage()
    {
        StartChangePage(PageType.Model);
    }

    void ClickSalePage()
    {
        StartChangePage(PageType.Sale);
    }

    /// <summary>
    /// Ignored while the boss page reports NeedStopChangePage. Otherwise exactly one of the four
    /// pages and its tab are shown as active, and the currency bar appears only on the Boss and
    /// Sale pages.
    /// </summary>
    void StartChangePage(PageType pageType)
    {
        if (bossUiMode.NeedStopChangePage)
        {
            return;
        }
        bossUiMode.ShowPage(pageType==PageType.Boss);
        saleUiMode.ShowPage(pageType==PageType.Sale);
        modelUiMode.ShowPage(pageType==PageType.Model);
        rewardUiMode.ShowPage(pageType==PageType.Reward);
        
        tempYeQianUI.RefreshBossYeQianView(false, pageType==PageType.Boss);
        tempYeQianUI.RefreshSaleYeQianView(false, pageType == PageType.Sale);
        tempYeQianUI.RefreshModelYeQianView(false, pageType == PageType.Model);
        tempYeQianUI.RefreshRewardYeQianView(false, pageType == PageType.Reward);
        
        GobjHuoBi.SetActiveEx(pageType==PageType.Boss||pageType==PageType.Sale);
    }

    public void ShowSaleYeQianRedPoint(bool show)
    {
        tempYeQianUI.ShowSaleYeQianRedPoint(show);
    }
    public void ShowModelYeQianRedPoint(bool show)
    {
        tempYeQianUI.ShowModelYeQianRedPoint(show);
    }
    public void ShowRewardYeQianRedPoint(bool show)
    {
        tempYeQianUI.ShowRewardYeQianRedPoint(show);
    }
    /// <summary>
    /// Hides the popup before setting the text, so a tip that is already open is shown again with
    /// the new text.
    /// </summary>
    public void ShowSimpTips(string Tips)
    {
        CurHolidayBossTipsPopVM.HideView();
        CurHolidayBossTipsPopVM.SetTipsText(Tips);
        CurHolidayBossTipsPopVM.ShowView();
    }

    public void ShowSimpTipsByLocalKey(string localKey)
    {
        var tips = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(localKey);
        ShowSimpTips(tips);
    }

    //炸弹掉落动画
    class DiaoLuoPrefabConfig
    {
        /// <summary>
        /// Holds one queued drop: the reward to display and the coin counts the label animates
        /// between when the drop lands.
        /// </summary>
        public JinxReward Reward;
        public int BeforCount;
        public int AfterCount;
    }

    /// <summary>
    /// Drops wait here until DelayPlayDiaoLuoDongHua spawns them; mDiaoLuoIsRunning keeps a second
    /// coroutine from starting while one is draining the queue.
    /// </summary>
    private Queue<DiaoLuoPrefabConfig> mDiaoLuoPrefabConfig=new Queue<DiaoLuoPrefabConfig>();
    bool mDiaoLuoIsRunning=false;
    public void AddDiaoLuoItem(JinxReward Reward, int BeforCount, int AfterCount)
    {
        var innerConfig = new DiaoLuoPrefabConfig()
        {
            Reward = Reward,
            BeforCount = BeforCount,
            AfterCount = AfterCount
        };
        mDiaoLuoPrefabConfig.Enqueue(innerConfig);
        if (!mDiaoLuoIsRunning)
        {
            mDiaoLuoIsRunning = true;
            // Only the first drop of a burst starts the coroutine; later drops are picked up by
            // the loop that is already running.
            StartCoroutine("DelayPlayDiaoLuoDongHua");
        }

    }

   IEnumerator DelayPlayDiaoLuoDongHua()
    {
        // Spawns one drop every 0.05 s until the queue is empty: three drops added together appear
        // at about 0.05, 0.10 and 0.15 s.
        while (mDiaoLuoPrefabConfig.Count>0)
        {
            yield return new WaitForSeconds(0.05F);
            var tempConfig = mDiaoLuoPrefabConfig.Dequeue();
            DiaoLuoReward(tempConfig.Reward, tempConfig.BeforCount, tempConfig.AfterCount);
        }

        mDiaoLuoIsRunning = false;
    }

    void DiaoLuoReward(JinxReward reward,int beforCount,int afterCount)
    {
        // Each drop item comes from the object pool, is parented to DiaoLuoRewardParent with its
        // position, rotation and scale reset, and animates the coin label from beforCount to
        // afterCount when its animation ends.
        ObjectPool.DefaultObjectPool.GetObjectFromPool("BigEvent/JokerBossPre/DiaoLuoItem", (Action<GameObject>)((gobj) =>
        {
            var tempGObj = gobj;
            tempGObj.transform.parent = this.DiaoLuoRewardParent;
            tempGObj.transform.localPosition = new Vector3(0, 0, 0);
            tempGObj.transform.localEulerAngles = Vector3.zero;
            tempGObj.transform.localScale = Vector3.one;
            var tempAni = tempGObj.GetComponent<HolidayBossDiaoLuoItemAnimation>();
            tempAni.Initialize();
            tempAni.SetAttackRewardUI(reward);
            tempAni.SetOnFinishDongHua(this.TweenNewYearCoinCountLab, beforCount, afterCount);
            tempAni.PlayDiaoLuoDongHua();
        }));
    }

    void RecycleDiaoLuoReward()
    {
        // Walks the children from last to first so the remaining indices stay valid if recycling
        // detaches a child.
        for (var i = DiaoLuoRewardParent.childCount - 1; i >= 0; i--)
        {
            DiaoLuoRewardParent.GetChild(i).GetComponent<HolidayBossDiaoLuoItemAnimation>().RecycleSelf();
        }
        // Clears the running flag so the next AddDiaoLuoItem can start a fresh coroutine.
        mDiaoLuoIsRunning = false;
    }

    /// <summary>
    /// 根据总次数生成并返回概率内宝箱
    /// </summary>
    /// <param name="boomToolCount"></param>
    /// <returns></returns>
    public Dictionary<string, JinxReward> OpenChestGetBoomTool(int boomToolCount)
    {
        // Draws boomToolCount entries from the chest probability list, each picked by index
        // through RandomEx.ForLoopNext(0, count), and merges them by rewardType. For example,
        // draws A(2), B(1), A(2) give A:4 and B:1. A count of 0 returns an empty dictionary.
        Dictionary<string, JinxReward> boomToolRewards = new Dictionary<string, JinxReward>();

        var chestRewards = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRewardService()
            .GetChestProbability(mDataService.ChestName);
        var chestRewardCount = chestRewards.Count;
        for (int i = 0; i < boomToolCount; i++)
        {
            var curReward = chestRewards[RandomEx.ForLoopNext(0,chestRewardCount)];
            
            if (boomToolRewards.TryGetValue(curReward.rewardType, out JinxReward tempRandomReward))
            {
                tempRandomReward.rewardCount += curReward.rewardCount;
            }
            else
            {
                // The dictionary stores a new JinxReward built from the drawn entry, not the list
                // entry itself, so later += calls add to that new object.
                tempRandomReward = new JinxReward(curReward);//这里需要进行栈保留
                boomToolRewards.Add(curReward.rewardType, tempRandomReward);
            }
        }

        return boomToolRewards;
    }


    void OnClickBrownMingPian()
    {
        // The card's countdown is shown only while the investment is not yet made and the service
        // returns an end time; otherwise it is stopped.
        mDataService.StartTouZiDaoJiShi();
        brownWindow.SetOnCloseWindow(OnClosePopupWindow);
        brownWindow.SetYiTouZi(mDataService.GetYiTouZi());
        if (!mDataService.GetYiTouZi()&&mDataService.TryGetTouZiEndTime(out DateTime touziEndTime))
        {
            brownWindow.SetDaoJiShi(touziEndTime);
        }
        else
        {
            brownWindow.StopDaoJiShi();
        }
        brownWindow.SetLuckyChestCount(FaLaoHuHang.JieFaLaoZheng(mDataService.GetLuckyChestCount()));
        brownWindow.ShowView();
        mAudioService.PlaytAudio("KejiTaskIn",0.6F,false);
        // The first click turns off the red point and stores the click, so the point stays off on
        // later visits.
        if (!JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().GetIsClickHolidayBossBrownButton())
        {
            BrownButtonRedPoint.SetActiveEx(false);
            JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().SetIsClickHolidayBossBrownButton();
        }
        
    }
    /// <summary>
    /// Refuses a second investment with a popup. Otherwise it compares the cost with the current
    /// coin count (equal is enough), marks the investment made and grants GoodsId worth base plus
    /// extra: a base of 100 with an extra of 20 grants 120. When coins are short, a tip is shown
    /// instead.
    /// </summary>
    void OnClickTouZi()
    {
        if (mDataService.GetYiTouZi())
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup("yitouzi");
            return;
        }

        int touziCost = FaLaoHuHang.JieFaLaoZheng(mDataService.GetTouZiCost.TouZiCost);
        int hasCoinCount = FaLaoHuHang.JieFaLaoZheng(mDataService.NaCC());
        if (touziCost<=hasCoinCount)
        {
            mDataService.SetYiTouZi(true);
            int touziBase=FaLaoHuHang.JieFaLaoZheng(mDataService.GetTouZiCost.TouZiReturnBase);
            int touziExtra=FaLaoHuHang.JieFaLaoZheng(mDataService.GetTouZiCost.TouZiReturnExtra);
            JinxReward reward = new JinxReward()
            {
                rewardType=mDataService.GoodsId,
                rewardCount = touziBase + touziExtra
            };
            brownWindow.SetYiTouZi(mDataService.GetYiTouZi());
            brownWindow.StopDaoJiShi();
            
            OpenChestPlayingUI(reward,()=>
            {
                RefreshNewYearCoinCountLab(true);
            },"HolidayBossEventPageManager","OnClickTouZi");
        }
        else
        {
            ShowSimpTipsByLocalKey("OmegaChestBuzu");
        }
    }
    /// <summary>
    /// 购买礼包打开幸运宝箱
    /// </summary>
    /// <param name="config"></param>
    private void OnBuySuccessLuckyChestGift(BrownLuckyConfig config,string WoDeMingZi,string NiDeMingzi)
    {
        // The two name strings are forwarded to the chest UI's SetLaiYuan. After the chest UI
        // closes, the brown window's chest count is re-read from the service.
        OpenChestPlayingUI(config.ChestReward,()=>
        {
            brownWindow.SetLuckyChestCount(FaLaoHuHang.JieFaLaoZheng(mDataService.GetLuckyChestCount()));
        },WoDeMingZi,NiDeMingzi);
    }

    private void OpenLuckyChest(OpenChestMode mode)
    {

        int totalCount = FaLaoHuHang.JieFaLaoZheng(mDataService.GetLuckyChestCount());
        // Opens 1 chest by default, 10 for OpenTen and every chest for OpenAll.
        int count=1;
        switch (mode)
        {
            case OpenChestMode.OpenTen:
                count = 10;
                break;
            case OpenChestMode.OpenAll:
                count = totalCount;
                break;
        }
        string tempRandomBoomName = "RandomBoom";
        // Proceeds only when 0 < count <= total. With 7 chests, OpenTen asks for 10 and gets the
        // tip; OpenAll with 0 chests asks for 0 and also gets the tip.
        if (count>0&&count<=totalCount)
        {
            //重新生成道具进行奖励
            mDataService.AddLuckyChestCount(FaLaoHuHang.JiaFaLao(-count),"HolidayBossEventPageManager","OpenLuckyChest");
            brownWindow.SetLuckyChestCount(totalCount-count);
           Dictionary<string,JinxReward> tempMoTools=  OpenLuckyChestGetBoomTool(count);
           
            //判断奖励掉落
            if (tempMoTools.TryGetValue(tempRandomBoomName, out JinxReward tempRandomReward))
            {
                //本次砸蛋生成的1-2个随机道具
                var boomToolRewards = mDataService.GetluckyZhaDanRand(tempRandomReward.rewardCount);
                
                foreach (var pair in boomToolRewards)
                {
                    JinxServiceFactory.SharedJinxServiceFactory().GetJinxRewardService().CollectRewardPure(pair.Value,false,"HolidayBossEventPageManager","LuckyChest");
                }
                JinxHttpClien.SharedJinxHttpClien().SaveUserData();
                
                //剔除随机宝石奖池
                tempMoTools.Remove(tempRandomBoomName);
                //如果还有道具说明发奖励
                if (tempMoTools.Count>0)
                {
                    // Non-random rewards play in the chest UI first; the random tool window opens
                    // only after that UI closes, and the brown window returns when the tool window
                    // closes.
                    OpenChestPlayingUI(tempMoTools.ToList(x=>x.Value),()=>
                    {
                        //UI表现
                        brownWindow.HideView();
                        ShowChestRewardWindow(boomToolRewards,()=>
                        {
                            bossUiMode.RefreshToolList();
                            brownWindow.ShowView();
                        });
                        //完工后检测是否需要出发一些条件效果
                        SetCheckSkipBossOnClose();
                    },"HolidayBossEventPageManager","OpenLuckyChest");
                }
                else
                {
                    //UI表现
                    brownWindow.HideView();
                    ShowChestRewardWindow(boomToolRewards,()=>
                    {
                        bossUiMode.RefreshToolList();
                        brownWindow.ShowView();
                    });
                }
            }
            else
            {
                //直接发放道具奖励
                OpenChestPlayingUI(tempMoTools.ToList(x=>x.Value),()=>
                {
                    //完工后检测是否需要出发一些条件效果
                    SetCheckSkipBossOnClose();
                },"HolidayBossEventPageManager","OpenLuckyChest");
              
            }
        }
        else
        {
            ShowSimpTipsByLocalKey("LuckySuipianChestBuzu");
        }

        //按照随机百分比根据幸运砸蛋生成几个随机炸弹
        Dictionary<string,JinxReward> OpenLuckyChestGetBoomTool(int boomToolCount)
        {
            // Each draw picks a kill count from the lucky gift pool. It becomes 15 RandomBoom when
            // the count is 0 or less, when that boss level can be skipped, or when the current
            // FaLaoHuHang.JieFaLaoZheng(mDataService.NaSha()) value has already reached it.
            // Otherwise it becomes that milestone's reward. Example: a drawn 30 against a current
            // 12 (and not skippable) gives the milestone reward for 30, while a drawn 10 gives
            // RandomBoom 15. Two RandomBoom draws merge to 30.
            Dictionary<string, JinxReward> boomToolRewards = new Dictionary<string, JinxReward>();

            var luckGiftPool = mDataService.GetLuckGiftPool();
            var luckGiftPoolCount = luckGiftPool.Count;
            bool hasSkipBoss = false;
            for (int i = 0; i < boomToolCount; i++)
            {
                int jiShaCount = luckGiftPool[RandomEx.ForLoopNext(0,luckGiftPoolCount)];
                JinxReward curReward;
                if (jiShaCount <= 0 || mDataService.GetBossLevelCanSkip(jiShaCount)
                    || FaLaoHuHang.JieFaLaoZheng(mDataService.NaSha()) >= jiShaCount)
                {
                    curReward = new JinxReward()
                    {
                        rewardType = tempRandomBoomName,
                        rewardCount = 15
                    };
                }
                else
                {
                    var rewardConfig = mDataService.GetHolidayBossRewardConfigByJiShaCount(jiShaCount);
                    curReward = new JinxReward(rewardConfig.Reward);
                    // Skip-level and got-reward changes happen inside the loop, so later draws in
                    // the same call see whatever state these calls change.
                    mDataService.AddSkipBossLevel(rewardConfig.Cost);
                    mDataService.SetJinDuRewardIsGot(rewardConfig.ID, true);
                    hasSkipBoss = true;
                }

                if (boomToolRewards.TryGetValue(curReward.rewardType, out JinxReward tempReward))
                {
                    tempReward.rewardCount += curReward.rewardCount;
                }
                else
                {
                    boomToolRewards.Add(curReward.rewardType, curReward);
                }

                // Each drawn FD_yanying00 reward also adds one FD_yanying01 item of the same
                // suffix; if that key already exists, its count goes up by 1 instead.
                if (curReward.rewardType.StartsWith("FD_yanying00"))
                {
                    string pairRewardType = curReward.rewardType.Replace("FD_yanying00", "FD_yanying01");
                    curReward = new JinxReward()
                    {
                        rewardType = pairRewardType,
                        rewardCount = 1
                    };
                    if (!boomToolRewards.TryAdd(curReward.rewardType, curReward))
                    {
                        boomToolRewards[pairRewardType].rewardCount += 1;
                    }
                }
            }

            if (hasSkipBoss)
            {
                // The reward page is refreshed only when some draw claimed a milestone.
                rewardUiMode.RefreshCanGetRewardList();
            }

            return boomToolRewards;
        }

        // The boss page checks for a skip when the brown window closes. If the boss page is not
        // showing, the check is deferred through NeedCheckSkipOnShowing until it shows.
        void SetCheckSkipBossOnClose()
        {
            brownWindow.SetOnCloseWindowByBuyLuckySuccess(()=>
            {
                if (bossUiMode.IsShowing)
                {
                    bossUiMode.CheckNeedSkipBoss();
                }
                else
                {
                    bossUiMode.NeedCheckSkipOnShowing = true;
                }
            });
        }
    }

    void OnClickBrownLuckyTips()
    {
        brownLuckyTips.SetActiveEx(true);
    }

    void HideBrownLuckyTips()
    {
        brownLuckyTips.SetActiveEx(false);
        OnClosePopupWindow();
    }

    void ShowDuiHuanWindow()
    {
        DuiHuanWindow.ShowView(true);
    }

    #region 引导相关

    /// <summary>
    /// The guide's tool items; each registers itself through the setters below. OnGuideAttackBoss
    /// accepts clicks only from these five, and GuideOnFinishCallBack highlights them.
    /// </summary>
    private HolidayBossToolItemMode mC_Shui;
    private HolidayBossToolItemMode mC_Huo;
    private HolidayBossToolItemMode mC_Mu;
    private HolidayBossToolItemMode mC_Xuan;
    private HolidayBossToolItemMode mA_Xuan;

    public void SetGuideCShui( HolidayBossToolItemMode item)
    {
        mC_Shui = item;
    }
    public void SetGuideCHuo( HolidayBossToolItemMode item)
    {
        mC_Huo = item;
    }
    public void SetGuideCMu( HolidayBossToolItemMode item)
    {
        mC_Mu = item;
    }
    public void SetGuideCXuan( HolidayBossToolItemMode item)
    {
        mC_Xuan = item;
    }
    public void SetGuideAXuan( HolidayBossToolItemMode item)
    {
        mA_Xuan = item;
    }
    /// <summary>
    /// 获得指定Boss道具引导
    /// </summary>
    public void OnGuideAttackBoss( HolidayBossToolItemMode item)
    {
        // Only the five registered guide tools move the guide forward, and each tap hides its
        // highlight. ID A4 jumps to WaitBossDie2. The others follow the tap order Water
        // (ClickGuideMu), then Wood (ClickGuideHuo), then Fire (ClickGuideXuan), then Xuan
        // (WaitBossDie). Any other property leaves the step unchanged.
        if (!IsInGuide)
        {
            return;
        }

        if (!item.Equals(mC_Shui)&&!item.Equals(mC_Huo)&&!item.Equals(mC_Mu)
            &&!item.Equals(mC_Xuan)&&!item.Equals(mA_Xuan))
        {
            return;
        }
        item.ShowGuideQuanQuan(false);
        if (item.BombToolData.ID.Equals("A4"))
        {
            CurGuideSet = GuideStepType.WaitBossDie2;
            ShowGuideWindow();
            return;
        }
        else
        {
            switch (item.BombToolData.Property)
            {
                case BossProperty.Wood:
                    CurGuideSet = GuideStepType.ClickGuideHuo;
                    ShowGuideWindow();
                    break;
                case BossProperty.Water:
                    CurGuideSet = GuideStepType.ClickGuideMu;
                    ShowGuideWindow();

                    break;
                case BossProperty.Fire:
                    CurGuideSet = GuideStepType.ClickGuideXuan;
                    ShowGuideWindow();

                    break;
                case BossProperty.Xuan:
                    CurGuideSet = GuideStepType.WaitBossDie;
                    ShowGuideWindow();

                    break;
                default:
                    return;
            }
        }
    }

    void StartGetBombToolGuide()
    {
        CurGuideSet = GuideStepType.GetBombTool;
        ShowGuideWindow();
    }

    void StartEndGuide()
    {
        CurGuideSet = GuideStepType.EndGuide;
        ShowGuideWindow();
    }

    Action OnFinishGetBombTool;
    void StartFinishGetBombToolGuide()
    {
        OnFinishGetBombTool = StartClickGuideAXuan;
        CurGuideSet = GuideStepType.FinishGetBombTool;
        ShowGuideWindow();
    }

    void StartClickGuideAXuan()
    {
        CurGuideSet = GuideStepType.ClickGuideAXuan;
        ShowGuideWindow();
    }

    void StartAttackGuide()
    {
        CurGuideSet = GuideStepType.StartAttackGuide;
        ShowGuideWindow();
    }
    /// <summary>
    /// Sends the step's enum name as the guide key, with GuideOnFinishCallBack as the action to run
    /// when the panel finishes.
    /// </summary>
    public void ShowGuideWindow()
    {
        GuideStepInvoker.StartGuideByChangeEquip(mDataService.GetXiaoBaiModule(),CurGuideSet.ToString(),mDataService.GetJinxBlaBlaBlaModelInfo(),mDataService.GetBlaBlaDuiHuaName(),null,GuideOnFinishCallBack);
    }



    #endregion


    /// <summary>
    /// Holds the page's local position from before the first MoveOutWindow; it stays null until a
    /// chest UI is opened.
    /// </summary>
    private Nullable<Vector3> OriginalPos;

    /// <summary>
    /// The page is moved off-screen for the chest UI and moved back before the caller's callback
    /// runs, so that callback sees the page in place.
    /// </summary>
    public void OpenChestPlayingUI(List<JinxReward> rewards, Action CloseChestPlayingUICallBack, string WoDeMingZi, string NiDeMingzi)
    {
        MoveOutWindow();
        
        chestPlayingUIManager.chestPlayingUIManagerInstance.SetLaiYuan(WoDeMingZi,NiDeMingzi);
        chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(rewards, () =>
        {
            MoveBackWindow();
            CloseChestPlayingUICallBack?.Invoke();
        },way: GetRewardWay.HolidayBoss);
    }
    
    /// <summary>
    /// Same flow as the list overload, for a single reward, through ChestRwdShowNEWSetCloseChestCB.
    /// </summary>
    public void OpenChestPlayingUI(JinxReward reward, Action CloseChestPlayingUICallBack,string WoDeMingZi,string NiDeMingzi)
    {
        MoveOutWindow();
        
        chestPlayingUIManager.chestPlayingUIManagerInstance.SetLaiYuan(WoDeMingZi,NiDeMingzi);
        chestPlayingUIManager.chestPlayingUIManagerInstance
            .ChestRwdShowNEWSetCloseChestCB(reward, () =>
            {
                MoveBackWindow();
                CloseChestPlayingUICallBack?.Invoke();
            },RewardGetWay: GetRewardWay.HolidayBoss);
    }

    void MoveOutWindow()
    {
        // Only the first call records the position, so a second MoveOutWindow while already
        // off-screen does not save the 10000 offset as the original.
        if (!OriginalPos.HasValue)
        {
            //第一次记录原始位置
            OriginalPos = transform.localPosition;
        }
        transform.localPosition = new Vector3(10000, 0, 0);
    }

    void MoveBackWindow()
    {
        // Falls back to the origin if the page was never moved out.
        transform.localPosition = OriginalPos.HasValue ? OriginalPos.Value : Vector3.zero;
    }
}
