/*
 * Adds HuoWen battle counters, one long value and the SuiJiHeZi prefab name to
 * IHuoDongInGameConfig.
 */
using UnityEngine;

public interface IWenHaoXiangZiInGameConfig :IHuoDongInGameConfig
{
    int GetCheckPointAddTimes(int currecTravelcount);
    int GetHuoWenCanAddShijianCishu();
    int GetHuoWenBattleAddShijianWhenRebirth();
    int GetHuoWenBattlePreToolAddTimes();
    long GetHuoWenZhanBSJForMil();
    string GetSuiJiHeZiPrefabName();
}
