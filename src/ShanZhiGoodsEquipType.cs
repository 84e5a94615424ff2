// 闪纸道具的部位（GoodsInfoManager 按它选择详情界面）
public enum ShanZhiGoodsEquipType
{
    Shangyi,
    Shoutao,
    Kuzi,
    Xiezi,
    /// <summary>
    /// Fashion is its own value, apart from the four body-part slots.
    /// </summary>
    Fashion,
}
