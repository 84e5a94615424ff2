/// <summary>
/// 公共的功能开关
/// </summary>
public static class ExPub4Cfg
{
    /// <summary>
    /// 赛前使用 Buff（第二版）：在赛前道具页里恢复游戏时不显示倒计时
    /// </summary>
    public static bool IS_IN_PRE_USE_BUFF_2 = true;
}
