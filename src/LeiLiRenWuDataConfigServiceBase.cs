/*
 * Loads a text table named by PeiZhiBiaoName and groups its rows into lists keyed by LeiLiNumber,
 * keeping table order within each list. Subclasses set the name, call OnInitService, then read
 * mDicLeiLiRenWuConfigs to build their own indexes.
 */
using System.Collections.Generic;
using UnityEngine;


public class LeiLiRenWuDataConfigServiceBase
{
    protected string PeiZhiBiaoName;

    protected Dictionary<string, List<LeiLiRenWuConfigData>> mDicLeiLiRenWuConfigs;

    public virtual void OnInitService()
    {
        InitLeiLiTiaoZhanRenWuConfigs();
    }

    private void InitLeiLiTiaoZhanRenWuConfigs()
    {
        mDicLeiLiRenWuConfigs = new Dictionary<string, List<LeiLiRenWuConfigData>>();
        string text = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load(PeiZhiBiaoName, true);

        LeiLiRenWuConfigData leiLiRenWuData;
        string[] lines = text.Split('\n');
        // Starts at 1 to skip the header row, and stops at the first blank line, so any rows after
        // it are ignored.
        for (int i = 1; i < lines.Length; i++)
        {
            if (lines[i].Trim().Length == 0)
                break;
            // Tabs and spaces both separate fields, so a space inside a text column such as
            // Context splits it and shifts every column read after it.
            string[] datas = lines[i].Split(new char[] { '\t', ' ' });
            datas = DeleteStringBlank.DeleteBlank(datas);
            // Fields are read by position in a fixed column order; a row with fewer than nine
            // fields throws when an index runs past the array.
            int index = 0;
            leiLiRenWuData = new LeiLiRenWuConfigData();
            leiLiRenWuData.RenWuId = IntTool.Parse(datas[index++]);
            leiLiRenWuData.LeiLiNumber = FaLaoHuHang.JiaFaLao(datas[index++]);
            leiLiRenWuData.Exp = FaLaoHuHang.JiaFaLao(datas[index++]);
            leiLiRenWuData.TargetCount = FaLaoHuHang.JiaFaLao(datas[index++]);
            leiLiRenWuData.RenWuJiShuType = BrireRel.EnumGetter<LeiLiRenWuJiShuType>.GetEnum(datas[index++]);

            leiLiRenWuData.RenWuTargetType = BrireRel.EnumGetter<RenWuTargetType>.GetEnum(datas[index++]);
            leiLiRenWuData.Context = datas[index++];
            leiLiRenWuData.jumpPage = BrireRel.EnumGetter<JumpWay>.GetEnum(datas[index++]);
            leiLiRenWuData.BattleShowType = BrireRel.EnumGetter<HZTaskBattleShowType>.GetEnum(datas[index++]);
            List<LeiLiRenWuConfigData> leiLiRenWuDatas;

            // The list for a LeiLiNumber is created on first sight; rows numbered A, B, A give A
            // with rows one and three, B with row two.
            if (!mDicLeiLiRenWuConfigs.TryGetValue(leiLiRenWuData.LeiLiNumber, out leiLiRenWuDatas))
            {
                leiLiRenWuDatas = new List<LeiLiRenWuConfigData>();
                mDicLeiLiRenWuConfigs.Add(leiLiRenWuData.LeiLiNumber, leiLiRenWuDatas);
            }
            leiLiRenWuDatas.Add(leiLiRenWuData);


        }

    }




}
