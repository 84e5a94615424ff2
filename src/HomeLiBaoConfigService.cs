/*
 * Loads the home push gift table once through the download server. It keeps the rows both as a
 * singly linked chain in row order and in a dictionary keyed by gift ID. OnInitService builds
 * both, GetFirstLibao returns the head of the chain, and GetLibaoHomeShowDataByID looks up a
 * single row.
 */
using BrireRel;
using System;
using System.Collections.Generic;

/// <summary>
/// 主界面推送礼包配置：表中的礼包按行的顺序串成链（JinxHomeShowLiBaoData.Next），也可按礼包ID查找
/// </summary>
public class HomeLiBaoConfigService : SingleTon<HomeLiBaoConfigService>
{
    private JinxHomeShowLiBaoData mFirstLiBao;
    private Dictionary<int, JinxHomeShowLiBaoData> mLiBaoDatas;

    public override void OnInitService()
    {
        InitLiBaoDatas();
    }

    private void InitLiBaoDatas()
    {
        mFirstLiBao = null;
        mLiBaoDatas = new Dictionary<int, JinxHomeShowLiBaoData>();
        JinxHomeShowLiBaoData lastLiBao = null;
        string[] lines = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load(nameof(JinxHomeShowLiBaoData), true).Split('\n');
        // Starts at 1 to skip the header row, and stops at the first blank line, so rows after a
        // blank line are never read. Each row needs at least eight tab- or space-separated columns
        // once blanks are removed.
        for (int i = 1; i < lines.Length; i++)
        {
            if (lines[i].Trim().Length == 0)
            {
                break;
            }
            string[] columns = DeleteStringBlank.DeleteBlank(lines[i].Split('\t', ' '));
            int index = 0;
            JinxHomeShowLiBaoData data = new JinxHomeShowLiBaoData();
            data.LiBaoID = IntTool.Parse(columns[index++]);
            // Enum.Parse throws on a name that is not in MarketSaleType, which aborts loading of
            // the rest of the table.
            data.MarketSaleType = (MarketSaleType)Enum.Parse(typeof(MarketSaleType), columns[index++]);
            data.MarketSaleID = columns[index++];
            data.PreName = columns[index++];
            data.HomeBtnIndex = IntTool.Parse(columns[index++]);
            data.EquipID = columns[index++];
            data.HairID = columns[index++];
            data.WeaponID = columns[index++];

            if (lastLiBao == null)
            {
                mFirstLiBao = data;
            }
            else
            {
                lastLiBao.Next = data;
            }
            lastLiBao = data;
            // A repeated gift ID keeps both rows in the chain, but the dictionary holds only the
            // later one.
            mLiBaoDatas[data.LiBaoID] = data;
        }
    }

    public JinxHomeShowLiBaoData GetFirstLibao()
    {
        return mFirstLiBao;
    }

    public JinxHomeShowLiBaoData GetLibaoHomeShowDataByID(int LiBaoID)
    {
        mLiBaoDatas.TryGetValue(LiBaoID, out JinxHomeShowLiBaoData data);
        // Returns null for an unknown ID.
        return data;
    }
}
