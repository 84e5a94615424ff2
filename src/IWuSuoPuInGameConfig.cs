/*
 * Has the same count and long getters as IGoodBadBuLangInGameConfig, without its coin string, plus
 * a monster prefab name.
 */
using UnityEngine;

public interface IWuSuoPuInGameConfig : IHuoDongInGameConfig
{
    int GetCheckPointAddTimes(int currecTravelcount);
    int GetHuoWenCanAddShijianCishu();
    int GetHuoWenBattleAddShijianWhenRebirth();
    int GetHuoWenBattlePreToolAddTimes();
    long GetHuoWenZhanBSJForMil();
    string GetWuSuoPuMonsterPrefabName();
}
