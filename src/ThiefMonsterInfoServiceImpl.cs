/*
 * Holds thief spawn points grouped by level and wave, and the random mode for each wave.
 * InitThiefMonsterInfo creates both as empty dictionaries. The getters hand out those same live
 * instances, which are null before init.
 */
using System.Collections.Generic;

/// <summary>
/// 小偷怪信息服务。小偷怪的出现点和随机方式按关卡分组保存；
/// 没有配置表给出小偷怪的出现点，所以初始化为空表。
/// </summary>
public class ThiefMonsterInfoServiceImpl : ThiefMonsterInfoService
{
    //key:第几关,value:key为第几波、value为出现点列表
    IDictionary<string, IDictionary<string, List<ThiefPointInfo>>> thiefPointDic;
    //key:第几关 第几波，value:这一波的随机方式
    IDictionary<string, string> thiefRadmonDic;

    public void InitThiefMonsterInfo()
    {
        thiefPointDic = new Dictionary<string, IDictionary<string, List<ThiefPointInfo>>>();
        thiefRadmonDic = new Dictionary<string, string>();
    }

    public IDictionary<string, IDictionary<string, List<ThiefPointInfo>>> GetThiefPointDic()
    {
        return thiefPointDic;
    }

    public IDictionary<string, string> GetThiefRadmonDic()
    {
        return thiefRadmonDic;
    }
}
