// 金乌团玩法里要求玩家滑动的方向（GameEventJinWuTuanDataManager 按 0..Length-1 随机生成）
public enum ControlFangXiangType
{
    Up,
    Left,
    Right,
    Down,
}
