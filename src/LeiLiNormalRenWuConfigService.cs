/*
 * Loads the normal task config table and hands back its tasks grouped by LeiLiNumber.
 */
using PreviewLabs;
using BrireRel;
using System.Collections.Generic;
using UnityEngine;

public class LeiLiNormalRenWuConfigService : LeiLiRenWuDataConfigServiceBase
{
    public override void OnInitService()
    {
        // The table name must be set before base.OnInitService runs.
        PeiZhiBiaoName = "LeiLiNormalRenWuConfig";
        base.OnInitService();
    }
   
    public List<LeiLiRenWuConfigData> GetNormalRenWuListByLeiLiId(string leiLiNumber)
    {

        if (mDicLeiLiRenWuConfigs.TryGetValue(leiLiNumber, out List<LeiLiRenWuConfigData> list))
        {
            return list;
        }
        return null;
    }
}
