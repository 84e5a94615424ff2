/*
 * Reads the one data row of the XunBaoHJXBConfig table. Four columns are kept encoded with
 * JiaFaLao, and the last column becomes a flat list of chest types.
 */
using System.Collections.Generic;
using BrireRel;
using System;
using UnityEngine;
public class WuSuoPuHJXBConfig
{
    public List<XunBaoChestType> KeyPool { get; }
    public string DailyTimes { get; }
    public string JianGeTime { get; }
    public string MeiCiTime { get; }
    public string KeyCount { get; }

    public WuSuoPuHJXBConfig()
    {
        string[] lines = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("XunBaoHJXBConfig").Split('\n');
        if (lines.Length > 2)
        {
            Debug.LogError("基础配置应该只有1行标题和1行内容，不会出现第3行的");
        }
        string[] param = lines[1].Split(new char[2] { '\t', ' ' });
        param = DeleteStringBlank.DeleteBlank(param);
        int kai = 0;
        DailyTimes = param[kai++].JiaFaLao();
        JianGeTime = param[kai++].JiaFaLao();
        MeiCiTime = param[kai++].JiaFaLao();
        KeyCount = param[kai++].JiaFaLao();

        KeyPool = new List<XunBaoChestType>();
        // The pool column holds type,count pairs joined by semicolons, and each type is added
        // count times. For example, A,2;B,1 gives [A, A, B], and a count of zero adds nothing.
        string[] paramPools = param[kai++].Split(";");
        foreach (var item in paramPools)
        {
            string[] paramPool = item.Split(",");
            XunBaoChestType chestType = EnumGetter<XunBaoChestType>.GetEnum(paramPool[0]);
            int count = paramPool[1].Parse();
            for (int i = 0; i < count; i++)
            {
                KeyPool.Add(chestType);
            }
        }
    }
}
