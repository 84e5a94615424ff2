/*
 * Parses the JinxWeaponSaleData table into JinxWeaponLiBaoData rows, kept both in file order and
 * by SaleID, and answers lookups by sale ID or weapon ID. Parsing runs at most once:
 * IniteMarketWeaponPageSaleData does nothing when the list already exists, and every getter calls
 * it lazily.
 */
using BrireRel;
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class JinxMarketWeaponPageLiBaoConfigService : SingleTon<JinxMarketWeaponPageLiBaoConfigService>
{
    private IList<JinxWeaponLiBaoData> marketWeaponSaleDataList;
    private IDictionary<string, JinxWeaponLiBaoData> DicmarketWeaponSaleDataList;

    public override void OnInitService()
    {
        this.IniteMarketWeaponPageSaleData();
    }

    /// <summary>
    /// Row 0 is a header and a blank line ends parsing. Fields split on tabs and spaces and are
    /// read by position. A malformed number or a repeated SaleID throws, and the rows parsed before
    /// the failure stay in both collections. Because the list is then non-null, later calls do not
    /// parse again.
    /// </summary>
    public void IniteMarketWeaponPageSaleData()
    {
        if (this.marketWeaponSaleDataList == null)
        {
            this.marketWeaponSaleDataList = new List<JinxWeaponLiBaoData>();
            this.DicmarketWeaponSaleDataList = new Dictionary<string, JinxWeaponLiBaoData>();
            int column = -1;
            string text = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("JinxWeaponSaleData", true);
            string[] array = text.Split(new char[]
            {
                '\n'
            });
            for (int i = 1; i < array.Length; i++)
            {
                if (array[i].Trim().Length == 0)
                {
                    break;
                }
                string[] fields = array[i].Split(new char[]
                {
                    '\t',
                    ' '
                });
                fields = DeleteStringBlank.DeleteBlank(fields);
                JinxWeaponLiBaoData jinxWeaponLiBaoData = new JinxWeaponLiBaoData();
                column = 0;
                jinxWeaponLiBaoData.SaleID = fields[column++];
                jinxWeaponLiBaoData.WeaponID = int.Parse(fields[column++]);
                jinxWeaponLiBaoData.Price = fields[column++];
                jinxWeaponLiBaoData.SaleRewardlist = this.BuildRewards(fields[column++].Split(new char[]
                {
                    ';'
                }));
                jinxWeaponLiBaoData.NormalMoneyType = fields[column++];
                jinxWeaponLiBaoData.Zhekou = float.Parse(fields[column++], new CultureInfo("en-US"));
                jinxWeaponLiBaoData.PerfeabName = fields[column++];
                jinxWeaponLiBaoData.HomePerfeabName = fields[column++];
                // The literal "NONE" leaves ShowRewardList null; any other value is parsed like
                // the sale rewards.
                if (fields[column] == "NONE")
                {
                    jinxWeaponLiBaoData.ShowRewardList = null;
                    column++;
                }
                else
                {
                    jinxWeaponLiBaoData.ShowRewardList = this.BuildRewards(fields[column++].Split(new char[]
                    {
                        ';'
                    }));
                }
                jinxWeaponLiBaoData.ShowICONSprName = fields[column++];
                jinxWeaponLiBaoData.SaleMoneytype = fields[column++];
                jinxWeaponLiBaoData.XianShiMiao = int.Parse(fields[column++]);
                jinxWeaponLiBaoData.SaleNameLocalKey = fields[column++];
                this.marketWeaponSaleDataList.Add(jinxWeaponLiBaoData);
                this.DicmarketWeaponSaleDataList.Add(jinxWeaponLiBaoData.SaleID, jinxWeaponLiBaoData);
            }
        }
    }

    /// <summary>
    /// Empty entries, such as the one after a trailing ';', are skipped, so "gold,10;;gem,2;" gives
    /// two rewards.
    /// </summary>
    private List<JinxReward> BuildRewards(string[] rewards)
    {
        if (rewards.Length != 0)
        {
            List<JinxReward> list = new List<JinxReward>();
            for (int i = 0; i < rewards.Length; i++)
            {
                if (!string.IsNullOrEmpty(rewards[i]))
                {
                    string[] array = rewards[i].Split(new char[]
                    {
                        ','
                    });
                    list.Add(this.BuildRewardConfigs(array));
                }
            }
            return list;
        }
        return null;
    }

    /// <summary>
    /// Needs at least two comma-separated parts and an integer count, otherwise the index or
    /// int.Parse throws. The market services instead drop such entries.
    /// </summary>
    private JinxReward BuildRewardConfigs(string[] reward)
    {
        return new JinxReward
        {
            rewardType = reward[0],
            rewardCount = int.Parse(reward[1])
        };
    }

    public IList<JinxWeaponLiBaoData> GetAllMarketWeaponSaleData()
    {
        if (this.marketWeaponSaleDataList == null)
        {
            this.IniteMarketWeaponPageSaleData();
        }
        return this.marketWeaponSaleDataList;
    }

    public JinxWeaponLiBaoData GetTheWeaponSaleDataBySaleID(string SaleID)
    {
        if (this.DicmarketWeaponSaleDataList == null)
        {
            this.IniteMarketWeaponPageSaleData();
        }
        JinxWeaponLiBaoData result;
        if (this.DicmarketWeaponSaleDataList.TryGetValue(SaleID, out result))
        {
            return result;
        }
        return null;
    }

    /// <summary>
    /// Scans linearly with no early exit, so when several rows share a WeaponID the last one wins.
    /// Returns null when none match.
    /// </summary>
    public JinxWeaponLiBaoData FindMarketWeaponsaleByWeaponID(int _ID)
    {
        JinxWeaponLiBaoData jinxWeaponLiBaoData = new JinxWeaponLiBaoData();
        jinxWeaponLiBaoData = null;
        if (this.marketWeaponSaleDataList == null)
        {
            this.IniteMarketWeaponPageSaleData();
        }
        for (int i = 0; i < this.marketWeaponSaleDataList.Count; i++)
        {
            if (this.marketWeaponSaleDataList[i].WeaponID.Equals(_ID))
            {
                jinxWeaponLiBaoData = this.marketWeaponSaleDataList[i];
            }
        }
        return jinxWeaponLiBaoData;
    }
}
