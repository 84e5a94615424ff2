/*
 * Adds a weapon id, a separate ShowRewardList and an icon sprite name to the shared sale row.
 */
using System.Collections.Generic;

/// <summary>
/// 武器页礼包表的一行（JinxMarketWeaponPageLiBaoConfigService 读入）
/// </summary>
public class JinxWeaponLiBaoData : JinxMarketSaleDataBase
{
    public int WeaponID;
    public List<JinxReward> ShowRewardList;
    public string ShowICONSprName;
}
