/*
 * Extends IHuoDongBattleRuKouService with current and maximum CJCS, ad-watch join counts with
 * their own maximum and gate, and ChongCi timing checks.
 */
using UnityEngine;

public interface ILimitTimesBattleRuKouService : IHuoDongBattleRuKouService
{
    string ChongCiStartTime();
    int GetCJCS();
    void AddCJJDTOneTimes();
    int GetWatchADAddCJJoinTimes();
    void AddWatchADAddCJJoinTimes();
    double GetStartChongCiLessDays();
    bool CanWatchADAddJoinTimes();
    int WatchADAddCJJoinTimesMax();
    int GetMaxCJCS();
    bool IsInChongCiQi();
}
