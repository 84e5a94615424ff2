// 鱼人商店兑换奖励的档次（YuRenShopService 按名字从表里解析，缺省为 Diamond）
public enum DuiHuanRewardType
{
    Diamond,
    NormalReward,
    BigReward,
    SpecialReward,
}
