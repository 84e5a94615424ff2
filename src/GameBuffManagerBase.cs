using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Buff管理器脚本
/// </summary>
public class GameBuffManagerBase : MonoBehaviour
{
    //当前已经产生的Buff的集合
    private Dictionary<int, GameBuffDataBase> DicCurBuff = new Dictionary<int, GameBuffDataBase>();

    /// <summary>
    /// 清理所有Buff
    /// </summary>
    public void ClearDicBuffDatas()
    {
        DicCurBuff.Clear();
    }

    /// <summary>
    /// 获取某个Buff节点
    /// </summary>
    /// <param name="Test">Buff Key</param>
    /// <returns></returns>
    public GameBuffDataBase GetBuffDataBase(int Test)
    {
        GameBuffDataBase Cur=null;
        DicCurBuff.TryGetValue(Test, out Cur);
        return Cur;
    }

    /// <summary>
    /// 给角色添加某个Buff
    /// </summary>
    /// <param name="Test"></param>
    public void AddBuff(int Test)
    {
    }

    /// <summary>
    /// 移除某个Buff
    /// </summary>
    /// <param name="Test"></param>
    public void RemoveBuff(int Test)
    {

    }
}
