/*
 * Loads the TiaoZhan task config table and returns its tasks grouped by LeiLiNumber.
 */
using PreviewLabs;
using BrireRel;
using System.Collections.Generic;
using UnityEngine;

public class LeiLiTiaoZhanRenWuConfigService : LeiLiRenWuDataConfigServiceBase
{
    
    public override void OnInitService()
    {
        PeiZhiBiaoName = "LeiLiTiaoZhanRenWuConfig";
        base.OnInitService();
    }

    /// <summary>
    /// Orders tasks by LeiLiNumber read as an integer, then by RenWuId. For example, level 1 sorts
    /// before level 2, and two level-2 tasks with ids 3 and 5 put id 3 first.
    /// </summary>
    private int LeiLiRenWuConfigComparer(LeiLiRenWuConfigData x, LeiLiRenWuConfigData y)
    {
        int levelX = FaLaoHuHang.JieFaLaoZheng(x.LeiLiNumber);
        int levelY = FaLaoHuHang.JieFaLaoZheng(y.LeiLiNumber);

        if (levelX == levelY)
        {
            return x.RenWuId.CompareTo(y.RenWuId);
        }
        else
        {
            return levelX.CompareTo(levelY);
        }
    }

    public List<LeiLiRenWuConfigData> GetTiaoZhanRenWuListByLeiLiId(string leiLiNumber)
    {

        if (mDicLeiLiRenWuConfigs.TryGetValue(leiLiNumber, out List<LeiLiRenWuConfigData> list))
        {
            return list;
        }
        return null;
    }
   
}
