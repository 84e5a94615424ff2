/*
 * Keeps one user's progress in an event where a stored count of opens is spent to open numbered
 * slots, each holding one reward. InitData wipes stored progress when the configured EventName
 * differs from the stored id, then loads or randomly generates the slot layout and fills the
 * bindable properties that UI code subscribes to through the Register and Unregister methods.
 * Every stored value goes through ElephontDataService: it is passed through FaLaoHuHang.JiaFaLao
 * before storage and read back with the matching JieFaLao call. Event timing compares server-time
 * ticks with the config start and end times, the recorded activation time and the stored claim
 * dates.
 */
using System;
using System.Collections.Generic;

public class ElephontDataManager
{
    /// <summary>
    /// Order matters here: GetItemIndexList places these ids into slots in this order, and
    /// RefreshCurBuyEquipBindData offers the first one not yet owned. The array's length of six is
    /// the Bingo total that InitData sets.
    /// </summary>
    public readonly string[] itemIdList = new[]
    {
        "a592",
        "e81_0",
        "e81_2",
        "e81_1",
        "e81_3",
        "h00_120",
    };

    //锤子
    BindableProperty<int> ChuiZiCount = new BindableProperty<int>(true, 0);

    //Bingo
    BindablePropertyTwoValue<int, int> BingoCount = new BindablePropertyTwoValue<int, int>(true, 0, 0);

    //当前准备购买的装备
    BindableProperty<string> CurBuyEquip = new BindableProperty<string>(true, null);

    //是否购买过卷增
    BindableProperty<bool> IsBuyJuanZeng = new BindableProperty<bool>(true, false);

    //是否免费可以领取锤子
    BindableProperty<bool> CanGetFree = new BindableProperty<bool>(true, false);

    
    /// <summary>
    /// Callers read this with JieFaLaoChang to get ticks, and GetNextCanGetFreeDate and
    /// PopupJuanZengWindow store it directly in entries that otherwise hold JiaFaLao(ticks)
    /// strings, so it has to stay readable in that form.
    /// </summary>
    string mCurSvTime
    {
        get
        {
            return JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime();
        }
    }

    /// <summary>
    /// Maps slot index to reward and is rebuilt by InitIndexReward from the stored layout; it is
    /// null until InitData runs, which GetIndexReward checks.
    /// </summary>
    Dictionary<int, JinxReward> indexReward;
    public ElephontDataManager()
    {
    }

