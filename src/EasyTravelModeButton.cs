/*
 * Drives the easy travel entry button on the home screen. A click starts easy travel when it is
 * unlocked and shows a popup when it is locked. A refresh sets the newbie guide markers and the
 * completion gift badge. The reward config and the completion flag are read from the service
 * factory on every access, so each refresh uses current statistics. ClickGift builds a preview
 * model from the reward config, and the preview window's first action opens the reward list page.
 */
using BrireRel;
using UnityEngine;

public class EasyTravelModeButton : HomeChooseTravelModeBtn
{
    /// <summary>
    /// Fetched anew from the data service on each access. IsGetFinishRewards and ClickGift both
    /// read its Rewards and item IDs.
    /// </summary>
    private EasyTravelCompleteRewardConfig RewardConfig =>
        JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetEasyTravelCompleteConfig();

    /// <summary>
    /// Queried from statistics on every read. It decides the gift badges and whether the guides are
    /// shown or suppressed.
    /// </summary>
    private bool mIsCompleteEasy =>
        JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetIsCompleteEasyTravel();

    [SerializeField]
    private GameObject gobjGift;

    [SerializeField]
    private GameObject Gift_CanGet;

    [SerializeField]
    private GameObject Gift_CanNotGet;

    [SerializeField]
    private GameObject Gift_RedPoint;

    [SerializeField]
    private GameObject Gift_LockTag;

    /// <summary>
    /// Built from RewardConfig on the first ClickGift and reused on later clicks.
    /// </summary>
    private BuildRoleModelInfo mModelInfo;

    protected override bool IsUnlock => ElmeTiaDSer.isUnlockTraval();

    private GameDataLocal dataLocal => JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal();

    /// <summary>
    /// True only when the player owns every reward type in RewardConfig.Rewards; the loop stops at
    /// the first missing one. An empty reward list gives true, which hides the whole gift.
    /// </summary>
    private bool IsGetFinishRewards()
    {
        var ret = true;
        foreach (var reward in RewardConfig.Rewards)
        {
            if (!JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetRewardIsOwn(reward.rewardType))
            {
                ret = false;
                break;
            }
        }

        return ret;
    }

