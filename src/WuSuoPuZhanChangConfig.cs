/*
 * Configures the WuSuoPu HuoDongZhanChangConfig: coin prefab and pickup particle paths, an empty
 * chest particle path with chest pickup turned off, the pickup sound key, and the JieSuan names.
 */
using BrireRel;

public class WuSuoPuZhanChangConfig : HuoDongZhanChangConfig
{
    public WuSuoPuZhanChangConfig()
    {
        HuoBiGamePerfebLuJin = "BigEvent/WuSuoPu/CoinInGame";
        CheckPointHuoBiPrefabPath = "PrimitiveObjects/BigEvent/WuSuoPu/CoinCheckPoint";
        HuoBiGetParticalLuJin = "BigEvent/WuSuoPu/CoinShiqu";
        ChestGetParticalLuJin = "";

        IsCanGetChest = false;
        HuoBiGetAudioKey = "SFX_pick_up_coin";

        JieSuanBiaoShiName = "BlueXinPian";
        JieSuanModelName = "202603EventName";
    }
}
