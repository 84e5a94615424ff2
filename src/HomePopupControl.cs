/*
 * Decides which home-screen window may pop up automatically, using rules shared by several popup
 * controllers. Each subclass supplies its own cap and candidate order in CheckHomePopupType and
 * asks CheckCanPopup about each candidate in turn. CheckCanPopup combines live service state with
 * public static flags. For most window types it clears the flag when it answers true, so that
 * window is offered only once until something sets the flag again. Because the flags are static,
 * clearing one in any controller affects every controller. mCurPopupTimes counts the popups a
 * controller has returned, and mMaxPopupTimes caps them.
 */
using UnityEngine;
using BrireRel;
using System;

public abstract class HomePopupControl
{
    #region 属性
    /// <summary>
    /// 最多弹窗次数
    /// </summary>
    protected abstract int mMaxPopupTimes { get; }
    /// <summary>
    /// Per-instance counter that subclasses compare with mMaxPopupTimes. They increment it when
    /// they return a window from the capped path and reset it to 0 when they return None.
    /// </summary>
    protected int mCurPopupTimes = 0;                   //当前弹窗次数
    //主页是否有虾签到窗口
    public static bool isHaveSignInWindow = false;
    /// <summary>
    /// 有免费的广告币
    /// </summary>
    public static bool isFreeAdCoin = false;
    public static bool isNeedShowGuideLevel = false;
    #endregion

    #region 外部接口
    /// <summary>
    /// 检查要弹窗的类型
    /// </summary>
    public abstract HomePopupWindowType CheckHomePopupType();
    #endregion

    #region 内部功能
    //索引事件服务缓存
    protected INewbieGuideService m_GuideService { get { return JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService(); } }
    //索引游戏统计服务缓存
    protected GameStatisticsService m_GameStatistics { get { return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService(); } }

    /// <summary>
    /// Like the two accessors above, this reads the service from the shared factory on every
    /// access; no reference is held in a field.
    /// </summary>
    protected RoleService mRoleService { get { return JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService(); } }

    /// <summary>
    /// True only when the decoded country level is not C and all three guide occurrences have
    /// happened. AdCoinSign is the only case that reads it.
    /// </summary>
    bool isUnlockNoAdGift
    {
        get
        {
            // The same string is passed to GetCurRenLeiLevel and then removed from the decoded
            // text as a "|" + value suffix, so the two uses must stay the same value.
            string userId = System.DateTime.Now.Millisecond.ToString();
            CountryLevel _CountryLevel = CountryLevel.C;
            // The text left after removing the suffix is parsed into CountryLevel, and this result
            // replaces the initial C.
            _CountryLevel = BrireRel.EnumGetter<CountryLevel>.GetEnum(
                FaLaoHuHang.JieFaLaoZi(
                    JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetCurRenLeiLevel(userId)
                ).Replace("|" + userId, ""));
            // A level of C gives false whatever the guide progress is.
            if (_CountryLevel == CountryLevel.C)
                return false;
            // All three occurrences are required; if any one is missing the result is false.
            if (m_GuideService.IsGuideOccured(NewbieGuideConst.GuideOccuryToHaveLibao)
            && m_GuideService.IsGuideOccured(NewbieGuideConst.GuideOccuryToEnd)
            && m_GuideService.IsGuideOccured(NewbieGuideConst.GuideOccuryToHaveFirstDay))
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// 检查是否解锁了高潜堂窗
    /// </summary>
    bool isUnlockGaoQianTanChuang
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetHeiDongDataManager().IsFinishGuide()
                 && m_GuideService.IsGuideOccured(NewbieGuideConst.GuideOccuryToEnd)
                 ;
        }
    }

