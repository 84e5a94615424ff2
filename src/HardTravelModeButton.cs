/*
 * Handles the hard travel mode entry. When unlocked, a click counts a normal-game task KPI, starts
 * hell travel and records guide 10621; when locked, it shows a formatted unlock tip. A refresh
 * adds guide and shine markers on top of the base lock and go state.
 */
using BrireRel;
using UnityEngine;

public class HardTravelModeButton : HomeChooseTravelModeBtn
{
    protected override bool IsUnlock => ElmeTiaDSer.IsUnlockHardTravel();

    protected override void ClickBtn()
    {
        if (IsUnlock)
        {
            TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_PLAY_NORMAL_GAME);
            GameStarter.SharedGameStarter.StartHellTravel();
            if (!mNewbieGuideService.IsGuideOccured(10621))
            {
                mNewbieGuideService.BanGuideOccurrence(10621);
            }
        }
        else
        {
            // Fixed value substituted as the first format argument of the localized tip, formatted
            // with the time service's culture.
            var leftCount = 30;
            var localize = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("HellTravelUnlockTips");
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(string.Format(JinxServerTimeServiceImpl.cultureInfo, localize, leftCount));
        }
    }

    protected override void RefreshButton()
    {
        base.RefreshButton();
        if (IsUnlock)
        {
            // The guide arrow shows only while 10621 has not occurred and both 10611 and 10601
            // have, so it follows the earlier guides. Clicking records 10621, which stops the
            // arrow.
            if (!mNewbieGuideService.IsGuideOccured(10621))
            {
                if (mNewbieGuideService.IsGuideOccured(10611))
                {
                    if (mNewbieGuideService.IsGuideOccured(10601))
                    {
                        ShowGuide(true);
                    }
                }
            }

            // Shown on the first unlocked refresh only, because 10623 is recorded at once.
            if (!mNewbieGuideService.IsGuideOccured(10623))
            {
                ShowShine(true);
                mNewbieGuideService.BanGuideOccurrence(10623);
            }
        }
    }
}
