/*
 * Event configs: a role config keyed by "MarioRoleConfig", and a HuoDongZhanChangConfig subclass
 * that sets prefab, particle and audio paths, disables chest pickup and sets the JieSuan names.
 */
using BrireRel;

public class MarioRoleConfig : HuoDongRoleConfigBase
{
    public MarioRoleConfig() : base("MarioRoleConfig")
    {
    }
}

public class MarioZhanChangConfig : HuoDongZhanChangConfig
{
    public MarioZhanChangConfig()
    {
        // These asset paths match WuSuoPuZhanChangConfig; only JieSuanModelName differs.
        HuoBiGamePerfebLuJin = "BigEvent/WuSuoPu/CoinInGame";
        CheckPointHuoBiPrefabPath = "PrimitiveObjects/BigEvent/WuSuoPu/CoinCheckPoint";
        HuoBiGetParticalLuJin = "BigEvent/WuSuoPu/CoinShiqu";
        ChestGetParticalLuJin = "";

        IsCanGetChest = false;
        HuoBiGetAudioKey = "SFX_pick_up_coin";

        JieSuanBiaoShiName = "BlueXinPian";
        JieSuanModelName = "202411EventName";
    }
}
