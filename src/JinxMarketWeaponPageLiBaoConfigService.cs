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

    public void IniteMarketWeaponPageSaleData()
    {
        if (this.marketWeaponSaleDataList == null)
        {
            this.marketWeaponSaleDataList = new List<JinxWeaponLiBaoData>();
            this.DicmarketWeaponSaleDataList = new Dictionary<string, JinxWeaponLiBaoData>();
            int num = -1;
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
                string[] array2 = array[i].Split(new char[]
                {
                    '\t',
                    ' '
                });
                array2 = DeleteStringBlank.DeleteBlank(array2);
                JinxWeaponLiBaoData jinxWeaponLiBaoData = new JinxWeaponLiBaoData();
                num = 0;
                jinxWeaponLiBaoData.SaleID = array2[num++];
                jinxWeaponLiBaoData.WeaponID = int.Parse(array2[num++]);
                jinxWeaponLiBaoData.Price = array2[num++];
                jinxWeaponLiBaoData.SaleRewardlist = this.BuildRewards(array2[num++].Split(new char[]
                {
                    ';'
                }));
                jinxWeaponLiBaoData.NormalMoneyType = array2[num++];
                jinxWeaponLiBaoData.Zhekou = float.Parse(array2[num++], new CultureInfo("en-US"));
                jinxWeaponLiBaoData.PerfeabName = array2[num++];
                jinxWeaponLiBaoData.HomePerfeabName = array2[num++];
                if (array2[num] == "NONE")
                {
                    jinxWeaponLiBaoData.ShowRewardList = null;
                    num++;
                }
                else
                {
                    jinxWeaponLiBaoData.ShowRewardList = this.BuildRewards(array2[num++].Split(new char[]
                    {
                        ';'
                    }));
                }
                jinxWeaponLiBaoData.ShowICONSprName = array2[num++];
                jinxWeaponLiBaoData.SaleMoneytype = array2[num++];
                jinxWeaponLiBaoData.XianShiMiao = int.Parse(array2[num++]);
                jinxWeaponLiBaoData.SaleNameLocalKey = array2[num++];
                this.marketWeaponSaleDataList.Add(jinxWeaponLiBaoData);
                this.DicmarketWeaponSaleDataList.Add(jinxWeaponLiBaoData.SaleID, jinxWeaponLiBaoData);
            }
        }
    }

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
