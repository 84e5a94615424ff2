/*
 * Loads two downloaded tables, split on tabs and spaces, into a singleton: cumulative-recharge
 * tier rows and their reward rows. OnInitService parses the tiers first, and that parse pulls in
 * the reward table through a lazy getter. Rows are matched by the id after it goes through
 * JiaFaLao, so each tier gets its reward list. Reward rows are grouped by id, and raw reward types
 * starting with e, h or w are also collected into a preload set. Tiers end up sorted by displayed
 * target, highest first, and are returned by GetChangQiLeiChongConfigs.
 */
using System;
using Newtonsoft.Json;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;
using UnityEngine.Events;

public class ChangQiLeiChongConfigService : SingleTon<ChangQiLeiChongConfigService>
{
    /// <summary>
    /// Tier rows, sorted by UILeiChongTarget from highest to lowest once loading finishes.
    /// </summary>
    private List<ChangQiLeiChongConfig> mChangQiLeiChongConfigs;
    /// <summary>
    /// Reward rows keyed by the JiaFaLao form of their first column, kept in file order within each
    /// list.
    /// </summary>
    private Dictionary<string, List<ChangQiLeiChongRewardConfig>> mChangQiLeiChongRewardConfigs;
    /// <summary>
    /// Raw, untransformed reward type strings whose first letter is e, h or w in either case; the
    /// set drops duplicates.
    /// </summary>
    private HashSet<string> preloadEquips;
    public override void OnInitService()
    {
        InitChangQiLeiChongConfig();
        InitChangQiLeiChongRewardConfig();
    }

    private void InitChangQiLeiChongConfig()
    {
        mChangQiLeiChongConfigs = new List<ChangQiLeiChongConfig>();
        Dictionary<string, List<ChangQiLeiChongRewardConfig>> changQiLeiChongRewardConfigConfigs =
            GetChangQiLeiChongRewardConfig();

        // Row 0 is skipped as a header, and the first blank or whitespace-only line ends the loop,
        // so any rows after it are ignored.
        var infoStrArray =JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("ChangQiLeiChongConfig", true).Split('\n');
            for (int i = 1; i < infoStrArray.Length; ++i)
            {
                string info = infoStrArray[i];

                if (info.Trim().Length == 0)
                {
                    break;
                }

                // Columns are read by position after DeleteStringBlank.DeleteBlank, and a row
                // needs 17 of them or the indexing below throws.
                string[] valuestr = info.Split(new char[] { '\t', ' ' });
                valuestr = DeleteStringBlank.DeleteBlank(valuestr);
	            int valueIndex = 0;
	            ChangQiLeiChongConfig config = new ChangQiLeiChongConfig();

                config.UniqueId = FaLaoHuHang.JiaFaLao(valuestr[valueIndex++]);
                int target = IntTool.Parse(valuestr[valueIndex++]);
                // UILeiChongTarget keeps the plain number, which is also the sort key, while
                // LeiChongTarget holds its JiaFaLao form.
                config.UILeiChongTarget = target;
                config.LeiChongTarget = FaLaoHuHang.JiaFaLao(target);
                config.SaleIDs = GetSaleIds(valuestr[valueIndex++].Split(';'));
                config.TitleNameKey = valuestr[valueIndex++];

                // YuLanType.None is passed to EnumGetter as the fallback, and None, like any value
                // not handled by the switch, leaves YuLanInfo null.
                YuLanType yuLanType = EnumGetter<YuLanType>.GetEnum(valuestr[valueIndex++], YuLanType.None);
                string weapon1 = valuestr[valueIndex++];
                string weapon2 = valuestr[valueIndex++];
                string weapon3 = valuestr[valueIndex++];
                string hat = valuestr[valueIndex++];
                string body = valuestr[valueIndex++];
                string pet= valuestr[valueIndex++];
                string extra = valuestr[valueIndex++];
                string weaponColor = valuestr[valueIndex++];
                // The hat reuses the weapon colour because the table has no separate hat colour
                // column.
                string hatColor = weaponColor;
                string petColor = valuestr[valueIndex++];
                int weaponStar = IntTool.Parse(valuestr[valueIndex++]);
                string petSkillId = valuestr[valueIndex++];
                float attackSpeed = floatTool.Parse(valuestr[valueIndex++]);

                // Weapon previews use only the star count, and Equipment uses the appearance
                // columns, title, pet skill and attack speed. Both takes all of these plus a false
                // flag.
                switch (yuLanType)
                {
                    case YuLanType.Weapon:
                        config.YuLanInfo = new ZuoLuoYuLanData(weaponStar);
                        break;
                    case YuLanType.Equipment:
                        config.YuLanInfo = new ShanZhiYuLanData(weapon1, weapon2, weapon3, hat, body, pet, extra, weaponColor,
                            hatColor, petColor, config.TitleNameKey, petSkillId, attackSpeed);
                        break;
                    case YuLanType.Both:
                        config.YuLanInfo = new ShanZhiAndZuoLuoYuLanData(weapon1, weapon2, weapon3, hat, body, pet, extra,
                            weaponColor, hatColor, petColor, config.TitleNameKey, petSkillId, attackSpeed, weaponStar, false);
                        break;
                    default:
                        config.YuLanInfo = null;
                        break;
                }

                // Both keys went through JiaFaLao, so they compare equal. If there are no reward
                // rows, the out parameter leaves RewardConfigList null, the error is logged, and
                // the tier is still added.
                if (!changQiLeiChongRewardConfigConfigs.TryGetValue(config.UniqueId,
                        out config.RewardConfigList))
                {
                    Debug.LogError("没有配置" + FaLaoHuHang.JieFaLaoZi(config.UniqueId) + "的累充的奖励");
                }


                mChangQiLeiChongConfigs.Add(config);
            }
        
        
        // Descending order, so targets 100, 500, 300 become 500, 300, 100.
        mChangQiLeiChongConfigs.Sort((x, y) =>
        {
            return -x.UILeiChongTarget.CompareTo(y.UILeiChongTarget);
        });
    }

