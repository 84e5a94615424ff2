/*
 * Home page button for the event mode, unlocked once the highest owned ZuoLuo level reaches 6.
 * Besides the base lock handling, it manages a "new" badge, a shine shown once and a reward badge.
 * It registers at init for the event-list download notification so the reward badge can be
 * refreshed when that list arrives. Entering the mode posts a home-to-event notification and
 * records several newbie guide steps as done.
 */
using UnityEngine;

/// <summary>
/// Event mode homepage button
/// </summary>
public class HomePageEventButton : HomePageChooseModeUIBtnBase
{
    [SerializeField] private GameObject gobjTipNew;
    [SerializeField] private GameObject gobjTipReward;

    [SerializeField] private Transform ChooseGame;
    private string _unlockPopTips;
    private string _unlockTips = "";

    /// <summary>
    /// Public constant, used both for the unlock check and inside the two tip strings.
    /// </summary>
    public const int UnlockEventAtk = 6;

    public override bool isUnlock =>
        JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetOwnMaxLevelZuoLuoMeiLi() >= UnlockEventAtk;

    /// <summary>
    /// Built once and cached. The NGUI colour tags and the Arabic reversal of the parts match the
    /// coin battle button's popup text.
    /// </summary>
    protected override string unlockPopTips
    {
        get
        {
            if (string.IsNullOrEmpty(_unlockPopTips))
            {
                string unLockTips =
                    JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Event_UnlockTypeTips_WEAPONMAXLEVEL");
                string unlock = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("UNLOCK");

                if (GameLanguageIP.isAR)
                {
                    _unlockPopTips = string.Format("{0}[808080FF]  |  [FFE163FF]{1}[00F4FFFF] {2}", unlock,
                        UnlockEventAtk, unLockTips);
                }
                else
                {
                    _unlockPopTips = string.Format("[00F4FFFF]{0} [FFE163FF]{1}[808080FF]  |  [FFFFFFFF]{2}", unLockTips,
                        UnlockEventAtk, unlock);
                }

            }

            return _unlockPopTips;
        }
    }

    /// <summary>
    /// Cached after the first build; for Arabic the two language texts swap places around the level
    /// number 6.
    /// </summary>
    protected override string unlockTips
    {
        get
        {
            if (string.IsNullOrEmpty(_unlockTips))
            {
                string unlock1 = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("UNLOCK");
                string unlock2 =
                    JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("DarkUnlock_BTH_TIPS");
                if (GameLanguageIP.isAR)
                {
                    _unlockTips = $"{unlock1} {UnlockEventAtk} {unlock2}";
                }
                else
                {
                    _unlockTips = $"{unlock2} {UnlockEventAtk} {unlock1}";
                }
            }

            return _unlockTips;
        }
    }

    public override void Call4Init()
    {
        base.Call4Init();
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.DOWNLOAD_EVENT_INFO_LIST_COMPLETE_KEY);
    }

    protected override void SetIsUnlockBtnUI()
    {
        base.SetIsUnlockBtnUI();
        // The "new" badge shows while guide 10013 has not occurred, and afterwards only when the
        // event service reports a new event.
        bool showRedPoint = !JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(10013)
            || JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().CheckHaveNewEvent();
        gobjTipNew.SetActive(showRedPoint);
        // The shine is shown only once. Marking guide 10302 right away means later shows keep the
        // hidden state that Call4Show sets before this override runs.
        if (!JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(10302))
        {
            shine.SetActive(true);
            JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence(10302, true);
        }
    }

    protected override void SetIsLockBtnUI()
    {
        base.SetIsLockBtnUI();
        gobjTipNew.SetActive(false);
    }

    protected override void CheckButtonUIShow()
    {
        base.CheckButtonUIShow();
        // Runs after the lock check, so the reward badge is re-evaluated whether the button is
        // locked or unlocked.
        CheckHaveRankRewardInHomeUI();
    }

    protected override void DoClick()
    {
        // The tap is logged with the current unlock state before the base class decides between
        // the popup and entering the mode.
        FlurryStatisticsGame.Func_Home_Click_Btn_TapToPlay_Event(isUnlock);

        base.DoClick();
    }

    protected override void RealJumpToMode()
    {
        // Enter the game
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_TO_EVENT);

        // Guide
        if (!JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(40000))
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence(40000, true);
        }

        // ChooseGame is hidden once the event mode is entered.
        ChooseGame.gameObject.SetActive(false);

        // Marking guide 10013 as done removes the first-time reason for the "new" badge, so from
        // then on it depends only on CheckHaveNewEvent.
        JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService()
            .BanGuideOccurrence(10013, true);
        gobjTipNew.SetActive(false);
    }

    public void CheckHaveRankRewardInHomeUI()
    {
        // Unity's bool conversion makes this return early when gobjSelf is missing or destroyed,
        // e.g. when the download completes after the view is gone.
        if (!gobjSelf)
        {
            return;
        }

        bool haveReward = JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().CheckisHaveReward(true);
        gobjTipReward.SetActive(haveReward);
    }

    /// <summary>
    /// Handler for the event-list download completion that Call4Init subscribes to; it re-checks
    /// the reward badge with the fresh data.
    /// </summary>
    private void DownloadEventInfoListComplete()
    {
        CheckHaveRankRewardInHomeUI();
    }
}
