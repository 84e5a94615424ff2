/*
 * Manages two song-and-points sale events (keyed "Panda" and "Bunny") and a set of limited bag
 * sales. The constructor derives five key strings from one random seed and loads two song tables
 * from downloaded data, prefixing every cell with the user id before passing it through JiaFaLao.
 * Most public methods forward to the PandaSaleDataService singleton, which holds the stored state.
 * The class itself picks reward types by weighted random draw, decides when the limited bag sale
 * opens, and keeps three session-only counters.
 */
using System;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

public class PandaSaleDataManager
{
    /// <summary>
    /// Stays null when the user id was missing at load time; GetPandaSongDatas retries the load on
    /// each call until it succeeds.
    /// </summary>
    private LinkedList<PandaSongData> pandaSongDatas = null;
    private LinkedList<PandaSongData> bunnySongDatas = null;

    /// <summary>
    /// ZhiFuMiYao must be set first, because the four ids and counts below are built by appending
    /// text to it. Unity's int Random.Range excludes its upper bound, so the seed is 0 to 65534.
    /// </summary>
    public PandaSaleDataManager()
    {
        ZhiFuMiYao = QiaoGeNiuBi.BoJiBan(UnityEngine.Random.Range(0, 65535));
        NormalSaleZhiFuId = QiaoGeNiuBi.BoJiBan(ZhiFuMiYao + "PANDASALE_NORMAL");
        LmitSaleZhiFuId = QiaoGeNiuBi.BoJiBan(ZhiFuMiYao + "PANDASALE_LIMIT");
        // string.Format writes the plain numbers 10 and 1 after the key before BoJiBan is applied.
        NormalSaleJiFenCount = QiaoGeNiuBi.BoJiBan(string.Format("{0}{1}", ZhiFuMiYao, 10));
        LmitSaleJiFenCount = QiaoGeNiuBi.BoJiBan(string.Format("{0}{1}", ZhiFuMiYao, 1));
        // Either load may return early and leave its list null when no user id is available yet.
        InitPandaSongData();
        InitBunnySongData();
    }

    private PandaSaleDataService dataService { get { return SingleTon<PandaSaleDataService>.ShareSingleTon; } }
    /// <summary>
    /// The server time string is read again on every access, so two reads within one method can
    /// differ.
    /// </summary>
    private string mCurSvTime { get { return JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime(); } }
    public string NormalSaleZhiFuId { get; }
    public string LmitSaleZhiFuId { get; }
    public string NormalSaleJiFenCount { get; }
    public string LmitSaleJiFenCount { get; }
    public string ZhiFuMiYao { get; }

    public string GetPandaLimitSaleLessTimes()
    {
        return dataService.GetPandaLimitSaleLessTimes();
    }
    public void JianPandaXianGouTimes()
    {
        dataService.JianPandaXianGouTimes();
    }
    public string GetBunnyLimitSaleLessTimes()
    {
        return dataService.GetBunnyLimitSaleLessTimes();
    }
    public void JianBunnyXianGouTimes()
    {
        dataService.JianBunnyXianGouTimes();
    }

    public string GetCurPandaJiFenMiYao()
    {
        return dataService.GetCurPandaJiFenMiYao();
    }
    public string GetCurBunnyJiFenMiYao()
    {
        return dataService.GetCurBunnyJiFenMiYao();
    }
    public string GetCurPandaJiFen()
    {
        return dataService.GetCurPandaJiFen();
    }
    public void AddPandaJiFen(string jiaMiAdd)
    {
        dataService.AddPandaJiFen(jiaMiAdd);
    }
    public string GetCurBunnyJiFen()
    {
        return dataService.GetCurBunnyJiFen();
    }
    public void AddBunnyJiFen(string jiaMiAdd)
    {
        dataService.AddBunnyJiFen(jiaMiAdd);
    }

