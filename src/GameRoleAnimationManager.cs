/*
 * Ties the role's animator speed to the shared pause flag: registration subscribes SetisPause to
 * GameisPause, and unregistration removes every listener this object added to GamePlayerData.
 */
using UnityEngine;
using BrireRel;

public class GameRoleAnimationManager : GameAnimationManager
{
    protected override void RegisterDataNotify()
    {
        SingleTon<GamePlayerData>.ShareSingleTon.GameisPause.AddEvent(this, SetisPause);
    }

    protected override void UnregisterDataNotify()
    {
        SingleTon<GamePlayerData>.ShareSingleTon.RemoveAllListeningByObject(this);
    }

    void SetisPause(bool isPause)
    {
        // Speed 0 freezes the animator in place; 1 resumes normal playback.
        if (isPause)
        {
            SetAnimatorSpeed(0);
        }
        else
        {
            SetAnimatorSpeed(1);
        }
    }


}