    /// <summary>
    /// Each access goes through the singleton, so EventName, the times and the paths are read from
    /// GetBaseConfig() at call time rather than kept here.
    /// </summary>
    private ElephontConfigService configService
    {
        get
        {
            return BrireRel.SingleTon<ElephontConfigService>.ShareSingleTon;
        }
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    public void InitData()
    {
        string id = ElephontDataService.GetHuoDongId();

        //如果活动Id与配置中心的ID不一致 则清空数据
        if (configService.GetBaseConfig().EventName != id)
        {
            // ClearEvent runs before the new id is saved, so the layout, opened list, counts and
            // dates of an earlier event are deleted; the id itself is written with save=false.
            ClearEvent();
            ElephontDataService.SetHuoDongId(configService.GetBaseConfig().EventName, false);
        }

        // This must come after the possible ClearEvent, because GetItemIndexList only generates a
        // new layout when none is stored.
        InitIndexReward();


        // GetCanOpenTimes(true) seeds and saves the zero default when the key is missing, so a new
        // user starts with ChuiZiCount at 0.
        SetChuiZiCountBindData(FaLaoHuHang.JieFaLaoZheng(GetCanOpenTimes(true)));


        // Value1 is recounted from scratch as the number of opened slots, and Value2 is the total
        // of six slots.
        BingoCount.Value1 = 0;
        BingoCount.Value2 = itemIdList.Length;

        // AddOpenedList stores a comma-terminated run of JiaFaLao(index) entries, so a layout slot
        // counts as opened when its converted index occurs in that list; with nothing opened the
        // list is empty and Value1 stays 0.
        string openedList = FaLaoHuHang.JieFaLaoZi(GetIsOpenedIndexList()) ?? "";
        foreach (var item in indexReward.Keys)
        {
            if (openedList.Contains(FaLaoHuHang.JiaFaLao(item)))
            {
                BingoCount.Value1 += 1;
            }
        }

        // This is true only when the stored flag reads back as "5555", the value that
        // SetIsBuyJuanZeng and GetIsBuyJuanZeng write; a missing key is seeded with JiaFaLao(0)
        // instead.
        IsBuyJuanZeng.Value = FaLaoHuHang.JieFaLaoZi(GetIsBuyJuanZeng()) == "5555";

        RefreshCanGetFree();

        RefreshCurBuyEquipBindData();
    }

    /// <summary>
    /// 初始化各个锤子的最终奖励类型
    /// </summary>
    private void InitIndexReward()
    {
        // A new dictionary is made on each call, so repeated InitData calls do not hit duplicate
        // keys.
        indexReward = new Dictionary<int, JinxReward>();

        // Each record has the form "index,itemId,count;"; for example "37,a592,1;" becomes
        // indexReward[37] = { a592, 1 }. The trailing ';' leaves an empty last piece, which is
        // skipped below.
        string[] rewardData = FaLaoHuHang.JieFaLaoZi(GetItemIndexList()).Split(";");
        for (int i = 0; i < rewardData.Length; i++)
        {
            if (string.IsNullOrEmpty(rewardData[i]))
            {
                continue;
            }
            string[] indexData = rewardData[i].Split(",");
            // Records whose index or count fails to parse are skipped. A record with fewer than
            // three fields would throw on indexData[2], and a repeated index would make Add throw,
            // which the generator's TryAdd prevents.
            if (IntTool.TryParse(indexData[0], out var index) && IntTool.TryParse(indexData[2], out var rewardCount))
            {
                indexReward.Add(index, new JinxReward { rewardType = indexData[1], rewardCount = rewardCount });
            }
        }
    }

    /// <summary>
    /// 获取道具列表
    /// </summary>
    /// <returns></returns>
    private string GetItemIndexList()
    {
        // Returns the stored layout and only generates and stores one when none exists, so the
        // slots stay fixed for the event until ClearEvent deletes them.
        string itemIndexList = ElephontDataService.GetItemIndexList();
        //将这次用到的奖励的所有位置随机保存起来
        if (string.IsNullOrEmpty(itemIndexList))
        {
            // These are the replacement counts used when the player already owns an item; the keys
            // match itemIdList exactly, so the lookup below always finds its key.
            Dictionary<string, int> ownCount = new Dictionary<string, int>
            {
                //金币稳定
                {
                    "a592",300
                },
                //免费装备随机
                {
                    "e81_0",450
                },
                //快速战斗随机
                {
                    "e81_2",150
                },
                //复活稳定
                {
                    "e81_1",450
                },
                //炸药桶稳定
                {
                    "e81_3",150
                },
                //火箭吧稳定
                {
                    "h00_120",300
                },
            };

            Dictionary<int, string> singleIndexReward = new Dictionary<int, string>();
            int forCount = 0;
            string indexData = "";
            // forCount only advances when the drawn slot is still free, so a collision retries the
            // same item with a new draw until all six items have distinct slots.
            while (forCount < itemIdList.Length)
            {
                int rewardIndex = RandomEx.ForLoopNext(0, 88);
                string itemId = itemIdList[forCount];
                int rewardCount = 1;
                if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetRewardIsOwn(itemId))
                {
                    rewardCount = ownCount[itemId];
                    itemId = "CJHeiDongBi";
                }
                // Trace: a592 draws 37 and is not owned, which gives "37,a592,1;". e81_0 is owned,
                // so it becomes CJHeiDongBi with count 450; if it also draws 37, TryAdd fails and
                // the loop draws again for e81_0.
                if (singleIndexReward.TryAdd(rewardIndex, itemId))
                {
                    forCount++;
                    indexData += $"{rewardIndex},{itemId},{rewardCount};";
                }
            }
            // The whole record string is converted before storage, and readers undo that with
            // JieFaLaoZi. When the user id is invalid the service drops the write, so the next
            // call generates a new layout.
            itemIndexList = FaLaoHuHang.JiaFaLao(indexData);
            ElephontDataService.SetItemIndexList(itemIndexList);
        }
        return itemIndexList;
    }

    /// <summary>
    /// 获取编号的实际奖励
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public JinxReward GetIndexReward(int index)
    {
        // Returns null before InitData has run or when no slot has this index.
        if(indexReward != null && indexReward.TryGetValue(index, out var value))
        {
            return value;
        }
        return null;
    }

