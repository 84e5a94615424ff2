/*
 * Extends IHuoDongInGameConfig with integer count getters, one taking the current travel count,
 * plus a long getter and a string coin getter.
 */
using DG.Tweening;
using UnityEngine;


public interface IGoodBadBuLangInGameConfig : IHuoDongInGameConfig
{
    string TodayCanGetBattleCoinByZC();
    int GetCheckPointAddTimes(int currecTravelcount);
    int GetHuoWenCanAddShijianCishu();
    int GetHuoWenBattleAddShijianWhenRebirth();
    int GetHuoWenBattlePreToolAddTimes();
    long GetHuoWenZhanBSJForMil();
}
