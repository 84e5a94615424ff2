/*
 * Reads the downloaded XunBaoBaseConfig text once in the constructor. It takes the second line as
 * the content row, splits it into fields, and fills read-only properties in a fixed field order.
 */
using System;
using BrireRel;

public  class XunBaoBaseConfig
{
    public XunBaoBaseConfig()
    {
        var dataStr = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("XunBaoBaseConfig", true);
        // The text must have at least two lines: index 0 is the header and index 1 is the values
        // row read below.
        string[] datas = dataStr.Split('\n');
        if (datas.Length > 2)
            UnityEngine.Debug.LogError("基础配置应该只有1行标题和1行内容，不会出现第3行的");
        // Split keeps empty entries for adjacent separators, so the positional reads depend on
        // DeleteBlank leaving one field per index.
        string[] titles = datas[1].Split(new char[] {'\t', ' '} );
        titles = DeleteStringBlank.DeleteBlank(titles);
        int targetLevelSegmentsIndex = 0;
        EventName = titles[targetLevelSegmentsIndex++];
        PrefabPath= titles[targetLevelSegmentsIndex++];
        // Spaces also split fields, so date-time values are written with '_' in place of the
        // space, and the space is restored before parsing.
        StartActiveTime = titles[targetLevelSegmentsIndex++].Replace("_", " ").TryParse2DateTimeEx();
        EndActiveTime =  titles[targetLevelSegmentsIndex++].Replace("_", " ").TryParse2DateTimeEx();

        ChiXuDays =  titles[targetLevelSegmentsIndex++].JiaFaLao();
        ChongCiQi = titles[targetLevelSegmentsIndex++].JiaFaLao();
       
        // Three fields are goods IDs resolved through GoodsConfigService; eleven fields are
        // consumed in total.
        BattleCoinGoodsInfo = SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(titles[targetLevelSegmentsIndex++]);
        HeiMaoCoinGoodsInfo = SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(titles[targetLevelSegmentsIndex++]);
        BaiMaoCoinGoodsInfo = SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(titles[targetLevelSegmentsIndex++]);
        
        DailyBattleCangKu = titles[targetLevelSegmentsIndex++].JiaFaLao();
        DailyBattleADCangKu = titles[targetLevelSegmentsIndex++].JiaFaLao();
    }
    
    public string EventName { get; }

    public string PrefabPath { get; }
    
    public DateTime StartActiveTime { get; }
    
    public DateTime EndActiveTime { get; }
    
    public string ChiXuDays { get; }
    
    public string ChongCiQi { get; }
    
    public string DailyBattleCangKu { get; }
    public string DailyBattleADCangKu { get; }
    public GoodsInfo BattleCoinGoodsInfo { get; }
    public GoodsInfo HeiMaoCoinGoodsInfo { get; }
    public GoodsInfo BaiMaoCoinGoodsInfo { get; }
}
