/*
 * Tracks which holiday sales a player has bought or started, when each sale's countdown ends, and
 * the player's progress toward cumulative LeiChong reward targets. Sale and LeiChong definitions
 * come from the HolidaySaleConfigService singleton. Per-player state goes through the static
 * HolidaySaleDataService, which keys SunnyPlayerPrefs entries and time-service timestamps by a
 * prefix plus a sale or LeiChong ID. Sales fall into three kinds: grouped old sales, where only
 * the group at the stored index is live and shares one seven-day countdown; base sales, which
 * share another seven-day countdown; and other sales, each with its own start time. Sales with
 * CanRefreshStartTime take turns through CurSpecialSaleData, so InitHolidaySaleDataManager must
 * run before that field is read, and CheckNeedRestartCuXiao clears expired countdowns and rolls
 * the old and base groups forward.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using BrireRel;
using UnityEngine;

public class HolidaySaleDataManager
{
    /// <summary>
    /// The refreshable sale (CanRefreshStartTime) that StartHolidaySale may currently start.
    /// InitCurSpecialSaleData and SetCurSpecialSaleDataToNext choose it, and it is null when no
    /// refreshable sale qualifies.
    /// </summary>
    private JinxMarketHolidaySaleData CurSpecialSaleData;
    private DateTime? ForceEndTime;
    
    /// <summary>
    /// Fixed sale IDs that the ChunJie methods near the end use as bought-flag keys. They are not
    /// looked up in the sale config.
    /// </summary>
    private string SaleId = "2026NYS";
    private string WSaleId = "2026NYWS";

    public void InitHolidaySaleDataManager()
    {
        // Until this runs, CurSpecialSaleData is null, so StartHolidaySale never records a start
        // for refreshable sales.
        InitCurSpecialSaleData();
    }
    
    public JinxMarketHolidaySaleData GetSaleDataBySaleID(string SaleID)
    {
        return SingleTon<HolidaySaleConfigService>.ShareSingleTon.GetSaleDataBySaleID(SaleID);
    }

    public bool GetHolidaySaleIsBuy(string SaleID)
    {
        var saleData = GetSaleDataBySaleID(SaleID);
        return GetHolidaySaleIsBuy(saleData);
    }
    
    /// <summary>
    /// A stored bought flag wins. Without one, the sale counts as bought once every NormalReward
    /// item passes isYYHaoinfo, and the first failing item returns false. An empty NormalReward
    /// therefore counts as bought. The derived true is persisted so later calls skip the reward
    /// scan.
    /// </summary>
    public bool GetHolidaySaleIsBuy(JinxMarketHolidaySaleData SaleData)
    {
        if (!HolidaySaleDataService.GetHolidaySaleIsBuy(SaleData.SaleID))
        {
            foreach (var jinxReward in SaleData.NormalReward)
            {
                if (!JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().isYYHaoinfo(jinxReward))
                {
                    return false;
                }
            }
            
            SetHolidaySaleIsBuy(SaleData.SaleID, true);
        }

        return true;
    }

    /// <summary>
    /// Marking a sale bought has two side effects. If it is the current refreshable sale, the next
    /// one takes over. If it is an old sale, the live group is checked; that is the group at the
    /// stored index, not necessarily the group this sale belongs to. When every sale in the live
    /// group is bought, the rotation moves on.
    /// </summary>
    public void SetHolidaySaleIsBuy(JinxMarketHolidaySaleData SaleData, bool isBuy)
    {
        SetHolidaySaleIsBuy(SaleData.SaleID, isBuy);
        if (isBuy)
        {
            if (SaleData.Equals(CurSpecialSaleData))
            {
                SetCurSpecialSaleDataToNext();
            }

            if (IsSpecialOldSale(SaleData))
            {
                if (SpecialOldSaleIsSaleOut(GetSpecialOldSaleIndex()))
                {
                    SetToNextSpecialOldSale();
                }
            }
        }
    }
    
    private void SetHolidaySaleIsBuy(string SaleID, bool isBuy)
    {
        HolidaySaleDataService.SetHolidaySaleIsBuy(SaleID, isBuy);
    }

    /// <summary>
    /// Old sales only start the shared countdown when their group is the live one, and other groups
    /// are ignored. Base sales start the shared base countdown. All other sales need an open active
    /// window, and a refreshable one is started only when it is the current special sale.
    /// </summary>
    public void StartHolidaySale(JinxMarketHolidaySaleData SaleData)
    {
        if (SingleTon<HolidaySaleConfigService>.ShareSingleTon.TryGetOldHolidaySaleIndex(SaleData.SaleID, out int index))
        {
            if (index == GetSpecialOldSaleIndex())
            {
                SpecialOldSaleStartDaoJiShi();
            }
            return;
        }

        if (IsBaseSale(SaleData))
        {
            BaseSaleStartDaoJiShi();
            return;
        }

        if (CheckSaleCanStart(SaleData))
        {
            if (SaleData.CanRefreshStartTime)
            {
                if (!SaleData.Equals(CurSpecialSaleData))
                {
                    return;
                }
            }
            HolidaySaleDataService.SetHolidaySaleIsStart(SaleData.SaleID);
        }
    }

    /// <summary>
    /// Works like StartHolidaySale, with two differences. CheckNeedSetToNext runs first, so an
    /// expired current sale is replaced before the comparison. A refreshable sale that is not
    /// current records its start under SaleID + "_2", which gives it an equip-page countdown
    /// separate from the main one; only the OnEquipPage getters read that key.
    /// </summary>
    public void StartHolidaySaleOnEquipPage(JinxMarketHolidaySaleData SaleData)
    {
        if (SingleTon<HolidaySaleConfigService>.ShareSingleTon.TryGetOldHolidaySaleIndex(SaleData.SaleID, out int index))
        {
            if (index == GetSpecialOldSaleIndex())
            {
                SpecialOldSaleStartDaoJiShi();
            }
            return;
        }

        if (IsBaseSale(SaleData))
        {
            BaseSaleStartDaoJiShi();
            return;
        }

        if (CheckSaleCanStart(SaleData))
        {
            CheckNeedSetToNext();
            
            if (SaleData.CanRefreshStartTime)
            {
                if (!SaleData.Equals(CurSpecialSaleData))
                {
                    HolidaySaleDataService.SetHolidaySaleIsStart(SaleData.SaleID + "_2");
                    return;
                }
            }
            HolidaySaleDataService.SetHolidaySaleIsStart(SaleData.SaleID);
        }
    }

    /// <summary>
    /// Read from the server time service on every access, so each check sees the current time.
    /// </summary>
    private static string mCurSvTime => JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime();
    /// <summary>
    /// Old sales outside the live group fail at once. Otherwise the sale can start only inside
    /// [StartActiveTime, EndActiveTime), and a missing bound leaves that side open. The server time
    /// is passed through FaLaoHuHang.JieFaLaoChang so it compares with Ticks. Example: start at
    /// tick 10 and end at tick 20 give true for now 15 and false for now 20.
    /// </summary>
    public bool CheckSaleCanStart(JinxMarketHolidaySaleData SaleData)
    {
        if (SingleTon<HolidaySaleConfigService>.ShareSingleTon.TryGetOldHolidaySaleIndex(SaleData.SaleID, out int index))
        {
            if (index != GetSpecialOldSaleIndex())
            {
                return false;
            }
        }

        var now = FaLaoHuHang.JieFaLaoChang(mCurSvTime);
        if (SaleData.StartActiveTime != null)
        {
            if (SaleData.StartActiveTime.Value.Ticks > now)
            {
                return false;
            }
        }

        if (SaleData.EndActiveTime != null)
        {
            if (SaleData.EndActiveTime.Value.Ticks <= now)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Returns the end of the discount window. Old and base sales use their shared start time plus
    /// seven days, once that countdown has begun. Other started sales use their start time plus
    /// YouHuiDays. DateTime.MinValue means no countdown applies.
    /// </summary>
    public DateTime GetHolidaySaleYouHuiEndTime(JinxMarketHolidaySaleData SaleData)
    {
        if (SingleTon<HolidaySaleConfigService>.ShareSingleTon.TryGetOldHolidaySaleIndex(SaleData.SaleID, out int index))
        {
            if (index == GetSpecialOldSaleIndex() && SpecialOldSaleIsStartDaoJiShi())
            {
                return GetSpecialOldSaleEndTime();
            }
        }
        else if (IsBaseSale(SaleData))
        {
            if (BaseSaleIsStartDaoJiShi())
            {
                return GetBaseSaleEndTime();
            }
        }
        else if (HolidaySaleDataService.GetHolidaySaleIsStart(SaleData.SaleID))
        {
            // Example: a sale started at day 0 with YouHuiDays 3 and EndActiveTime at day 2 ends
            // at day 2. If isPossibleExceedEndTime is set, it ends at day 3 instead.
            var endTime = HolidaySaleDataService.GetHolidaySaleStartTime(SaleData.SaleID).AddDays(SaleData.YouHuiDays);
            if (SaleData.EndActiveTime != null)
            {
                if (endTime.Ticks > SaleData.EndActiveTime.Value.Ticks && !SaleData.isPossibleExceedEndTime)
                {
                    endTime = SaleData.EndActiveTime.Value;
                }
            }
            return endTime;
        }
        
        return DateTime.MinValue;
    }
    
    /// <summary>
    /// Same as GetHolidaySaleYouHuiEndTime, except that for ordinary sales the main start key is
    /// checked first and the "_2" key written by StartHolidaySaleOnEquipPage is the fallback.
    /// </summary>
    public DateTime GetHolidaySaleYouHuiEndTimeOnEquipPage(JinxMarketHolidaySaleData SaleData)
    {
        if (SingleTon<HolidaySaleConfigService>.ShareSingleTon.TryGetOldHolidaySaleIndex(SaleData.SaleID, out int index))
        {
            if (index == GetSpecialOldSaleIndex() && SpecialOldSaleIsStartDaoJiShi())
            {
                return GetSpecialOldSaleEndTime();
            }
        }
        else if (IsBaseSale(SaleData))
        {
            if (BaseSaleIsStartDaoJiShi())
            {
                return GetBaseSaleEndTime();
            }
        }
        else
        {
            if (HolidaySaleDataService.GetHolidaySaleIsStart(SaleData.SaleID))
            {
                var endTime = HolidaySaleDataService.GetHolidaySaleStartTime(SaleData.SaleID).AddDays(SaleData.YouHuiDays);
                if (SaleData.EndActiveTime != null)
                {
                    if (endTime.Ticks > SaleData.EndActiveTime.Value.Ticks && !SaleData.isPossibleExceedEndTime)
                    {
                        endTime = SaleData.EndActiveTime.Value;
                    }
                }
                return endTime;
            }
            else if (HolidaySaleDataService.GetHolidaySaleIsStart(SaleData.SaleID + "_2"))
            {
                var endTime = HolidaySaleDataService.GetHolidaySaleStartTime(SaleData.SaleID + "_2").AddDays(SaleData.YouHuiDays);
                if (SaleData.EndActiveTime != null)
                {
                    if (endTime.Ticks > SaleData.EndActiveTime.Value.Ticks && !SaleData.isPossibleExceedEndTime)
                    {
                        endTime = SaleData.EndActiveTime.Value;
                    }
                }
                return endTime;
            }
        }
        
        return DateTime.MinValue;
    }
    
    /// <summary>
    /// Like GetHolidaySaleYouHuiEndTime, but ordinary sales add SaleDays rather than YouHuiDays.
    /// The result is true with an end time even if that time has passed. False means no countdown
    /// has started, or the sale belongs to an old group that is not live; CanBuySale,
    /// CheckNeedRestartCuXiao and the special-sale rotation rely on that meaning.
    /// </summary>
    public bool TryGetHolidaySaleEndTime(JinxMarketHolidaySaleData SaleData, out DateTime endTime)
    {
        if (SingleTon<HolidaySaleConfigService>.ShareSingleTon.TryGetOldHolidaySaleIndex(SaleData.SaleID, out int index))
        {
            if (index == GetSpecialOldSaleIndex() && SpecialOldSaleIsStartDaoJiShi())
            {
                endTime = GetSpecialOldSaleEndTime();
                return true;
            }
        }
        else if (IsBaseSale(SaleData))
        {
            if (BaseSaleIsStartDaoJiShi())
            {
                endTime = GetBaseSaleEndTime();
                return true;
            }
        } 
        else if (HolidaySaleDataService.GetHolidaySaleIsStart(SaleData.SaleID))
        {
            endTime = HolidaySaleDataService.GetHolidaySaleStartTime(SaleData.SaleID).AddDays(SaleData.SaleDays);
            
            if (SaleData.EndActiveTime != null)
            {
                if (endTime.Ticks > SaleData.EndActiveTime.Value.Ticks && !SaleData.isPossibleExceedEndTime)
                {
                    endTime = SaleData.EndActiveTime.Value;
                }
            }
            return true;
        }
        endTime = DateTime.MinValue;
        return false;
    }
    
    /// <summary>
    /// Equip-page counterpart of TryGetHolidaySaleEndTime: the "_2" start key is used when the main
    /// key is absent.
    /// </summary>
    public bool TryGetHolidaySaleEndTimeOnEquipPage(JinxMarketHolidaySaleData SaleData, out DateTime endTime)
    {
        if (SingleTon<HolidaySaleConfigService>.ShareSingleTon.TryGetOldHolidaySaleIndex(SaleData.SaleID, out int index))
        {
            if (index == GetSpecialOldSaleIndex() && SpecialOldSaleIsStartDaoJiShi())
            {
                endTime = GetSpecialOldSaleEndTime();
                return true;
            }
        }
        else if (IsBaseSale(SaleData))
        {
            if (BaseSaleIsStartDaoJiShi())
            {
                endTime = GetBaseSaleEndTime();
                return true;
            }
        } 
        else
        {
            if (HolidaySaleDataService.GetHolidaySaleIsStart(SaleData.SaleID))
            {
                endTime = HolidaySaleDataService.GetHolidaySaleStartTime(SaleData.SaleID).AddDays(SaleData.SaleDays);
                if (SaleData.EndActiveTime != null)
                {
                    if (endTime.Ticks > SaleData.EndActiveTime.Value.Ticks && !SaleData.isPossibleExceedEndTime)
                    {
                        endTime = SaleData.EndActiveTime.Value;
                    }
                }
                return true;
            } else if (HolidaySaleDataService.GetHolidaySaleIsStart(SaleData.SaleID + "_2"))
            {
                endTime = HolidaySaleDataService.GetHolidaySaleStartTime(SaleData.SaleID + "_2").AddDays(SaleData.SaleDays);
                if (SaleData.EndActiveTime != null)
                {
                    if (endTime.Ticks > SaleData.EndActiveTime.Value.Ticks && !SaleData.isPossibleExceedEndTime)
                    {
                        endTime = SaleData.EndActiveTime.Value;
                    }
                }
                return true;
            }
        }
        endTime = DateTime.MinValue;
        return false;
    }
    
    public bool CanBuySale(string saleId)
    {
        return CanBuySale(GetSaleDataBySaleID(saleId));
    }
    
    /// <summary>
    /// A bought sale is never buyable. A started sale stays buyable while its end is strictly after
    /// now. A sale with no countdown is buyable inside its active window, and missing bounds count
    /// as open. GetHolidaySaleIsBuy may persist a bought flag as a side effect.
    /// </summary>
    private bool CanBuySale(JinxMarketHolidaySaleData data)
    {
        // Unlike the other checks, this uses GetCurSvDateTime2().Ticks directly, without
        // FaLaoHuHang.JieFaLaoChang.
        var now = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime2().Ticks;
        if (!GetHolidaySaleIsBuy(data))
        {
            if (TryGetHolidaySaleEndTime(data, out var endTime))
            {
                if (endTime.Ticks > now)
                {
                    return true;
                }
            }
            else
            {
                // The start bound is inclusive: a sale whose StartActiveTime equals now is treated
                // as started.
                var haveStartTime = data.StartActiveTime != null;
                var hasNotStart = haveStartTime && data.StartActiveTime.Value.Ticks > now;
                var hasEnd = data.EndActiveTime != null;
                var hasNotEnd = !hasEnd || data.EndActiveTime.Value.Ticks > now;
                if (hasNotStart is false && hasNotEnd)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// True as soon as any configured sale is buyable, checked in config order.
    /// </summary>
    public bool HaveHolidaySaleCanBuy()
    {
        var saleDatas = SingleTon<HolidaySaleConfigService>.ShareSingleTon.GetSaleDatas();
        for (var i = 0; i < saleDatas.Count; i++)
        {
            if (CanBuySale(saleDatas[i]))
            {
                return true;
            }
        }

        return false;
    }
    
    public HolidayLeiChongData GetLeiChongDataByID(string id)
    {
        return SingleTon<HolidaySaleConfigService>.ShareSingleTon.GetLeiChongDataByID(id);
    }

    public string GetHolidayLeiChongJinDu(string id)
    {
        return HolidaySaleDataService.GetHolidayLeiChongJinDu(id);
    }

    public string GetHolidayLeiChongIsGot(string id)
    {
        return HolidaySaleDataService.GetHolidayLeiChongIsGot(id);
    }

    /// <summary>
    /// Adds the same amount to every LeiChong entry whose window contains now; the start is
    /// inclusive and the end exclusive. Stored progress and the increment are read through
    /// JieFaLaoZheng, and the sum is written back through JiaFaLao. Example: stored progress 30 and
    /// an addCount of 20 leave 50 on each active entry.
    /// </summary>
    public void AddLeiChong(string addCount, bool needFlush = false)
    {
        var now = FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime());
        foreach (var value in SingleTon<HolidaySaleConfigService>.ShareSingleTon.GetLeiChongDatas().Values)
        {
            if (value.EndActiveTime.Ticks > now && value.StartActiveTime.Ticks <= now)
            {
                var add = FaLaoHuHang.JieFaLaoZheng(addCount);
                var HaveacquiredList = FaLaoHuHang.JieFaLaoZheng(GetHolidayLeiChongJinDu(value.UniqueId));
                
                HolidaySaleDataService.SetHolidayLeiChongJinDu(value.UniqueId, FaLaoHuHang.JiaFaLao(add + HaveacquiredList), needFlush);
            }
        }
    }

    /// <summary>
    /// Calling this also claims the reward. When progress has reached the target, the claimed
    /// marker is written and the rewards are saved before CanGet is returned, so a repeat call
    /// returns Done.
    /// </summary>
    public CanGetState LingQuLeiChong(HolidayLeiChongData data)
    {
        var leiChongTarget = FaLaoHuHang.JieFaLaoZheng(data.LeiChongTarget);
        var isGot = FaLaoHuHang.JieFaLaoZi(HolidaySaleDataService.GetHolidayLeiChongIsGot(data.UniqueId));
        // The marker combines the ID and the target, for example "A_100". If the configured target
        // later changes, the old marker no longer matches and the entry can be claimed again.
        var gotKey = $"{data.UniqueId}_{leiChongTarget}";
        if (isGot == gotKey)
        {
            return CanGetState.Done;
        }
        
        if (FaLaoHuHang.JieFaLaoZheng(GetHolidayLeiChongJinDu(data.UniqueId)) >= leiChongTarget)
        {
            HolidaySaleDataService.SetHolidayLeiChongIsGot(data.UniqueId, FaLaoHuHang.JiaFaLao(gotKey));
            chestPlayingUIManager.chestPlayingUIManagerInstance.SetAndSaveJinxduplicateRewardlist(data.NormalReward);
            return CanGetState.CanGet;
        }
        else
        {
            return CanGetState.NotCanGet;
        }
    }

    /// <summary>
    /// Start keys are deleted for each refreshable sale whose countdown is over or was never
    /// recorded. Both the main key and the "_2" key go, so either countdown can be started afresh.
    /// </summary>
    public void CheckNeedRestartCuXiao()
    {
        var saleDatas = SingleTon<HolidaySaleConfigService>.ShareSingleTon.GetSaleDatas();
        for (var i = 0; i < saleDatas.Count; i++)
        {
            var saleData = saleDatas[i];
            if (saleData.CanRefreshStartTime)
            {
                if (!TryGetHolidaySaleEndTime(saleData, out var endTime) || endTime.Ticks <= FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()))
                {
                    HolidaySaleDataService.DeleteHolidaySaleIsStart(saleData.SaleID);
                    HolidaySaleDataService.DeleteHolidaySaleIsStart(saleData.SaleID + "_2");
                }
            }
        }

        // The live old group moves on when it is sold out or its seven days are up.
        if (SpecialOldSaleIsEnd())
        {
            SetToNextSpecialOldSale();
        }

        // RestartBaseSale only restarts the countdown if some base sale is still unbought.
        if (BaseSaleIsEnd())
        {
            RestartBaseSale();
        }
    }

    /// <summary>
    /// Picks among refreshable, unbought sales in config order. The first one with a running,
    /// unexpired countdown wins immediately. Failing that, the first one never started is chosen.
    /// Started-but-expired sales are skipped, and null results when nothing qualifies.
    /// </summary>
    private void InitCurSpecialSaleData()
    {
        JinxMarketHolidaySaleData firstNotBuy = null;
        var saleDatas = SingleTon<HolidaySaleConfigService>.ShareSingleTon.GetSaleDatas();
        for (var i = 0; i < saleDatas.Count; i++)
        {
            var saleData = saleDatas[i];
            if (saleData.CanRefreshStartTime)
            {
                if (!GetHolidaySaleIsBuy(saleData))
                {
                    if (TryGetHolidaySaleEndTime(saleData, out var endTime))
                    {
                        if (endTime.Ticks > FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()))
                        {
                            CurSpecialSaleData = saleData;
                            return;
                        }
                    }
                    else
                    {
                        if (firstNotBuy == null && !GetHolidaySaleIsBuy(saleData))
                        {
                            firstNotBuy = saleData;
                        }
                    }
                }
            }
        }

        CurSpecialSaleData = firstNotBuy;
    }

    public JinxMarketHolidaySaleData GetCurSpecialSaleData()
    {
        return CurSpecialSaleData;
    }

    /// <summary>
    /// Only a current sale whose countdown exists and ended strictly before now is replaced. A
    /// never-started current sale is kept.
    /// </summary>
    public void CheckNeedSetToNext()
    {
        if (CurSpecialSaleData == null)
        {
            return;
        }
        if (TryGetHolidaySaleEndTime(CurSpecialSaleData, out var endTime))
        {
            var now = FaLaoHuHang.JieFaLaoChang(mCurSvTime);
            if (endTime.Ticks < now)
            {
                SetCurSpecialSaleDataToNext();
            }
        }
    }
    
    /// <summary>
    /// Among refreshable sales in config order, the one right after the current sale becomes
    /// current, whatever its state. If the current sale is last, or is not in the list, the first
    /// unbought, never-started sale seen earlier is chosen instead, or null if there is none.
    /// Example: with A, B, C and C current, A bought and B never started, B is chosen.
    /// </summary>
    private void SetCurSpecialSaleDataToNext()
    {
        if (CurSpecialSaleData == null)
        {
            return;
        }

        JinxMarketHolidaySaleData firstNotBuy = null;
        var saleDatas = SingleTon<HolidaySaleConfigService>.ShareSingleTon.GetSaleDatas();
        var foundCur = false;
        for (var i = 0; i < saleDatas.Count; i++)
        {
            var saleData = saleDatas[i];
            if (saleData.CanRefreshStartTime)
            {
                if (saleData.SaleID == CurSpecialSaleData.SaleID)
                {
                    foundCur = true;
                }
                else
                {
                    if (firstNotBuy == null && !GetHolidaySaleIsBuy(saleData) && !TryGetHolidaySaleEndTime(saleData, out var endTime))
                    {
                        firstNotBuy = saleData;
                    }

                    if (foundCur)
                    {
                        CurSpecialSaleData = saleData;
                        return;
                    }
                }
            }
        }

        CurSpecialSaleData = firstNotBuy;
    }

    public List<string> GetOldHolidaySale()
    {
        return GetOldHolidaySale(GetSpecialOldSaleIndex());
    }
    
    private List<string> GetOldHolidaySale(int index)
    {
        return SingleTon<HolidaySaleConfigService>.ShareSingleTon.GetOldHolidaySale(index);
    }

    public List<string> GetBaseHolidaySale()
    {
        return SingleTon<HolidaySaleConfigService>.ShareSingleTon.GetBaseHolidaySale();
    }

    /// <summary>
    /// A missing index is stored as 0 on first read. HasSpecialOldSaleIndex is true from then on,
    /// which SetToNextSpecialOldSale needs in order to do anything.
    /// </summary>
    public int GetSpecialOldSaleIndex()
    {
        int index;
        
        if (HolidaySaleDataService.HasSpecialOldSaleIndex())
        {
            index = HolidaySaleDataService.GetSpecialOldSaleIndex();
        }
        else
        {
            index = 0;
            HolidaySaleDataService.SetSpecialOldSaleIndex(index);
        }

        return index;
    }
    
    /// <summary>
    /// Old and base sale groups always run a fixed seven days from their shared start time.
    /// </summary>
    public DateTime GetSpecialOldSaleEndTime()
    {
        return HolidaySaleDataService.GetSpecialOldSaleStartTime().AddDays(7);
    }
    
    public DateTime GetBaseSaleEndTime()
    {
        return HolidaySaleDataService.GetBaseSaleStartTime().AddDays(7);
    }

    /// <summary>
    /// True when the live group is sold out, or when its countdown began and start plus seven days
    /// is at or before now. A group with stock and no countdown has not ended.
    /// </summary>
    public bool SpecialOldSaleIsEnd()
    {
        if (!SpecialOldSaleIsSaleOut(GetSpecialOldSaleIndex()))
        {
            if (!SpecialOldSaleIsStartDaoJiShi())
            {
                return false;
            }

            var end = GetSpecialOldSaleEndTime().Ticks;
            var now = FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime());
            if (end > now)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Same rule as SpecialOldSaleIsEnd, applied to the base sale list and its countdown.
    /// </summary>
    public bool BaseSaleIsEnd()
    {
        if (!BaseSaleIsSaleOut())
        {
            if (!BaseSaleIsStartDaoJiShi())
            {
                return false;
            }

            var end = GetBaseSaleEndTime().Ticks;
            var now = FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime());
            if (end > now)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// No early exit, so GetHolidaySaleIsBuy runs on every entry and may persist derived bought
    /// flags for each one. An empty list counts as sold out.
    /// </summary>
    private bool BaseSaleIsSaleOut()
    {
        var isSaleOut = true;
        var oldSale = GetBaseHolidaySale();
        for (var i = 0; i < oldSale.Count; i++)
        {
            if (!GetHolidaySaleIsBuy(oldSale[i]))
            {
                isSaleOut = false;
            }
        }

        return isSaleOut;
    }
    
    /// <summary>
    /// Same scan as BaseSaleIsSaleOut, over the old group at the given index rather than the live
    /// one.
    /// </summary>
    private bool SpecialOldSaleIsSaleOut(int index)
    {
        var isSaleOut = true;
        var oldSale = GetOldHolidaySale(index);
        for (var i = 0; i < oldSale.Count; i++)
        {
            if (!GetHolidaySaleIsBuy(oldSale[i]))
            {
                isSaleOut = false;
            }
        }

        return isSaleOut;
    }

    /// <summary>
    /// Steps forward from the stored index, wrapping at the group count, for at most that many
    /// tries. The first group with unbought sales becomes live. Example: with 3 groups and index 2,
    /// groups 0, 1 and 2 are tried in turn. If every group is sold out, the index and countdown
    /// stay as they were.
    /// </summary>
    private void SetToNextSpecialOldSale()
    {
        if (HolidaySaleDataService.HasSpecialOldSaleIndex())
        {
            var index = HolidaySaleDataService.GetSpecialOldSaleIndex();
            var max = SingleTon<HolidaySaleConfigService>.ShareSingleTon.GetOldHolidaySaleListCount();
            do
            {
                index++;
                if (index == SingleTon<HolidaySaleConfigService>.ShareSingleTon.GetOldHolidaySaleListCount())
                {
                    index = 0;
                }

                if (!SpecialOldSaleIsSaleOut(index))
                {
                    // The previous start time is removed before the new countdown begins, so the
                    // new group's seven days are not measured from the old group's start.
                    HolidaySaleDataService.DeleteSpecialOldSaleStartTime();
                    HolidaySaleDataService.SetSpecialOldSaleIndex(index);
                    SpecialOldSaleStartDaoJiShi();
                    return;
                }
                max--;
            } while (max != 0);
        }
    }

    private void RestartBaseSale()
    {
        // A fully bought base list keeps its old start time, so BaseSaleIsEnd stays true.
        if (!BaseSaleIsSaleOut())
        {
            HolidaySaleDataService.DeleteBaseSaleStartTime();
            BaseSaleStartDaoJiShi();
        }
    }
    
    /// <summary>
    /// These thin wrappers expose the shared old and base countdowns; their start times live in
    /// HolidaySaleDataService.
    /// </summary>
    public void SpecialOldSaleStartDaoJiShi()
    {
        HolidaySaleDataService.SpecialOldSaleStartDaoJiShi();
    }

    public void BaseSaleStartDaoJiShi()
    {
        HolidaySaleDataService.BaseSaleStartDaoJiShi();
    }

    public bool SpecialOldSaleIsStartDaoJiShi()
    {
        return HolidaySaleDataService.SpecialOldSaleIsStartDaoJiShi();
    }

    public bool BaseSaleIsStartDaoJiShi()
    {
        return HolidaySaleDataService.BaseSaleIsStartDaoJiShi();
    }

    /// <summary>
    /// True for a sale in any old group, not only the live one.
    /// </summary>
    public bool IsSpecialOldSale(JinxMarketHolidaySaleData SaleData)
    {
        return SingleTon<HolidaySaleConfigService>.ShareSingleTon.TryGetOldHolidaySaleIndex(SaleData.SaleID, out var _);
    }
    
    public bool IsBaseSale(JinxMarketHolidaySaleData SaleData)
    {
        return SingleTon<HolidaySaleConfigService>.ShareSingleTon.IsBaseHolidaySaleIndex(SaleData.SaleID);
    }

    public bool IsOpenChunJieSale()
    {
        if (ForceEndTime != null)
        {
            var now = FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime());
            var end = ForceEndTime.Value.Ticks;
            
            return false;
        }
        
        return false;
    }
    
    public void SetChunJieSaleIsBuy()
    {
        SetHolidaySaleIsBuy(SaleId, true);
    }
    
    public void SetChunJieWeaponSaleIsBuy()
    {
        SetHolidaySaleIsBuy(WSaleId, true);
    }
    
    /// <summary>
    /// The flag is derived only while no stored value exists. The sale counts as bought when all
    /// four listed ShanZhi entries report IsGetALL, and that result is persisted. Later calls
    /// return the stored flag even if those entries change.
    /// </summary>
    public bool GetChunJieSaleIsBuy()
    {
        if (!HolidaySaleDataService.HolidaySaleIsBuyHasKey(SaleId))
        {
            var isBuy = true;
            var needIDs = new int[] { 45, 59, 60, 101 };
            for (int i = 0; i < needIDs.Length; i++)
            {
                var shanzhiData = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetShanZhiData(needIDs[i]);
                if (!shanzhiData.IsGetALL)
                {
                    isBuy = false;
                    break;
                }
            }
            SetHolidaySaleIsBuy(SaleId, isBuy);
            return isBuy;
        }
        return HolidaySaleDataService.GetHolidaySaleIsBuy(SaleId);
    }
    
    /// <summary>
    /// Same pattern as GetChunJieSaleIsBuy: the first derived value, from the listed ZuoLuo entry's
    /// IsOwnForSort, is stored and then reused.
    /// </summary>
    public bool GetChunJieWeaponSaleIsBuy()
    {
        if (!HolidaySaleDataService.HolidaySaleIsBuyHasKey(WSaleId))
        {
            var isBuy = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(367).IsOwnForSort;
            SetHolidaySaleIsBuy(WSaleId, isBuy);
            return isBuy;
        }
        return HolidaySaleDataService.GetHolidaySaleIsBuy(WSaleId);
    }
    
    /// <summary>
    /// Both bounds are inclusive. If the start string fails to parse, TryParse leaves start as
    /// DateTime.MinValue.
    /// </summary>
    public bool IsChunJieLimitSale()
    {
        DateTime.TryParse("2026-01-24 00:00:00", JinxServerTimeServiceImpl.cultureInfo, DateTimeStyles.None, out var start);
        var end = ChunJieLimitSaleEndTime();
        var now = FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime());
        if (now < start.Ticks)
        {
            return false;
        }

        if (now > end.Ticks)
        {
            return false;
        }
        return true;
    }

    public DateTime ChunJieLimitSaleEndTime()
    {
        // Parsed with the server time service's culture, so day and month order follow that
        // culture.
        DateTime.TryParse("2026-02-27 00:00:00", JinxServerTimeServiceImpl.cultureInfo, DateTimeStyles.None, out var result);
        return result;
    }
}

/// <summary>
/// Persistence layer for the manager. Flags, progress strings and the group index live in
/// SunnyPlayerPrefs, and start times live in the time service, each under a prefix plus an ID.
/// </summary>
public static class HolidaySaleDataService
{
    private static string Key_IsBuySale = GMKeys.K_HS_IBS_;
    private static string Key_SaleStartTime = GMKeys.K_HS_SST_;
    private static string Key_IsGotLeiChong = GMKeys.K_HS_IGLC_;
    private static string Key_LeiChongJinDu = GMKeys.K_HS_LCJD_;
    /// <summary>
    /// This key names both the special-old countdown timestamp in the time service and the group
    /// index int in SunnyPlayerPrefs.
    /// </summary>
    private static string Key_SpecialOldSaleStartTime = GMKeys.K_HS_SOSST;
    private static string Key_BaseSaleStartTime = GMKeys.K_HS_BSST;

    /// <summary>
    /// Looked up from the service factory on every access.
    /// </summary>
    private static ITimeService mTimeService => JinxServiceFactory.SharedJinxServiceFactory().GetTimeService();
    
    /// <summary>
    /// A sale with no stored flag reads as not bought, so callers cannot tell it apart from an
    /// explicit false without HolidaySaleIsBuyHasKey.
    /// </summary>
    public static bool GetHolidaySaleIsBuy(string SaleID)
    {
        var key = Key_IsBuySale + SaleID;
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(key))
        {
            return false;
        }

        return PreviewLabs.SunnyPlayerPrefs.GetBool(key);
    }

    public static void SetHolidaySaleIsBuy(string SaleID, bool isBuy)
    {
        PreviewLabs.SunnyPlayerPrefs.SetBool(Key_IsBuySale + SaleID, isBuy);
    }

    public static bool HolidaySaleIsBuyHasKey(string SaleID)
    {
        return PreviewLabs.SunnyPlayerPrefs.HasKey(Key_IsBuySale + SaleID);
    }

    public static DateTime GetHolidaySaleStartTime(string SaleID)
    {
        var key = Key_SaleStartTime + SaleID;
        return mTimeService.GetLastDateTime(key);
    }

    /// <summary>
    /// The "_2" variants reach this with a suffixed ID, so they get independent timestamps.
    /// </summary>
    public static void SetHolidaySaleIsStart(string SaleID)
    {
        mTimeService.SetLastDateTimeOnlyOnece(Key_SaleStartTime + SaleID);
    }

    public static bool GetHolidaySaleIsStart(string SaleID)
    {
        return mTimeService.isHasLastDateTimeKey(Key_SaleStartTime + SaleID);
    }

    public static void DeleteHolidaySaleIsStart(string SaleID)
    {
        mTimeService.DeletLastTimeKEY(Key_SaleStartTime + SaleID);
    }

    /// <summary>
    /// LingQuLeiChong passes the returned value through FaLaoHuHang.JieFaLaoZi before comparing it
    /// with the claimed marker.
    /// </summary>
    public static string GetHolidayLeiChongIsGot(string id)
    {
        var key = Key_IsGotLeiChong + id;
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(key))
        {
            return "";
        }

        return PreviewLabs.SunnyPlayerPrefs.GetString(key);
    }

    public static void SetHolidayLeiChongIsGot(string id, string isGot)
    {
        PreviewLabs.SunnyPlayerPrefs.SetString(Key_IsGotLeiChong + id, isGot);
    }

    /// <summary>
    /// With no stored progress, the value JiaFaLao produces for 0 is returned, so readers that
    /// apply JieFaLaoZheng start from zero.
    /// </summary>
    public static string GetHolidayLeiChongJinDu(string id)
    {
        var key = Key_LeiChongJinDu + id;
        Debug.Log("key===" + key);
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(key))
        {
            Debug.Log("0000000===" +FaLaoHuHang.JiaFaLao(0));
            return FaLaoHuHang.JiaFaLao(0);
        }

        Debug.Log("PlayerPrefs.GetString(key)===" + PreviewLabs.SunnyPlayerPrefs.GetString(key));
        return PreviewLabs.SunnyPlayerPrefs.GetString(key);
    }

    /// <summary>
    /// needFlush is passed straight to SunnyPlayerPrefs.SetString; AddLeiChong is the only caller
    /// shown.
    /// </summary>
    public static void SetHolidayLeiChongJinDu(string id, string jinDu, bool needFlush)
    {
        Debug.Log("id===" + id + ",===jinDu===" + jinDu);
        PreviewLabs.SunnyPlayerPrefs.SetString(Key_LeiChongJinDu + id, jinDu, needFlush);
    }

    public static DateTime GetSpecialOldSaleStartTime()
    {
        return mTimeService.GetLastDateTime(Key_SpecialOldSaleStartTime);
    }

    public static void SpecialOldSaleStartDaoJiShi()
    {
        mTimeService.SetLastDateTimeOnlyOnece(Key_SpecialOldSaleStartTime);
    }

    public static void DeleteSpecialOldSaleStartTime()
    {
        mTimeService.DeletLastTimeKEY(Key_SpecialOldSaleStartTime);
    }

    public static bool SpecialOldSaleIsStartDaoJiShi()
    {
        return mTimeService.isHasLastDateTimeKey(Key_SpecialOldSaleStartTime);
    }

    /// <summary>
    /// Stored as an int in SunnyPlayerPrefs under the key the time service also uses for the
    /// special-old start time.
    /// </summary>
    public static void SetSpecialOldSaleIndex(int index)
    {
        PreviewLabs.SunnyPlayerPrefs.SetInt(Key_SpecialOldSaleStartTime, index);
    }

    public static int GetSpecialOldSaleIndex()
    {
        return PreviewLabs.SunnyPlayerPrefs.GetInt(Key_SpecialOldSaleStartTime);
    }

    public static bool HasSpecialOldSaleIndex()
    {
        return PreviewLabs.SunnyPlayerPrefs.HasKey(Key_SpecialOldSaleStartTime);
    }

    public static DateTime GetBaseSaleStartTime()
    {
        return mTimeService.GetLastDateTime(Key_BaseSaleStartTime);
    }

    public static void BaseSaleStartDaoJiShi()
    {
        mTimeService.SetLastDateTimeOnlyOnece(Key_BaseSaleStartTime);
    }

    public static bool BaseSaleIsStartDaoJiShi()
    {
        return mTimeService.isHasLastDateTimeKey(Key_BaseSaleStartTime);
    }

    public static void DeleteBaseSaleStartTime()
    {
        mTimeService.DeletLastTimeKEY(Key_BaseSaleStartTime);
    }
}
