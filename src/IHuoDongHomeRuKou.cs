/*
 * Declares a home entry: unlock, active, stopped, not-started and real-end checks with matching
 * tip strings, plus a prefab path, red point, end time and last-battle reward handling.
 */
using System;

public interface IHuoDongHomeRuKou 
{
    string HomeRuKouName();
    bool IsUnlock();
    bool IsActiveEvent();
    bool IsStopActiveEvent();
    bool IsNotStartActiveEvent();
    string StopActiveTips();
    string NotStartActiveTips();
    string UnlockTips();
    bool IsRealEnd();
    string RealEndTips();
    string PrefabPath();
    bool HaveRedPoint();
    DateTime GetRuKouEndTime();
    string CheckLastBattleSpecialReward();
    void SetIsGetLastBattleSpecialReward();
}
