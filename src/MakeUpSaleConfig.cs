/*
 * Plain data holders for make-up sale packs with per-item reward counts, and for single make-up
 * shop items.
 */
using System.Collections.Generic;
using UnityEngine;

public class MakeUpSaleConfig : SaleDataBase
{
    public string Title;
    public List<MakeUpSaleRewardConfig> RewardConfigs;
}

public class MakeUpSaleRewardConfig
{
    public string MakeUpId;
    public int ChangeCount;
}
public class MakeUpShopItemConfig : SaleDataBase
{
    public string MakeUpId;
}
