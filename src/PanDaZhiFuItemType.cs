// 熊猫/兔子背包礼包用到的数值：XuanZe1 是熊猫套装的闪纸编号（h00_16、e16_0..3、Pose_e16），
// XianGouBag 是兔子套装的编号（e03_0..3、Pose_e03），DengJi/BuSuiPian 作为 PandaSaleDataManager.GetXiongMaoBagRewardType
// 的 canAllMi：0 可以抽到整套，非 0 不可以（赠送时不给整套）。
public enum PanDaZhiFuItemType
{
    DengJi = 0,
    BuSuiPian = 1,
    XianGouBag = 3,
    XuanZe1 = 16,
}
