/*
 * Parses the same JinxMarketSaleDataNew table as JinxMarketLiBaoService, but files rows into lists
 * for the sale, weapon and suit pages and a home-sale list, all indexed by SaleID. The row with
 * SaleID "HuGanGift" is held on its own and kept out of every list, though it stays in the
 * dictionary. Each list getter rebuilds everything from the table when its field is null;
 * OnInitService fills them first.
 */
using BrireRel;
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class JinxMarketSuitPageLiBaoConfigService : SingleTon<JinxMarketSuitPageLiBaoConfigService>
{
    /// <summary>
    /// Set only when a row's SaleID is exactly "HuGanGift".
    /// </summary>
    private JinxMarketLiBaoData HuGanLiBaoData;
    private List<JinxMarketLiBaoData> OnSalePageLiBaoDataList;
    private List<JinxMarketLiBaoData> OnWeaponPageLiBaoDataList;
    private List<JinxMarketLiBaoData> OnSuitPageLiBaoDataList;
    /// <summary>
    /// Rows flagged IsInHomeSaleList, in file order, with no XianShiMiao filter or sorting.
    /// </summary>
    private List<JinxMarketLiBaoData> InHomeSaleLiBaoDataList;
    private Dictionary<string, JinxMarketLiBaoData> DicmarketLiBaoDataList;

    public override void OnInitService()
    {
        this.IniteAllMarketLiBaoData();
    }

    /// <summary>
    /// Uses the same column layout and failure behavior as JinxMarketLiBaoService: header skipped,
    /// stop at the first blank line, split on tabs and spaces, fields read by position, and
    /// Dictionary.Add throws on a repeated SaleID. Every collection is reallocated first, so a
    /// rerun replaces all earlier results.
    /// </summary>
    private void IniteAllMarketLiBaoData()
    {
        this.OnSalePageLiBaoDataList = new List<JinxMarketLiBaoData>();
        this.OnWeaponPageLiBaoDataList = new List<JinxMarketLiBaoData>();
        this.OnSuitPageLiBaoDataList = new List<JinxMarketLiBaoData>();
        this.InHomeSaleLiBaoDataList = new List<JinxMarketLiBaoData>();
        this.DicmarketLiBaoDataList = new Dictionary<string, JinxMarketLiBaoData>();
        string text = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("JinxMarketSaleDataNew", true);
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
            JinxMarketLiBaoData jinxMarketLiBaoData = new JinxMarketLiBaoData();
            List<JinxReward> list = new List<JinxReward>();
            int column = 0;
            jinxMarketLiBaoData.SaleID = fields[column++];
            jinxMarketLiBaoData.HomeICONName = fields[column++];
            jinxMarketLiBaoData.BannerName = fields[column++];
            // Reward entries are "type,count" pairs joined by ';'. Entries lacking a digit-only
            // count are dropped.
            if (!string.IsNullOrEmpty(fields[column]))
            {
                string[] rewardEntries = fields[column++].Split(new char[]
                {
                    ';'
                });
                for (int j = 0; j < rewardEntries.Length; j++)
                {
                    string[] rewardParts = rewardEntries[j].Split(new char[]
                    {
                        ','
                    });
                    int rewardCount;
                    if (rewardParts.Length >= 2 && int.TryParse(rewardParts[1], NumberStyles.None, JinxServerTimeServiceImpl.cultureInfo, out rewardCount))
                    {
                        list.Add(new JinxReward
                        {
                            rewardType = rewardParts[0],
                            rewardCount = rewardCount
                        });
                    }
                }
            }
            jinxMarketLiBaoData.Icon1Name = fields[column++];
            jinxMarketLiBaoData.Icon1count = fields[column++];
            jinxMarketLiBaoData.Icon2Name = fields[column++];
            jinxMarketLiBaoData.Icon2count = fields[column++];
            jinxMarketLiBaoData.Icon3Name = fields[column++];
            jinxMarketLiBaoData.Icon3count = fields[column++];
            jinxMarketLiBaoData.Icon4Name = fields[column++];
            jinxMarketLiBaoData.Icon4count = fields[column++];
            jinxMarketLiBaoData.costType = fields[column++];
            jinxMarketLiBaoData.Price = fields[column++];
            jinxMarketLiBaoData.NormalMoneyType = fields[column++];
            // This column is skipped and never read.
            column++;
            jinxMarketLiBaoData.SaleRewardlist = list;
            // en-US keeps '.' as the decimal separator whatever the device locale.
            jinxMarketLiBaoData.Zhekou = float.Parse(fields[column++], new CultureInfo("en-US"));
            jinxMarketLiBaoData.isShowSpecialInfo = bool.Parse(fields[column++]);
            jinxMarketLiBaoData.PerfeabName = fields[column++];
            jinxMarketLiBaoData.HomePerfeabName = fields[column++];
            jinxMarketLiBaoData.XianShiMiao = int.Parse(fields[column++]);
            jinxMarketLiBaoData.inWhichPage = EnumGetter<SaleInWhichPage>.GetEnum(fields[column++], 0);
            jinxMarketLiBaoData.SaleMoneytype = fields[column++];
            jinxMarketLiBaoData.GoPage = EnumGetter<SaleBuyInHomeNeedGoPage>.GetEnum(fields[column++], 0);
            jinxMarketLiBaoData.BannerWeaponInfo = fields[column++];
            jinxMarketLiBaoData.PushOrder = int.Parse(fields[column++]);
            jinxMarketLiBaoData.IsInHomeSaleList = bool.Parse(fields[column++]);
            jinxMarketLiBaoData.SaleNameLocalKey = fields[column++];
            // The HuGanGift row is added to the dictionary before the branch below, so
            // FindLiBaoDataByID can return it.
            this.DicmarketLiBaoDataList.Add(jinxMarketLiBaoData.SaleID, jinxMarketLiBaoData);
            if (jinxMarketLiBaoData.SaleID == "HuGanGift")
            {
                this.HuGanLiBaoData = jinxMarketLiBaoData;
            }
            else
            {
                // Rows whose page is none of sale, weapon or suit reach only the dictionary and,
                // if flagged, the home list.
                switch (jinxMarketLiBaoData.inWhichPage)
                {
                    case SaleInWhichPage.sale:
                        this.OnSalePageLiBaoDataList.Add(jinxMarketLiBaoData);
                        break;
                    case SaleInWhichPage.weapon:
                        this.OnWeaponPageLiBaoDataList.Add(jinxMarketLiBaoData);
                        break;
                    case SaleInWhichPage.suit:
                        this.OnSuitPageLiBaoDataList.Add(jinxMarketLiBaoData);
                        break;
                }
                if (jinxMarketLiBaoData.IsInHomeSaleList)
                {
                    this.InHomeSaleLiBaoDataList.Add(jinxMarketLiBaoData);
                }
            }
        }
    }

    public List<JinxMarketLiBaoData> GetOnSalePageLiBaoDataList()
    {
        if (this.OnSalePageLiBaoDataList == null)
        {
            this.IniteAllMarketLiBaoData();
        }
        return this.OnSalePageLiBaoDataList;
    }

    public List<JinxMarketLiBaoData> GetOnWeaponPageLiBaoDataList()
    {
        if (this.OnWeaponPageLiBaoDataList == null)
        {
            this.IniteAllMarketLiBaoData();
        }
        return this.OnWeaponPageLiBaoDataList;
    }

    public List<JinxMarketLiBaoData> GetOnSuitPageLiBaoDataList()
    {
        if (this.OnSuitPageLiBaoDataList == null)
        {
            this.IniteAllMarketLiBaoData();
        }
        return this.OnSuitPageLiBaoDataList;
    }

    /// <summary>
    /// When the table has no HuGanGift row the field stays null, so each call reparses the table
    /// and still returns null.
    /// </summary>
    public JinxMarketLiBaoData GetHuGanLiBaoData()
    {
        if (this.HuGanLiBaoData == null)
        {
            this.IniteAllMarketLiBaoData();
        }
        return this.HuGanLiBaoData;
    }

    public List<JinxMarketLiBaoData> GetInHomeSaleLiBaoDataList()
    {
        if (this.InHomeSaleLiBaoDataList == null)
        {
            this.IniteAllMarketLiBaoData();
        }
        return this.InHomeSaleLiBaoDataList;
    }

    /// <summary>
    /// Returns null for unknown IDs. Unlike the list getters, it never rebuilds the dictionary.
    /// </summary>
    public JinxMarketLiBaoData FindLiBaoDataByID(string _ID)
    {
        JinxMarketLiBaoData result;
        if (this.DicmarketLiBaoDataList.TryGetValue(_ID, out result))
        {
            return result;
        }
        return null;
    }
}
