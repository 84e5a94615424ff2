/*
 * Keeps the role's buffs in a dictionary keyed by integer id, with a lookup and a clear.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameRoleDataBuffDataManager : MonoBehaviour
{
   
    //角色身上存储的属性存储，存储的数据为整型 对应枚举缓存好的buff 类
    Dictionary<int, GameBuffDataBase> DicCurBuff = new Dictionary<int, GameBuffDataBase>();
    public void ClearDicBuffDatas()
    {
        DicCurBuff.Clear();
    }

    public GameBuffDataBase GetBuffDataBase(int Test)
    {
        GameBuffDataBase BuffDataBase = null;
        // TryGetValue leaves the out value null when the id is absent, so callers get null for
        // unknown ids and must check it.
        DicCurBuff.TryGetValue(Test, out BuffDataBase);
        return BuffDataBase;
    }

    public void AddBuff(int Test)
    {
    }

    public void RemoveBuff(int Test)
    {
    }
}
