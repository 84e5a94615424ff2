/*
 * Base in-game config that IGoodBadBuLangInGameConfig and IWuSuoPuInGameConfig both extend. It
 * supplies GoodsInfo for the HuoBi currency and the chest, path and key strings for prefabs,
 * particles and audio, and a ModelInfo and module for the battle. AddHuoDongCoin and
 * AddHuoDongChest take the same three strings, and GetIsCanGetChest sits beside them. The try
 * getters cover equipment slots 0 to 3, hair and an int weapon, next to a flag that
 * GetIsTryClothToday reads and SetIsTryClothToday sets.
 */
using UnityEngine;
using static JinxBlaBlaBla;


public interface IHuoDongInGameConfig
{
    GoodsInfo GetHuoBiGoodsInfo();
    GoodsInfo GetChestGoodsInfo();
    string GetHuoBiGamePerfebLuJin();
    string GetCheckPointHuoBiPrefabPath();
    string GetHuoBiGetParticalLuJin();
    string GetChestGetParticalLuJin();
    string GetHuoBiGetAudioKey();
    /// <summary>
    /// This is the only getter here that depends on the caller's current travel count. The derived
    /// GetCheckPointAddTimes takes the same argument.
    /// </summary>
    int GetCheckPoinHuoDongBi(int currecTravelcount);
    void AddHuoDongCoin(string JMC, string WoDeMingZi, string NiDeMingzi);
    void AddHuoDongChest(string JMC, string WoDeMingZi, string NiDeMingzi);
    bool GetIsCanGetChest();
    string GetJieSuanBiaoShiName();
    string GetJieSuanModelName();
    bool GetIsTryClothToday();
    void SetIsTryClothToday();
    string GetTryEquip0();
    string GetTryEquip1();
    string GetTryEquip2();
    string GetTryEquip3();
    string GetTryHair();
    int GetTryWeapon();
    ModelInfo GetJinxBlaBlaBlaModelInfo();
    string GetBlaBlaDuiHuaName();
    ElmeTiaXiaoBaiModule GetBattleXiaoBaiModule();

  
   
   
}
