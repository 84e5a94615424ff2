/*
 * Reacts to objects leaving this trigger collider. It always resets the road shader colour to
 * white, and when the exiting object is named PlayerNoumenon it plays a disappear sound and spawns
 * a particle effect. It then either posts a scene-begin notification or resets the scene-colour
 * manager's index. After that it removes one preload level matching the current level, or updates
 * the can-start-party flag from three newbie-guide checks. Services are fetched from the shared
 * factory on every access, and Awake registers this component for an open-animation notification.
 */
using System;
using System.Collections;
using UnityEngine;

public class ChangeSceneColorTrigger : MonoBehaviour
{
    private void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.Notify_QUASAVIK_OPENANIMATION);
    }

    /// <summary>
    /// Not cached, so it reports the start mode current at the moment the player exits.
    /// </summary>
    private GAMEPLAYMODE CurPlayMode
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetStartGameMode(); }
    }

    private AudioService mAudioService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
        }
    }

    private void OnTriggerExit(Collider other)
    {
        // These two steps run for any collider leaving the trigger; the name check below gates
        // everything else.
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_SHADOW_GoOutQUASAVIK);
        SetSubWarShaderColorToWhite();
        // Exact string match on the object name, so an object whose name differs, such as a Unity
        // clone with the "(Clone)" suffix, skips the rest.
        if ("PlayerNoumenon".Equals(other.gameObject.name))
        {
            mAudioService.PlaytAudio("SFX_IngameTool_Disappear", 1F);
            Player.sharedPlayer().particleActiveManager.CreateGetTongguoGuoQUASAVIK();
            // && binds tighter than ||, so the event alternative means "event mode on and newest
            // event id is 903". Any single alternative is enough; for example, NORMAL mode alone
            // posts scene-begin.
            if (Player.sharedPlayer().RealCurrectLevelName ==
                JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().GetFunctionLevelMapName(
                    UnlockFunctionImpl.UNLOCK_FLYMONSTER_AND_FYZB_GUIDE)
                ||
                Player.sharedPlayer().RealCurrectLevelName ==
                JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().GetFunctionLevelMapName(
                    UnlockFunctionImpl.UNLOCK_HUGEMONSTER_GUIDE)
                ||
                Player.sharedPlayer().RealCurrectLevelName ==
                JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().GetFunctionLevelMapName(
                    UnlockFunctionImpl.UNLOCK_AOEMONSTER_GUIDE)
                || CurPlayMode == GAMEPLAYMODE.DARK ||
                JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().GetEventModeStatus() &&
                JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().GetNewStartEventInfo().id == 903
                || CurPlayMode == GAMEPLAYMODE.NORMAL
            )
            {
                NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.Notify_Change_SceneBegin);
            }
            else
            {
                // Reached only when no alternative holds, for example a mode other than DARK or
                // NORMAL on a non-guide level with no active event 903.
                MgrSceneColor.instance.IntIndex();
            }

            // First match wins, so at most one preload level is removed. The party branches below
            // run only when the level matches none of the three guide maps or the two GM maps.
            if (Player.sharedPlayer().RealCurrectLevelName ==
                JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().GetFunctionLevelMapName(
                    UnlockFunctionImpl.UNLOCK_FLYMONSTER_AND_FYZB_GUIDE))
                JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().RemovePreloadLevel(UnlockFunctionImpl
                    .UNLOCK_FLYMONSTER_AND_FYZB_GUIDE);
            else if (Player.sharedPlayer().RealCurrectLevelName ==
                     JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().GetFunctionLevelMapName(
                         UnlockFunctionImpl.UNLOCK_HUGEMONSTER_GUIDE))
                JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().RemovePreloadLevel(UnlockFunctionImpl
                    .UNLOCK_HUGEMONSTER_GUIDE);
            else if (Player.sharedPlayer().RealCurrectLevelName ==
                     JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().GetFunctionLevelMapName(
                         UnlockFunctionImpl.UNLOCK_AOEMONSTER_GUIDE))
                JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().RemovePreloadLevel(UnlockFunctionImpl
                    .UNLOCK_AOEMONSTER_GUIDE);
            else if (Player.sharedPlayer().RealCurrectLevelName ==
                     JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().GetFunctionLevelMapName(
                         UnlockFunctionImpl.GM_AOE_1))
                JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().RemovePreloadLevel(UnlockFunctionImpl.GM_AOE_1);
            else if (Player.sharedPlayer().RealCurrectLevelName ==
                     JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().GetFunctionLevelMapName(
                         UnlockFunctionImpl.GM_MANYMONSTER_LR))
                JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().RemovePreloadLevel(UnlockFunctionImpl
                    .GM_MANYMONSTER_LR);
            else if ((!JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(36) ||
                      !JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(27) ||
                      !JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(24)))
            {
                // Runs when any of guides 36, 27 or 24 has not occurred yet; the can-start-party
                // key is deleted.
                JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().DeletCanStartPartyKey();
            }
            else
            {
                // Reached only when all three guides have occurred; writes the flag only if it is
                // not already true.
                if (!JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetCanStartParty())
                {
                    JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().SetCanStartParty(true);
                }
            }
        }
    }

    public void SetSubWarShaderColorToWhite()
    {
        // Payload uses the key "color" holding a boxed Color.
        Hashtable data = new Hashtable();
        data["color"] = Color.white;
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.Notify_Change_RoadShaderColor, data);
    }
}
