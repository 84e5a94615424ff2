using DG.Tweening;
using UnityEngine;
using WXB;


public interface IGoodBadBuLangInGameConfig : IHuoDongInGameConfig
{
    string TodayCanGetBattleCoinByZC();
    int GetCheckPointAddTimes(int currecTravelcount);
    int GetHuoWenCanAddShijianCishu();
    int GetHuoWenBattleAddShijianWhenRebirth();
    int GetHuoWenBattlePreToolAddTimes();
    long GetHuoWenZhanBSJForMil();
}