    protected override void ClickBtn()
    {
        if (IsUnlock)
        {
            // Guide 10601 is recorded on the first unlocked click, so the first-tap statistic
            // below can be sent at most once through this path.
            if (!mNewbieGuideService.IsGuideOccured(10601))
            {
                // Logs the first-tap event only when neither the first-click flag nor the
                // first-start flag is set. It then sets the first-click flag so the event is not
                // logged again.
                if (!JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GettISFirstTimeClickEasyTravelGame() && !JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetisFirstTimeStartGame())
                {
                    FlurryStatisticsGame.Guide_CompleteBuyWeaponFirstTapChooseGame(2);
                    JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().SetISFirstTimeClickEasyTravelGame(true);
                }
                mNewbieGuideService.BanGuideOccurrence(10601);
            }

            TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_PLAY_NORMAL_GAME);
            GameStarter.SharedGameStarter.StatEasyTravel();
        }
        else
        {
            // When locked, the click only shows a simple popup with localized text and starts
            // nothing.
            var localize = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("");
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(localize);
        }
    }

    protected override void RefreshButton()
    {
        base.RefreshButton();
        // Guide handling runs only when unlocked, but the gift section below runs whatever the
        // lock state is.
        if (IsUnlock)
        {
            // Once the mode is completed, both guides are recorded without being shown, so they
            // never appear later.
            if (mIsCompleteEasy)
            {
                if (!mNewbieGuideService.IsGuideOccured(10603))
                {
                    mNewbieGuideService.BanGuideOccurrence(10603);
                }

                if (!mNewbieGuideService.IsGuideOccured(10601))
                {
                    mNewbieGuideService.BanGuideOccurrence(10601);
                }
            }
            else
            {
                // The guide arrow keeps showing on each refresh until 10601 is recorded elsewhere.
                if (!mNewbieGuideService.IsGuideOccured(10601))
                {
                    ShowGuide(true);
                }

                // 10603 is recorded right after the shine is turned on, so later refreshes no
                // longer turn it on.
                if (!mNewbieGuideService.IsGuideOccured(10603))
                {
                    ShowShine(true);
                    mNewbieGuideService.BanGuideOccurrence(10603);
                }

                // This statistics flag can show the guide even after guide 10601 has occurred.
                if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetisNeedClickChooseGame())
                {
                    ShowGuide(true);
                }
            }
        }

        // When every reward is owned, the gift hides and the badge updates are skipped.
        if (IsGetFinishRewards())
        {
            gobjGift.SetActiveEx(false);
            return;
        }

        gobjGift.SetActiveEx(true);
        // Exactly one of CanGet or CanNotGet is visible, chosen by completion, and the lock tag is
        // always hidden here.
        Gift_CanGet.SetActiveEx(mIsCompleteEasy);
        Gift_CanNotGet.SetActiveEx(!mIsCompleteEasy);
        var isNeedRedStar = !dataLocal.GetEasyTravelGiftRedPointShown();
        Gift_LockTag.SetActiveEx(false);
        // The red point shows until the gift has been seen once, and also whenever the mode is
        // completed. For example, with completed false and the seen flag true, no red point shows.
        Gift_RedPoint.SetActiveEx(isNeedRedStar || mIsCompleteEasy);
    }

    private void ClickGift()
    {
        if (mModelInfo == null)
        {
            // Maps the reward config IDs onto the preview model's slots, with a fixed skin value.
            mModelInfo = new BuildRoleModelInfo()
            {
                hair = RewardConfig.HairID,
                equipment_0 = RewardConfig.Equip_Top,
                equipment_1 = RewardConfig.Equip_Hands,
                equipment_2 = RewardConfig.Equip_Bottons,
                equipment_3 = RewardConfig.Equip_Shose,
                weapon = RewardConfig.WeaponId,
                skin = "k000"
            };
        }

        // The display controller arrives through a callback. The first action hides the player
        // model, closes the choose-game view, shows the reward list and hides the gift. The second
        // action routes the Android back button to close the view.
        JinxCommonPopup.jinxCommonPopupInstance.GetEasyModeRewardRoleModelDisplayController(obj =>
        {
            obj.ShowRoleModelDisplayWindow
            (
                () =>
                {
                    NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
                    NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.CHOOSEGAME_CLOSE_VIEW);
                    chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage
                    (
                        RewardConfig.Rewards,
                            () =>
                        {
                            // When the reward page finishes, this refreshes the home player and
                            // allows the grade popup if it has not been pushed yet. It then asks
                            // the push service to check it with the EasyTravelGift source tag.
                            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
                            if (!JinxPushNotificationService.SharedJinxPushNotificationService.GetGradeIsPushed())
                            {
                                JinxPushNotificationService.SharedJinxPushNotificationService.CanShowGrade = true;
                            }
                            JinxPushNotificationService.SharedJinxPushNotificationService.CheckCanSendGradePopups("EasyTravelGift");
                        }
                    );
                    gobjGift.SetActiveEx(false);
                }
                , () => { NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.SetAndroidBackBtnToCloseView); }
            );

        });

        // The seen flag is set on the first open, so from then on the red point depends only on
        // completion.
        if (!dataLocal.GetEasyTravelGiftRedPointShown())
        {
            dataLocal.SetEasyTravelGiftRedPointShown(true);
            Gift_RedPoint.SetActiveEx(mIsCompleteEasy);
        }
    }

    /// <summary>
    /// Applies the same red point rule as the end of RefreshButton without touching the other gift
    /// objects.
    /// </summary>
    private void RefreshGiftRedPoint()
    {
        Gift_RedPoint.SetActiveEx(!dataLocal.GetEasyTravelGiftRedPointShown() || mIsCompleteEasy);
    }
}
