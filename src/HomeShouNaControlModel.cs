/*
 * View model for a collapsible home-screen panel. Expanded, it shows shortcut buttons (daily
 * coffee, ad sign-in, mail, level gift, tap sign), each with its own badge. Collapsed, it shows
 * one summary badge that is on if any of those has something new. GobjNotaskingIsShow records the
 * current state, and ShowOrHideSignRankMail flips it. Each badge check queries services from
 * JinxServiceFactory when it runs, and popups opened here get callbacks that recompute badges.
 */
using System;
using DG.Tweening;
using BrireRel;
using UnityEngine;

public class HomeShouNaControlModel : ViewModeBase<HomeShouNaControl>
{
    /// <summary>
    /// True while the expanded list is shown; ShowOrHideSignRankMail reads it to choose between
    /// hiding and showing.
    /// </summary>
    private bool GobjNotaskingIsShow;

    /// <summary>
    /// Set through SetShowAdCoinWindowCallBack; ShowNewbieAdCoinWindow does nothing while it is
    /// null.
    /// </summary>
    private Action mShowAdCoinWindow;
    /// <summary>
    /// Static, so other code can read it. CheckLvGiftBtn copies isLvUp into it, but its early
    /// return on a negative level leaves the previous value in place.
    /// </summary>
    public static bool S_IsCanGetLvGift;

    /// <summary>
    /// The collapse rotation runs for Movetime - 0.1, which is 0.2 seconds with this default.
    /// </summary>
    private float Movetime = 0.3f;
    /// <summary>
    /// Used only as text in the locked-rank tip; whether ranking is unlocked comes from
    /// iSUnlockRank.
    /// </summary>
    private static int UnlockRankScore = 3001;

    /// <summary>
    /// These properties ask the factory for the service on every access instead of holding a
    /// reference.
    /// </summary>
    private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
    private QuaviRiaDataService gmData => JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService();
    private ZuoLuoManager zuoLuoDataService => JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService();

    private JinxUserInfoService userInfoService => JinxServiceFactory.SharedJinxServiceFactory()
        .GetJinxUserInfoService();

    private GameStatisticsService m_GameStatistics => JinxServiceFactory.SharedJinxServiceFactory()
        .GetGameStatisticsService();

    /// <summary>
    /// Null until the first AddYZhou call stores the local position; later offsets are applied from
    /// that stored position.
    /// </summary>
    private Vector3? original;

