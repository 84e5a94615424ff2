// 玩家的操作，值即 Player.UserInput 的参数（0 左，1 右）
public static class OpreationFlag
{
    public const int LEFT = 0;
    public const int RIGHT = 1;
}
