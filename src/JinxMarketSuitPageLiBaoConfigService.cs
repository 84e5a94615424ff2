using BrireRel;
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class JinxMarketSuitPageLiBaoConfigService : SingleTon<JinxMarketSuitPageLiBaoConfigService>
{
    private JinxMarketLiBaoData HuGanLiBaoData;
    private List<JinxMarketLiBaoData> OnSalePageLiBaoDataList;
    private List<JinxMarketLiBaoData> OnWeaponPageLiBaoDataList;
    private List<JinxMarketLiBaoData> OnSuitPageLiBaoDataList;
    private List<JinxMarketLiBaoData> InHomeSaleLiBaoDataList;
    private Dictionary<string, JinxMarketLiBaoData> DicmarketLiBaoDataList;

    public override void OnInitService()
    {
        this.IniteAllMarketLiBaoData();
    }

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
            string[] array2 = array[i].Split(new char[]
            {
                '\t',
                ' '
            });
            array2 = DeleteStringBlank.DeleteBlank(array2);
            JinxMarketLiBaoData jinxMarketLiBaoData = new JinxMarketLiBaoData();
            List<JinxReward> list = new List<JinxReward>();
            int num = 0;
            jinxMarketLiBaoData.SaleID = array2[num++];
            jinxMarketLiBaoData.HomeICONName = array2[num++];
            jinxMarketLiBaoData.BannerName = array2[num++];
            if (!string.IsNullOrEmpty(array2[num]))
            {
                string[] array3 = array2[num++].Split(new char[]
                {
                    ';'
                });
                for (int j = 0; j < array3.Length; j++)
                {
                    string[] array4 = array3[j].Split(new char[]
                    {
                        ','
                    });
                    int rewardCount;
                    if (array4.Length >= 2 && int.TryParse(array4[1], 0, JinxServerTimeServiceImpl.cultureInfo, out rewardCount))
                    {
                        list.Add(new JinxReward
                        {
                            rewardType = array4[0],
                            rewardCount = rewardCount
                        });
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
            this.DicmarketLiBaoDataList.Add(jinxMarketLiBaoData.SaleID, jinxMarketLiBaoData);
            if (jinxMarketLiBaoData.SaleID == "HuGanGift")
            {
                this.HuGanLiBaoData = jinxMarketLiBaoData;
            }
            else
            {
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