    protected override void OnInite()
    {
        base.OnInite();
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_LVGIFT_CLICKBTH2VIEW);
    }

    public void SetShowAdCoinWindowCallBack(Action callBack)
    {
        mShowAdCoinWindow = callBack;
    }

    private void ShowOrHideSignRankMail()
    {
        if (GobjNotaskingIsShow)
            HideNotaskingDetail();
        else
            ShowNotaskingDetail();
    }

    private void ShowNotaskingDetail()
    {
        // Expanding sets the icon angle straight to zero; only collapsing animates it.
        mUIView.SetGobjShounaJiahaoAngles(Vector3.zero);
        mAudioService.PlayYinXiao("KejiTaskIn");
        // Hides the summary badge's parent, since each button shows its own badge while expanded.
        mUIView.ShowDownPanleNewParent(false);

        mUIView.ShowGobjDalyCoffee(true);
        mUIView.ShowADQianDaoBtn(false);
        mUIView.ShowTapSignBtn(false);
        CheckAdQianDaoNew();
        CheckDailyTaskNew();
        RefreshMailBthNew();
        CheckLvGiftBtn();
        RefreshNeedShowTapSignBtnRedPoint();
        mUIView.ShowGobjListPaPa(true);
        GobjNotaskingIsShow = true;
    }

    private void HideNotaskingDetail()
    {
        mUIView.ShowDownPanleNewParent(true);
        mUIView.SetGobjShounaJiahaoAngles(Vector3.zero);
        // Resetting to zero first makes the tween always start from the same angle and end at
        // -135.
        mUIView.DoGobjShounaJiahaoAngles(new Vector3(0, 0, -135), Movetime - 0.1f);

        // Recomputes the summary badge so the collapsed panel reflects the current data.
        RefereshOtherBthNew();
        mUIView.ShowGobjListPaPa(false);
        GobjNotaskingIsShow = false;
    }

    public void RestNotaskingBth()
    {
        mUIView.ShowDownPanleNewParent(true);
        RefereshOtherBthNew();
        mUIView.ShowGobjListPaPa(false);
        // Jumps to the same -135 angle the collapse tween ends on, with no animation.
        mUIView.SetGobjShounaJiahaoAngles(new Vector3(0, 0, -135));
        GobjNotaskingIsShow = false;
    }

    public void RefereshOtherBthNew()
    {
        // The || chain stops at the first true check. GetNeedShowTapSignBtnRedPoint always returns
        // false, so it never turns the badge on.
        mUIView.ShowDownPanleNew(MaiLisNew() || CheckLvGiftNew() || CheckNeedShowDailyTaskNew() ||
                                 GetNeedShowTapSignBtnRedPoint());
    }

    public void RefreshMailBthNew()
    {
        mUIView.ShowMailBthNewTips(MaiLisNew());
    }

    public void CheckDailyTaskNew()
    {
        mUIView.ShowGobjDailyTaskBtnNewTips(CheckNeedShowDailyTaskNew());
    }

    public void CheckAdQianDaoNew()
    {
        // The badge stays on until today's ad sign-in is done.
        mUIView.ShowADQianDaoBtnNewTips(!SingleTon<AdCoinQianDaoService>.ShareSingleTon.TodayIsDone());
    }

    public void CheckLvGiftBtn()
    {
        var isLvUp = false;
        var roleData = JinxServiceFactory
            .SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter();
        // Returns the gift level and sets isLvUp through ref; a negative result hides the gift
        // button.
        var LvCount =
            gmData.GetCurrGiveLvl(roleData.level, roleData.lastLvfGift, ref isLvUp);
        if (LvCount < 0)
        {
            mUIView.ShowLvGiftBtn(false);
            return;
        }
        // The number of claimable gifts; the count icon shows only when it is above zero.
        var curCanUseLevel = gmData.GetLevelGiftCount(roleData.level, roleData.lastLvfGift);
        S_IsCanGetLvGift = isLvUp;

        var titleStr = gmData.GetLanguage("Home_Gift_Icon_Title");
        // With LvCount 10 the label reads "Lv.10" on one line and the localized title below it;
        // the bracketed hex codes are colour tags.
        mUIView.SetlabLvGiftBtnLvl(string.Format(
            "[D1FF00FF]Lv.{0}\n[ffffff]{1}", LvCount, titleStr));
        mUIView.SetLvGiftCiShulable(curCanUseLevel);
        mUIView.ShowLvGiftCiShuIcon(curCanUseLevel > 0);
        mUIView.ShowLvGiftBtn(true);
    }

    private bool MaiLisNew()
    {
        var isNew = false;
        // Messages are checked only when GetJinxMessageIsDownload returns false. Then any message
        // whose msg_type is unread marks mail as new, and the loop stops at the first one found.
        var haveMail = !JinxServiceFactory.SharedJinxServiceFactory().GetJinxMessageService()
            .GetJinxMessageIsDownload();
        if (haveMail)
        {
            var msgs = JinxServiceFactory.SharedJinxServiceFactory().GetJinxMessageService()
                .LoadAllMessage();
            for (var i = 0; i < msgs.Count; i++)
                if (!JinxServiceFactory.SharedJinxServiceFactory().GetJinxMessageService()
                        .GetJinxMessageIsRead(msgs[i].msg_type))
                {
                    isNew = true;
                    break;
                }
        }

        return isNew;
    }

    private bool CheckLvGiftNew()
    {
        var roleData = JinxServiceFactory
            .SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter();
        var curCanUseLevel = gmData.GetLevelGiftCount(roleData.level, roleData.lastLvfGift);

        return curCanUseLevel > 0;
    }

    private bool CheckNeedShowDailyTaskNew()
    {
        // Without an unowned daily-coffee entry the result is false and no task check runs.
        var data = GetCurDailyMissionNeedExchangeWeapon();
        if (data != null)
        {
            var jinxDailyTaskService = JinxServiceFactory.SharedJinxServiceFactory().GetJinxDailyTaskService();

            var pingGanTask = jinxDailyTaskService.GetTodayPingGanTask();
            var quWeiTask = jinxDailyTaskService.GetTodayQuWeiTask();

            // A task counts as ready when its progress has reached the target and today's reward
            // is not yet taken.
            if (jinxDailyTaskService.GetCurPingGanJindu() >= pingGanTask.TargetCount &&
                !jinxDailyTaskService.ISGetToadyPingGanReward()) return true;

            if (jinxDailyTaskService.GetCurQuWeiJindu() >= quWeiTask.TargetCount &&
                !jinxDailyTaskService.ISGetToadyQuWeiReward()) return true;

            var config = data.UnlockConfig;
            // Also true when the user's coffee count reaches the value FaLaoHuHang.JieFaLaoZheng
            // returns for the entry's UnlockCost.
            if (userInfoService.GetUserHaveCoffeeCount() >=
                FaLaoHuHang.JieFaLaoZheng(config.UnlockCost)) return true;
            if (jinxDailyTaskService.TodayPingGanDailyTaskIsRefresh()) return true;
            if (jinxDailyTaskService.TodayQuWeiDailyTaskIsRefresh()) return true;
        }

        return false;
    }

    private ZuoLuoData GetCurDailyMissionNeedExchangeWeapon()
    {
        var infos = zuoLuoDataService.GetDailyCoffeZuoLuoDatas();
        // Returns the first entry, in Values order, whose IsOwnForSort is false.
        foreach (var info in infos.Values)
            if (!info.IsOwnForSort)
                return info;
        return null;
    }

    public void AddYZhou(float offset)
    {
        // Example: with a stored y of 100, AddYZhou(20) gives 120, and a later AddYZhou(5) gives
        // 105 rather than 125.
        if (original == null) original = transform.localPosition;
        transform.localPosition = new Vector3(original.Value.x, original.Value.y + offset, original.Value.z);
    }

    private void ShowRank()
    {
        if (!m_GameStatistics.iSUnlockRank())
        {
            var title = gmData.GetLanguage("Rank_UnlockTypeTips_HIGHESTSCORE");
            var unlock = gmData.GetLanguage("UNLOCK");
            var tipStr = title + " [00FFFD]" + UnlockRankScore + "[FFFFFFFF] - " + unlock;
            // For Arabic the parts are reversed: unlock word first, then the score, then the
            // title.
            if (GameLanguageIP.isAR) tipStr = unlock + " - [00FFFD]" + UnlockRankScore + " [FFFFFFFF]" + title;

            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(tipStr);
        }
        else
        {
            // Once ranking is unlocked, it posts the show-ranking notification and records
            // statistics instead of showing the tip.
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_RANKING_UI_SHOW);
            FlurryStatisticsGame.SumTime(GMKeys.K_F_CRBTH);
            FlurryStatisticsGame.Guide_UpgradeWeaponNextDO_Step("GoRank");
        }
    }

    public void ShowEmail()
    {
        // The callback sets the back-button quit behaviour again and asks listeners to recheck red
        // points.
        JinxCommonPopup.jinxCommonPopupInstance.ShowEmailBox(delegate
        {
            AlneNorADManager.SetAndBackBthQuitGame();
            NotificationCenter.DefaultCenter.PostNotification(this,
                JinXNotificationConstant.JINX_CHECK_HAVE_REDPOINT);
        });
        FlurryStatisticsGame.SumTime(GMKeys.K_F_CMBTH);
        FlurryStatisticsGame.Guide_UpgradeWeaponNextDO_Step("SeeMessage");
    }

    private void ShowDailyCoffee()
    {
        // CheckDailyTaskNew is passed so the popup can refresh this panel's daily-task badge.
        JinxCommonPopup.jinxCommonPopupInstance.ShowDailyCoffee(AndroidBackBthQuitGame, null,
            CheckDailyTaskNew);
    }

    private void ShowNewbieAdCoinWindow()
    {
        mShowAdCoinWindow?.Invoke();
    }

    private void LVGiftClickBtn2View()
    {
        FlurryStatisticsGame.LevelGift_Click_Btn(1, 0);
        // The callback refreshes the summary badge and rebuilds the level gift button.
        JinxCommonPopup.jinxCommonPopupInstance.ShowLevelGiftWindow(delegate
        {
            RefereshOtherBthNew();
            CheckLvGiftBtn();
        });
    }

    private void AndroidBackBthQuitGame()
    {
        AlneNorADManager.SetAndBackBthQuitGame();
    }

    public void RefreshNeedShowTapSignBtnRedPoint()
    {
        mUIView.ShowTapSignBtnNew(GetNeedShowTapSignBtnRedPoint());
    }

    private bool GetNeedShowTapSignBtnRedPoint()
    {
        // Always false, so the tap-sign badge never shows.
        return false;
    }

    private void ClickTapSignBtn()
    {
        JumpToTapSign(RefreshNeedShowTapSignBtnRedPoint);
    }

    /// <summary>
    /// Static so it can be called without this model. It records the open date and runs onJump
    /// before reading the URL, and opens the URL only when the config value is not empty.
    /// </summary>
    public static void JumpToTapSign(Action onJump)
    {
        JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().SetLastOpenTapSignDate();
        onJump?.Invoke();

        var tapSignUrl = GameGate.sharedInstance.getCfgValStr("TapSignUrl");
        if (!string.IsNullOrEmpty(tapSignUrl)) Application.OpenURL(tapSignUrl);
    }
}
