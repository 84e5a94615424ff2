/*
 * Holds exchange and sale settings as a singleton service. Initialisation stores five string
 * values built by FaLaoHuHang.JiaFaLao from fixed numbers, then parses two tables loaded from the
 * download server into record lists. Both tables are read the same way: the first line is skipped
 * as a header, each row is split on tabs and spaces, and columns are taken by position. The two
 * getters build their list on first use if initialisation has not filled it yet.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using BrireRel;
using UnityEngine;

public class JinxNurseConfigService : SingleTon<JinxNurseConfigService>

{
    private string mLanYao2Coin = "";

    private string mHongYao2Coin = "";

    private string mJinYao2Coin = "";

    private string mLanHongYao2Coin = "";

    private string mMaxOpenHuShiNotGoldCount = "";

    List<JinxNurseDuiHuanItemInfo> JinxNurseDuiHuanItemList;

    private IList<TorsaVexShiSaleData> marketHushiSaleDataList;

    public override void OnInitService()
    {
        // These values go through the same FaLaoHuHang.JiaFaLao conversion that the table's cost
        // columns use, so both are stored in the same form.
        mMaxOpenHuShiNotGoldCount = FaLaoHuHang.JiaFaLao(30);
        mLanYao2Coin = FaLaoHuHang.JiaFaLao(10);
        mHongYao2Coin = FaLaoHuHang.JiaFaLao(20);
        mLanHongYao2Coin = FaLaoHuHang.JiaFaLao(20);
        mJinYao2Coin = FaLaoHuHang.JiaFaLao(200);

        InitNurseDuiHuanItemData();

        InitHuShiSaleData();
    }


    private void InitNurseDuiHuanItemData()
    {
        // Guarded by the null check, so the table is parsed at most once even though both
        // OnInitService and GetNurseDuiHuanList call this.
        if (JinxNurseDuiHuanItemList == null)
        {
            JinxNurseDuiHuanItemList = new List<JinxNurseDuiHuanItemInfo>();

            var text = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("JinxNurseDuiHuan", true);
            string[] array = text.Split('\n');
            int lineCount = array.Length;
            int column = -1;
            string[] fields = null;
            // Starting at 1 skips the header line. The break stops at the first blank line, so a
            // trailing newline ends the loop cleanly, and any rows after a blank line are ignored.
            for (int j = 1; j < lineCount; j++)
            {
                JinxNurseDuiHuanItemInfo nurseDuiHuanItemInfo = new JinxNurseDuiHuanItemInfo();
                JinxReward lReward = new JinxReward();
                if (array[j].Trim().Length == 0)
                {
                    break;
                }
                // Because spaces are separators too, no field can contain a space, including
                // UnlockDescribe.
                fields = array[j].Split('\t', ' ');
                fields = DeleteStringBlank.DeleteBlank(fields);
                // Columns are read in a fixed order: ID, reward type, reward count, four costs,
                // position, rotation, scale, description and order. A short row throws
                // IndexOutOfRangeException, and a non-numeric count or order makes int.Parse
                // throw.
                column = 0;
                nurseDuiHuanItemInfo.ID = fields[column++];

                lReward.rewardType = fields[column++];
                lReward.rewardCount = int.Parse(fields[column++]);
                nurseDuiHuanItemInfo.NurseDuiHuanReward = lReward;
                nurseDuiHuanItemInfo.NeedLanYao = FaLaoHuHang.JiaFaLao(fields[column++]);
                nurseDuiHuanItemInfo.NeedHongYao = FaLaoHuHang.JiaFaLao(fields[column++]);
                nurseDuiHuanItemInfo.NeedJinYao = FaLaoHuHang.JiaFaLao(fields[column++]);
                nurseDuiHuanItemInfo.NeedLanHongYao = FaLaoHuHang.JiaFaLao(fields[column++]);
                nurseDuiHuanItemInfo.RewardLocalPos = QuaviRiaDataServiceImpl.GetVcetor3fromStrings(fields[column++]);
                nurseDuiHuanItemInfo.RewardLocalRot = QuaviRiaDataServiceImpl.GetVcetor3fromStrings(fields[column++]);
                nurseDuiHuanItemInfo.RewardLocalScale = QuaviRiaDataServiceImpl.GetVcetor3fromStrings(fields[column++]);
                nurseDuiHuanItemInfo.UnlockDescribe = fields[column++];
                nurseDuiHuanItemInfo.UnlockOrder = int.Parse(fields[column++]);
                JinxNurseDuiHuanItemList.Add(nurseDuiHuanItemInfo);
            }

            //排序
            JinxNurseDuiHuanItemList.Sort(new NurseDuiHuanItemIndexComparer());
        }
    }

    private void InitHuShiSaleData()
    {
        // Unlike the exchange table, this has no guard and always replaces the list, so each call
        // re-reads the table.
        marketHushiSaleDataList = new List<TorsaVexShiSaleData>();
        var saleTable = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("JinxMarketHuShiSale", true);
        string[] array = saleTable.Split('\n');
        int column = -1;
        string[] fields;
        for (int i = 1; i < array.Length; i++)
        {
            if (array[i].Trim().Length == 0)
            {
                break;
            }
            fields = array[i].Split('\t', ' ');
            fields = DeleteStringBlank.DeleteBlank(fields);
            TorsaVexShiSaleData mJinxMarketSaleData = new TorsaVexShiSaleData();
            List<JinxReward> huShiSaleRewardlist = new List<JinxReward>();
            JinxReward lReward;
            column = 0;
            mJinxMarketSaleData.SaleID = fields[column++];
            if (!string.IsNullOrEmpty(fields[column]))
            {
                // Entries are separated by ';' and each entry is type,count. For example,
                // "a,3;b,x;c" yields only (a,3): "x" fails to parse and "c" has no count.
                // NumberStyles.None also rejects signs and whitespace, such as "-1" or " 3".
                string[] rewardEntries = fields[column++].Split(';');
                int rewardEntryCount = rewardEntries.Length;
                string[] rewardParts = null;
                int resultCount = 0;
                for (int j = 0; j < rewardEntryCount; j++)
                {
                    rewardParts = rewardEntries[j].Split(',');
                    if (rewardParts.Length >= 2 && int.TryParse(rewardParts[1], NumberStyles.None, JinxServerTimeServiceImpl.cultureInfo, out resultCount))
                    {
                        lReward = new JinxReward();
                        lReward.rewardType = rewardParts[0];
                        lReward.rewardCount = resultCount;
                        huShiSaleRewardlist.Add(lReward);
                    }
                }
            }
            mJinxMarketSaleData.HuShiSaleRewardlist = huShiSaleRewardlist;
            // The remaining columns are stored as raw strings with no parsing.
            mJinxMarketSaleData.Reward1Name = fields[column++];
            mJinxMarketSaleData.Reward1count = fields[column++];
            mJinxMarketSaleData.Reward2Name = fields[column++];
            mJinxMarketSaleData.Reward2count = fields[column++];
            mJinxMarketSaleData.Reward3Name = fields[column++];
            mJinxMarketSaleData.Reward3count = fields[column++];
            mJinxMarketSaleData.Reward4Name = fields[column++];
            mJinxMarketSaleData.Reward4count = fields[column++];
            mJinxMarketSaleData.Reward5Name = fields[column++];
            mJinxMarketSaleData.Reward5count = fields[column++];
            mJinxMarketSaleData.costType = fields[column++];
            mJinxMarketSaleData.price = fields[column++];
            mJinxMarketSaleData.realmoneytype = fields[column++];
            marketHushiSaleDataList.Add(mJinxMarketSaleData);
        }
    }

    /// <summary>
    /// Builds the sale list on demand if it is still null.
    /// </summary>
    public IList<TorsaVexShiSaleData> GetAllHuShiSaleData()
    {
        if(marketHushiSaleDataList == null)
        {
            InitHuShiSaleData();
        }
        return marketHushiSaleDataList;
    }
    public List<JinxNurseDuiHuanItemInfo> GetNurseDuiHuanList()
    {
        if(JinxNurseDuiHuanItemList == null)
            InitNurseDuiHuanItemData();
        return JinxNurseDuiHuanItemList;
    }

    /// <summary>
    /// Like the other properties here, this returns an empty string until OnInitService has run.
    /// </summary>
    public string MaxOpenHuShiNotGoldCount
    {
        get
        {
            return mMaxOpenHuShiNotGoldCount;
        }
    }

    public string LanYao2Coin
    {
        get
        {
            return mLanYao2Coin;
        }
    }

    public string HongYao2Coin
    {
        get
        {
            return mHongYao2Coin;
        }
    }

    public string JinYao2Coin
    {
        get
        {
            return mJinYao2Coin;
        }
    }
    public string LanHongYao2Coin
    {
        get
        {
            return mLanHongYao2Coin;
        }
    }
}
