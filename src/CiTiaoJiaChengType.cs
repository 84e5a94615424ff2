// 装备词条的加成方式（EquipmentCiTiaoConfig 表里按名字填写，CiTiaoJiaCheng 按它和 CiTiaoType 累计加成）
// 代码里没有写到其中的成员。
public enum CiTiaoJiaChengType
{
}
