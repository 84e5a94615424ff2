/*
 * Shows one of three party-invite intro pages chosen by GuideType and crossfades the audio while a
 * page is open. ShowPartyInvitePage hides every child, turns on the chosen page's skip button only
 * if the statistics service allows it, and restarts that page's typed intro text. BGMchange then
 * fades the UI music from 1 to 0 and SFX_BLUES3 from 0 to 1 over 2 seconds. Close runs the reverse
 * fade and stops the loops when it ends. The GameStart methods mark a guide function open or
 * preload it, then start a normal game; the Skip methods ban a guide's steps, then close. The two
 * tweeners and volume fields are shared by these paths.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class PartyInvite : MonoBehaviour
{
    /// <summary>
    /// Page roots; ShowGuidePage compares each one against the requested page, so only the matching
    /// page stays active.
    /// </summary>
    [SerializeField] private Transform TrasHUGEMONSTERPage;
    [SerializeField] private Transform TrasFLYMONSTERANDFYZBPage;
    [SerializeField] private Transform TrasAOEMONSTERPage;
    /// <summary>
    /// Intro labels; each carries a TypewriterEffect that is fetched and rewound every time its
    /// page is shown.
    /// </summary>
    [SerializeField] private UILabel LabelHUGEMONSTERPageNeiRONG;
    [SerializeField] private UILabel LabelFLYMONSTERANDFYZBPageNeiRong;
    [SerializeField] private UILabel LabelAOEMONSTERPageNeiRONG;
    [SerializeField] private GameObject HugeMonsterSkipBth;
    [SerializeField] private GameObject FMFYZBSkipBth;
    [SerializeField] private GameObject AOESkipBth;
    /// <summary>
    /// Public tween targets: DOTween reads and writes these fields, and Contr_SFX_BLUES3 and
    /// Contr_BGM_UIJinx push the current value to the audio service on every update.
    /// </summary>
    public float SFX_BLUES3_Volue;
    public float BGM_UIJinx_Volue;
    private GuideType PartyInviteType;
    /// <summary>
    /// The running fades are kept so a new fade can kill the old one first; otherwise two tweens
    /// would write the same volume field in the same frame.
    /// </summary>
    private Tweener BGMUIJinxTween;
    private Tweener FX_BLUES3Tween;

    /// <summary>
    /// Fetched from the factory again on every access and never cached.
    /// </summary>
    private AudioService mAudioService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
        }
    }

    /// <summary>
    /// These skip flags are read again each time a page is shown, so a change in the statistics
    /// service applies on the next show.
    /// </summary>
    private bool CanSkipHugeGuide
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().CanSkipHugeGuide();
        }
    }
    private bool CanSkipFMFYZBGuide
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().CanSkipFMFYZBGuide();
        }
    }
    private bool CanSkipAOEGuide
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().CanSkipAOEGuide();
        }
    }

    public void ShowPartyInvitePage(GuideType type)
    {
        // This also disables the skip buttons, because they are children here; the three lines
        // below leave them off unless a branch turns one back on.
        CloseAllChildPage();
        FMFYZBSkipBth.SetActive(false);
        HugeMonsterSkipBth.SetActive(false);
        AOESkipBth.SetActive(false);
        // Any other GuideType leaves every page hidden, but the back handler and the audio fade
        // below still run.
        if (type == GuideType.HUGEMONSTER)
        {
            if (CanSkipHugeGuide)
            {
                HugeMonsterSkipBth.SetActive(true);
            }
            ShowGuidePage(TrasHUGEMONSTERPage);
            // The label is switched off and on before its text is set, and the typewriter is then
            // rewound, so the intro types out again from its first character.
            LabelHUGEMONSTERPageNeiRONG.gameObject.SetActive(false);
            LabelHUGEMONSTERPageNeiRONG.gameObject.SetActive(true);
            LabelHUGEMONSTERPageNeiRONG.text = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("PARTY_INVITE3_intro");
            LabelHUGEMONSTERPageNeiRONG.GetComponent<TypewriterEffect>().ResetToBeginning();
        }
        else if (type == GuideType.FLYMONSTERANDFYZB)
        {
            if (CanSkipFMFYZBGuide)
            {
                FMFYZBSkipBth.SetActive(true);
            }
            ShowGuidePage(TrasFLYMONSTERANDFYZBPage);
            LabelFLYMONSTERANDFYZBPageNeiRong.gameObject.SetActive(false);
            LabelFLYMONSTERANDFYZBPageNeiRong.gameObject.SetActive(true);
            LabelFLYMONSTERANDFYZBPageNeiRong.text = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("PARTY_INVITE_intro");
            LabelFLYMONSTERANDFYZBPageNeiRong.GetComponent<TypewriterEffect>().ResetToBeginning();
        }
        else if (type == GuideType.AOEMONSTER)
        {
            if (CanSkipAOEGuide)
            {
                AOESkipBth.SetActive(true);
            }
            ShowGuidePage(TrasAOEMONSTERPage);
            LabelAOEMONSTERPageNeiRONG.gameObject.SetActive(false);
            LabelAOEMONSTERPageNeiRONG.gameObject.SetActive(true);
            LabelAOEMONSTERPageNeiRONG.text = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("PARTY_INVITE2_intro");
            LabelAOEMONSTERPageNeiRONG.GetComponent<TypewriterEffect>().ResetToBeginning();
        }
        // While a page is open, clicks and the back button route to Close; Close swaps the handler
        // back to quitting the game.
        AlneNorADManager.SetonClickAndBackBth(Close);
        BGMchange();
    }


    private void ShowGuidePage(Transform page)
    {
        // Exactly one of the three pages matches the argument, so calling this with one of these
        // fields shows that page and hides the other two.
        TrasHUGEMONSTERPage.gameObject.SetActive(TrasHUGEMONSTERPage.Equals(page));
        TrasFLYMONSTERANDFYZBPage.gameObject.SetActive(TrasFLYMONSTERANDFYZBPage.Equals(page));
        TrasAOEMONSTERPage.gameObject.SetActive(TrasAOEMONSTERPage.Equals(page));
    }

    private void BGMchange()
    {
        // The volumes are reset to their start points first. The fade then always runs from BGM 1
        // and BLUES3 0, even if an earlier Close fade was stopped partway.
        SFX_BLUES3_Volue = 0;
        BGM_UIJinx_Volue = 1;
        JinxCommonPopup.jinxCommonPopupInstance.SimplePanelActualHide();
        // Both loops are stopped before they are started again. SFX_MosiMima plays at full volume,
        // and SFX_BLUES3 starts silent and fades in below.
        StopSFX_BLUES3();
        mAudioService.PlayLoopAudio("SFX_MosiMima", 1);
        mAudioService.PlayLoopAudio("SFX_BLUES3", SFX_BLUES3_Volue);
        if (BGMUIJinxTween != null)
        {
            BGMUIJinxTween.Kill();
            BGMUIJinxTween = null;
        }
        // Fades the UI music from 1 to 0 over 2 seconds, applying each step through
        // Contr_BGM_UIJinx.
        BGMUIJinxTween = DOTween.To(() => BGM_UIJinx_Volue, x => BGM_UIJinx_Volue = x, 0, 2).OnUpdate(Contr_BGM_UIJinx);
        if (FX_BLUES3Tween != null)
        {
            FX_BLUES3Tween.Kill();
            FX_BLUES3Tween = null;
        }
        // Fades SFX_BLUES3 from 0 to 1 over the same 2 seconds, so the two sounds crossfade.
        FX_BLUES3Tween = DOTween.To(() => SFX_BLUES3_Volue, x => SFX_BLUES3_Volue = x, 1, 2).OnUpdate(Contr_SFX_BLUES3);

    }


    /// <summary>
    /// The first time, the guide function is not yet open, so it is marked open; on later runs the
    /// guide level is added as a preload instead. The other two GameStart methods follow the same
    /// pattern for their guides.
    /// </summary>
    private void GameStartHugeMonster()
    {
        if (!JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().GetFunctionIsOpen(UnlockFunctionImpl.UNLOCK_HUGEMONSTER_GUIDE))
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().SetFunctionOpenStatus(UnlockFunctionImpl.UNLOCK_HUGEMONSTER_GUIDE);
        }
        else
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().AddPreloadLevel(UnlockFunctionImpl.UNLOCK_HUGEMONSTER_GUIDE, true);
        }
        StartGuide();
    }
    private void GameStartFYZBMonster()
    {
        if (!JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().GetFunctionIsOpen(UnlockFunctionImpl.UNLOCK_FLYMONSTER_AND_FYZB_GUIDE))
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().SetFunctionOpenStatus(UnlockFunctionImpl.UNLOCK_FLYMONSTER_AND_FYZB_GUIDE);
        }
        else
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().AddPreloadLevel(UnlockFunctionImpl.UNLOCK_FLYMONSTER_AND_FYZB_GUIDE, true);
        }
        StartGuide();
    }
    private void GameStartAoeMonster()
    {
        if (!JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().GetFunctionIsOpen(UnlockFunctionImpl.UNLOCK_AOEMONSTER_GUIDE))
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().SetFunctionOpenStatus(UnlockFunctionImpl.UNLOCK_AOEMONSTER_GUIDE);
        }
        else
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().AddPreloadLevel(UnlockFunctionImpl.UNLOCK_AOEMONSTER_GUIDE, true);
        }
        StartGuide();
    }
    /// <summary>
    /// Stops both loops and hides all pages. It sets the UI music straight back to 1 instead of
    /// fading it, then starts a normal game and logs the tap-to-play event.
    /// </summary>
    private void StartGuide()
    {
        StopSFX_BLUES3();
        CloseAllChildPage();
        mAudioService.SetUIBGMVolume(1f);
        GameStarter.SharedGameStarter.StartJinxNormalGame();
        FlurryStatisticsGame.Func_Home_Click_Btn_TapToPlay_Normal();
    }
    private void Close()
    {
        // The back button goes back to quitting the game.
        AlneNorADManager.SetAndBackBthQuitGame();
        if (FX_BLUES3Tween != null)
        {
            FX_BLUES3Tween.Kill();
            FX_BLUES3Tween = null;
        }
        // Reverse fade: BLUES3 goes from its current value to 0, and the UI music goes to 1, each
        // over 2 seconds.
        FX_BLUES3Tween = DOTween.To(() => SFX_BLUES3_Volue, x => SFX_BLUES3_Volue = x, 0, 2).OnUpdate(Contr_SFX_BLUES3);
        if (BGMUIJinxTween != null)
        {
            BGMUIJinxTween.Kill();
            BGMUIJinxTween = null;
        }
        // The loops are stopped only when the music fade finishes. Until then BLUES3 keeps playing
        // while its volume falls, even though the pages below are already hidden.
        BGMUIJinxTween = DOTween.To(() => BGM_UIJinx_Volue, x => BGM_UIJinx_Volue = x, 1, 2).OnUpdate(Contr_BGM_UIJinx).OnComplete(StopSFX_BLUES3);
        CloseAllChildPage();
    }
    private void SkipHugeGuide()
    {
        // Bans the three huge-monster guide steps and turns off party start before logging the
        // result code 2 and closing. The FMFYZB and AOE skips do the same for their own guide
        // steps.
        JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence(GuideID.ON_HUGEMONSTER_FIRST_OPEN, false);
        JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence(GuideID.ON_HUGEMONSTER_SHOW1_1, false);
        JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence(GuideID.ON_HUGEMONSTER_SHOW1_2, false);
        JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().SetCanStartParty(false);
        //新增埋点 未完成引导
        FlurryStatisticsGame.Guide_CompleteHugeMonster(2);
        Close();
    }
    private void SkipFMFYZBGuide()
    {
        JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence(GuideID.ON_FMFYZBGUIDE_FIRST_OPEN, false);
        JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence(GuideID.ON_FMFYZBGUIDE_FIRST_SPAWN_BIRD, false);
        JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence(GuideID.ON_FMFYZBGUIDE_COMPLETE_BIRDDEAD, false);
        JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().SetCanStartParty(false);
        //新增埋点 未完成引导
        FlurryStatisticsGame.Guide_CompleteFYZBANDFlyMonster(2);
        Close();
    }

    private void SkipAoeGuide()
    {
        JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence(GuideID.ON_AOEMONSTERGUIDE_FIRST_OPEN, false);
        JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence(GuideID.ON_AOEMONSTERGUIDE_FIRST_SPAWN, false);
        JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence(GuideID.ON_AOEMONSTERGUIDE_CHANGE_BULLET_IMG, false);
        JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence(GuideID.ON_AOEMONSTERGUIDE_SECOND_AIMTAREGT, false);
        JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence(GuideID.ON_AOEMONSTERGUIDE_SECOND_FIGHT, false);
        JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence(GuideID.ON_AOEMONSTERGUIDE_GET_OTHER_BULLET, false);
        JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence(GuideID.ON_AOEMONSTERGUIDE_THREE_RELOAD, false);
        JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence(GuideID.ON_AOEMONSTERGUIDE_SPAWN_AOE_BULLET, false);
        JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence(GuideID.ON_AOEEMONSTERGUIDE_AOE_BULLET_ARRIVED, false);
        JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().SetCanStartParty(false);
        //新增埋点 未完成引导
        FlurryStatisticsGame.Guide_CompleteAoeMonster(2);
        Close();
    }

    private void StopSFX_BLUES3()
    {
        // Stops both loops started in BGMchange; Close also calls this when its music fade
        // completes.
        mAudioService.StopAudio("SFX_MosiMima");
        mAudioService.StopAudio("SFX_BLUES3");
    }

    private void CloseAllChildPage()
    {
        // Disables every direct child, which includes the pages and the skip buttons.
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }
    public void Contr_BGM_UIJinx()
    {
        // Tween update callback that applies the current UI music volume.
        mAudioService.SetUIBGMVolume(BGM_UIJinx_Volue);
    }
    public void Contr_SFX_BLUES3()
    {
        // Tween update callback that applies the current SFX_BLUES3 volume by clip name.
        mAudioService.SetVolumeByName("SFX_BLUES3", SFX_BLUES3_Volue);
    }
}
