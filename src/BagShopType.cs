// 背包礼包商店的种类（MarketUiJump 按名字解析跳转参数 "BagShopType"，缺省为第一项 Panda）
public enum BagShopType
{
    Panda,
    Bunny,
}
