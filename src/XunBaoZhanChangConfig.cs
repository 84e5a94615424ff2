/*
 * Holds fixed asset paths and keys, set once in the constructor without loading any table. The
 * prefab and particle paths share the BigEvent/XunBao/ root.
 */
using UnityEngine;

public class XunBaoZhanChangConfig
{
    public XunBaoZhanChangConfig()
    {
        string rootPath = "BigEvent/XunBao/";
        HuoBiGamePerfebLuJin = rootPath +  "CoinInGame";
        // Only this path gets the PrimitiveObjects/ prefix, giving
        // PrimitiveObjects/BigEvent/XunBao/CoinCheckPoint.
        CheckPointHuoBiPrefabPath = "PrimitiveObjects/"+rootPath + "CoinCheckPoint";
        HuoBiGetParticalLuJin = rootPath + "CoinShiqu";
        ChestGetParticalLuJin = "";
        // Chest pickup is turned off, and its particle path is left empty.
        IsCanGetChest = false;
        HuoBiGetAudioKey = "SFX_pick_up_coin";
        JieSuanBiaoShiName = "Milk";
        JieSuanModelName = "202512EventName";
    }
    public string HuoBiGamePerfebLuJin { get;  }
    public string CheckPointHuoBiPrefabPath { get; }
    public string HuoBiGetParticalLuJin { get;  }
    public bool IsCanGetChest { get; }
    public string ChestGetParticalLuJin { get; }
    public string HuoBiGetAudioKey { get; }
    public string JieSuanBiaoShiName { get; }
    public string JieSuanModelName { get; }
}
