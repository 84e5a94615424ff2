/*
 * Battle service contract where each state check, such as IsUnlock or IsEndBattle, pairs with a
 * tips string. It also exposes the end DateTime, the GameBattleMode, an ICunQianGuanConfig and a
 * name.
 */
using System;
using UnityEngine;

public interface IHuoDongBattleRuKouService
{
    bool IsUnlock();
    string UnlockTips();
    string RuKouButtonUnlockTips();
    bool IsEndBattle();
    string EndBattleTips();
    DateTime GetBattleEndTime();
    bool IsActiveEvent();
    bool IsStopActiveEvent();
    bool IsNotStartActiveEvent();
    string StopActiveTips();
    string NotStartActiveTips();
    GameBattleMode GetGameBattleMode();
    ICunQianGuanConfig GetCunQianGuanConfig();
    string GameRuKouName();
}
