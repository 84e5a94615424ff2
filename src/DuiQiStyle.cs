// ZiDongDuiqiUITable 的排列方向（Inspector 上选择，缺省 ForXY）
public enum DuiQiStyle
{
    ForXY,
    ForX,
    ForY,
}
