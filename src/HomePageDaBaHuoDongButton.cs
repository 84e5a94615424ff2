/*
 * Drives one home-page activity button whose data comes from either the current or the previous
 * limited-currency event, chosen by isLastEvent. Every data read goes back through the shared
 * service factory, so values are fetched fresh on each access rather than cached. Unlock and close
 * states pick the visible UI, a countdown, and two progress bars for today's normal and ad-extra
 * currency. A click walks through event, unlock and close checks before starting the mode or
 * opening the window that runs StartGame or refreshes the ad bar on close.
 */
using DG.Tweening;
using BrireRel;
using UnityEngine;

/// <summary>
/// Homepage activity buttons
/// </summary>
public class HomePageDaBaHuoDongButton : HomePageChooseModeUIBtnBase
{
    [SerializeField] private DaoJishiTool daoJiShi;
    [SerializeField] private GameObject gobjDaoJiShi;
    [SerializeField] private GameObject JinDuPaPa;
    [SerializeField] private UISprite HuoBiIcon;
    [SerializeField] private BrireRel.UIJinDuTiaoView HuoBiJinDu;
    [SerializeField] private BrireRel.UIJinDuTiaoView AdJinDu;
    [SerializeField] private GameObject gobjJiaCangBtn;
    /// <summary>
    /// Serialized so each button instance in the scene can be bound to the previous event instead
    /// of the current one; every service and config lookup below branches on it.
    /// </summary>
    [SerializeField] private bool isLastEvent;

    private ILimitHuoBiBattleRuKouService dataManager => isLastEvent
        ? JinxServiceFactory.SharedJinxServiceFactory().GetLastLimitHuoBiBattleRuKou()
        : JinxServiceFactory.SharedJinxServiceFactory().GetCurLimitHuoBiBattleRuKou();

    private IDaBaInGameConfig mDaBaInGameConfig =>
        JinxServiceFactory.SharedJinxServiceFactory().GetDaBaInGameConfig(isLastEvent);

    private IWenHaoXiangZiInGameConfig mWenHaoXiangZiInGameConfig => JinxServiceFactory.SharedJinxServiceFactory().GetWenHaoXiangZiInGameConfig(isLastEvent);
    private IGoodBadBuLangInGameConfig mGoodBadBuLangInGameConfig => JinxServiceFactory.SharedJinxServiceFactory().GetGoodBadBuLangInGameConfig(isLastEvent);
    private IBuLangInGameConfig mBuLangInGameConfig => JinxServiceFactory.SharedJinxServiceFactory().GetBuLangInGameConfig(isLastEvent);
    private IWuSuoPuInGameConfig mWuSuoPuInGameConfig => JinxServiceFactory.SharedJinxServiceFactory().GetWuSuoPuInGameConfig(isLastEvent);

    public override bool isUnlock => dataManager.IsUnlock();
    public override bool isClose => dataManager.IsEndBattle();
    public override string closeTips => dataManager.EndBattleTips();

    protected override string unlockTips => dataManager.RuKouButtonUnlockTips();

    protected override string unlockPopTips => dataManager.UnlockTips();

    /// <summary>
    /// True only for the previous-event button, either when its event is active but the battle has
    /// ended, or when it has stopped and is no longer active.
    /// </summary>
    public override bool NeedCancelMode => isLastEvent && ((dataManager.IsActiveEvent() && dataManager.IsEndBattle())
                                                           || (dataManager.IsStopActiveEvent() && !dataManager.IsActiveEvent()));

    private string GongChangBattleBiMeiTianJiLuNoExtra => dataManager.GetGongChangBattleBiMeiTianJiLuNoExtra();
    private string MeiRiZuiDaHuoBiCount => dataManager.GetMeiRiZuiDaHuoBiCount();

    private string GongChangBattleBiExtra => dataManager.GetGongChangBattleBiExtra();

