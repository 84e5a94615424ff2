/*
 * Button for starting the normal travel mode, with unlock-dependent click handling and guide
 * hints. When unlocked, a click reports the task KPI, starts the travel and records the unlock
 * guide occurrence. When locked, it shows a localized tip. RefreshButton adds a guide marker and a
 * one-time shine on top of the base refresh.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class NormalTravelModeButton : HomeChooseTravelModeBtn
{
    protected override bool IsUnlock { get { return ElmeTiaDSer.IsUnlockNormalTravel(); } }

    protected override void ClickBtn()
    {
        if (IsUnlock)
        {
         TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_PLAY_NORMAL_GAME, 1);
         GameStarter.SharedGameStarter.StartNormalTravel();
         // Marks the unlock guide as occurred on the first click, which also stops RefreshButton
         // from showing the guide marker afterwards.
         if (!mNewbieGuideService.IsGuideOccured(NewbieGuideConst.GuideOccuryToNewTravelShenYaoUnlock))
            {
                mNewbieGuideService.BanGuideOccurrence(NewbieGuideConst.GuideOccuryToNewTravelShenYaoUnlock, true);
            }
        }
        else
        {
            string tip = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("EasyUnlock_Tip");
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(tip);
        }
    }

    protected override void RefreshButton()
    {
        base.RefreshButton();
        if (IsUnlock)
        {
            // The guide marker appears only after UnlockNoraml has occurred and until the player
            // has clicked once.
            if (mNewbieGuideService.IsGuideOccured(NewbieGuideConst.UnlockNoraml)
                && !mNewbieGuideService.IsGuideOccured(NewbieGuideConst.GuideOccuryToNewTravelShenYaoUnlock))
            {
                ShowGuide(true);
            }
            // The occurrence is set right after the shine is shown, so the shine appears only on
            // the first refresh after unlocking.
            if (!mNewbieGuideService.IsGuideOccured(NewbieGuideConst.GuideOccuryToNewTravelShenYaoShouCi))
            {
                ShowShine(true);
                mNewbieGuideService.BanGuideOccurrence(NewbieGuideConst.GuideOccuryToNewTravelShenYaoShouCi, true);
            }
        }
    }
}
