/*
 * Builds the make-up sale tables when the singleton service initialises. Each table is downloaded
 * as text, split into rows, and every row after the header is turned into a config object. The
 * resulting lists are exposed to callers. Each init method creates a new list, so calling it again
 * replaces the old data instead of appending to it.
 */
using System;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

public class MakeUpSaleConfigService : SingleTon<MakeUpSaleConfigService>
{
    public List<MakeUpSaleConfig> MakeUpSaleConfigs;
    public List<MakeUpShopItemConfig> MakeUpShopSaleConfigs;

    public override void OnInitService()
    {
        InitMakeUpSaleConfigs();
        InitMakeUpShopSaleConfigs();
    }

    void InitMakeUpSaleConfigs()
    {
        MakeUpSaleConfigs = new List<MakeUpSaleConfig>();
        string xlsx = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("MakeUpSaleConfig", true);
        string[] lineArr = xlsx.Split('\n');
        // Starts at 1 because row 0 is the header.
        for (int i = 1; i < lineArr.Length; i++)
        {
            if (lineArr[i].Trim().Length == 0)
            {
                // This stops at the first blank row instead of skipping it, so any rows after a
                // blank line are never loaded.
                break;
            }

            // Spaces split fields as well as tabs, so a title or ID cannot contain a space.
            string[] part = lineArr[i].Split(new char[] { '\t', ' ' });
            part = DeleteStringBlank.DeleteBlank(part);
            int index = 0;
            MakeUpSaleConfig config = new MakeUpSaleConfig();
            // Columns are read by position: sale ID, purchase ID, title, then the reward cell.
            config.SaleID = IntTool.Parse(part[index++]);
            config.PurchaseID = part[index++];
            config.Title = part[index++];
            config.RewardConfigs = new List<MakeUpSaleRewardConfig>();

            // The reward cell holds semicolon-separated "id,count" pairs. For example, "a,2;b,1"
            // gives two rewards with change counts 2 and 1.
            string[] reItems = part[index++].Split(';');
            foreach (var va in reItems)
            {
                var reItem = va.Split(',');
                MakeUpSaleRewardConfig RewardConfig = new MakeUpSaleRewardConfig();
                RewardConfig.MakeUpId = reItem[0];
                RewardConfig.ChangeCount = IntTool.Parse(reItem[1]);
                config.RewardConfigs.Add(RewardConfig);
            }

            MakeUpSaleConfigs.Add(config);
        }
    }

    void InitMakeUpShopSaleConfigs()
    {
        MakeUpShopSaleConfigs = new List<MakeUpShopItemConfig>();
        string xlsx = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("MakeUpShopSaleConfig", true);
        string[] lineArr = xlsx.Split('\n');
        for (int i = 1; i < lineArr.Length; i++)
        {
            if (lineArr[i].Trim().Length == 0)
            {
                break;
            }

            string[] part = lineArr[i].Split(new char[] { '\t', ' ' });
            part = DeleteStringBlank.DeleteBlank(part);
            int index = 0;
            MakeUpShopItemConfig config = new MakeUpShopItemConfig();
            config.SaleID = IntTool.Parse(part[index++]);
            config.PurchaseID = part[index++];
            config.MakeUpId = part[index++];
            // The fourth column is split on semicolons and handed to ConfigTool.GetRewards to
            // build the shop item's normal reward.
            config.NormalReward = ConfigTool.GetRewards(part[index++].Split(';'));
            MakeUpShopSaleConfigs.Add(config);
        }
    }

    /// <summary>
    /// Returns the stored list itself, and it is null until OnInitService has run.
    /// </summary>
    public List<MakeUpSaleConfig> GetMakeUpSaleConfigs()
    {
        return MakeUpSaleConfigs;
    }

    public List<MakeUpShopItemConfig> GetMakeUpShopSaleConfigs()
    {
        return MakeUpShopSaleConfigs;
    }
}