    private string JinRiZuiDaAdHuoBiCount => dataManager.GetMeiRiMaxExtraBattleCount();

    protected override void CheckButtonUIShow()
    {
        labBtn.SetTextEx(dataManager.GameRuKouName());
        base.CheckButtonUIShow();
    }

    /// <summary>
    /// The base state is applied first, then this override picks the closed or running layout from
    /// isClose.
    /// </summary>
    protected override void SetIsUnlockBtnUI()
    {
        void SetBtnToOnTime()
        {
            JinDuPaPa.SetActiveEx(true);
            gobjDaoJiShi.SetActiveEx(true);
            daoJiShi.enabled = true;
            // SetBtnToClose is handed to the countdown as its completion callback, so the button
            // switches to the "END!" layout by itself when the battle end time is reached.
            daoJiShi.StartRefreshDaoJiShi(dataManager.GetBattleEndTime(), SetBtnToClose);
            daoJiShi.SetActiveEx(true);
            HuoBiIcon.spriteName_UIAtlas(dataManager.GetHuoBiGoodsInfo());

            HuoBiJinDu.DoShow();
            RefreshCurJinDu();
            RefreshAdJinDu();
        }

        void SetBtnToClose()
        {
            JinDuPaPa.SetActive(false);
            gobjDaoJiShi.SetActive(false);
            GobjGo.gameObject.GetComponent<UILabel>().text = "END!";
        }

        // Runs before either local function so the base unlock layout can be overridden by the
        // running or closed layout.
        base.SetIsUnlockBtnUI();

        if (isClose)
        {
            SetBtnToClose();
        }
        else
        {
            SetBtnToOnTime();
        }
    }

    /// <summary>
    /// Hides every event-specific element, including the add button, so a locked button shows only
    /// the base locked state.
    /// </summary>
    protected override void SetIsLockBtnUI()
    {
        base.SetIsLockBtnUI();
        JinDuPaPa.SetActive(false);
        gobjDaoJiShi.SetActive(false);
        HuoBiJinDu.DoHide();
        AdJinDu.DoHide();
        gobjJiaCangBtn.SetActive(false);
    }

    /// <summary>
    /// Checks run in a fixed order and the first match shows its tip and stops; an inactive event
    /// that is neither stopped nor not yet started falls through to the unlock and close checks.
    /// </summary>
    protected override void DoClick()
    {
        // Event not active
        if (!dataManager.IsActiveEvent())
        {
            if (dataManager.IsStopActiveEvent())
            {
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(dataManager.StopActiveTips());
                return;
            }
            if (dataManager.IsNotStartActiveEvent())
            {
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(dataManager.NotStartActiveTips());
                return;
            }
        }

        // Did not unlock
        if (!isUnlock)
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(unlockPopTips);
            return;
        }

