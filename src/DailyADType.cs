// 每日有次数限制的广告点（AdvertisingCollectionServiceImpl 按它取次数、冷却时间和解锁条件）
public enum DailyADType
{
    /// <summary>
    /// Implicit values run 0 to 5 in declaration order.
    /// </summary>
    SuperBox_Box,
    NurseGold,
    FreeChest,
    YuRenCoin,
    FreeCoin,
    HuoWenCoin,
}