    /// <summary>
    /// 从不同的编号中获取
    /// </summary>
    /// <param name="index"></param>
    /// <param name="reward"></param>
    /// <returns></returns>
    public bool KaiJiang(int index, out JinxReward reward)
    {
        // With no opens left this returns false without touching storage. Otherwise it always
        // spends one open and records the index, even when no record matches and reward stays
        // null, so callers need to check reward. BingoCount is not changed here; AddBingoCount
        // does that separately.
        reward = null;
        //是否还有可开启次数
        if (FaLaoHuHang.JieFaLaoZheng(GetCanOpenTimes(false)) > 0)
        {
            // This reads the stored layout, not indexReward, so it does not depend on InitData
            // having run.
            string[] rewardData = FaLaoHuHang.JieFaLaoZi(GetItemIndexList()).Split(";");
            for (int i = 0; i < rewardData.Length; i++)
            {
                if (string.IsNullOrEmpty(rewardData[i]))
                {
                    continue;
                }
                string[] indexData = rewardData[i].Split(",");
                if (IntTool.TryParse(indexData[0], out var reIndex) && index == reIndex)
                {
                    // A count that fails to parse leaves count at 0.
                    IntTool.TryParse(indexData[2], out var count);
                    // The checks below map stored ids onto the ids this event uses. Any a-prefixed
                    // id becomes a592; any e-prefixed id outside e81 becomes e81_ plus its last
                    // character, so an id ending in 2 becomes e81_2; any h-prefixed id becomes
                    // h00_120. CJHeiDongBi matches none of these and passes through unchanged.
                    reward = new JinxReward { rewardType = indexData[1], rewardCount = count };

                    //矫正仓库道具ID
                    if (reward.rewardType.StartsWith("a") && reward.rewardType != "a592")
                    {
                        reward.rewardType = "a592";
                    }
                    //矫正免费装备ID
                    if (reward.rewardType.StartsWith("e") && !reward.rewardType.StartsWith("e81"))
                    {
                        reward.rewardType = "e81_" + reward.rewardType[reward.rewardType.Length - 1];
                    }
                    //矫正火箭道具ID
                    if (reward.rewardType.StartsWith("h") && reward.rewardType != "h00_120")
                    {
                        reward.rewardType = "h00_120";
                    }

                    break;
                }
            }

            // The index is converted with JiaFaLao before it is appended, which matches the
            // Contains check InitData uses to rebuild BingoCount.
            AddOpenedList(FaLaoHuHang.JiaFaLao(index));

            // Spends one open: AddCanOpenTimes adds the converted -1 and updates ChuiZiCount, so
            // for example 3 becomes 2.
            AddCanOpenTimes(FaLaoHuHang.JiaFaLao(-1));

            return true;
        }
        return false;
    }

    /// <summary>
    /// 添加从编号中获取的列表
    /// </summary>
    /// <param name="indexMi"></param>
    private void AddOpenedList(string indexMi)
    {
        // Reads the current list (empty when missing) and appends the already-converted entry plus
        // a comma. It then converts the whole string again and stores it with save=false.
        ElephontDataService.SetOpenedIndexList(FaLaoHuHang.JiaFaLao((FaLaoHuHang.JieFaLaoZi(GetIsOpenedIndexList()) ?? "") + indexMi + ","), false);
    }

    /// <summary>
    /// 从具体的编号中获取奖励时加一
    /// </summary>
    public void AddBingoCount()
    {
        // This is kept apart from KaiJiang, which spends an open but leaves BingoCount alone.
        BingoCount.Value1 += 1;
    }

    /// <summary>
    /// 根据奖励类别 查询编号
    /// </summary>
    /// <param name="rewardType"></param>
    /// <returns></returns>
    public string GetKaiJiangRewardIndex(string rewardType)
    {
        // Returns the converted index of the first record whose item id equals rewardType, or ""
        // when none matches. Items that were owned at generation time are stored as CJHeiDongBi,
        // so they are found only under that id.
        string rewardIndex = "";
        string[] rewardData = FaLaoHuHang.JieFaLaoZi(GetItemIndexList()).Split(";");
        for (int i = 0; i < rewardData.Length; i++)
        {
            if (string.IsNullOrEmpty(rewardData[i]))
            {
                continue;
            }
            string[] indexData = rewardData[i].Split(",");
            if (indexData[1] == rewardType)
            {
                rewardIndex = FaLaoHuHang.JiaFaLao(indexData[0]);
                break;
            }
        }
        return rewardIndex;
    }

