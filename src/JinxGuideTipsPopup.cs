/*
 * Drives a popup that guides the player into tutorial levels. ShowTheGuideTipsPopup stores a close
 * callback, plays a sound, shows the container and registers CloseTheGuideTipsPopup as the
 * click-and-back handler. Closing runs the callback and then hides the container. The
 * Start...Guide methods hide the popup without the callback, queue a guide level in the
 * function-open service and start a normal game. StartNewGuide instead removes preload levels,
 * activates several newbie guide steps and posts START_GAME.
 */
using System;
using UnityEngine;
using BrireRel;

//引导玩家选关
public class JinxGuideTipsPopup : MonoBehaviour
{
    [SerializeField]
    Transform container;
    [SerializeField]
    GameObject webPoint;

    /// <summary>
    /// Replaced on each show; read only by CloseTheGuideTipsPopup.
    /// </summary>
    Action OnCloseWindow;

    private AudioService mAudioService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService(); }
    }

    // Use this for initialization
    void Start()
    {

    }

    public void ShowTheGuideTipsPopup(Action OnCloseWindow)
    {
        this.OnCloseWindow = OnCloseWindow;
        mAudioService.PlayYinXiao("KejiTaskIn", 0.6f);
        container.gameObject.SetActive(true);
        // Routes click-and-back handling to the same close path, so the stored callback also runs
        // then.
        AlneNorADManager.SetonClickAndBackBth(CloseTheGuideTipsPopup);
    }

    private void ShowJuGuaiGuide()
    {
        StartHugeMonsterGuide();
    }

    private void ShowFlyMonsterAndVelveRenZouBiGuide()
    {
        StartFlyMonsterAndVelveRenZouBiGuide();
    }

    private void ShowAoeMonsterGuide()
    {
        StartAoeMonsterGuide();
    }
    
    /// <summary>
    /// The callback runs before hiding and is not cleared, so a second close invokes it again.
    /// </summary>
    private void CloseTheGuideTipsPopup()
    {
        if (OnCloseWindow != null)
        {
            OnCloseWindow();
        }
        RealCloseTheGuideTipsPopup();
    }

    /// <summary>
    /// Hides without invoking OnCloseWindow; the Start methods use this so launching a guide does
    /// not fire the close callback.
    /// </summary>
    private void RealCloseTheGuideTipsPopup()
    {
        container.gameObject.SetActive(false);
    }

    private void StartNewGuide()
    {
        RealCloseTheGuideTipsPopup();
        // Removes the guide levels that the other Start methods may have queued, plus "s000",
        // before the newbie guide steps are switched on.
        JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().RemovePreloadLevel(UnlockFunctionImpl.UNLOCK_FLYMONSTER_AND_FYZB_GUIDE);
        JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().RemovePreloadLevel(UnlockFunctionImpl.UNLOCK_HUGEMONSTER_GUIDE);
        JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().RemovePreloadLevel("s000");
        JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().activateGuideOccurrence(NewbieGuideIndex.FIRST_STAR, true);//设置开启新手引导--第一次通关关卡
        JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().activateGuideOccurrence(NewbieGuideIndex.JUGUAI_KEJI_GUILD, true);//设置开启新手引导--巨怪首次遇敌
        JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().activateGuideOccurrence(NewbieGuideIndex.OPEN_BOX_STARTING_ANIM, true);//设置开启新手引导--10级一宝箱
        JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().activateGuideOccurrence(NewbieGuideIndex.MULTIPLE_RISE_GUIDE, true);//设置开启新手引导--成长值倍率引导
        // Game start is signalled through a notification here, unlike the other Start methods,
        // which call GameStarter directly.
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.START_GAME);
    }

    /// <summary>
    /// The three Start...Guide methods share one order: hide, queue their own preload level with
    /// AddPreloadLevel(…, true), start a normal game, then record the tap-to-play statistic.
    /// </summary>
    private void StartHugeMonsterGuide()
    {
        RealCloseTheGuideTipsPopup();
        JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().AddPreloadLevel(UnlockFunctionImpl.UNLOCK_HUGEMONSTER_GUIDE, true);
        GameStarter.SharedGameStarter.StartJinxNormalGame();
        FlurryStatisticsGame.Func_Home_Click_Btn_TapToPlay_Normal();
    }

    private void StartFlyMonsterAndVelveRenZouBiGuide()
    {
        RealCloseTheGuideTipsPopup();
        JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().AddPreloadLevel(UnlockFunctionImpl.UNLOCK_FLYMONSTER_AND_FYZB_GUIDE, true);
        GameStarter.SharedGameStarter.StartJinxNormalGame();
        FlurryStatisticsGame.Func_Home_Click_Btn_TapToPlay_Normal();
    }

    private void StartAoeMonsterGuide()
    {
        RealCloseTheGuideTipsPopup();
        JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().AddPreloadLevel(UnlockFunctionImpl.UNLOCK_AOEMONSTER_GUIDE, true);
        GameStarter.SharedGameStarter.StartJinxNormalGame();
        FlurryStatisticsGame.Func_Home_Click_Btn_TapToPlay_Normal();
    }

    /// <summary>
    /// Each WEB_ method opens a guide address from AppConstant with Application.OpenURL.
    /// </summary>
    private void WEB_JuGuaiGuide()
    {
        Application.OpenURL(AppConstant.JuGuaiGuideUrl);
    }
    private void WEB_VelveRenZouBiGuide()
    {
        Application.OpenURL(AppConstant.VelveRenZouBiGuideUrl);
    }
    private void WEB_FlyMonsterGuide()
    {
        Application.OpenURL(AppConstant.FlyMonsterGuideUrl);
    }
}
