/*
 * Loads SSQDConfig rows into a list sorted by TianShu and caches the largest TianShu; each getter
 * reloads when its cache is unset.
 */
using System;
using System.Collections.Generic;
using BrireRel;

public class SSQDConfigService : SingleTon<SSQDConfigService>
{
    private List<SSQDConfig> SSQDConfigs;

    private int ZDTianshu = -1;

    public List<SSQDConfig> GetSSQDConfigs()
    {
        if (SSQDConfigs == null)
        {
            ChuShiSSQDConfigs();
        }

        return SSQDConfigs;
    }

    public int GetZDTianshu()
    {
        if (ZDTianshu < 0)
        {
            ChuShiSSQDConfigs();
        }

        return ZDTianshu;
    }

    public override void OnInitService()
    {
        ChuShiSSQDConfigs();
    }

    private void ChuShiSSQDConfigs()
    {
        SSQDConfig config;
        SSQDConfigs = new List<SSQDConfig>();
        int index = 0;
        ConfigTool.LoadConfig("SSQDConfig", delegate (string[] columns)
        {
            // Columns are read in fixed order: TianShu, normal type and count, ChongZhi type and
            // count, IsBig; index is reset per row because one counter is shared by all rows.
            index = 0;
            config = new SSQDConfig();
            config.TianShu = int.Parse(columns[index++]);
            config.PuTongJiangLi = new JinxReward
            {
                rewardType = columns[index++],
                rewardCount = int.Parse(columns[index++])
            };
            config.ChongZhiJiangLi = new JinxReward
            {
                rewardType = columns[index++],
                rewardCount = int.Parse(columns[index++])
            };
            // An IsBig value that bool.TryParse rejects becomes false; a malformed day or count
            // makes int.Parse throw.
            if (!bool.TryParse(columns[index++], out var Isb))
            {
                Isb = false;
            }

            config.IsBig = Isb;
            SSQDConfigs.Add(config);
        }, true);
        SSQDConfigs.Sort((SSQDConfig x, SSQDConfig y) => x.TianShu.CompareTo(y.TianShu));
        // After sorting, the last entry holds the largest day; at least one row is required for
        // this index.
        ZDTianshu = SSQDConfigs[SSQDConfigs.Count - 1].TianShu;
    }
}
