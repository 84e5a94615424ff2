/*
 * Tracks a time-limited makeup sale through player prefs and a shared time service. A start time
 * is recorded under one key, and the sale ends 15 days later, or earlier once every configured
 * sale has been claimed. Per-sale claim flags and snapshots of reward ownership are stored under
 * keys built from a prefix plus the sale ID. Sale and shop configs come from the
 * MakeUpSaleConfigService singleton, and ownership is read from the role service.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using PreviewLabs;
using BrireRel;
using UnityEngine;

public class MakeUpSaleDataManager
{
    public const string HomePerfeabName = "UI/MakeUpSale/##MakeUpSalePage";
    private const int ChiXuDays = 15;
    public const bool IS_OPEN = false;
    public const bool IS_OPEN_SHOP = false;
    static ITimeService mTimeService => JinxServiceFactory.SharedJinxServiceFactory().GetTimeService();

    public void InitDataManager()
    {
    }

    #region 保存是否获取过奖励

    /// <summary>
    /// Prefix only; each sale's flag key is this string with the sale ID appended, so every sale
    /// gets its own pref entry.
    /// </summary>
    const string Key_SaleIsGot = "K_MUS_SIG";

    public void SetSaleIsGot(int saleId, bool needFlush)
    {
        // Only ever writes true for the given sale.
        SunnyPlayerPrefs.SetBool(Key_SaleIsGot + saleId, true, needFlush);
    }

    public bool GetSaleIsGot(int saleId)
    {
        return SunnyPlayerPrefs.GetBool(Key_SaleIsGot + saleId);
    }

    public bool MakeUpSaleIsEnd()
    {
        // Before the countdown has started, the sale counts as not ended.
        if (!MakeUpSaleIsStartDaoJiShi()) return false;
        var endTicks = MakeUpSaleEndTime().Ticks;
        var curTicks = FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime());

        // While the end time is still ahead, the sale ends early only if every config has been
        // claimed. Once the end time is reached or passed, the loop is skipped and the result is
        // true. An empty config list also yields true.
        if (endTicks > curTicks)
        {
            var configs = GetMakeUpSaleConfigs();
            for (int i = 0; i < configs.Count; i++)
            {
                if (!GetSaleIsGot(configs[i].SaleID))
                {
                    return false;
                }
            }
        }

        return true;
    }

    public void SaleStartDaoJiShi()
    {
        // Records the start time under Key_SaleStartTime, which both MakeUpSaleIsStartDaoJiShi and
        // MakeUpSaleEndTime read.
        mTimeService.SetLastDateTimeOnlyOnece(Key_SaleStartTime, 0);
    }

    public bool MakeUpSaleIsStartDaoJiShi()
    {
        return mTimeService.isHasLastDateTimeKey(Key_SaleStartTime);
    }

    public DateTime MakeUpSaleEndTime()
    {
        // Example: a start recorded at noon on day 1 gives an end at noon on day 16, since
        // ChiXuDays is 15.
        return mTimeService.GetLastDateTime(Key_SaleStartTime).AddDays(ChiXuDays);
    }

    public void DeleteSaleStartTime()
    {
        // The key is removed only once MakeUpSaleIsEnd holds, so a running sale keeps its start
        // time.
        if (MakeUpSaleIsEnd())
        {
            mTimeService.DeletLastTimeKEY(Key_SaleStartTime, true);
        }
    }

    #endregion

    #region 保存当前进度

    const string Key_SaleStartTime = "K_MUS_SST";
    const string Key_SaleChangeState = "K_MUS_SCS";

    public List<bool> GetChangeState(MakeUpSaleConfig saleConfig)
    {
        var key = Key_SaleChangeState + saleConfig.SaleID;
        List<bool> list;
        // With no saved state, the list is built from the current ownership of each reward's
        // MakeUpId, one entry per reward in config order. This list is returned but not saved.
        if (!SunnyPlayerPrefs.HasKey(key))
        {
            list = new List<bool>();
            for (int i = 0; i < saleConfig.RewardConfigs.Count; i++)
            {
                list.Add(JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService()
                    .GetLuFeiDetailIsOwn(saleConfig.RewardConfigs[i].MakeUpId));
            }
        }
        else
        {
            // The saved JSON comes from SaveChangeStateOnBuySuccess.
            list = JsonConvert.DeserializeObject<List<bool>>(SunnyPlayerPrefs.GetString(key));
        }

        return list;
    }

    public void SaveChangeStateOnBuySuccess(MakeUpSaleConfig saleConfig)
    {
        // Snapshots ownership right after a purchase, so that from then on GetChangeState returns
        // this stored list instead of live ownership.
        var list = new List<bool>();
        for (int i = 0; i < saleConfig.RewardConfigs.Count; i++)
        {
            list.Add(JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService()
                .GetLuFeiDetailIsOwn(saleConfig.RewardConfigs[i].MakeUpId));
        }

        SunnyPlayerPrefs.SetString(Key_SaleChangeState + saleConfig.SaleID
            , JsonConvert.SerializeObject(list), false);
    }

    #endregion


    public List<MakeUpSaleConfig> GetMakeUpSaleConfigs()
    {
        return SingleTon<MakeUpSaleConfigService>.ShareSingleTon.GetMakeUpSaleConfigs();
    }

    public List<MakeUpShopItemConfig> GetMakeUpShopSaleConfigs()
    {
        return SingleTon<MakeUpSaleConfigService>.ShareSingleTon.GetMakeUpShopSaleConfigs();
    }
}
