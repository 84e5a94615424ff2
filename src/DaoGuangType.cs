// 刀光的方向（DaoGuangVectorControl 按它取角度和位置，DaoGuangShowPrefeb 按它显示预制体）
public enum DaoGuangType
{
    /// <summary>
    /// Lowercase left is still value 0; Result is 6.
    /// </summary>
    left,
    Right,
    LeftUp,
    RightUp,
    LeftDown,
    RightDown,
    Result,
}
