// 货币的奖励类型（JinxReward.rewardType）
public static class CurrencyType
{
    /// <summary>
    /// Const: referencing assemblies keep this value until they are recompiled.
    /// </summary>
    public const string Coin = "q000";
}