        // Battle ended
        if (isClose)
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(closeTips);
        }
        else
        {
            RealJumpToMode();
        }
    }

    protected override void RealJumpToMode()
    {
        //When there is still an entry to play, enter the game
        bool operate = FaLaoHuHang.JieFaLaoZheng(dataManager.TodayCanGetBattleCoinByZC()) > 0;
        if (operate)
        {
            StartGame();
        }
        else
        {
            // Prompt play limit
            ShowDaBaYiChuWindow(true);
        }
    }

    private void StartGame()
    {
        // Stays null when the battle mode matches no case, which makes the statistics flag below
        // false.
        IHuoDongInGameConfig curInGameConfig = null;
        switch (dataManager.GetGameBattleMode())
        {
            case GameBattleMode.BaZi:
                curInGameConfig = mDaBaInGameConfig;
                break;
            case GameBattleMode.WenHaoXiangZi:
                curInGameConfig = mWenHaoXiangZiInGameConfig;
                break;
            case GameBattleMode.BuLang:
                curInGameConfig = mBuLangInGameConfig;
                break;
            case GameBattleMode.GoodBadBuLang:
                curInGameConfig = mGoodBadBuLangInGameConfig;
                break;
            case GameBattleMode.WuSuoPu:
                curInGameConfig = mWuSuoPuInGameConfig;
                break;
        }
            
        // Statistics are written before StartDaBaMode so the started battle can read the on-try
        // flag and today's coin cap.
        JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService()
            .SetCurHuoDongBattleIsOnTry(curInGameConfig != null && !curInGameConfig.GetIsTryClothToday());
        JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().SetCurBattleCanGetHuoDongCoinMax(dataManager.TodayCanGetBattleCoinByZC());
        GameStarter.SharedGameStarter.StartDaBaMode(isLastEvent, dataManager.GetGameBattleMode(), dataManager.GetCunQianGuanConfig());
    }

    /// <summary>
    /// Used as the window's close callback: the ad bar is refreshed so any change made while the
    /// window was open shows up, then the Android back button is handed back to closing views.
    /// </summary>
    private void CloseYiChuWindow()
    {
        RefreshAdJinDu();
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.SetAndroidBackBtnToCloseView);
    }

    private void RefreshAdJinDu()
    {
        //Whether AD activity is turned on
        if (FaLaoHuHang.JieFaLaoChang(dataManager.GetToDayEtraBCState()) == 1111)
        {
            int todayGetCoin = FaLaoHuHang.JieFaLaoZheng(GongChangBattleBiExtra);
            int dailyMaxGetCoin = FaLaoHuHang.JieFaLaoZheng(JinRiZuiDaAdHuoBiCount);

            // Clamps the shown amount to the daily cap, for example 150 earned with a cap of 100
            // shows "100 / 100" and a full slider.
            if (todayGetCoin > dailyMaxGetCoin)
            {
                todayGetCoin = dailyMaxGetCoin;
            }

            AdJinDu.SetSliderLab(todayGetCoin + " / " + dailyMaxGetCoin);
            // The float cast keeps the ratio fractional, for example 30 / 100 gives 0.3 rather
            // than integer 0.
            AdJinDu.SetSlider(todayGetCoin / (float)dailyMaxGetCoin);

            AdJinDu.DoShow();
            gobjJiaCangBtn.SetActive(false);
        }
        else
        {
            AdJinDu.DoHide();
            gobjJiaCangBtn.SetActive(true);
        }
    }

    /// <summary>
    /// Same clamp and label format as the ad bar but for the normal daily currency, excluding the
    /// extra amount; for example 40 of 200 shows "40 / 200" and a slider at 0.2.
    /// </summary>
    private void RefreshCurJinDu()
    {
        int todayGetCoin = FaLaoHuHang.JieFaLaoZheng(GongChangBattleBiMeiTianJiLuNoExtra);
        int dailyMaxGetCoin = FaLaoHuHang.JieFaLaoZheng(MeiRiZuiDaHuoBiCount);

        if (todayGetCoin > dailyMaxGetCoin)
        {
            todayGetCoin = dailyMaxGetCoin;
        }

        HuoBiJinDu.SetSliderLab(todayGetCoin + " / " + dailyMaxGetCoin);
        HuoBiJinDu.SetSlider(todayGetCoin / (float)dailyMaxGetCoin);
    }

    /// <summary>
    /// Opens the same window as the limit prompt but with false, so it appears in its non-limit
    /// form.
    /// </summary>
    private void OnClickJiaCanBtn()
    {
        ShowDaBaYiChuWindow(false);
    }

    private void ShowDaBaYiChuWindow(bool isYiChuPopup)
    {
        // Confirming in the window starts the game directly, bypassing the remaining-allowance
        // check in RealJumpToMode; closing it runs CloseYiChuWindow.
        JinxCommonPopup.jinxCommonPopupInstance.ShowDaBaYiChuWindow(isLastEvent, (() => { StartGame(); }),
            (() => { CloseYiChuWindow(); }), isYiChuPopup);
    }
}
