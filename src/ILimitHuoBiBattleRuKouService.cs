/*
 * Extends IHuoDongBattleRuKouService with CanUpgradeCangKu, several count getters that return
 * strings, and a string state written by SetToDayEtraBCState and read back by GetToDayEtraBCState.
 */
using UnityEngine;

public interface ILimitHuoBiBattleRuKouService : IHuoDongBattleRuKouService
{
    bool CanUpgradeCangKu();
    string TodayCanGetBattleCoinByZC();
    string GetGongChangBattleBiMeiTianJiLuNoExtra();
    string GetGongChangBattleBiExtra();
    string GetMeiRiZuiDaHuoBiCount();
    string GetMeiRiMaxExtraBattleCount();
    void SetToDayEtraBCState(string ShiFoKai);
    string GetToDayEtraBCState();
    GoodsInfo GetHuoBiGoodsInfo();
}
