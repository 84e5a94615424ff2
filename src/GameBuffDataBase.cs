using UnityEngine;

/// <summary>
/// Buff的数据父类
/// </summary>
public abstract class GameBuffDataBase:MonoBehaviour
{
    /// <summary>
    /// Buff提示图标
    /// </summary>
    public GameObject BuffIcon;

    /// <summary>
    /// Buff粒子
    /// </summary>
    public GameObject BuffPartical;

    /// <summary>
    /// Buff开始
    /// </summary>
    public abstract void StartBuffDo();

    /// <summary>
    /// Buff进行中每帧调用
    /// </summary>
    public abstract void StateInBuffDo();

    /// <summary>
    /// Buff结束
    /// </summary>
    public abstract void EndBuffDo();
}
