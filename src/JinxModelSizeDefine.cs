// 试穿装备里的武器编号（InGameTryEquipment.w）；其它活动的试穿都不带武器（-1）
public static class JinxModelSizeDefine
{
    /// <summary>
    /// Being const, the value is compiled into each place that reads it.
    /// </summary>
    public const int BlaBla = -1;
}
