using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using BrireRel;

public class JinxMarketLiBaoService : SingleTon<JinxMarketLiBaoService>
{
    private List<JinxMarketLiBaoData> MarketAllLiBaoDataList;
    private Dictionary<string, JinxMarketLiBaoData> DicmarketLiBaoDataList;
    private List<JinxMarketLiBaoData> XianShiHomePageShowLiBaoDataList;
    private List<JinxMarketLiBaoData> XianShiHomePageShowLiBaoDataNotOwnerList;

    public override void OnInitService()
    {
        this.IniteAllMarketLiBaoData();
    }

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
        int num = -1;
        for (int i = 1; i < array.Length; i++)
        {
            if (array[i].Trim().Length == 0)
            {
                break;
            }
            string[] array2 = array[i].Split(new char[]
            {
                '\t',
                ' '
            });
            array2 = DeleteStringBlank.DeleteBlank(array2);
            JinxMarketLiBaoData jinxMarketLiBaoData = new JinxMarketLiBaoData();
            List<JinxReward> list = new List<JinxReward>();
            JinxReward jinxReward = new JinxReward();
            num = 0;
            jinxMarketLiBaoData.SaleID = array2[num++];
            jinxMarketLiBaoData.HomeICONName = array2[num++];
            jinxMarketLiBaoData.BannerName = array2[num++];
            if (!string.IsNullOrEmpty(array2[num]))
            {
                string[] array3 = array2[num++].Split(new char[]
                {
                    ';'
                });
                int num2 = array3.Length;
                string[] array4 = null;
                JinxReward jinxReward2 = null;
                int rewardCount = 0;
                for (int j = 0; j < num2; j++)
                {
                    array4 = array3[j].Split(new char[]
                    {
                        ','
                    });
                    if (array4.Length >= 2 && int.TryParse(array4[1], 0, JinxServerTimeServiceImpl.cultureInfo, out rewardCount))
                    {
                        jinxReward2 = new JinxReward();
                        jinxReward2.rewardType = array4[0];
                        jinxReward2.rewardCount = rewardCount;
                        list.Add(jinxReward2);
                    }
                }
            }
            jinxMarketLiBaoData.Icon1Name = array2[num++];
            jinxMarketLiBaoData.Icon1count = array2[num++];
            jinxMarketLiBaoData.Icon2Name = array2[num++];
            jinxMarketLiBaoData.Icon2count = array2[num++];
            jinxMarketLiBaoData.Icon3Name = array2[num++];
            jinxMarketLiBaoData.Icon3count = array2[num++];
            jinxMarketLiBaoData.Icon4Name = array2[num++];
            jinxMarketLiBaoData.Icon4count = array2[num++];
            jinxMarketLiBaoData.costType = array2[num++];
            jinxMarketLiBaoData.Price = array2[num++];
            jinxMarketLiBaoData.NormalMoneyType = array2[num++];
            num++;
            jinxMarketLiBaoData.SaleRewardlist = list;
            jinxMarketLiBaoData.Zhekou = float.Parse(array2[num++], new CultureInfo("en-US"));
            jinxMarketLiBaoData.isShowSpecialInfo = bool.Parse(array2[num++]);
            jinxMarketLiBaoData.PerfeabName = array2[num++];
            jinxMarketLiBaoData.HomePerfeabName = array2[num++];
            jinxMarketLiBaoData.XianShiMiao = int.Parse(array2[num++]);
            jinxMarketLiBaoData.inWhichPage = EnumGetter<SaleInWhichPage>.GetEnum(array2[num++], 0);
            jinxMarketLiBaoData.SaleMoneytype = array2[num++];
            jinxMarketLiBaoData.GoPage = EnumGetter<SaleBuyInHomeNeedGoPage>.GetEnum(array2[num++], 0);
            jinxMarketLiBaoData.BannerWeaponInfo = array2[num++];
            jinxMarketLiBaoData.PushOrder = int.Parse(array2[num++]);
            jinxMarketLiBaoData.IsInHomeSaleList = bool.Parse(array2[num++]);
            jinxMarketLiBaoData.SaleNameLocalKey = array2[num++];
            this.MarketAllLiBaoDataList.Add(jinxMarketLiBaoData);
            this.DicmarketLiBaoDataList.Add(jinxMarketLiBaoData.SaleID, jinxMarketLiBaoData);
            if (jinxMarketLiBaoData.XianShiMiao != 0 && jinxMarketLiBaoData.IsInHomeSaleList)
            {
                this.XianShiHomePageShowLiBaoDataList.Add(jinxMarketLiBaoData);
            }
        }
        this.XianShiHomePageShowLiBaoDataList.Sort(new JinxMarketSaleDataComparerBySaleDays());
    }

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

    public JinxMarketLiBaoData FindLiBaoDataByID(string _ID)
    {
        JinxMarketLiBaoData result;
        if (this.DicmarketLiBaoDataList.TryGetValue(_ID, out result))
        {
            return result;
        }
        return null;
    }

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

    public JinxMarketLiBaoData GetCurNeedShowXianShiLiBaoData()
    {
        if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetisEntryCloth())
        {
            if (this.XianShiHomePageShowLiBaoDataNotOwnerList == null)
            {
                this.IniteNotOwnXianShiLibao();
            }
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
