// NGUIAutoDuiqi 的对齐方式（Inspector 上选择）：0 两个方向都居中，XCenter 只水平居中，YCenter 只垂直居中
public enum DuiQiType
{
    XCenter = 1,
    YCenter = 2,
}
