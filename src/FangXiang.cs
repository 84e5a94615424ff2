// 箭头宝箱怪要求的滑动方向（JianTouBoxMonster 随机选取 Left/Right/Up）
public enum FangXiang
{
    Left,
    Right,
    Up,
    Down,
}