    /// <summary>
    /// 检查是否可以弹出窗口
    /// </summary>
    /// <param name="windowType"></param>
    /// <returns></returns>
    protected bool CheckCanPopup(HomePopupWindowType windowType)
    {
        // Any type without a case below, including None, falls through with false.
        bool result = false;
        switch (windowType)
        {
         
            // Needs the flag, an active sign-in event and today's sign-in not yet done. The flag
            // is cleared only on success, so a failed check keeps it set for a later call.
            case HomePopupWindowType.CodeTQianDao:
                if (HomeCanAutoPopupCodeTQianDao && CodeTQianDaoService.ShareSingleTon.IsCodeTQianDao() && !CodeTQianDaoService.ShareSingleTon.TodayIsDone())
                {
                    HomeCanAutoPopupCodeTQianDao = false;
                    result = true;
                }
                break;
            // For a true result, the event must be active, and either its countdown has not
            // started or it has not ended, and today must be unsigned. Example: countdown started
            // and event ended gives false even if today is unsigned.
            case HomePopupWindowType.PlayerBackSign:
                if (HomeCanAutoPopupPlayerBackSign)
                {
                    if (UserReturnEventManager.ShareSingleTon.IsActiveSignEvent())
                    {
                        if (!UserReturnEventManager.ShareSingleTon.IsStartSignEventDaoJiShi() || !UserReturnEventManager.ShareSingleTon.ActiveSignEventIsEnd())
                        {
                            if (!UserReturnEventManager.ShareSingleTon.GetTodayIsSign())
                            {
                                HomeCanAutoPopupPlayerBackSign = false;
                                result = true;
                            }
                        }
                    }
                }
                break;
            // Requires the Chun Jie sale to be open and not bought, the HuGan gift to have
            // started, and the current event not to be stopped, plus the one-shot flag.
            case HomePopupWindowType.NewYearSale2025:
                if (JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().IsOpenChunJieSale()
                    && HomeCanAutoPopupNewYearSale
                    && !ElmeTiaDSer.HuGanGiftNotStart
                    && !JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().GetChunJieSaleIsBuy()
                    && !JinxServiceFactory.SharedJinxServiceFactory().GetCurHuoDongRuKouService().IsStopActiveEvent()
                    )
                {
                    HomeCanAutoPopupNewYearSale = false;
                    result = true;
                }
                break;
            // Requires the gift to have started, not be owned and not have timed out.
            // HomePopupControl_GameToHome sets HomeCanAutoPopupHuGanSale back to true before
            // calling this case.
            case HomePopupWindowType.HuGanSale:
                if (HomeCanAutoPopupHuGanSale
                    && !ElmeTiaDSer.HuGanGiftNotStart
                    && !ElmeTiaDSer.IsOwnHuGanGift 
                    && !ElmeTiaDSer.HuGanGiftIsTimeOut
                    )
                {
                    HomeCanAutoPopupHuGanSale = false;
                    result = true;
                }
                break;
            case HomePopupWindowType.AlphaSale:
                if (HomeCanAutoPopupHuGanSale && !ElmeTiaDSer.HuGanGiftNotStart
                    && !ElmeTiaDSer.PuLuoMiXiuSiNotStart
                    && !ElmeTiaDSer.IsOwnPuLuoMiXiuSiGift
                    && !ElmeTiaDSer.PuLuoMiXiuSiIsTimeOut
                    )
                {
                    HomeCanAutoPopupHuGanSale = false;
                    result = true;
                }
                break;
            // The one-shot flag is combined with the gift-data service's own check on whether the
            // current gift may pop up on the home screen.
            case HomePopupWindowType.LimitSale: 
                if (mCanPopupLimitSale && JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoSaveDataService().CurLiBaoCanAutoPopupInHome())
                {
                    mCanPopupLimitSale = false;
                    result = true;
                }
                break;
            case HomePopupWindowType.HolidayLimitSale:
                if (mCanPopupHolidayLimitSale && JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().HaveHolidaySaleCanBuy())
                {
                    mCanPopupHolidayLimitSale = false;
                    result = true;
                }
                break;
            // Example: with only 3 battles started the result is false and isHaveSignInWindow
            // stays true, so a check after the 4th battle can still pop the window.
            case HomePopupWindowType.NinjaSign:
                if (isHaveSignInWindow && m_GuideService.IsGuideOccured(NewbieGuideConst.GuideOccuryToHaveFirstDay) && m_GameStatistics.GetStartBattleTimes() >= 4)
                {
                    isHaveSignInWindow = false;
                    result = true;
                }
                break;
            // Combines the static free-coin flag with the isUnlockNoAdGift rules above, and clears
            // only the flag.
            case HomePopupWindowType.AdCoinSign:
                if (isFreeAdCoin && isUnlockNoAdGift)
                {
                    isFreeAdCoin = false;
                    result = true;
                }
                break;
            // No one-shot flag here; the statistics service alone decides, so repeated calls can
            // keep returning true.
            case HomePopupWindowType.FreeCoinByDesigner:
                result = m_GameStatistics.GetNeedGiveFreeMoney(JinXHomeUiController.WeaponFreeCoinWindowsTravel);
                break;
            // S_CanOpenHaoPingWindow starts false, so this case can pass only after other code
            // sets it to true.
            case HomePopupWindowType.HaoPing:
                if (S_CanOpenHaoPingWindow)
                {
                    if (JinxPushNotificationService.SharedJinxPushNotificationService.GetGradeCanPushInHome() && !JinxPushNotificationService.SharedJinxPushNotificationService.GetGradeIsPushed())
                    {
                        S_CanOpenHaoPingWindow = false;
                        result = true;
                    }
                }
                break;
            // Like FreeCoinByDesigner, this case clears nothing and passes on every call while its
            // conditions hold.
            case HomePopupWindowType.FreeCoin:
                if (m_GuideService.IsGuideOccured(NewbieGuideConst.GuideOccuryToEnd)
                    && m_GuideService.IsGuideOccured(NewbieGuideConst.GuideOccuryToHaveFirstDay))
                {
                    if (FreeCoinWindowViewModel.CanGetFreeCoin || m_GameStatistics.GetCanGetLastNotFreeCoin())
                    {
                        result = true;
                    }
                }
                break;
            case HomePopupWindowType.YouJian:
                // Mail needs a pending-message flag and at least 4 battles started. Both
                // controllers also check it outside their popup cap.
                if (isHavePostMessage && m_GameStatistics.GetStartBattleTimes() >= 4)
                {
                    isHavePostMessage = false;
                    result = true;
                }
                break;
            // True while the new-notice count is above 0; nothing is cleared here, so the count
            // itself must drop to stop repeats.
            case HomePopupWindowType.GongGao:
                if (SingleTon<GongGaoDataManager>.ShareSingleTon.NewGongGaoCount.Value > 0)
                {
                    result = true;
                }
                break;
        }
        return result;
    }
    /// <summary>
    /// These static flags start true and are cleared by CheckCanPopup when their window is chosen.
    /// They are shared by all controller instances.
    /// </summary>
    public static bool HomeCanAutoPopupCodeTQianDao = true;
    public static bool HomeCanAutoPopupPlayerBackSign = true;
    public static bool HomeCanAutoPopupNewYearSale = true;
    public static bool HomeCanAutoPopupHuGanSale = true;
    /// <summary>
    /// Starts false, unlike the flags around it, so the HaoPing case is closed by default.
    /// </summary>
    public static bool S_CanOpenHaoPingWindow = false;
    public static bool mCanPopupLimitSale = true;
    public static bool mCanPopupHolidayLimitSale = true;
    public static int GaoQianTangChuangTiaoJian = 0;
    #endregion

    public static bool isHavePostMessage = false;
}
