/*
 * Loads the lucky-number item table when the service initialises and keeps it, with an event end
 * time, for later reads. OnInitService fills itemConfigs from downloaded text whose columns are
 * split by tabs or spaces, then stores the end time. Both getters return these fields and log an
 * error while they are unset, so they must be called after OnInitService.
 */
using System.Collections.Generic;
using System;
using BrireRel;
using UnityEngine;

public class LuckyNumberHDConfigService : SingleTon<LuckyNumberHDConfigService>
{
    private List<LuckyNumberItemConfig> itemConfigs;
    private string LuckNumberEndTime;

    public override void OnInitService()
    {
        InitItemConfig();
        // The end time is a fixed date literal converted to ticks and passed through
        // FaLaoHuHang.JiaFaLao, so the stored string is what that call returns, not the literal.
        LuckNumberEndTime = FaLaoHuHang.JiaFaLao(BrireRel_Extension.TryParse2DateTimeEx("2023-09-20 00:00:00").Ticks);
    }

    private void InitItemConfig()
    {
        itemConfigs = new List<LuckyNumberItemConfig>();

        string[] itemContent = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("LuckyNumberItemConfig", true).Split('\n');

        // Row 0 is skipped as a header. The loop stops at the first blank row, so rows after a
        // blank line are never read.
        for (int i = 1; i < itemContent.Length; i++)
        {
            if (itemContent[i].Trim().Length == 0)
            {
                break;
            }
            var sArray = DeleteStringBlank.DeleteBlank(itemContent[i].Split(new char[] { '\t', ' ' }));
            int index = 0;
            // Columns are read by position. A row "3 Gold 50" gives XuHao 3, JiangLiType "Gold"
            // and YiJianCost 50, and FaLaoHuHang.JiaFaLao is then applied to the last two.
            int XuHao = IntTool.Parse(sArray[index++]);
            string JiangLiType = sArray[index++];
            int YiJianCost = IntTool.Parse(sArray[index++]);

            LuckyNumberItemConfig luckyNumberItemConfig = new LuckyNumberItemConfig()
            {
                XuHao = XuHao,
                JiangLiType = FaLaoHuHang.JiaFaLao(JiangLiType),
                YiJianCost = FaLaoHuHang.JiaFaLao(YiJianCost)
            };
            itemConfigs.Add(luckyNumberItemConfig);
        }

        // Sorting by XuHao makes the list order independent of row order. List.Sort is unstable,
        // so rows that share an XuHao keep no set order.
        itemConfigs.Sort((x, y) => { return x.XuHao.CompareTo(y.XuHao); });
    }


    /// <summary>
    /// Returns the shared list itself, so callers see and can change the same instance; it is null
    /// before OnInitService.
    /// </summary>
    public List<LuckyNumberItemConfig> GetItemConfigs()
    {
        if (itemConfigs == null)
        {
            Debug.LogError("未加载配置表");
        }
        return itemConfigs;
    }

    public string GetLuckNumberEndTime()
    {
        if (string.IsNullOrEmpty(LuckNumberEndTime))
        {
            Debug.LogError("未加载配置表");
        }
        return LuckNumberEndTime;
    }

}
