// 挂机收益的多少（JXDGGuaJiShouYi 视图按它显示宝箱模型）；None 为没有收益
public enum GJShouYiShuLiangType
{
    None,
    Low,
    Mid,
    Max,
}