    /// <summary>
    /// 已被解锁的奖励编号
    /// </summary>
    public string GetIsOpenedIndexList()
    {
        return ElephontDataService.GetOpenedIndexList();
    }

    /// <summary>
    /// 添加可获取次数
    /// </summary>
    /// <param name="GaoDianHuo"></param>
    private void AddCanOpenTimes(string GaoDianHuo, bool needSaveData = true)
    {
        // The delta and the current stored count are both read back as ints and summed, so a
        // negative delta subtracts. The sum is written back and copied into ChuiZiCount.
        int addCount = FaLaoHuHang.JieFaLaoZheng(GaoDianHuo);
        // GetCanOpenTimes() uses its default needSaveData of true here, whatever flag the caller
        // passed.
        int cuCount = FaLaoHuHang.JieFaLaoZheng(GetCanOpenTimes());
        ElephontDataService.SetCanOpenTimes(FaLaoHuHang.JiaFaLao(addCount + cuCount), needSaveData);
        ChuiZiCount.Value = cuCount + addCount;
    }

    /// <summary>
    /// 可获取次数
    /// </summary>
    /// <returns></returns>
    private string GetCanOpenTimes(bool needSaveData = true)
    {
        // When the key is missing, the service seeds it with JiaFaLao(0) and returns that value.
        return ElephontDataService.GetCanOpenTimes(needSaveData);
    }

    public void SetIsBuyJuanZeng(bool needSaveData = true)
    {
        // Writes the same converted 5555 marker that the purchase checks compare against.
        ElephontDataService.SetIsBuyJuanZeng(FaLaoHuHang.JiaFaLao(5555), needSaveData);
        IsBuyJuanZeng.Value = true;
    }
    private string GetIsBuyJuanZeng()
    {
        //如果购买过见证礼物那么默认就是购买过
        var iusS = JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService();
        // Owning the a591 user icon counts as a purchase: the marker is written with the default
        // save flag and returned, so later reads agree with it.
        if (iusS.GetUserIconIsOwn("a591"))
        {
            string iib = FaLaoHuHang.JiaFaLao(5555);
            ElephontDataService.SetIsBuyJuanZeng(iib);
            return iib;
        }
        return ElephontDataService.GetIsBuyJuanZeng(false);
    }

    /// <summary>
    /// 获取免费锤子
    /// </summary>
    public bool TodayGetFree(bool needSaveData)
    {
        // A missing next-claim date is seeded with the current server time, so the first call
        // always grants opens.
        long lastCanGetTimes = FaLaoHuHang.JieFaLaoChang(ElephontDataService.GetNextCanGetFreeDate(false));
        long curTimes = FaLaoHuHang.JieFaLaoChang(mCurSvTime);

        if (curTimes >= lastCanGetTimes)
        {
            string isBuyJuan = FaLaoHuHang.JieFaLaoZi(GetIsBuyJuanZeng());
            // Grants two opens, or three once the purchase marker is present.
            int freeCount = 2;
            if (isBuyJuan == "5555")
            {
                freeCount += 1;
            }
            AddCanOpenTimes(FaLaoHuHang.JiaFaLao(freeCount), false);

            // The next claim is set to midnight after the previous claim date; for example, stored
            // day 10 00:00 and now day 10 15:00 give day 11 00:00.
            DateTime nextTimes = new DateTime(lastCanGetTimes).AddDays(1).Date;
            // If that midnight has already passed, for example stored day 10 00:00 and now day 12
            // 09:00, the next claim moves to midnight after now, which is day 13 00:00.
            if (nextTimes.Ticks < curTimes)
            {
                //如果超出24小时没领取 那么重置结束时间到明天的0点
                nextTimes = new DateTime(curTimes).AddDays(1).Date;
            }
            ElephontDataService.SetNextCanGetFreeDate(FaLaoHuHang.JiaFaLao(nextTimes.Ticks), needSaveData);

            // This is set directly because RefreshCanGetFree is not called here.
            CanGetFree.Value = false;

            return true;
        }
        return false;
    }

