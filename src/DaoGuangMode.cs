// 刀光的摆放方式（DaoGuangVectorControl.CurMorenDaoGuangMode）
public enum DaoGuangMode
{
    /// <summary>
    /// Only member, so it is also the default value.
    /// </summary>
    JingXiangScale,
}
