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
        if (JinxNurseDuiHuanItemList == null)
        {
            JinxNurseDuiHuanItemList = new List<JinxNurseDuiHuanItemInfo>();

            var text = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("JinxNurseDuiHuan", true);
            string[] array = text.Split('\n');
            int num = array.Length;
            int num2 = -1;
            string[] array2 = null;
            for (int j = 1; j < num; j++)
            {
                JinxNurseDuiHuanItemInfo nurseDuiHuanItemInfo = new JinxNurseDuiHuanItemInfo();
                JinxReward lReward = new JinxReward();
                if (array[j].Trim().Length == 0)
                {
                    break;
                }
                array2 = array[j].Split('\t', ' ');
                array2 = DeleteStringBlank.DeleteBlank(array2);
                num2 = 0;
                nurseDuiHuanItemInfo.ID = array2[num2++];

                lReward.rewardType = array2[num2++];
                lReward.rewardCount = int.Parse(array2[num2++]);
                nurseDuiHuanItemInfo.NurseDuiHuanReward = lReward;
                nurseDuiHuanItemInfo.NeedLanYao = FaLaoHuHang.JiaFaLao(array2[num2++]);
                nurseDuiHuanItemInfo.NeedHongYao = FaLaoHuHang.JiaFaLao(array2[num2++]);
                nurseDuiHuanItemInfo.NeedJinYao = FaLaoHuHang.JiaFaLao(array2[num2++]);
                nurseDuiHuanItemInfo.NeedLanHongYao = FaLaoHuHang.JiaFaLao(array2[num2++]);
                nurseDuiHuanItemInfo.RewardLocalPos = QuaviRiaDataServiceImpl.GetVcetor3fromStrings(array2[num2++]);
                nurseDuiHuanItemInfo.RewardLocalRot = QuaviRiaDataServiceImpl.GetVcetor3fromStrings(array2[num2++]);
                nurseDuiHuanItemInfo.RewardLocalScale = QuaviRiaDataServiceImpl.GetVcetor3fromStrings(array2[num2++]);
                nurseDuiHuanItemInfo.UnlockDescribe = array2[num2++];
                nurseDuiHuanItemInfo.UnlockOrder = int.Parse(array2[num2++]);
                JinxNurseDuiHuanItemList.Add(nurseDuiHuanItemInfo);
            }

            //排序
            JinxNurseDuiHuanItemList.Sort(new NurseDuiHuanItemIndexComparer());
        }
    }

    private void InitHuShiSaleData()
    {
        marketHushiSaleDataList = new List<TorsaVexShiSaleData>();
        var text1 = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("JinxMarketHuShiSale", true);
        string[] array = text1.Split('\n');
        int num = -1;
        string[] array2;
        for (int i = 1; i < array.Length; i++)
        {
            if (array[i].Trim().Length == 0)
            {
                break;
            }
            array2 = array[i].Split('\t', ' ');
            array2 = DeleteStringBlank.DeleteBlank(array2);
            TorsaVexShiSaleData mJinxMarketSaleData = new TorsaVexShiSaleData();
            List<JinxReward> huShiSaleRewardlist = new List<JinxReward>();
            JinxReward lReward;
            num = 0;
            mJinxMarketSaleData.SaleID = array2[num++];
            if (!string.IsNullOrEmpty(array2[num]))
            {
                string[] array3 = array2[num++].Split(';');
                int num2 = array3.Length;
                string[] array4 = null;
                int resultCount = 0;
                for (int j = 0; j < num2; j++)
                {
                    array4 = array3[j].Split(',');
                    if (array4.Length >= 2 && int.TryParse(array4[1], NumberStyles.None, JinxServerTimeServiceImpl.cultureInfo, out resultCount))
                    {
                        lReward = new JinxReward();
                        lReward.rewardType = array4[0];
                        lReward.rewardCount = resultCount;
                        huShiSaleRewardlist.Add(lReward);
                    }
                }
            }
            mJinxMarketSaleData.HuShiSaleRewardlist = huShiSaleRewardlist;
            mJinxMarketSaleData.Reward1Name = array2[num++];
            mJinxMarketSaleData.Reward1count = array2[num++];
            mJinxMarketSaleData.Reward2Name = array2[num++];
            mJinxMarketSaleData.Reward2count = array2[num++];
            mJinxMarketSaleData.Reward3Name = array2[num++];
            mJinxMarketSaleData.Reward3count = array2[num++];
            mJinxMarketSaleData.Reward4Name = array2[num++];
            mJinxMarketSaleData.Reward4count = array2[num++];
            mJinxMarketSaleData.Reward5Name = array2[num++];
            mJinxMarketSaleData.Reward5count = array2[num++];
            mJinxMarketSaleData.costType = array2[num++];
            mJinxMarketSaleData.price = array2[num++];
            mJinxMarketSaleData.realmoneytype = array2[num++];
            marketHushiSaleDataList.Add(mJinxMarketSaleData);
        }
    }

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