    public string GetPandaSongIsGot(PandaSongData data)
    {
        return dataService.GetPandaSongIsGot(data);
    }
    public void SetPandaSongIsGot(PandaSongData data)
    {
        dataService.SetPandaSongIsGot(data);
    }
    public string GetBunnySongIsGot(PandaSongData data)
    {
        return dataService.GetBunnySongIsGot(data);
    }
    public void SetBunnySongIsGot(PandaSongData data)
    {
        dataService.SetBunnySongIsGot(data);
    }
    /// <summary>
    /// The list is built lazily, so it can still be null if the user id is still empty or "-1".
    /// </summary>
    public LinkedList<PandaSongData> GetPandaSongDatas()
    {
        if (pandaSongDatas == null)
        {
            InitPandaSongData();
        }
        return pandaSongDatas;
    }
    public LinkedList<PandaSongData> GetBunnySongDatas()
    {
        if (bunnySongDatas == null)
        {
            InitBunnySongData();
        }
        return bunnySongDatas;
    }

    /// <summary>
    /// Row 0 is skipped as a header, and reading stops at the first blank or whitespace-only line,
    /// so later rows are ignored.
    /// </summary>
    private void InitPandaSongData()
    {
        string userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }

        pandaSongDatas = new LinkedList<PandaSongData>();
        // Splitting only on '\n' leaves any '\r' at the end of a line's last cell, because only
        // the blank check trims.
        string[] lines = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("PandaSongData", true).Split('\n');
        for (int i = 1; i < lines.Length; i++)
        {
            if (lines[i].Trim().Length == 0)
            {
                break;
            }
            // Cells may be separated by tabs or spaces; DeleteBlank is applied so the three fields
            // can be read at indexes 0, 1 and 2.
            var strs = lines[i].Split(new char[] { '\t', ' ' });
            strs = DeleteStringBlank.DeleteBlank(strs);
            int colIndex = 0;
            // Each row needs at least three cells or indexing throws IndexOutOfRangeException.
            // Every field is the user id followed by the cell text, passed through JiaFaLao, so
            // stored values depend on the current user.
            var data = new PandaSongData
            {
                Id = (userId + strs[colIndex++]).JiaFaLao(),
                SongShuLiang = (userId + strs[colIndex++]).JiaFaLao(),
                MuBiaoJiFen = (userId + strs[colIndex]).JiaFaLao(),
            };
            pandaSongDatas.AddLast(data);
        }
    }
    /// <summary>
    /// Same as the panda table, but reads the "BunnySongData" resource into its own list.
    /// </summary>
    private void InitBunnySongData()
    {
        string userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }

        bunnySongDatas = new LinkedList<PandaSongData>();
        string[] lines = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("BunnySongData", true).Split('\n');
        for (int i = 1; i < lines.Length; i++)
        {
            if (lines[i].Trim().Length == 0)
            {
                break;
            }
            var strs = lines[i].Split(new char[] { '\t', ' ' });
            strs = DeleteStringBlank.DeleteBlank(strs);
            int colIndex = 0;
            var data = new PandaSongData
            {
                Id = (userId + strs[colIndex++]).JiaFaLao(),
                SongShuLiang = (userId + strs[colIndex++]).JiaFaLao(),
                MuBiaoJiFen = (userId + strs[colIndex]).JiaFaLao(),
            };
            bunnySongDatas.AddLast(data);
        }
    }

    /// <summary>
    /// Resets the whole event. Each part of ShanZhiData 16 is sent back with a zero value and loses
    /// its fragment count. Every got-flag in both song tables is deleted, which may trigger a lazy
    /// table load. Finally the points, purchase limits and points keys are deleted for both sides.
    /// </summary>
    public void ClearXiongMaoSale()
    {
        var partDatas = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetShanZhiData(16).PartDataList;
        foreach (var item in partDatas)
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().SetTZPartToBao(0.JiaFaLao(), item.UniqueId, 0, true);
            JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().DelectOwnShanZhiPartSuiPianCount(item);
        }
        foreach (var item in GetPandaSongDatas())
        {
            dataService.DelectPandaSongIsGot(item);
        }
        foreach (var item in GetBunnySongDatas())
        {
            dataService.DelectBunnySongIsGot(item);
        }
        dataService.DelectPandaJiFen();
        dataService.DelectBunnyJiFen();
        dataService.DelectPandaXianGouTimes();
        dataService.DelectBunnyXianGouTimes();
        dataService.DelectPandaJiFenMiYao();
        dataService.DelectBunnyJiFenMiYao();
    }

    /// <summary>
    /// The part set is chosen by the JieFaLaoZheng result of targetMi. Until the set reports
    /// IsGetALL the draw favors fragments for the individual parts; afterwards most weight moves to
    /// ZiTai fragments.
    /// </summary>
    public string GetXianGouXiongMaoBagRewardType(string targetMi)
    {
        int targetType = targetMi.JieFaLaoZheng();
        var isGetAll = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetShanZhiData(targetType).IsGetALL;
        if (!isGetAll)
        {
            return GetXianGouXiongMaoBagRewardType1();
        }
        else
        {
            return GetXianGouXiongMaoBagRewardType2();
        }
    }
    /// <summary>
    /// The nested thresholds split the draw into these ranges. Hair, YiFu, Shou, KuZi, XieZi and
    /// ZiTai fragments each get 1656 values, for example 0-1655 for Hair. ZiTai alone gets only
    /// 4968, and the full five-part set gets 9937-9939. Single Hair, YiFu, Shou and KuZi get 12
    /// values each, and XieZi gets 9988 and up.
    /// </summary>
    private string GetXianGouXiongMaoBagRewardType1()
    {
        XiongMaoBagRewardType xiongmao;
        int num = RandomEx.ForLoopNext(0, 10000);
        if (num < 6625)
        {
            if (num < 4968)
            {
                if (num < 1656)
                {
                    xiongmao = XiongMaoBagRewardType.Hair | XiongMaoBagRewardType.SuiPian;
                }
                else if (num < 3312)
                {
                    xiongmao = XiongMaoBagRewardType.YiFu | XiongMaoBagRewardType.SuiPian;
                }
                else
                {
                    xiongmao = XiongMaoBagRewardType.Shou | XiongMaoBagRewardType.SuiPian;
                }
            }
            else
            {
                if (num < 4969)
                {
                    xiongmao = XiongMaoBagRewardType.ZiTai;
                }
                else
                {
                    xiongmao = XiongMaoBagRewardType.KuZi | XiongMaoBagRewardType.SuiPian;
                }
            }
        }
        else if (num < 9952)
        {
            if (num < 9937)
            {
                if (num < 8281)
                {
                    xiongmao = XiongMaoBagRewardType.XieZi | XiongMaoBagRewardType.SuiPian;
                }
                else
                {
                    xiongmao = XiongMaoBagRewardType.ZiTai | XiongMaoBagRewardType.SuiPian;
                }
            }
            else
            {
                if (num < 9940)
                {
                    xiongmao = XiongMaoBagRewardType.Hair | XiongMaoBagRewardType.YiFu | XiongMaoBagRewardType.Shou | XiongMaoBagRewardType.KuZi | XiongMaoBagRewardType.XieZi;
                }
                else
                {
                    xiongmao = XiongMaoBagRewardType.Hair;
                }
            }
        }
        else if (num < 9976)
        {
            if (num < 9964)
            {
                xiongmao = XiongMaoBagRewardType.YiFu;
            }
            else
            {
                xiongmao = XiongMaoBagRewardType.Shou;
            }
        }
        else if (num < 9988)
        {
            xiongmao = XiongMaoBagRewardType.KuZi;
        }
        else
        {
            xiongmao = XiongMaoBagRewardType.XieZi;
        }
        // The enum's integer value and "XianGouBag" are joined and passed through JiaFaLao, so
        // callers must decode with the same suffix.
        return ((int)xiongmao + "XianGouBag").JiaFaLao();
    }
    /// <summary>
    /// The ranges match Type1 from 9937 up. Below that, the Hair, YiFu, Shou, KuZi and XieZi
    /// fragment ranges shrink to 828 values each (Hair is 0-827), ZiTai alone is only 2484, and
    /// ZiTai fragments widen to 4141-9936, which is 5796 values.
    /// </summary>
    private string GetXianGouXiongMaoBagRewardType2()
    {
        XiongMaoBagRewardType xiongmao;
        int num = RandomEx.ForLoopNext(0, 10000);
        if (num < 3313)
        {
            if (num < 2484)
            {
                if (num < 828)
                {
                    xiongmao = XiongMaoBagRewardType.Hair | XiongMaoBagRewardType.SuiPian;
                }
                else if (num < 1656)
                {
                    xiongmao = XiongMaoBagRewardType.YiFu | XiongMaoBagRewardType.SuiPian;
                }
                else
                {
                    xiongmao = XiongMaoBagRewardType.Shou | XiongMaoBagRewardType.SuiPian;
                }
            }
            else
            {
                if (num < 2485)
                {
                    xiongmao = XiongMaoBagRewardType.ZiTai;
                }
                else
                {
                    xiongmao = XiongMaoBagRewardType.KuZi | XiongMaoBagRewardType.SuiPian;
                }
            }
        }
        else if (num < 9952)
        {
            if (num < 9937)
            {
                if (num < 4141)
                {
                    xiongmao = XiongMaoBagRewardType.XieZi | XiongMaoBagRewardType.SuiPian;
                }
                else
                {
                    xiongmao = XiongMaoBagRewardType.ZiTai | XiongMaoBagRewardType.SuiPian;
                }
            }
            else
            {
                if (num < 9940)
                {
                    xiongmao = XiongMaoBagRewardType.Hair | XiongMaoBagRewardType.YiFu | XiongMaoBagRewardType.Shou | XiongMaoBagRewardType.KuZi | XiongMaoBagRewardType.XieZi;
                }
                else
                {
                    xiongmao = XiongMaoBagRewardType.Hair;
                }
            }
        }
        else if (num < 9976)
        {
            if (num < 9964)
            {
                xiongmao = XiongMaoBagRewardType.YiFu;
            }
            else
            {
                xiongmao = XiongMaoBagRewardType.Shou;
            }
        }
        else if (num < 9988)
        {
            xiongmao = XiongMaoBagRewardType.KuZi;
        }
        else
        {
            xiongmao = XiongMaoBagRewardType.XieZi;
        }
        return ((int)xiongmao + "XianGouBag").JiaFaLao();
    }

    /// <summary>
    /// PartDataList is keyed by PartType, so it must hold FaXing, YiFu, ShouTao, KuZi and XieZi or
    /// the lookups below throw KeyNotFoundException. A duplicate PartType depends on how
    /// ToDictionaryEx handles duplicate keys.
    /// </summary>
    public string GetXiongMaoBagRewardType(string targetMi, string canAllMi)
    {
        int targetType = targetMi.JieFaLaoZheng();
        var shanZhiData = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetShanZhiData(targetType);
        return GetXiongMaoBagRewardType1(shanZhiData.PartDataList.ToDictionaryEx(x => x.PartType, x => x), canAllMi);
    }
    /// <summary>
    /// Builds cumulative upper bounds for each part's fragment reward, then compares one draw
    /// against them in a fixed order. The bag-type suffix differs from the XianGou draw.
    /// </summary>
    private string GetXiongMaoBagRewardType1(Dictionary<ZBPartType, IPartData> parts, string canAllMi)
    {
        XiongMaoBagRewardType xiongmao;
        // The loop repeats only when the full-set range is hit while canAllMi decodes to non-zero.
        // The bounds are rebuilt on every pass, so that case simply draws again.
        while (true)
        {
            var unlockDict = new Dictionary<XiongMaoBagRewardType, int>();
            // 9396 is shared among six slots. Each owned part is given a fixed 783 and removed
            // from the share, leaving the rest to the unowned slots.
            int diaoLuoTotal = 9396;
            int count = 6;
            var part = parts[ZBPartType.FaXing];
            // A part counts as owned only when its decoded IsOwn equals its UniqueId followed by
            // "_8888".
            if (part.IsOwn.JieFaLaoZi().Equals(part.UniqueId + "_8888"))
            {
                diaoLuoTotal = diaoLuoTotal - 783;
                unlockDict.Add(XiongMaoBagRewardType.Hair, 783);
                count--;
            }
            part = parts[ZBPartType.YiFu];
            if (part.IsOwn.JieFaLaoZi().Equals(part.UniqueId + "_8888"))
            {
                diaoLuoTotal = diaoLuoTotal - 783;
                unlockDict.Add(XiongMaoBagRewardType.YiFu, 783);
                count--;
            }
            part = parts[ZBPartType.ShouTao];
            if (part.IsOwn.JieFaLaoZi().Equals(part.UniqueId + "_8888"))
            {
                diaoLuoTotal = diaoLuoTotal - 783;
                unlockDict.Add(XiongMaoBagRewardType.Shou, 783);
                count--;
            }
            part = parts[ZBPartType.KuZi];
            if (part.IsOwn.JieFaLaoZi().Equals(part.UniqueId + "_8888"))
            {
                diaoLuoTotal = diaoLuoTotal - 783;
                unlockDict.Add(XiongMaoBagRewardType.KuZi, 783);
                count--;
            }
            part = parts[ZBPartType.XieZi];
            if (part.IsOwn.JieFaLaoZi().Equals(part.UniqueId + "_8888"))
            {
                diaoLuoTotal = diaoLuoTotal - 783;
                unlockDict.Add(XiongMaoBagRewardType.XieZi, 783);
                count--;
            }
            // Walks the enum in value order and turns each weight into a running total. With
            // nothing owned every slot gets 9396/6 = 1566, giving bounds 1566, 3132 and so on up
            // to 9396. With only the hair part owned, Hair keeps 783, and the other five split
            // 8613 as 1722, 1722, 1723, 1723 and 1723. Integer division puts the remainder in the
            // later slots, so the six weights still add up to 9396.
            int base_num = 0;
            var xiongMaoBagRewardTypes = Enum.GetValues(typeof(XiongMaoBagRewardType));
            foreach (XiongMaoBagRewardType type in xiongMaoBagRewardTypes)
            {
                if (type != XiongMaoBagRewardType.SuiPian)
                {
                    if (unlockDict.ContainsKey(type))
                    {
                        base_num += unlockDict[type];
                        unlockDict[type] = base_num;
                    }
                    else
                    {
                        // Dividing the remaining total by the remaining count means the last
                        // unowned slot takes whatever is left. This needs count to stay above zero
                        // for every non-SuiPian enum value that is not already a key.
                        int seg = diaoLuoTotal / count;
                        diaoLuoTotal -= seg;
                        --count;
                        base_num += seg;
                        unlockDict.Add(type, base_num);
                    }
                    Debug.Log(type.ToString() + "===" + unlockDict[type].ToString());
                }
            }

            // Each comparison is only meaningful because the bounds are cumulative. For the
            // nothing-owned case, a draw of 2000 falls past Hair's 1566 but under YiFu's 3132 and
            // gives YiFu fragments.
            int num = RandomEx.ForLoopNext(0, 10000);
            if (num < unlockDict[XiongMaoBagRewardType.Hair])
            {
                xiongmao = XiongMaoBagRewardType.Hair | XiongMaoBagRewardType.SuiPian;
            }
            else if (num < unlockDict[XiongMaoBagRewardType.YiFu])
            {
                xiongmao = XiongMaoBagRewardType.YiFu | XiongMaoBagRewardType.SuiPian;
            }
            else if (num < unlockDict[XiongMaoBagRewardType.Shou])
            {
                xiongmao = XiongMaoBagRewardType.Shou | XiongMaoBagRewardType.SuiPian;
            }
            else if (num < unlockDict[XiongMaoBagRewardType.KuZi])
            {
                xiongmao = XiongMaoBagRewardType.KuZi | XiongMaoBagRewardType.SuiPian;
            }
            else if (num < unlockDict[XiongMaoBagRewardType.XieZi])
            {
                xiongmao = XiongMaoBagRewardType.XieZi | XiongMaoBagRewardType.SuiPian;
            }
            else if (num < unlockDict[XiongMaoBagRewardType.ZiTai])
            {
                xiongmao = XiongMaoBagRewardType.ZiTai | XiongMaoBagRewardType.SuiPian;
            }
            else if (num < 9421)
            {
                if (canAllMi.JieFaLaoZheng() != 0)
                {
                    continue;
                }
                xiongmao = XiongMaoBagRewardType.Hair | XiongMaoBagRewardType.YiFu | XiongMaoBagRewardType.Shou | XiongMaoBagRewardType.KuZi | XiongMaoBagRewardType.XieZi;
            }
            else if (num < 9425)
            {
                xiongmao = XiongMaoBagRewardType.ZiTai;
            }
            else if (num < 9540)
            {
                xiongmao = XiongMaoBagRewardType.Hair;
            }
            else if (num < 9655)
            {
                xiongmao = XiongMaoBagRewardType.YiFu;
            }
            else if (num < 9770)
            {
                xiongmao = XiongMaoBagRewardType.Shou;
            }
            else if (num < 9885)
            {
                xiongmao = XiongMaoBagRewardType.KuZi;
            }
            else
            {
                xiongmao = XiongMaoBagRewardType.XieZi;
            }
            break;
        }
        return ((int)xiongmao + "XiongMaoBag").JiaFaLao();
    }

    public List<BagLimitSaleData> GetBagLimitSaleDatas()
    {
        return SingleTon<PandaSaleConfigService>.ShareSingleTon.GetBagLimitSaleDatas();
    }

    public string GetBagLimitSaleBuyTimes(int saleId)
    {
        return dataService.GetBagLimitSaleBuyTimes(saleId);
    }
    /// <summary>
    /// The stored count is decoded, incremented and encoded again. needSave is passed straight
    /// through to the data service.
    /// </summary>
    public void AddBagLimitSaleBuyTimes(int saleId, bool needSave)
    {
        var times = GetBagLimitSaleBuyTimes(saleId).JieFaLaoZheng();
        dataService.SetBagLimitSaleBuyTimes(saleId, (times + 1).JiaFaLao(), needSave);
    }

    /// <summary>
    /// This and the two counters below live only in this instance. They are never sent to the data
    /// service, so they start from zero in every new manager.
    /// </summary>
    private int EnterBagSalePageTimes = 0;
    public int GetEnterBagSalePageTimes()
    {
        return EnterBagSalePageTimes;
    }
    public void AddEnterBagSalePageTimes()
    {
        EnterBagSalePageTimes++;
    }

    private int BuyXiongMao100BagSaleTimes = 0;
    public int GetBuyXiongMao100BagSaleTimes()
    {
        return BuyXiongMao100BagSaleTimes;
    }
    public void AddBuyXiongMao100BagSaleTimes()
    {
        BuyXiongMao100BagSaleTimes++;
    }
    private int BuyBunny100BagSaleTimes = 0;
    public int GetBuyBunny100BagSaleTimes()
    {
        return BuyBunny100BagSaleTimes;
    }
    public void AddBuyBunny100BagSaleTimes()
    {
        BuyBunny100BagSaleTimes++;
    }

    /// <summary>
    /// The sale opens when some limited sale still has purchases left and either no start time is
    /// stored (zero or less) or the current server time has reached midnight of the start day plus
    /// four days. For example, a start at 10:00 on day 1 allows a restart from 00:00 on day 5.
    /// Opening stores the current server time with needSave false.
    /// </summary>
    public bool StartBagLimitSale()
    {
        var canStart = false;
        if (!AllLimitSaleIsBuy())
        {
            long dayTime = dataService.GetLimitSaleStartTime().JieFaLaoChang();
            if (dayTime <= 0)
            {
                canStart = true;
            }
            else
            {
                // Both stored times are read as DateTime ticks. .Date drops the time of day, so
                // the four days are counted from midnight of the start day.
                var limitEndTime = new DateTime(dayTime).Date.AddDays(4);
                var curTime = new DateTime(mCurSvTime.JieFaLaoChang());
                if (curTime.Ticks >= limitEndTime.Ticks)
                {
                    canStart = true;
                }
            }
        }

        if (canStart)
        {
            dataService.SetLimitSaleStartTime(mCurSvTime, false);
            return true;
        }
        return false;
    }
    /// <summary>
    /// Returns the stored start time plus five minutes. This is separate from the four-day reopen
    /// rule in StartBagLimitSale.
    /// </summary>
    public DateTime GetLimitSaleEndTime()
    {
        var dateTime = dataService.GetLimitSaleStartTime().JieFaLaoChang();
        var curDateTime = new DateTime(dateTime);
        var endDateTime = curDateTime.AddMinutes(5);
        return endDateTime;
    }
    /// <summary>
    /// Returns true only when every configured sale's bought count has reached its decoded
    /// BuyTimes. An empty sale list also returns true, which keeps StartBagLimitSale from opening.
    /// </summary>
    public bool AllLimitSaleIsBuy()
    {
        var result = true;
        var limitSales = GetBagLimitSaleDatas();
        foreach (var item in limitSales)
        {
            var buyTimes = GetBagLimitSaleBuyTimes(item.SaleID).JieFaLaoZheng();
            if (buyTimes < item.BuyTimes.JieFaLaoZheng())
            {
                result = false;
                break;
            }
        }
        return result;
    }
}