    /// <summary>
    /// 是否可以弹出卷增界面
    /// 不能弹出卷增的几种情况
    /// 1.如果已经购买过
    /// 2.如果是老玩家进入的
    /// 3.如果隔天是锤子免费领取日期（到时间自动加 所以不管了）
    /// 4.如果上次弹出时间到今天还不足三天
    /// </summary>
    /// <returns></returns>
    public bool CanPopupJuanZengWindow()
    {
        if (FaLaoHuHang.JieFaLaoZi(GetIsBuyJuanZeng()) == "5555")
        {
            return false;
        }
        long lastPopupTimes = FaLaoHuHang.JieFaLaoChang(ElephontDataService.GetLastPopupJuanZengDate(false));
        // PopupJuanZengWindow writes -1 on every call after its first, so a negative value means
        // the window has been popped more than once and never pops again until ClearEvent.
        if (lastPopupTimes < 0)
        {
            return false;
        }
        // A missing key is seeded with JiaFaLao(0), so 0 means the window was never shown.
        if (lastPopupTimes == 0)
        {
            return true;
        }

        // Both times are cut to calendar dates, so the hours are ignored: last shown day 1 23:00
        // and now day 4 00:10 differ by 3 days, which allows the popup.
        DateTime curDT = new DateTime(FaLaoHuHang.JieFaLaoChang(mCurSvTime)).Date;
        DateTime lastDT = new DateTime(lastPopupTimes).Date;

        TimeSpan timeSpan = curDT.Subtract(lastDT);

        if (timeSpan.TotalDays >= 3)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 弹出卷增界面
    /// </summary>
    public void PopupJuanZengWindow()
    {
        // The first call stores the current server time, and every later call stores -1, which
        // CanPopupJuanZengWindow treats as never again. The three-day rule therefore only applies
        // between the first and second popups.
        ElephontDataService.SetLastPopupJuanZengDate(FaLaoHuHang.JieFaLaoChang(ElephontDataService.GetLastPopupJuanZengDate(false)) == 0 ? mCurSvTime : FaLaoHuHang.JiaFaLao(-1));
    }

    public void ClearEvent()
    {
        // Only the final delete runs with the default save flag of true; the earlier ones pass
        // false. The stored event id is not removed here, and InitData writes the new id
        // afterwards.
        ElephontDataService.DeleteActiveTime(false);

        ElephontDataService.DeleteItemIndexList(false);
        ElephontDataService.DeleteOpenedIndexList(false);

        ElephontDataService.DeleteCanOpenTimes(false);
        ElephontDataService.DeleteIsBuyJuanZeng(false);
        ElephontDataService.DeleteCanGetFreeLastDateTime(false);
        ElephontDataService.DeleteLastPopupJuanZengDate();
    }

    public bool IsUnlock()
    {
        // Compares the player's maximum for NORMALTRAVEL with the config's unlock value; an equal
        // value counts as unlocked.
        return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetMaxTravel("NORMALTRAVEL") >= configService.UnlockTravel();
    }
    public bool CanActiveEvent()
    {
        // True while server time is inside the config window, meaning start <= now < end.
        return !IsNotStartActiveEvent() && !IsStopActiveEvent();
    }
    
    public bool IsActiveEvent()
    {
        // This has a side effect: when the event is unlocked and inside the window, it records
        // activation through ElephontDataService.ActiveEvent. The result is whether an activation
        // is recorded, so it stays true after the window closes.
        if (IsUnlock() 
            && !IsNotStartActiveEvent() 
            && !IsStopActiveEvent()
            )
        {
            ElephontDataService.ActiveEvent();
        }
        return ElephontDataService.GetHuoDongIsStart()
          ;
    }

    ///活动已经结束
    public bool IsStopActiveEvent()
    {
        return EndActiveTime().Ticks <= FaLaoHuHang.JieFaLaoChang(mCurSvTime);
    }
    ///活动还没有开启
    public bool IsNotStartActiveEvent()
    {
        return configService.GetBaseConfig().StartActiveTime.Ticks > FaLaoHuHang.JieFaLaoChang(mCurSvTime);
    }

    public string StopActiveTips()
    {
        return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("WeaponUnlock_WeaponButton_HolidayEventClosed");
    }
    public string NotStartActiveTips()
    {
        // The start time is appended with DateTime.ToString(), so its format follows the current
        // culture.
        return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("HolidayEventOpenTime") + configService.GetBaseConfig().StartActiveTime.ToString();
    }
    public string UnlockTips()
    {
        string lvkey = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("UNLOCK");
        string traval = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("FarTravel_Noramal");
        // The bracketed hex codes are inline colour tags for the UI text. When GameLanguageIP.isAR
        // is set, the label, number and text appear in reverse order.
        if (!GameLanguageIP.isAR)
        {
            return $"[00F4FFFF]{traval}" + "[FFE163FF]" + $"{configService.UnlockTravel()}[808080FF]  |  [FFFFFFFF]{lvkey}";
        }
        else
        {
            return $"{lvkey}" + "[808080FF]  |  [FFE163FF]" + $"{configService.UnlockTravel()} [00F4FFFF]{traval}";
        }
    }

    /// <summary>
    /// 活动可以完全结束
    /// </summary>
    /// <returns></returns>
    public bool IsRealEnd()
    {
        // If the event was never activated and it is outside the window, it counts as ended. When
        // CanActiveEvent is true, IsActiveEvent is not called here, but GetEndTime calls it below
        // and may record activation.
        if(!CanActiveEvent() && !IsActiveEvent())
        {
            return true;
        }
        // The real end is the later of activation plus ChiXuDays and the config end; for example,
        // activation on day 5 with ChiXuDays 7 gives day 12, which is later than a config end of
        // day 10.
        DateTime realEndTime = GetEndTime();
        if (realEndTime.Ticks < EndActiveTime().Ticks)
        {
            realEndTime = EndActiveTime();
        }
        return realEndTime.Ticks <= FaLaoHuHang.JieFaLaoChang(mCurSvTime);
    }
    public DateTime GetEndTime()
    {
        DateTime curTime = new DateTime(FaLaoHuHang.JieFaLaoChang(mCurSvTime));

        // When the event is not activated this returns now, and IsRealEnd replaces that with the
        // config end whenever the config end is later.
        if (!IsActiveEvent())
        {
            return curTime;
        }

        return ElephontDataService.GetActiveTime().AddDays(configService.GetBaseConfig().ChiXuDays);
    }
    DateTime EndActiveTime()
    {
        return configService.GetBaseConfig().EndActiveTime;
    }
    public string RealEndTips()
    {
        return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("HolidayDuiHuanEvent_TimeOut");
    }
    public string PrefabPath()
    {
        return configService.GetBaseConfig().PrefabPath;
    }
    #region 外部方法

    /// <summary>
    /// 主UI是否需要红点
    /// </summary>
    /// <returns></returns>
    public bool HaveRedPoint()
    {
        // Reads the open count straight from storage rather than ChuiZiCount, and shows the dot
        // only while opens remain and not every slot is opened. Before InitData both Bingo values
        // are 0, so the result is false.
        return FaLaoHuHang.JieFaLaoZheng(ElephontDataService.GetCanOpenTimes(false)) > 0 && BingoCount.Value1 < BingoCount.Value2;
    }

    #region 锤子数量刷新委托
    /// <summary>
    /// 注册锤子数量刷新的委托
    /// </summary>
    public void RegisterChuiZiCountEvent(BindablePropertyValueChangeDelegate<int>.CallBack callBack, int invokeTimes, bool invokeOnAdded)
    {
        // invokeTimes and invokeOnAdded are passed unchanged to the property's AddEvent, as in
        // every Register method below.
        ChuiZiCount.AddEvent(callBack, invokeTimes, invokeOnAdded);
    }
    /// <summary>
    /// 反注册锤子数量刷新的委托
    /// </summary>
    public void UnregisterChuiZiCountEvent(BindablePropertyValueChangeDelegate<int>.CallBack callBack)
    {
        ChuiZiCount.RemoveEvent(callBack);
    }
    private void SetChuiZiCountBindData(int count)
    {
        ChuiZiCount.Value = count;
    }
    #endregion

    #region bingo数量刷新委托
    /// <summary>
    /// 注册bingo数量刷新的委托
    /// </summary>
    /// <param name="callBack"></param>
    public void RegisterBingoCountEvent(BindablePropertyValueChangeDelegate<int, int>.CallBack callBack, int invokeTimes, bool invokeOnAdded)
    {
        BingoCount.AddEvent(callBack, invokeTimes, invokeOnAdded);
    }
    /// <summary>
    /// 反注册bingo数量刷新的委托
    /// </summary>
    /// <param name="callBack"></param>
    public void UnregisterBingoCountEvent(BindablePropertyValueChangeDelegate<int, int>.CallBack callBack)
    {
        BingoCount.RemoveEvent(callBack);
    }

    #endregion

    #region 当前店面当前购买的装备
    /// <summary>
    /// 注册当前购买的装备刷新委托
    /// </summary>
    /// <param name="callBack"></param>
    /// <param name="invokeTimes"></param>
    /// <param name="invokeOnAdded"></param>
    public void RegisterCurBuyEquipEvent(BindablePropertyValueChangeDelegate<string>.CallBack callBack, int invokeTimes, bool invokeOnAdded)
    {
        CurBuyEquip.AddEvent(callBack, invokeTimes, invokeOnAdded);
    }
    /// <summary>
    /// 反注册当前购买的装备刷新委托
    /// </summary>
    /// <param name="callBack"></param>
    public void UnregisterCurBuyEquipEvent(BindablePropertyValueChangeDelegate<string>.CallBack callBack)
    {
        CurBuyEquip.RemoveEvent(callBack);
    }

    public void OnBuyEquipSuccess(string indexMi)
    {
        // indexMi is appended as given, so it must already be the JiaFaLao form of the slot index,
        // as GetKaiJiangRewardIndex returns it, for InitData's recount to match it.
        AddOpenedList(indexMi);
        RefreshCurBuyEquipBindData();
        BingoCount.Value1 += 1;
    }

    public void RefreshCurBuyEquipBindData()
    {
        // Picks the first itemIdList entry the player does not own; when all six are owned it sets
        // "", not the field's initial null.
        for (int i = 0; i < itemIdList.Length; i++)
        {
            if (!JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetRewardIsOwn(itemIdList[i]))
            {
                CurBuyEquip.Value = itemIdList[i];
                return;
            }
        }
        CurBuyEquip.Value = "";
    }

    #endregion

    #region 记录是否购买卷增
    /// <summary>
    /// 注册角增刷新委托
    /// </summary>
    /// <param name="callBack"></param>
    /// <param name="invokeTimes"></param>
    /// <param name="invokeOnAdded"></param>
    public void RegisterIsBuyJuanZengEvent(BindablePropertyValueChangeDelegate<bool>.CallBack callBack, int invokeTimes, bool invokeOnAdded)
    {
        IsBuyJuanZeng.AddEvent(callBack, invokeTimes, invokeOnAdded);
    }
    /// <summary>
    /// 反注册角增刷新委托
    /// </summary>
    /// <param name="callBack"></param>
    public void UnregisterIsBuyJuanZengEvent(BindablePropertyValueChangeDelegate<bool>.CallBack callBack)
    {
        IsBuyJuanZeng.RemoveEvent(callBack);
    }
    #endregion

    #region 是否可以免费领取
    /// <summary>
    /// 注册今日是否可以免费领取刷新委托
    /// </summary>
    /// <param name="callBack"></param>
    /// <param name="invokeTimes"></param>
    /// <param name="invokeOnAdded"></param>
    public void RegisterCanGetFreeEvent(BindablePropertyValueChangeDelegate<bool>.CallBack callBack, int invokeTimes, bool invokeOnAdded)
    {
        CanGetFree.AddEvent(callBack, invokeTimes, invokeOnAdded);
    }
    /// <summary>
    /// 反注册今日是否可以免费领取刷新委托
    /// </summary>
    /// <param name="callBack"></param>
    public void UnregisterCanGetFreeEvent(BindablePropertyValueChangeDelegate<bool>.CallBack callBack)
    {
        CanGetFree.RemoveEvent(callBack);
    }

    /// <summary>
    /// 刷新可以免费领取
    /// </summary>
    public void RefreshCanGetFree()
    {
        long nextFreeTime = FaLaoHuHang.JieFaLaoChang(ElephontDataService.GetNextCanGetFreeDate(false));
        long curTimes = FaLaoHuHang.JieFaLaoChang(mCurSvTime);
        // True once server time reaches the stored next-claim time; a missing date is seeded with
        // now, so the first check gives true.
        CanGetFree.Value = curTimes >= nextFreeTime;
    }
    #endregion
    #endregion
}
