using System;
using UnityEngine;
using BrireRel;

/// <summary>
/// Reads the one data row of the WuSuoPuBaseConfig table into read-only properties by column order.
/// The dates get their underscores turned back into spaces before parsing, the day values stay
/// encoded with JiaFaLao, and the two coin columns become GoodsInfo lookups.
/// </summary>
public class WuSuoPuBaseConfig
{
    public string EventName { get; }
    public string PrefabPath { get; }
    public DateTime StartActiveTime { get; }
    public DateTime EndActiveTime { get; }
    public string ChiXuDays { get; }
    public string ChongCiQi { get; }
    public string DailyBattleCangKu { get; }
    public string DailyBattleADCangKu { get; }

    public GoodsInfo BattleCoinGoodsInfo{ get; }
    public GoodsInfo DuiHuanCoinGoodsInfo { get; }

    public WuSuoPuBaseConfig()
    {
        string[] lines = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("WuSuoPuBaseConfig").Split('\n');
        if (lines.Length > 2)
        {
            Debug.LogError("基础配置应该只有1行标题和1行内容，不会出现第3行的");
        }
        // The header row 0 is skipped. Since spaces also split columns, no value here may contain
        // one, and a missing column throws on the index.
        string[] param = lines[1].Split(new char[2] { '\t', ' ' });
        param = DeleteStringBlank.DeleteBlank(param);
        int kai = 0;
        EventName = param[kai++];
        PrefabPath = param[kai++];
        StartActiveTime = param[kai++].Replace("_", " ").TryParse2DateTimeEx();
        EndActiveTime = param[kai++].Replace("_", " ").TryParse2DateTimeEx();
        ChiXuDays = param[kai++].JiaFaLao();
        ChongCiQi = param[kai++].JiaFaLao();
        BattleCoinGoodsInfo = GoodsConfigService.ShareSingleTon.GetGoodsInfo(param[kai++]);
        DuiHuanCoinGoodsInfo = GoodsConfigService.ShareSingleTon.GetGoodsInfo(param[kai++]);
        DailyBattleCangKu = param[kai++].JiaFaLao();
        DailyBattleADCangKu = param[kai++].JiaFaLao();
    }
}