    private void InitChangQiLeiChongRewardConfig()
    {
        mChangQiLeiChongRewardConfigs = new Dictionary<string, List<ChangQiLeiChongRewardConfig>>();
        preloadEquips = new HashSet<string>();

        var infoStrArray =
            JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("ChangQiLeiChongRewardConfig", true).Split('\n');
            for (int i = 1; i < infoStrArray.Length; ++i)
            {
                string info = infoStrArray[i];

                if (info.Trim().Length == 0)
                {
                    break;
                }

                string[] valuestr = info.Split(new char[] { '\t', ' ' });
                valuestr = DeleteStringBlank.DeleteBlank(valuestr);
                int valueIndex = 0;
                // The grouping key is transformed the same way as ChangQiLeiChongConfig.UniqueId
                // so the tier parse can look it up.
                string unique = FaLaoHuHang.JiaFaLao(valuestr[valueIndex++]);
                ChangQiLeiChongRewardConfig config = new ChangQiLeiChongRewardConfig();
                config.RewardBiaoShi = FaLaoHuHang.JiaFaLao(valuestr[valueIndex++]);
                // The raw type is kept so the preload check below tests the untransformed text.
                string rewardTypeNoJia = valuestr[valueIndex++];
                config.RewardTypeMi = FaLaoHuHang.JiaFaLao(rewardTypeNoJia);
                config.RewardCountMi = FaLaoHuHang.JiaFaLao(valuestr[valueIndex++]);
                config.ChangeRewardTypeMi = FaLaoHuHang.JiaFaLao(valuestr[valueIndex++]);
                config.ChangeRewardCountMi = FaLaoHuHang.JiaFaLao(valuestr[valueIndex++]);
                // The first row for an id creates its list, and later rows with the same id append
                // to it.
                if (!mChangQiLeiChongRewardConfigs.TryGetValue(unique,
                        out List<ChangQiLeiChongRewardConfig> rewardConfigs))
                {
                    rewardConfigs = new List<ChangQiLeiChongRewardConfig>();
                    mChangQiLeiChongRewardConfigs.Add(unique, rewardConfigs);
                }

                rewardConfigs.Add(config);

                // For example, a raw type of W1001 is recorded for preloading, while one starting
                // with any other letter is not.
                if (rewardTypeNoJia.ToLower().StartsWith("e") || rewardTypeNoJia.ToLower().StartsWith("h") ||
                    rewardTypeNoJia.ToLower().StartsWith("w"))
                {
                    preloadEquips.Add(rewardTypeNoJia);
                }
            }
        
    }

    /// <summary>
    /// Builds the reward table on first use, which lets the tier parse run before OnInitService has
    /// called InitChangQiLeiChongRewardConfig.
    /// </summary>
    private Dictionary<string, List<ChangQiLeiChongRewardConfig>> GetChangQiLeiChongRewardConfig()
    {
        if (mChangQiLeiChongRewardConfigs == null)
        {
            InitChangQiLeiChongRewardConfig();
        }

        return mChangQiLeiChongRewardConfigs;
    }

    /// <summary>
    /// Uses the same lazy build as GetChangQiLeiChongRewardConfig, for callers that need the
    /// preload set early.
    /// </summary>
    public HashSet<string> GetPreloadEquips()
    {
        if (preloadEquips == null)
        {
            InitChangQiLeiChongRewardConfig();
        }

        return preloadEquips;
    }

    /// <summary>
    /// Turns id,count pairs into a map, so "A,5" and "B,-2" give {A:5, B:-2}. Empty entries,
    /// entries without a comma and counts that fail to parse are skipped, and a repeated id makes
    /// Dictionary.Add throw.
    /// </summary>
    private Dictionary<string,int> GetSaleIds(string[] values)
    {
        Dictionary<string, int> result = new Dictionary<string, int>();
        
        
        
        foreach (string v in values)
        {
            if (!string.IsNullOrEmpty(v))
            {
                var saleId = v.Split(',');
                if (saleId.Length >= 2 && IntTool.TryParse(saleId[1], System.Globalization.NumberStyles.AllowLeadingSign, out int c))
                {
                    result.Add(saleId[0], c);
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Logs when the tiers are not loaded but still returns the null list, so callers must handle
    /// null.
    /// </summary>
    public List<ChangQiLeiChongConfig> GetChangQiLeiChongConfigs()
    {
        if (mChangQiLeiChongConfigs == null)
        {
            Debug.LogError("未加载配置表");
        }

        return mChangQiLeiChongConfigs;
    }
}
