/*
 * Parses the JinxMarketSaleDataNew table into JinxMarketLiBaoData rows, indexed by SaleID, and
 * keeps a sorted sublist of home-page time-limited sales. A second sublist, holding those the role
 * does not own, is built lazily from it on first use and then reused.
 * GetCurNeedShowXianShiLiBaoData combines that sublist with the current home sale ID and end time
 * held by JinxLiBaoSaveDataService. From these it decides whether to keep the current sale or
 * rotate to the next one.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using BrireRel;

public class JinxMarketLiBaoService : SingleTon<JinxMarketLiBaoService>
{
    /// <summary>
    /// Every parsed row, in file order.
    /// </summary>
    private List<JinxMarketLiBaoData> MarketAllLiBaoDataList;
    private Dictionary<string, JinxMarketLiBaoData> DicmarketLiBaoDataList;
    /// <summary>
    /// Rows with a nonzero XianShiMiao and IsInHomeSaleList set, sorted by
    /// JinxMarketSaleDataComparerBySaleDays; this order decides the rotation order.
    /// </summary>
    private List<JinxMarketLiBaoData> XianShiHomePageShowLiBaoDataList;
    /// <summary>
    /// Null until IniteNotOwnXianShiLibao runs; once built, the same list is kept for every later
    /// call.
    /// </summary>
    private List<JinxMarketLiBaoData> XianShiHomePageShowLiBaoDataNotOwnerList;

    public override void OnInitService()
    {
        this.IniteAllMarketLiBaoData();
    }

    /// <summary>
    /// Row 0 is a header, and parsing stops at the first blank line, so rows after it are ignored.
    /// Each row splits on tabs and spaces, so no field can contain a space, and columns are read
    /// strictly by position. A missing column, a malformed number or boolean, or a repeated SaleID
    /// throws.
    /// </summary>
    private void IniteAllMarketLiBaoData()
    {
        this.MarketAllLiBaoDataList = new List<JinxMarketLiBaoData>();
        this.DicmarketLiBaoDataList = new Dictionary<string, JinxMarketLiBaoData>();
        this.XianShiHomePageShowLiBaoDataList = new List<JinxMarketLiBaoData>();
        string text = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("JinxMarketSaleDataNew", true);
        string[] array = text.Split(new char[]
        {
            '\n'
        });
        int column = -1;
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
            JinxReward jinxReward = new JinxReward();
            column = 0;
            jinxMarketLiBaoData.SaleID = fields[column++];
            jinxMarketLiBaoData.HomeICONName = fields[column++];
            jinxMarketLiBaoData.BannerName = fields[column++];
            // The reward column holds entries like "gold,100;gem,5". An entry without a count, or
            // whose count is not plain digits (NumberStyles.None allows no sign or spaces), is
            // dropped, so "gold,100;gem,x" yields one reward.
            if (!string.IsNullOrEmpty(fields[column]))
            {
                string[] rewardEntries = fields[column++].Split(new char[]
                {
                    ';'
                });
                int rewardEntryCount = rewardEntries.Length;
                string[] rewardParts = null;
                JinxReward reward = null;
                int rewardCount = 0;
                for (int j = 0; j < rewardEntryCount; j++)
                {
                    rewardParts = rewardEntries[j].Split(new char[]
                    {
                        ','
                    });
                    if (rewardParts.Length >= 2 && int.TryParse(rewardParts[1], NumberStyles.None, JinxServerTimeServiceImpl.cultureInfo, out rewardCount))
                    {
                        reward = new JinxReward();
                        reward.rewardType = rewardParts[0];
                        reward.rewardCount = rewardCount;
                        list.Add(reward);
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
            // Parsing with en-US fixes '.' as the decimal separator, so "0.5" reads as one half on
            // any device locale.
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
            this.MarketAllLiBaoDataList.Add(jinxMarketLiBaoData);
            // Dictionary.Add throws if a SaleID appears twice.
            this.DicmarketLiBaoDataList.Add(jinxMarketLiBaoData.SaleID, jinxMarketLiBaoData);
            // Only rows that have a time limit and are flagged for the home list join the
            // rotation.
            if (jinxMarketLiBaoData.XianShiMiao != 0 && jinxMarketLiBaoData.IsInHomeSaleList)
            {
                this.XianShiHomePageShowLiBaoDataList.Add(jinxMarketLiBaoData);
            }
        }
        this.XianShiHomePageShowLiBaoDataList.Sort(new JinxMarketSaleDataComparerBySaleDays());
    }

    /// <summary>
    /// Filters the rotation list through the role service's ownership check and keeps its sorted
    /// order; the null test makes it run only once.
    /// </summary>
    private void IniteNotOwnXianShiLibao()
    {
        if (this.XianShiHomePageShowLiBaoDataNotOwnerList == null)
        {
            this.XianShiHomePageShowLiBaoDataNotOwnerList = new List<JinxMarketLiBaoData>();
            for (int i = 0; i < this.XianShiHomePageShowLiBaoDataList.Count; i++)
            {
                if (!JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetMarketSaleisOwn(this.XianShiHomePageShowLiBaoDataList[i].SaleID))
                {
                    this.XianShiHomePageShowLiBaoDataNotOwnerList.Add(this.XianShiHomePageShowLiBaoDataList[i]);
                }
            }
        }
    }

    public List<JinxMarketLiBaoData> GetAllMarketLiBaoData()
    {
        if (this.MarketAllLiBaoDataList == null)
        {
            this.IniteAllMarketLiBaoData();
        }
        return this.MarketAllLiBaoDataList;
    }

    /// <summary>
    /// Returns null when the SaleID is unknown.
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

    /// <summary>
    /// Returns the unowned rotation entry after SaleID. "-1" or an empty ID starts at index 0. The
    /// last entry wraps to index 0 unless that is the same sale. Example with [A, B, C]: B gives C
    /// and C gives A; with [A], A gives null. An ID not in the list, or an empty list, also gives
    /// null.
    /// </summary>
    public JinxMarketLiBaoData GetNextDayShowXianShiSpecialPriceLiBaoDataFromSaleID(string SaleID)
    {
        JinxMarketLiBaoData result = null;
        if (this.XianShiHomePageShowLiBaoDataNotOwnerList == null)
        {
            this.IniteNotOwnXianShiLibao();
        }
        if (this.XianShiHomePageShowLiBaoDataNotOwnerList.Count > 0)
        {
            if (SaleID == "-1" || string.IsNullOrEmpty(SaleID))
            {
                result = this.XianShiHomePageShowLiBaoDataNotOwnerList[0];
                Debug.Log("玩家首次触发促销");
            }
            else
            {
                for (int i = 0; i < this.XianShiHomePageShowLiBaoDataNotOwnerList.Count; i++)
                {
                    if (this.XianShiHomePageShowLiBaoDataNotOwnerList[i].SaleID == SaleID)
                    {
                        if (i != this.XianShiHomePageShowLiBaoDataNotOwnerList.Count - 1)
                        {
                            result = this.XianShiHomePageShowLiBaoDataNotOwnerList[i + 1];
                        }
                        else if (this.XianShiHomePageShowLiBaoDataNotOwnerList[0].SaleID != SaleID)
                        {
                            result = this.XianShiHomePageShowLiBaoDataNotOwnerList[0];
                        }
                    }
                }
                if (result == null)
                {
                    Debug.Log(string.Concat(new string[]
                    {
                        "未在未购买的促销礼包中找到该促销ID:",
                        SaleID,
                        ",或者上个促销已是玩家最后一个购买的促销了，玩家没有购买意愿"
                    }));
                }
            }
        }
        else
        {
            Debug.Log("玩家已买完全部促销");
        }
        return result;
    }

    /// <summary>
    /// Returns null until the statistics service reports GetisEntryCloth. With no current home sale
    /// ID it starts the rotation. Otherwise it keeps the current sale until server time passes its
    /// stored end. A missing end time reads as 0, so with a positive current tick count such a sale
    /// rotates at once.
    /// </summary>
    public JinxMarketLiBaoData GetCurNeedShowXianShiLiBaoData()
    {
        if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetisEntryCloth())
        {
            if (this.XianShiHomePageShowLiBaoDataNotOwnerList == null)
            {
                this.IniteNotOwnXianShiLibao();
            }
            // Converted with FaLaoHuHang.JieFaLaoChang so it can be compared with the stored end
            // ticks.
            long curTicks = FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime());
            string curHomeShowXianShiID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoSaveDataService().GetCurHomeShowXianShiID();
            if (string.IsNullOrEmpty(curHomeShowXianShiID))
            {
                Debug.Log("当前玩家没有促销，玩家首次触发促销");
                return this.GetNextDayShowXianShiSpecialPriceLiBaoDataFromSaleID(curHomeShowXianShiID);
            }
            else
            {
                long saleEndTime = JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoSaveDataService().GetSaleEndTime(curHomeShowXianShiID);
                // The test is strictly greater, so at exactly the end tick the current sale is
                // still returned.
                if (curTicks > saleEndTime)
                {
                    Debug.Log("玩家上一个促销倒计时到，现在切换下一个促销，上一个ID:" + curHomeShowXianShiID);
                    return this.GetNextDayShowXianShiSpecialPriceLiBaoDataFromSaleID(curHomeShowXianShiID);
                }
                else
                {
                    return this.FindLiBaoDataByID(curHomeShowXianShiID);
                }
            }
        }
        Debug.Log("玩家未进入过促销界面，不触发");
        return null;
    }
}
