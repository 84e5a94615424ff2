/*
 * Handles the home screen's navigation actions. Most of them post a NotificationCenter message and
 * some also play a sound or record analytics. StartGame checks the travel unlock first. It then
 * counts a task KPI and starts the countdown component on the parent transform. If travel is
 * locked, it shows a cached, localized unlock hint instead. The multiplier detail page swaps the
 * back-button handling while it is open.
 */
using UnityEngine;

public class HomeUIJump : MonoBehaviour
{
    private RoleDetailData roleDetailData;
    private string characterId;
    private string _travalBtnUnlockTips = "";

    private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();

    /// <summary>
    /// Built on the first read and cached in _travalBtnUnlockTips. It is rebuilt only if the cached
    /// text is still empty.
    /// </summary>
    private string travalBtnUnlockTips
    {
        get
        {
            if (string.IsNullOrEmpty(_travalBtnUnlockTips))
            {
                var tip = "";
                var startLineStr =
                    JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("PASS");
                var endLineStr =
                    JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("UNLOCK");
                // The text mixes localized "PASS" and "UNLOCK" strings with bracketed hex colour
                // tags and a {0} slot. When GameLanguageIP.isAR is set, the same pieces are laid
                // out in reverse order.
                if (!GameLanguageIP.isAR)
                    tip = startLineStr + " [FF0000FF]LIGHT  [7E7E7EFF]|   [FFFFFFFF]{0}  [7E7E7EFF]-[FFFFFFFF]  " +
                          endLineStr;
                else
                    tip = endLineStr + "  [7E7E7EFF]-  [FFFFFFFF]{0}   [7E7E7EFF]|  [FF0000FF]LIGHT [FFFFFFFF]" +
                          startLineStr;

                // Fills {0} with 9, formatted with the culture held by JinxServerTimeServiceImpl.
                _travalBtnUnlockTips =
                    string.Format(JinxServerTimeServiceImpl.cultureInfo, tip, 9);
            }

            return _travalBtnUnlockTips;
        }
    }

    private void StartGame()
    {
        // GetComponent runs only on the unlocked path, so the parent must carry a
        // UIStartGameCountDown component for the game to start. The KPI is reported before the
        // countdown begins.
        if (ElmeTiaDSer.isUnlockTraval())
        {
            TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_PLAY_NORMAL_GAME, 1);
            transform.parent.GetComponent<UIStartGameCountDown>().StartGame();
        }
        else
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(travalBtnUnlockTips);
        }
    }

    private void HomeToPlayerButtonClicle()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant
            .HOME_TO_PLAYER_BUTTON_CLICKE);
        mAudioService.PlayYinXiao("KejiTaskIn");
    }

    private void ClickShop()
    {
        NotificationCenter.DefaultCenter
            .PostNotification(this, JinXNotificationConstant.HOME_TO_MARKET);
        mAudioService.PlayYinXiao("KejiTaskIn");
        // These three analytics calls run after the market notification and the sound.
        FlurryStatisticsGame.SumTime(GMKeys.K_F_C_SHOPBTH);
        FlurryStatisticsGame.FirstClickShopBtTimes();
        FlurryStatisticsGame.Guide_UpgradeWeaponNextDO_Step("GoShop");
    }

    private void HomeToTaskPage()
    {
    }


    private void ShowWeaponManager2()
    {
        FlurryStatisticsGame.Guide_UpgradeWeaponNextDO_Step("GoRole");
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.ShowNewZBToWeapon);
    }

    private void ShowEquipmentManager()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.ShowNewZBToEquipment);
    }

    public void HomeToEvent()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_TO_EVENT);
    }

    private void ShowTotalMutiPleDetail()
    {
        // The close handler is registered before the page opens, so it is already in place when
        // the page first shows. When the page fires its own back callback,
        // SetShowMutiPleDetailPageClickBackBthCallBack switches the handler to quitting the game.
        AlneNorADManager.SetonClickAndBackBth(JinxCommonPopup.jinxCommonPopupInstance.CloseTotalMutiPleDetailPage);
        JinxCommonPopup.jinxCommonPopupInstance.ShowTotalMutiPleDetailPage(
            SetShowMutiPleDetailPageClickBackBthCallBack);
    }

    private void SetShowMutiPleDetailPageClickBackBthCallBack()
    {
        AlneNorADManager.SetAndBackBthQuitGame();
    }
}
