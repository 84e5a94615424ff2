/*
 * Builds and caches the outfit data for the wardrobe from the config services: sets (ShanZhiData),
 * their clothing parts (ShanZhiPartData) and hair parts (QiaoBaData), with lookup maps and one UI
 * list per part type. Loading is lazy: getters such as GetPartListByShanZhiId and
 * GetFXPartDataByEquipId run InitShanZhiPartDatas and InitFXPartDatas on first use, and
 * InitShanZhiDatas draws on both to assemble sets, decide which are shown and collect the default
 * parts. Ownership, try-on and new flags are strings checked by comparing JieFaLaoZi of the value
 * with the part id plus a fixed suffix. SetTZPartToBao changes ownership, which updates prefs
 * through dataService, the owned counters, set buffs and the summed score bonus AllTZFSJC. Static
 * bindable counters push owned and listed part counts to registered listeners.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Kernel.Cipher;
using PreviewLabs;
using UnityEngine;
using static FaLaoHuHang;

/// <summary>
/// Instances hold the cached data, while the bindable counters below are static and so shared by
/// every instance; InitService resets them.
/// </summary>
public class ShanZhiManager {
    
    // UI上显示的
    private List<ShanZhiData> ShanZhiDatasInUI;
    // 全部的
    private Dictionary<int, ShanZhiData> AllShanZhiDatas;
    // 部分
    private Dictionary<int, List<ShanZhiPartData>> mDicShanZhiPartDatasByShanZhiId;
    /// <summary>
    /// Built together with mDicShanZhiPartDatasByShanZhiId in InitShanZhiPartDatas from the same
    /// objects, so a part changed through one map is changed in the other; Dictionary.Add throws if
    /// two part configs share a UniqueId.
    /// </summary>
    private Dictionary<string, ShanZhiPartData> mDicShanZhiPartDatasByPartId; 
    // 发型
    private List<IPartData> FXPartDatasUI;
    // 上衣
    private List<IPartData> YFPartDatasUI;
    /// <summary>
    /// Like FXPartDatasUI and YFPartDatasUI, these type lists hold only parts of shown sets (and
    /// shown standalone hairs); AddUiList keeps each list free of duplicates.
    /// </summary>
    private List<IPartData> STPartDatasUI;
    private List<IPartData> KZPartDatasUI;
    private List<IPartData> XZPartDatasUI;
    
    // 全部
    private Dictionary<string, QiaoBaData> QiaoBaDatasByPartId;
    /// <summary>
    /// Holds only hairs tied to a set (ShanZhiId other than -1), keyed by that set id, so a set can
    /// carry at most one hair; a second hair with the same set id makes Add throw.
    /// </summary>
    private Dictionary<int, QiaoBaData> QiaoBaDatasByEquipId;
    
    /// <summary>
    /// Both services are looked up from the shared singleton on every access rather than stored.
    /// </summary>
    private ShanZhiDataService dataService => BrireRel.SingleTon<ShanZhiDataService>.ShareSingleTon;
    private ShanZhiConfigService configService => BrireRel.SingleTon<ShanZhiConfigService>.ShareSingleTon;

    /// <summary>
    /// One default part per type: clothing parts of set MoRenShanZhiId are added in
    /// InitShanZhiDatas and the hair MoRenFXId in InitFXPartDatas; a second entry for the same type
    /// makes Add throw.
    /// </summary>
    private Dictionary<ZBPartType, IPartData> MoRenPartList;
    /// <summary>
    /// Caches the equipped parts for a single character at a time; GetDefaultEquipmentParts
    /// rebuilds it whenever a different characterId is asked for.
    /// </summary>
    private Dictionary<ZBPartType, IPartData> DefaultPartList;
    private int DefaultPartCharacterId;
    
    /// <summary>
    /// Parts of this set become the per-type defaults and, unlike other sets, are not flagged as
    /// new when they become owned.
    /// </summary>
    public const int MoRenShanZhiId = 0;
    public const string MoRenFXId = "h00_0";

    /// <summary>
    /// Holds MD5Ex.encrypt of _AllTZFSJC, written only by the setter below.
    /// </summary>
    private string _md5_AllTZFSJC = "";
    private string _AllTZFSJC;
    public string AllTZFSJC {
        get {
            // Each read recomputes the hash and throws when it differs from the one saved by the
            // setter, so _AllTZFSJC must only change through the setter.
            if (!_md5_AllTZFSJC.Equals(MD5Ex.encrypt(_AllTZFSJC))) {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _AllTZFSJC;
        }
        private set {
            _AllTZFSJC = value;
            // Hash and value are updated together so the next read passes the check.
            _md5_AllTZFSJC = MD5Ex.encrypt(_AllTZFSJC);
        }
    }

    // HaveNewTop;HaveNewHands;HaveNewBottom;HaveNewShose;HaveNewQiaoBa
    private HashSet<string> NewTopList;
    /// <summary>
    /// Each set holds UniqueIds of owned parts whose new flag is set in prefs; SetZBPartIsNew keeps
    /// them and prefs in step, and the HaveNew properties read them.
    /// </summary>
    private HashSet<string> NewHandsList;
    private HashSet<string> NewBottomList;
    private HashSet<string> NewShoseList;
    private HashSet<string> NewQiaoBaList;

    // 捏脸预设组
    private int mYuSheLanCount = 3;
    /// <summary>
    /// Built lazily by InitYuSheList with one entry per slot, slots numbered 1 to mYuSheLanCount.
    /// </summary>
    private List<ShanZhiYuSheData> ShanZhiYuSheValues;

    // 绑定这些字段
    // 拥有发型数量
    private static BindableProperty<int> mOwnFXCount = new BindableProperty<int>(true, 0);

    // 上衣数量
    private static BindableProperty<int> mOwnTopCount = new BindableProperty<int>(true, 0);

    // 手套数量
    private static BindableProperty<int> mOwnHandsCount = new BindableProperty<int>(true, 0);

    // 裤子数量
    private static BindableProperty<int> mOwnBottomCount = new BindableProperty<int>(true, 0);

    // 鞋子数量
    private static BindableProperty<int> mOwnShoseCount = new BindableProperty<int>(true, 0);

    // part总数量
    private static BindablePropertyTwoValue<int, int> mTotalPartCount = new BindablePropertyTwoValue<int, int>(true, 0, 0);

    #region Init

    /// <summary>
    /// Must run before the counters are used: seeds the encoded counts and score bonus, zeroes the
    /// bindable counts, then builds all set data, which in turn triggers the part and hair loading.
    /// </summary>
    public void InitService() {

        // AddOwnFXCount and the other counters decode these strings with JieFaLaoZheng before
        // adding, so they are seeded before InitShanZhiDatas starts counting owned parts.
        OwnFXCount = 0.JiaFaLao();
        OwnZBPartCount = 0.JiaFaLao();

        // Seed only; InitShanZhiDatas overwrites it with the sum of the complete sets' bonuses.
        AllTZFSJC = 0f.JiaFaLao();
        
        // Zeroed before the build so the counts raised by AddUiList start from nothing.
        InitBindData();

        InitShanZhiDatas();
    }

    // 初始化服装配置
    private void InitShanZhiDatas() {

        // The set lists and clothing type lists are rebuilt from scratch on each call.
        ShanZhiDatasInUI = new List<ShanZhiData>();
        AllShanZhiDatas = new Dictionary<int, ShanZhiData>();
        YFPartDatasUI = new List<IPartData>();
        STPartDatasUI = new List<IPartData>();
        KZPartDatasUI = new List<IPartData>();
        XZPartDatasUI = new List<IPartData>();
        // 额想不起来为啥这里有判断
        if (FXPartDatasUI == null)
        {
            // Created only when missing, so hairs and the default hair that InitFXPartDatas has
            // already placed in FXPartDatasUI and MoRenPartList are kept.
            FXPartDatasUI = new List<IPartData>();
        }
        if (MoRenPartList == null) {
            MoRenPartList = new Dictionary<ZBPartType, IPartData>();
        }
        
        ShanZhiData data;
        // Written by NewPartDataList for the current set and read right after it returns.
        bool needShowEquip;
        IPartData partData;
        // Sums the decoded bonus of every complete set; encoded into AllTZFSJC once the loop ends.
        float FSJC = 0f;
        // When this is true, parts with unlock type LastHoliday count as obsolete just like
        // ObsoleteHoliday ones.
        bool lastEnd = JinxServiceFactory.SharedJinxServiceFactory().GetHuoDongService().IsRealEnd(true);
        foreach (ShanZhiConfig config in configService.GetShanZhiConfigs().Values) {
            data = new ShanZhiData(config);
            // The config bonus is decoded once with JieFaLaoFu and kept on the set for display and
            // summing.
            data.UIFenShuJiaCheng = config.FenShuJiaCheng.JieFaLaoFu();
            // Has to run before the set is stored or shown: it fills PartDataList, IsGetALL,
            // IsObsolete and needShowEquip for this set.
            NewPartDataList();
            AllShanZhiDatas.Add(data.ShanZhiId, data);
            // Only shown sets put their parts into the type lists and counters; hidden sets stay
            // in AllShanZhiDatas only.
            if (needShowEquip) {
                ShanZhiDatasInUI.Add(data);
                int eCount = data.PartDataList.Count;
                for (int i = 0; i < eCount; i++) {
                    partData = data.PartDataList[i];
                    AddUiList(partData);
                }
            }
        }
        AllTZFSJC = FSJC.JiaFaLao();
        
        // Local function sharing data, partData, needShowEquip and FSJC with the loop above.
        void NewPartDataList() {
            // IsGetALL and IsObsolete start true and are cleared by the first part that breaks
            // them; needShowEquip starts false and is set by the first owned or tried part.
            data.IsGetALL = true;
            needShowEquip = false;
            data.PartDataList = new List<IPartData>();
            // Lazily runs InitShanZhiPartDatas on first use.
            List<ShanZhiPartData> partDatas = GetPartListByShanZhiId(data.ShanZhiId);
            bool moren = data.ShanZhiId == MoRenShanZhiId;
            data.IsObsolete = true;
            for (int j = 0; j < partDatas.Count; j++) {
                partData = partDatas[j];
                // Parts take the set's SortIndex so ShanZhiPartDataSorter keeps parts of one set
                // together.
                partData.SortIndex = data.SortIndex;
                partData.ShanZhiHaveBuff = data.ShanZhiBuffType != NewBuffType.NOTYPE;
                data.PartDataList.Add(partData);
                // The set stays obsolete only if every part is ObsoleteHoliday, or LastHoliday
                // while lastEnd is true; for example, all parts LastHoliday with lastEnd false
                // clears IsObsolete.
                if (partData.UnlockConfig.UnlockType != ItemUnlockType.ObsoleteHoliday &&
                    (!lastEnd || partData.UnlockConfig.UnlockType != ItemUnlockType.LastHoliday)) {
                    data.IsObsolete = false;
                }
                // A part counts as tried when JieFaLaoZi of IsTry equals its id plus "_7777", and
                // as owned when JieFaLaoZi of IsOwn equals its id plus "_8888"; either one makes
                // the set shown, and a part with neither makes the set incomplete.
                bool IsTryO = JieFaLaoZi(partData.IsTry).Equals(partData.UniqueId + "_7777");
                if (JieFaLaoZi(partData.IsOwn).Equals(partData.UniqueId + "_8888") || IsTryO) {
                    needShowEquip = true;
                }
                else {
                    data.IsGetALL = false;
                }
                // Every part of the default set becomes the default for its type.
                if (moren) {
                    MoRenPartList.Add(partData.PartType, partData);
                }
            }
            // 加个发型
            partData = GetFXPartDataByEquipId(data.ShanZhiId);
            if (partData != null) {
                partData.ShanZhiHaveBuff = data.ShanZhiBuffType != NewBuffType.NOTYPE;
                bool IsTryO = JieFaLaoZi(partData.IsTry).Equals(partData.UniqueId + "_7777");
                if (JieFaLaoZi(partData.IsOwn).Equals(partData.UniqueId + "_8888") || IsTryO) {
                    needShowEquip = true;
                }
                data.PartDataList.Add(partData);
            }
            // A complete set gets its buff registered under "e" plus its id and adds its bonus to
            // the running total.
            if (data.IsGetALL) {
                SetShanZhiGetFunc("e" + data.ShanZhiId.ToString(), data.ShanZhiBuffType, data.BuffAddCount);
                FSJC += data.UIFenShuJiaCheng;
            }

            // A set with no owned or tried part is shown only if it passes the checks below.
            if (!needShowEquip) {
                bool hide = data.IsObsolete;
                // Only the first part's unlock type is checked: for a holiday sale, the set is
                // hidden when the sale exists, either cannot refresh its start time or is the
                // current special sale, and either has no end time or an end time whose Ticks are
                // not above JieFaLaoChang of the server time. Looking it up also calls
                // StartHolidaySaleOnEquipPage.
                if (!hide && data.PartDataList[0].UnlockConfig.UnlockType == ItemUnlockType.HolidaySale) {
                    var holidaySaleData = JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService()
                            .GetSaleDataBySaleID(data.PartDataList[0].UnlockConfig.UIUnlockCost);
                    if (holidaySaleData != null) {
                        JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().StartHolidaySaleOnEquipPage(holidaySaleData);
                        if (!holidaySaleData.CanRefreshStartTime || holidaySaleData.Equals(JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().GetCurSpecialSaleData())) {
                            if (!JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().TryGetHolidaySaleEndTimeOnEquipPage(holidaySaleData, out var holidaySaleEndTime) || 
                                holidaySaleEndTime.Ticks <= JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime())) {
                                hide = true;
                            }
                        }
                    }
                }
                // For example, a non-obsolete set with HideInGreen true is hidden while
                // GameGate.LockByPower is true and shown once it is false; OnlyShowInOwn always
                // hides an unowned set.
                needShowEquip = !hide && !data.OnlyShowInOwn && (!data.HideInGreen || !GameGate.LockByPower);
            }
        }
    }

    // 给UI列表添加
    private void AddUiList(IPartData partData) {
        // Adds the part to its type list only if absent; every new entry raises the listed total
        // mTotalPartCount.Value2, and an owned one also raises that type's owned count and Value1.
        // Part types outside these five are ignored.
        switch (partData.PartType) {
            case ZBPartType.FaXing:
                if (!FXPartDatasUI.Contains(partData)) {
                    FXPartDatasUI.Add(partData);
                    if (partData.IsOwnForSort)
                        AddOwnFXCount(1);
                    mTotalPartCount.Value2++;
                }

                break;
            case ZBPartType.YiFu:
                if (!YFPartDatasUI.Contains(partData)) {
                    YFPartDatasUI.Add(partData);
                    if (partData.IsOwnForSort)
                        AddOwnTopCount(1);
                    mTotalPartCount.Value2++;
                }

                break;
            case ZBPartType.ShouTao:
                if (!STPartDatasUI.Contains(partData)) {
                    STPartDatasUI.Add(partData);
                    if (partData.IsOwnForSort)
                        AddOwnHandsCount(1);
                    mTotalPartCount.Value2++;
                }

                break;
            case ZBPartType.KuZi:
                if (!KZPartDatasUI.Contains(partData)) {
                    KZPartDatasUI.Add(partData);
                    if (partData.IsOwnForSort)
                        AddOwnBottomCount(1);
                    mTotalPartCount.Value2++;
                }

                break;
            case ZBPartType.XieZi:
                if (!XZPartDatasUI.Contains(partData)) {
                    XZPartDatasUI.Add(partData);
                    if (partData.IsOwnForSort)
                        AddOwnShoseCount(1);
                    mTotalPartCount.Value2++;
                }

                break;
        }
    }
    

    // 排序UIList
    public void SortUiList() {
        // Sorts in place with ShanZhiDataSorter, so callers holding the list from GetShanZhiDatas
        // see the new order.
        ShanZhiDatasInUI.Sort(ShanZhiDataSorter);
    }

    /// <summary>
    /// Sorts the live type list in place with ShanZhiPartDataSorter; other part types are left
    /// alone.
    /// </summary>
    public void SortUiListByShanZhiType(ZBPartType partType) {
        switch (partType) {
            case ZBPartType.FaXing:
                FXPartDatasUI.Sort(ShanZhiPartDataSorter);
                break;
            case ZBPartType.YiFu:
                YFPartDatasUI.Sort(ShanZhiPartDataSorter);
                break;
            case ZBPartType.ShouTao:
                STPartDatasUI.Sort(ShanZhiPartDataSorter);
                break;
            case ZBPartType.KuZi:
                KZPartDatasUI.Sort(ShanZhiPartDataSorter);
                break;
            case ZBPartType.XieZi:
                XZPartDatasUI.Sort(ShanZhiPartDataSorter);
                break;
        }
    }

    // 套装部件配置 分解
    private void InitShanZhiPartDatas() {
        // Builds both part maps and the clothing new sets from the part configs; the hair new set
        // is built in InitFXPartDatas.
        mDicShanZhiPartDatasByShanZhiId = new Dictionary<int, List<ShanZhiPartData>>();
        mDicShanZhiPartDatasByPartId = new Dictionary<string, ShanZhiPartData>();
        NewTopList = new HashSet<string>();
        NewHandsList = new HashSet<string>();
        NewBottomList = new HashSet<string>();
        NewShoseList = new HashSet<string>();
        foreach (var config in configService.GetShanZhiPartConfigs().Values) {
            ShanZhiPartData partData = new ShanZhiPartData(config);

            // Locate is taken from the equipment locate table when present, otherwise left null.
            if (JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().TryGetEquipmentLocate(
                    partData.UniqueId, out var locate)) {
                partData.Locate = locate;
            }
            else {
                partData.Locate = null;
            }
            // Config costs are decoded once with JieFaLaoZheng into the UI fields.
            partData.UIHeChengSuiPianCost = JieFaLaoZheng(partData.HeChengSuiPianCost);
            partData.UIReturnXinPian = JieFaLaoZheng(partData.ReturnXinPian);
            // Ownership comes from prefs; owned parts skip the try-on pref and get IsTry set to
            // 6354.JiaFaLao() instead.
            partData.IsOwn = dataService.GetPartIsOwnInPrefs(partData);
            bool IsOwnO = JieFaLaoZi(partData.IsOwn).Equals(partData.UniqueId + "_8888");
            partData.IsTry = IsOwnO ?6354.JiaFaLao() : dataService.GetPartIsTryInPrefs(partData);

            // A new flag in prefs is kept only for owned parts; for unowned ones it is cleared in
            // prefs without flushing.
            if (dataService.GetPartIsNewInPrefs(partData)) {
                if (IsOwnO) {
                    switch (partData.PartType) {
                        case ZBPartType.YiFu:
                            NewTopList.Add(partData.UniqueId);
                            break;
                        case ZBPartType.ShouTao:
                            NewHandsList.Add(partData.UniqueId);
                            break;
                        case ZBPartType.KuZi:
                            NewBottomList.Add(partData.UniqueId);
                            break;
                        case ZBPartType.XieZi:
                            NewShoseList.Add(partData.UniqueId);
                            break;
                    }
                }
                else {
                    dataService.SetPartIsNewInPrefs(partData, false, false);
                }
            }

            // 装入套装配置 
            if (!mDicShanZhiPartDatasByShanZhiId.TryGetValue(partData.ShanZhiId, out var partDatas)) {
                partDatas = new List<ShanZhiPartData>();
                mDicShanZhiPartDatasByShanZhiId.Add(partData.ShanZhiId, partDatas);
            }
            partDatas.Add(partData);

            // Throws on a duplicate UniqueId, as noted on the field.
            mDicShanZhiPartDatasByPartId.Add(partData.UniqueId, partData);
        }

        // Writes a fresh JiaFaLao of RandomEx.ForLoopNext(0, 7777) to the K_SEYZ pref each time
        // the part data is built.
        SunnyPlayerPrefs.SetString(GMKeys.K_SEYZ, FaLaoHuHang.JiaFaLao(RandomEx.ForLoopNext(0, 7777)), true);
    }

    // 发型套装部件配置分解
    private void InitFXPartDatas() {
        QiaoBaDatasByPartId = new Dictionary<string, QiaoBaData>();
        // FXPartDatasUI is replaced by a new list here and filled with standalone hairs; set hairs
        // are added when InitShanZhiDatas lists their set.
        FXPartDatasUI = new List<IPartData>();
        QiaoBaDatasByEquipId = new Dictionary<int, QiaoBaData>();
        // 额想不起来为啥这里有判断
        if (MoRenPartList == null) {
            MoRenPartList = new Dictionary<ZBPartType, IPartData>();
        }
        NewQiaoBaList = new HashSet<string>();
        foreach (var config in configService.GetQiaoBaConfigs().Values) {
            QiaoBaData partData = new QiaoBaData(config);

            // Hairs carry their own SortIndex from config, unlike clothing parts, which take the
            // set's.
            partData.SortIndex = config.SortIndex;
            partData.UIHeChengSuiPianCost = JieFaLaoZheng(partData.HeChengSuiPianCost);
            partData.UIReturnXinPian = JieFaLaoZheng(partData.ReturnXinPian);
            partData.IsOwn = dataService.GetPartIsOwnInPrefs(partData);
            bool IsOwnO = JieFaLaoZi(partData.IsOwn).Equals(partData.UniqueId + "_8888");
            partData.IsTry = IsOwnO ? 6354.JiaFaLao() : dataService.GetPartIsTryInPrefs(partData);
            bool IsTryO = JieFaLaoZi(partData.IsTry).Equals(partData.UniqueId + "_7777");

            // Hidden when OnlyShowInOwn, or when HideInGreen while GameGate.LockByPower; an owned
            // or tried hair is shown regardless.
            bool needUI = !partData.OnlyShowInOwn && (!partData.HideInGreen || !GameGate.LockByPower);
            if (!needUI) {
                needUI = IsOwnO || IsTryO;
            }

            // Same rule as clothing: new is kept for owned hairs and cleared in prefs for the
            // rest.
            if (dataService.GetPartIsNewInPrefs(partData)) {
                if (IsOwnO) {
                    NewQiaoBaList.Add(partData.UniqueId);
                }
                else {
                    dataService.SetPartIsNewInPrefs(partData, false, false);
                }
            }
            
            QiaoBaDatasByPartId.Add(partData.UniqueId, partData);
            // A ShanZhiId of -1 marks a standalone hair: it is listed on its own (except h00_83,
            // which AlphaJinList adds) and, when owned, registers a buff under "e" plus its own
            // id. Any other value ties it to that set.
            if (partData.ShanZhiId == -1) {
                if (needUI) {
                    if (!partData.UniqueId.Equals("h00_83")) {
                        AddUiList(partData);
                    }
                    partData.ShanZhiHaveBuff = partData.BuffType != NewBuffType.NOTYPE;
                }

                if (IsOwnO) {
                    SetShanZhiGetFunc("e" + partData.UniqueId, partData.BuffType, partData.BuffAddCount);
                }
            }
            else {
                QiaoBaDatasByEquipId.Add(partData.ShanZhiId, partData);
            }

            // The hair whose id is MoRenFXId becomes the default FaXing part.
            if (MoRenFXId.Equals(partData.UniqueId)) {
                MoRenPartList.Add(ZBPartType.FaXing, partData);
            }
        }

        SunnyPlayerPrefs.SetString(GMKeys.K_SHYZ, FaLaoHuHang.JiaFaLao(RandomEx.ForLoopNext(0, 7777)), true);
    }

    // 服装排序
    private int ShanZhiDataSorter(ShanZhiData x, ShanZhiData y) {
        // 是否获得过部件
        bool CheckIsGetPart(ShanZhiData equip) {
            // Hair is skipped, so owning only a set's hair does not move it up.
            IList<IPartData> list = equip.PartDataList;
            for (int j = 0; j < list.Count; j++) {
                if (list[j].PartType == ZBPartType.FaXing) continue;
                if (list[j].IsOwnForSort) return true;
            }
            return false;
        }

        // 计算特殊排序值
        int CheckIndex(ShanZhiData equip) {
            // SortIndex plus 1000000 integer-divided by first part's PinJie plus one, plus 1000
            // for an ended holiday sale or obsolete set; e.g. SortIndex 5 with PinJie 3 gives 5 +
            // 250000 = 250005, so higher PinJie gives a smaller value and sorts earlier.
            int newIndex = equip.SortIndex;
            // 品阶
            newIndex += 1000000 / ((int)equip.PartDataList[0].PinJie + 1);
            // 节日 +1000 
            if (equip.PartDataList[0].UnlockConfig.UnlockType == ItemUnlockType.HolidaySale) {
                // Uses the same sale test as InitShanZhiDatas, including the call to
                // StartHolidaySaleOnEquipPage, so sorting has that side effect for each compared
                // sale set.
                var holidaySaleData = JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService()
                        .GetSaleDataBySaleID(equip.PartDataList[0].UnlockConfig.UIUnlockCost);
                if (holidaySaleData != null) {
                    JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().StartHolidaySaleOnEquipPage(holidaySaleData);
                    if (!holidaySaleData.CanRefreshStartTime ||
                        holidaySaleData.Equals(
                            JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService()
                                .GetCurSpecialSaleData())) {
                        if (!JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().TryGetHolidaySaleEndTimeOnEquipPage(holidaySaleData, out var holidaySaleEndTime) || 
                            holidaySaleEndTime.Ticks <= JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime())) newIndex += 1000;
                    }
                }
            }
            else if (equip.IsObsolete) {
                newIndex += 1000;
            }

            return newIndex;
        }

        // 集齐的排前面
        if (x.IsGetALL && y.IsGetALL) {
            return x.SortIndex.CompareTo(y.SortIndex);
        }
        else if (x.IsGetALL && !y.IsGetALL) {
            return -1;
        }
        else if (!x.IsGetALL && y.IsGetALL) {
            return 1;
        }
        
        // 有获取过的排前面
        bool xGetPart = CheckIsGetPart(x);
        bool yGetPart = CheckIsGetPart(y);
        if (xGetPart && !yGetPart) {
            return -1;
        }
        else if(!xGetPart && yGetPart) {
            return 1;
        }
        
        // 排一下
        int xIndex = CheckIndex(x);
        int yIndex = CheckIndex(y);
        return xIndex.CompareTo(yIndex);
    }

    // 部件排序
    private int ShanZhiPartDataSorter(IPartData x, IPartData y) {
        // 未解锁
        if (x.IsOwnForSort && !y.IsOwnForSort) {
            return -1;
        }
        else if (!x.IsOwnForSort && y.IsOwnForSort) {
            return 1;
        }

        // 特殊排序值
        if (x.SortIndex != y.SortIndex) {
            return x.SortIndex.CompareTo(y.SortIndex);
        }
        // 解锁方式
        return x.UnlockConfig.UnlockType.CompareTo(y.UnlockConfig.UnlockType);
    }

    // 给 装备相关BUFF 添加方法
    private void SetShanZhiGetFunc(string itemId, NewBuffType type, int AddCount) {
        // Buffs are keyed by item id: "e" plus set id for sets, "e" plus UniqueId for standalone
        // hairs.
        JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().OwnItemSetBuff(itemId, type, AddCount);
    }

    // 移除 装备相关BUFF 添加方法
    private void ResetShanZhiGetFunc(string itemId, NewBuffType type, int AddCount) {
        // Undoes SetShanZhiGetFunc for the same key.
        JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().ResetItemBuff(itemId, type, AddCount);
    }

    // 这个是给F5Ban用的，给假日惊喜那款增加一个Unity里面的部件数据
    public void AlphaJinList() {
        // Adds the h00_83 hair that InitFXPartDatas leaves out of the list; AddUiList ignores it
        // if already present.
        AddUiList(GetPartDataByPartId("h00_83"));
    }

    #endregion

    #region get

    // 服装自贴获取
    public ShanZhiZiTaiConfig GetShanZhiZiTaiConfig(string ziTaiId) {
        return configService.GetShanZhiZiTaiConfig(ziTaiId);
    }

    // 服装自贴 默认获取
    public ShanZhiZiTaiConfig GetShanZhiMoRenZiTaiConfig() {
        return configService.GetShanZhiMoRenZiTaiConfig();
    }

    // 服装自贴获取
    public Dictionary<string, ShanZhiZiTaiConfig> GetShanZhiZiTaiConfigs() {
        return configService.GetShanZhiZiTaiConfigs();
    }

    // 服装自贴特殊对象获取
    public Dictionary<string, List<ZiTaiSpecialObjConfig>> GetZiTaiSpecialObjConfigs() {
        return configService.GetZiTaiSpecialObjConfigs();
    }
    
    // 服装自贴 武器部件配置
    public ShanZhiZiTaiWeaponLocateConfig GetShanZhiZiTaiWeaponLocateConfig(string ziTaiId, int weaponId) {
        return configService.GetShanZhiZiTaiWeaponLocateConfig(ziTaiId, weaponId);
    }

    // 获取数据 - UI列表
    public List<ShanZhiData> GetShanZhiDatas() {
        // Building on first use also builds the part and hair maps through the lazy getters it
        // calls.
        if (ShanZhiDatasInUI == null) {
            InitShanZhiDatas();
        }

        return ShanZhiDatasInUI;
    }

    // 获取数据 - 通过套装Id获取
    public ShanZhiData GetShanZhiData(int equipId) {
        if (AllShanZhiDatas == null) {
            InitShanZhiDatas();
        }

        if (AllShanZhiDatas.TryGetValue(equipId, out var data)) {
            return data;
        }

        return null;
    }
    
    // 通过部件Id获取服装
    public ShanZhiData GetShanZhiDataByPartId(string partId) {
        // Works for clothing and hair; a standalone hair has ShanZhiId -1 and so yields no set.
        IPartData partData = GetPartDataByPartId(partId);
        return GetShanZhiData(partData.ShanZhiId);
    }

    // 获取数据 - UI列表 - 根据类型获取
    public List<IPartData> GetZBPartDatasByPartType(ZBPartType type) {
        // Returns the live list, not a copy, so sorting or adding through it changes the manager's
        // state; unknown types give null.
        List<IPartData> result = null;
        switch (type) {
            case ZBPartType.YiFu:
                result = YFPartDatasUI;
                break;
            case ZBPartType.ShouTao:
                result = STPartDatasUI;
                break;
            case ZBPartType.KuZi:
                result = KZPartDatasUI;
                break;
            case ZBPartType.XieZi:
                result = XZPartDatasUI;
                break;
            case ZBPartType.FaXing:
                result = FXPartDatasUI;
                break;
        }

        return result;
    }

    public List<ShanZhiPartData> GetPartListByShanZhiId(int equipId) {
        // Lazily builds the part maps; a set with no part config logs an error and returns null.
        if (mDicShanZhiPartDatasByShanZhiId == null) {
            InitShanZhiPartDatas();
        }

        if (mDicShanZhiPartDatasByShanZhiId.TryGetValue(equipId, out var datas))
            return datas;
        
        Debug.LogError($"没有配置套装{equipId}的部件配置");
        return null;
    }

    // 获取一个发型
    public QiaoBaData GetFXPartDataByFXId(string FXId) {
        // Lazily builds the hair maps; an unknown hair id logs an error and returns null.
        if (QiaoBaDatasByPartId == null) {
            InitFXPartDatas();
        }

        if (QiaoBaDatasByPartId.TryGetValue(FXId, out var result)) {
            return result;
        }

        Debug.LogError("没有配置发型" + FXId);
        return null;
    }

    // 通过部件Id获取部件信息
    public IPartData GetPartDataByPartId(string partId) {
        // A leading uppercase H or E is lowered; Replace lowers every such letter in the id, e.g.
        // H00_5 becomes h00_5.
        if (string.IsNullOrEmpty(partId)) return null;
        
        if (partId.Substring(0,1).Equals("H")) {
            partId = partId.Replace("H","h");
        }else if (partId.Substring(0,1).Equals("E")) {
            partId = partId.Replace("E","e");
        }

        // Ids starting with h are hairs; an unknown hair falls back to the default FaXing part.
        if (partId.StartsWith("h")) {
            IPartData pd = GetFXPartDataByFXId(partId);
            if (pd == null) {//发型如果没有默认发型展示
                pd = GetMoRenEquipmentPart(ZBPartType.FaXing);
            }
            return pd;
        }

        IPartData partData = GetShanZhiPartDataByPartId(partId);
        // For an unknown clothing id the last character is parsed as an int and mapped to a
        // ZBPartType, and that type's default part is returned; e.g. an id ending in 3 yields the
        // default of enum value 3.
        if (partData == null) {//服装套装部件id有了，但是部件配置表不一定有，如果没有就代表是没有配置部件做自贴，那返回一个shanzhitype type的默认配置
            ZBPartType type = BrireRel.EnumGetter<ZBPartType>.GetEnum(IntTool.Parse(partId.Substring(partId.Length - 1)));
            partData = GetMoRenEquipmentPart(type);
        }
        return partData;
    }

    // 通过装备资源路径获取部件
    public IPartData GetPartDataByEquipPathId(string EquipPathId) {
        // For hair paths, the digits between h and the first underscore are parsed and rebuilt as
        // h00_N, e.g. h05_2 gives 5 and then h00_5.
        if (EquipPathId.StartsWith("h")) {
            int EquipId = IntTool.Parse(EquipPathId.Substring(1).Split("_")[0]);
            EquipPathId = string.Format("h00_{0}", EquipId);
        }
        return GetPartDataByPartId(EquipPathId);
    }

    public IPartData GetPartDataByPrefabName(string prefabName) {
        // Strips c00_ first; a remaining h7 parses to 7 and becomes h00_7.
        string formatPartId = prefabName.Replace("c00_", "");
        if (formatPartId.StartsWith("h")) {
            int EquipId = IntTool.Parse(formatPartId.Substring(1));
            formatPartId = string.Format("h00_{0}"  , EquipId);
        }
        return GetPartDataByPartId(formatPartId);
    }

    // 获取一个发型
    public QiaoBaData GetFXPartDataByEquipId(int equipId) {
        // Lazily builds hair data; a set with no hair returns null without logging.
        if (QiaoBaDatasByEquipId == null) {
            InitFXPartDatas();
        }

        if (QiaoBaDatasByEquipId.TryGetValue(equipId, out var result)) {
            return result;
        }
        return null;
    }

    private ShanZhiPartData GetShanZhiPartDataByPartId(string partId) {
        // Lazily builds part data; unlike the hair lookup, a miss returns null silently.
        if (mDicShanZhiPartDatasByPartId == null) {
            InitShanZhiPartDatas();
        }

        if (mDicShanZhiPartDatasByPartId.TryGetValue(partId, out var result)) {
            return result;
        }

        return null;
    }

    // 获得包含隐藏部件的全部数据
    public List<IPartData> GetAllShanZhiDataIncludeHide() {
        // Reads both maps directly without lazy loading, so part and hair data must already have
        // been built; hidden parts are included.
        List<IPartData> allShanZhiList = new List<IPartData>();
        foreach (var vp in mDicShanZhiPartDatasByPartId) {
            allShanZhiList.Add(vp.Value);
        }

        foreach (var vh in QiaoBaDatasByPartId) {
            allShanZhiList.Add(vh.Value);
        }
        
        return allShanZhiList;
    }

    public ShengXingPeiZhiData GetShengXingPeiZhiData(string Id,string XJ) {
        return JinxServiceFactory.SharedJinxServiceFactory().GetShengXingService().GetShengXingData(Id,XJ);
    }


    public List<JinxReward> GetShanZhiRewards(int shanZhiId) {
        // One reward per part in the set, hair included, with count 1 and the part's UniqueId as
        // reward type; an unknown set gives null.
        ShanZhiData data = GetShanZhiData(shanZhiId);
        if (data == null) {
            return null;
        }

        return data.PartDataList.Select(part => new JinxReward() {
            rewardType = part.UniqueId,
            rewardCount = 1,
        }).ToList();
    }

    
    #endregion

    #region Set - 套装部件

    // 设置套装部件是否是自己的。
    public void SetTZPartToBao(string YouBu, string MIEMING,int JiaoD = 0, bool flushNow = true) {
        // Routes by id: h ids go to the hair path, others to clothing; an unknown id does nothing.
        // YouBu is stored as given, and JiaoD and flushNow go through to prefs.
        if (MIEMING.StartsWith("h")) {
            QiaoBaData hair = GetFXPartDataByFXId(MIEMING);
            if (hair != null) {
                SetPiaoRouYou(YouBu, hair, JiaoD, flushNow);
            }
        }
        else {
            ShanZhiPartData part = GetShanZhiPartDataByPartId(MIEMING);
            if (part != null) {
                SetYiFToBao(YouBu, part, JiaoD, flushNow);
            }
        }
    }

    // 一服套服
    private void SetYiFToBao(string YouBu, ShanZhiPartData part,int JiaoD,bool flushNow) {
        // Returns early when the value is unchanged so counts and buffs are not applied twice.
        if (part.IsOwn == YouBu) {
            return;
        }
        part.IsOwn = YouBu;
        bool IsOwnO = JieFaLaoZi(YouBu).Equals(part.UniqueId + "_8888");
        dataService.SetPartToOwnInPrefs(part, YouBu, JiaoD, flushNow);//服装可以有几个一样的就一起解锁了

        // CheckShanZhiGetAll runs after IsOwn is updated so the set's completion reflects the new
        // state.
        ShanZhiData equip = GetShanZhiData(part.ShanZhiId);
        CheckShanZhiGetAll();

        if (IsOwnO) {
            // 已获得
            if (part.ShanZhiId != MoRenShanZhiId) {
                // Newly owned parts are flagged new unless they belong to the default set.
                SetZBPartIsNew(part, true, false);
            }

            // 第一次获得……没得
            if (!GetShanZhiDatas().Contains(equip)) {
                GetShanZhiDatas().Add(equip);
                for (int i = 0; i < equip.PartDataList.Count; i++) {
                    AddUiList(equip.PartDataList[i]);
                }
            }
            else {
                AddOwnPartCount(part.PartType, 1);
            }
            
            // Reported on every gain of ownership.
            BrireRel.GameCenter.SGGameCenter.ShareSingleTon.ReportProgress(BrireRel.GameCenter.AchievementType.OwnEquipment);
        }
        else {
            // On losing ownership the count drops only if the set is listed, matching where counts
            // were raised.
            if (GetShanZhiDatas().Contains(equip))
                AddOwnPartCount(part.PartType, -1);
        }
        
        // 合计
        void CheckShanZhiGetAll() {
            // wasGetAll lets the KPI and bonus change only on a transition; the buff is set or
            // reset on every call.
            bool wasGetAll = equip.IsGetALL;
            equip.IsGetALL = true;
            for (int i = 0; i < equip.PartDataList.Count; i++) {
                // Hair is skipped, so completion depends on clothing parts only; a tried part
                // counts as collected.
                if (equip.PartDataList[i].PartType == ZBPartType.FaXing) continue;
                bool IsTryO = JieFaLaoZi(equip.PartDataList[i].IsTry).Equals(equip.PartDataList[i].UniqueId + "_7777");
                if (!JieFaLaoZi(equip.PartDataList[i].IsOwn).Equals(equip.PartDataList[i].UniqueId + "_8888") && !IsTryO) {
                    equip.IsGetALL = false;
                }
            }
            
            if (equip.IsGetALL) {
                // 给服装添加BUFF
                SetShanZhiGetFunc("e" + equip.ShanZhiId.ToString(), equip.ShanZhiBuffType, equip.BuffAddCount);
                if (!wasGetAll) {
                    // 至尊套装计数
                    TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_COLLECT_SUIT, 1);
                    // 时装计分
                    float cur = JieFaLaoFu(AllTZFSJC);
                    float FSJC = JieFaLaoFu(equip.FenShuJiaCheng);
                    AllTZFSJC = (cur + FSJC).JiaFaLao();
                }
            }
            else {
                // 脱对应部分时，对应的BUFF也脱
                ResetShanZhiGetFunc("e" + equip.ShanZhiId.ToString(), equip.ShanZhiBuffType, equip.BuffAddCount);
                if (wasGetAll) {
                    // Losing completion subtracts the same bonus that gaining it added.
                    AllTZFSJC = (JieFaLaoFu(AllTZFSJC) - JieFaLaoFu(equip.FenShuJiaCheng)).JiaFaLao();
                }
            }
        }
    }

    // 一服套服
    private void SetPiaoRouYou(string YouBu, QiaoBaData hair,int JiaoD,bool flushNow) {
        
        // Returns early on an unchanged value, as in SetYiFToBao.
        if (hair.IsOwn == YouBu) {
            return;
        }
        hair.IsOwn = YouBu;
        bool IsOwnO = JieFaLaoZi(YouBu).Equals(hair.UniqueId + "_8888");
        dataService.SetPartToOwnInPrefs(hair, YouBu, JiaoD, flushNow);

        if (IsOwnO) {
            // 已获得
            if (!hair.UniqueId.Equals(MoRenFXId)) {
                // Newly owned hairs are flagged new unless it is the default hair.
                SetZBPartIsNew(hair, true, false);
            }

            // 第一次获得……没得
            if (FXPartDatasUI.IndexOf(hair) < 0) {
                AddUiList(hair);
            }
            else {
                AddOwnPartCount(hair.PartType, 1);
            }

            // Only standalone hairs carry their own buff; set hairs do not.
            if (hair.ShanZhiId == -1)
                SetShanZhiGetFunc("e" + hair.UniqueId, hair.BuffType, hair.BuffAddCount);
            
            BrireRel.GameCenter.SGGameCenter.ShareSingleTon.ReportProgress(BrireRel.GameCenter.AchievementType.OwnHair);
        }
        else {
            // Losing ownership resets the buff and lowers the hair count without checking whether
            // the hair is listed.
            ResetShanZhiGetFunc("e" + hair.UniqueId, hair.BuffType, hair.BuffAddCount);
            AddOwnPartCount(hair.PartType, -1);
        }
    }
    
    // 设置部件试衣状态
    public void SetYiFuBuJToYouYiKu(string YouBu, string bian,int CH = 0) {
        // Only prefs are written; the part's in-memory IsTry is not changed here.
        IPartData partData = GetPartDataByPartId(bian);

        if (partData != null) {
            dataService.SetPartToTryInPrefs(partData, YouBu);
        }
    }
    #endregion

    #region 部件New信息相关

    /// <summary>
    /// The property patterns return false when a set is null or empty, so these are usable before
    /// the sets are built.
    /// </summary>
    public bool HaveNewShanZhi => HaveNewTop || HaveNewHands || HaveNewBottom || HaveNewShose || HaveNewQiaoBa;
    public bool HaveNewTop => NewTopList is {Count: > 0};
    public bool HaveNewHands => NewHandsList is {Count: > 0};
    public bool HaveNewBottom => NewBottomList is {Count: > 0};
    public bool HaveNewShose => NewShoseList is {Count: > 0};
    public bool HaveNewQiaoBa => NewQiaoBaList is {Count: > 0};
    
    // 读一服New信息
    public bool GetZBPartIsNew(IPartData part) {
        // Reads the in-memory sets, not prefs; types outside the five return false.
        bool isNew = false;
        switch (part.PartType) {
            case ZBPartType.YiFu:
                isNew = NewTopList.Contains(part.UniqueId);
                break;
            case ZBPartType.ShouTao:
                isNew = NewHandsList.Contains(part.UniqueId);
                break;
            case ZBPartType.KuZi:
                isNew = NewBottomList.Contains(part.UniqueId);
                break;
            case ZBPartType.XieZi:
                isNew = NewShoseList.Contains(part.UniqueId);
                break;
            case ZBPartType.FaXing:
                isNew = NewQiaoBaList.Contains(part.UniqueId);
                break;
        }

        return isNew;
    }

    // 设置一服New信息。
    public void SetZBPartIsNew(string partId, bool isNew, bool flushNow = true) {
        // Resolves the id with GetPartDataByPartId, so normalization and default fallback apply.
        SetZBPartIsNew(GetPartDataByPartId(partId), isNew, flushNow);
    }

    public void SetZBPartIsNew(IPartData part, bool isNew, bool flushNow = true) {
        // Prefs are written first, then the matching in-memory set gains or loses the id.
        dataService.SetPartIsNewInPrefs(part, isNew, flushNow);

        switch (part.PartType) {
            case ZBPartType.YiFu:
                if (isNew) {
                    NewTopList.Add(part.UniqueId);
                }
                else {
                    NewTopList.Remove(part.UniqueId);
                }

                break;
            case ZBPartType.ShouTao:
                if (isNew) {
                    NewHandsList.Add(part.UniqueId);
                }
                else {
                    NewHandsList.Remove(part.UniqueId);
                }

                break;
            case ZBPartType.KuZi:
                if (isNew) {
                    NewBottomList.Add(part.UniqueId);
                }
                else {
                    NewBottomList.Remove(part.UniqueId);
                }

                break;
            case ZBPartType.XieZi:
                if (isNew) {
                    NewShoseList.Add(part.UniqueId);
                }
                else {
                    NewShoseList.Remove(part.UniqueId);
                }

                break;
            case ZBPartType.FaXing:
                if (isNew) {
                    NewQiaoBaList.Add(part.UniqueId);
                }
                else {
                    NewQiaoBaList.Remove(part.UniqueId);
                }

                break;
        }
    }

    // 清除New
    public List<string> ClearAllNew() {
        // Returns every cleared id; clothing lists pass flushNow false and only the last hair id
        // passes the caller's flush request, so nothing flushes when there are no new hairs.
        List<string> resultList = new List<string>();
        resultList.AddRange(ClearNew(NewTopList, false));
        resultList.AddRange(ClearNew(NewHandsList, false));
        resultList.AddRange(ClearNew(NewBottomList, false));
        resultList.AddRange(ClearNew(NewShoseList, false));
        resultList.AddRange(ClearNew(NewQiaoBaList, true));
        return resultList;
    }

    private List<string> ClearNew(HashSet<string> list, bool flushNow) {
        if (list is null or { Count: <= 0 }) {
            return new List<string>();
        }

        // Copied to a list because SetZBPartIsNew removes ids from the set being cleared, and a
        // HashSet cannot change while it is enumerated.
        List<string> newQiaoBaList = list.ToList();
        for (int i = 0; i < newQiaoBaList.Count; i++) {
            SetZBPartIsNew(newQiaoBaList[i], false, flushNow && i == newQiaoBaList.Count - 1);
        }

        return newQiaoBaList;
    }
    #endregion

    #region 捏脸极词条配置

    // 获取词条配置
    public ZBCTConfig GetCiTiao(int groupId, int level) {
        // The level is first snapped with GetRealCiTiaoLevel; a missing group or level gives null.
        Dictionary<int, ZBCTConfig> levelConfig = configService.GetCiTiaoGroup(groupId);
        if (levelConfig != null) {
            int realLevel = GetRealCiTiaoLevel(level);
            if (levelConfig.TryGetValue(realLevel, out var result)) {
                return result;
            }
        }
        return null;
    }

    /// <summary>
    /// Snaps down to 0, 5, 10, 15, 20 or 25: 17 gives 15, 24 gives 20, 99 gives 25, 3 and negatives
    /// give 0.
    /// </summary>
    public int GetRealCiTiaoLevel(int level) {
        if (level >= 20) {
            if (level >= 25) return 25;
            return 20;
        }
        if (level >= 10) {
            if (level >= 15) return 15;
            return 10;
        }
        if (level >= 5) {
            return 5;
        }
        return 0;
    }

    #endregion

    #region 服装碎片收集
    // 读碎片数量
    public string GetOwnShanZhiPartSuiPianCount(IPartData partData) {
        return dataService.GetOwnShanZhiPartSuiPianCount(partData);
    }
    // 加一点碎片
    public void AddOwnShanZhiPartSuiPianCount(IPartData partData, string jiamicount) {
        // Owned parts take no more fragments; without a valid user id nothing is written.
        if(JieFaLaoZi(partData.IsOwn).Equals(partData.UniqueId + "_8888"))
            return;

        string UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if(string.IsNullOrEmpty(UserID) || "-1".Equals(UserID)){
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }

        // The stored value goes through QiaoGeNiuBi.LianHuaQingWenstr, the user id is removed and
        // the rest parsed; the decoded increment is added and the sum plus user id is stored
        // through QiaoGeNiuBi.BoJiBan.
        int curSuiPianCount = IntTool.Parse(QiaoGeNiuBi.LianHuaQingWenstr(dataService.GetOwnShanZhiPartSuiPianCount(partData)).Replace(UserID,""));
        
        int adderSuiPianCount = JieFaLaoZheng(jiamicount);
        curSuiPianCount += adderSuiPianCount;
        
        dataService.SetOwnShanZhiPartSuiPianCount(partData.UniqueId, QiaoGeNiuBi.BoJiBan(curSuiPianCount + UserID));
    }
    // 删一点碎片
    public void DelectOwnShanZhiPartSuiPianCount(IPartData partData) {
        dataService.DelectOwnShanZhiPartSuiPianCount(partData.UniqueId);
    }
    #endregion

    #region 盲盒设置选择默认套装。捏脸那边的套2 要配捏脸信赖
    /// <summary>
    /// Stores the choice first because XiuGaiPeiZhiByChooseDeafaltEquipmentID reads it back from
    /// dataService.
    /// </summary>
    public void SetGuideChooseDefalutEquipment(int EquipmentID) {
        dataService.SetGuideChooseDefalutEquipment(EquipmentID);
        XiuGaiPeiZhiByChooseDeafaltEquipmentID();
    }

    public int GetGuideChooseDefalutEquipment() {
        return dataService.GetGuideChooseDefalutEquipment();
    }
        
    // 这里要修改一下配置。之前解锁的时候激活默认部件的解锁方式所需要的量由5000钻到最高钻
    private void XiuGaiPeiZhiByChooseDeafaltEquipmentID() {
        // 0 means no set chosen, so nothing changes.
        int EquipmentID = GetGuideChooseDefalutEquipment();
        if (EquipmentID == 0) {
            return;
        }

        ShanZhiData data = GetShanZhiData(EquipmentID);
        // For each part of the chosen set, the part config of the default part of the same type
        // gets a new UnlockConfig copied field by field from the chosen part; a hair in the set
        // changes the default hair's config too, hence the log.
        foreach (IPartData part in data.PartDataList) {
            if (part.PartType == ZBPartType.FaXing) {
                Debug.LogError("捏脸那边的套装放置了发型哦，要注意这里也会修改默认发型的获取条件");
            }
            ShanZhiPartConfig shanZhiPartConfig = configService.GetShanZhiPartConfig(GetMoRenEquipmentPart(part.PartType).UniqueId);
            shanZhiPartConfig.UnlockConfig = new ItemUnlockConfig
            {
                UnlockType = part.UnlockConfig.UnlockType,
                UnlockCost = part.UnlockConfig.UnlockCost,
                UIUnlockCost = part.UnlockConfig.UIUnlockCost,
                Desc = part.UnlockConfig.Desc,
                TypeSpriteName = part.UnlockConfig.TypeSpriteName,
                AtlasType = part.UnlockConfig.AtlasType,
                JumpWay = part.UnlockConfig.JumpWay,
                JumpButtonName = part.UnlockConfig.JumpButtonName
            };
        }
    }
    #endregion

    #region 服装售卖
    // characterId 目前没用
    public List<IPartData> GetNoHaveSpecailGetwayEquipmentpart(int characterId = 0,ItemUnlockType GetWay = ItemUnlockType.Score,int Price = 0) {
        // Collects listed parts that are not owned, use unlock type GetWay and cost at most Price
        // after decoding, then sorts them with ZBPriceComparer.
        List<IPartData> result = new List<IPartData>();
        foreach (ZBPartType e in Enum.GetValues(typeof(ZBPartType))) {
            var datas = GetZBPartDatasByPartType(e);
            for (int i = 0, l = datas.Count; i < l; i++) {
                if (CheckNeedUnlock(datas[i])){
                    result.Add(datas[i]);
                }
            }
        }
        
        result.Sort(new ZBPriceComparer());

        return result;

        bool CheckNeedUnlock(IPartData part) {
            if (!JieFaLaoZi(part.IsOwn).Equals(part.UniqueId + "_8888") && part.UnlockConfig.UnlockType == GetWay ) {
                if (JieFaLaoZheng(part.UnlockConfig.UnlockCost) <= Price) {
                    return true;
                }
            }
            return false;
        }
    }

    // characterId 目前没用。
    public int GetHaveSpecailGetwayEquipmentpartMostPrcie(int characterId = 0, ItemUnlockType GetWay = ItemUnlockType.Score) {
        // Highest decoded cost among listed parts with this unlock type, owned or not; -1 when
        // there are none.
        int result = -1;
        foreach (var e in Enum.GetValues(typeof(ZBPartType))) {
            var datas = GetZBPartDatasByPartType((ZBPartType)e);
            for (int i = 0, l = datas.Count; i < l; i++) {
                if (datas[i].UnlockConfig.UnlockType == GetWay ){
                    int temP = JieFaLaoZheng(datas[i].UnlockConfig.UnlockCost);
                    if (temP > result) {
                        result = temP;
                    }
                }
            }
        }

        return result;
    }

    // 获得玩家服装售卖方式要求的变量数值要多少才够解锁下一个还没解锁的服装的数值
    public int GetSpecailGetwayNextLevelUnclockEquipmentpart(int characterId = 0, ItemUnlockType GetWay = ItemUnlockType.Score) {
        // Uses the player's current stat for this unlock type as the price.
        int pirce = GetPlayerPriceByGetaway(GetWay);
        return GetSpecailGetwayNextLevelUnclockEquipmentpartSpecailPrice(characterId,GetWay,pirce);
    }

    // 获得玩家服装售卖方式要求的变量数值
    public int GetSpecailGetwayLastUnclockEquipmentpart(int characterId = 0, ItemUnlockType GetWay = ItemUnlockType.Score) {
        int pirce = GetPlayerPriceByGetaway(GetWay);
        return GetSpecailGetwayLastUnclockEquipmentpartSpecailPrice(characterId,GetWay,pirce);
    }

    /// <summary>
    /// Walks the ZBPriceComparer order from the end and returns the first cost not above pirce; 0
    /// when none qualifies.
    /// </summary>
    public int GetSpecailGetwayLastUnclockEquipmentpartSpecailPrice(int characterId = 0, ItemUnlockType GetWay = ItemUnlockType.Score, int pirce = 0) {
        var result = GetSpecailGetwayEquipmentpartOrderByPrice(characterId, GetWay);
        for (int i = result.Count -1; i >=0 ; i--) {
            int cuprcie = JieFaLaoZheng(result[i].UnlockConfig.UnlockCost);
            if (cuprcie <= pirce) {
                return cuprcie;
            }
        }

        return 0;
    }
    
    /// <summary>
    /// First part in ZBPriceComparer order that costs more than pirce and is not owned; for
    /// example, with costs 100, 200 and 300 and pirce 150, an unowned 200 part gives 200. If none
    /// qualifies, the last part's cost is returned, or 0 for an empty list.
    /// </summary>
    public int GetSpecailGetwayNextLevelUnclockEquipmentpartSpecailPrice(int characterId = 0, ItemUnlockType GetWay = ItemUnlockType.Score,int pirce = 0) {
        var result = GetSpecailGetwayEquipmentpartOrderByPrice(characterId, GetWay);
        foreach (IPartData partData in result) {
            int cuprcie = JieFaLaoZheng(partData.UnlockConfig.UnlockCost);
            bool hasOwn = JieFaLaoZi(partData.IsOwn).Equals(partData.UniqueId + "_8888");
            if (cuprcie > pirce && !hasOwn) {
                return cuprcie;
            }
        }

        if (result.Count == 0) {
            return 0;
        }

        return JieFaLaoZheng(result[result.Count - 1].UnlockConfig.UnlockCost);
    }

    // characterId 目前没用。    
    public List<IPartData> GetSpecailGetwayEquipmentpartOrderByPrice(int characterId = 0, ItemUnlockType GetWay = ItemUnlockType.Score) {
        // Every listed part with unlock type GetWay, owned or not, sorted with ZBPriceComparer.
        List<IPartData> result = new List<IPartData>();
        foreach (ZBPartType e in Enum.GetValues(typeof(ZBPartType))) {
            var datas = GetZBPartDatasByPartType(e);
            for (int i = 0, l = datas.Count; i < l; i++) {
                if (datas[i].UnlockConfig.UnlockType == GetWay ){
                    result.Add(datas[i]);
                }
            }
        }
        
        result.Sort(new ZBPriceComparer());
        return result;
    }
    
    // 获得玩家售卖方式对应要求的变量数值
    private int GetPlayerPriceByGetaway(ItemUnlockType GetWay) {
        // Maps each unlock type to the player stat it is measured against; types not listed, and
        // Event, give 0.
        int pirce = 0;
        switch (GetWay) {
            case ItemUnlockType.Score:
                    pirce = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetTotalScore();
                break;   
            case ItemUnlockType.JueSeLevel:
                    pirce = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().level;
                break;       
            case ItemUnlockType.EasyTraveled:
                    pirce = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetMaxTravel("EASYTTRAVEL");
                break;
            case ItemUnlockType.NorMalTraveled:
                    pirce = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetMaxTravel("NORMALTRAVEL");
                break;
            case ItemUnlockType.HellTraveled:
                    pirce = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetMaxTravel("HELLTTRAVEL");
                break;     
            case ItemUnlockType.Multiple:
                    // The multiplier is scaled by 100 and rounded by Convert.ToInt32, e.g. 1.25
                    // gives 125.
                    pirce = Convert.ToInt32(JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetScoreMultiplierWithGameStart() * 100);
                break;    
            case ItemUnlockType.Combo:
                    pirce = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().ReturnTotalComboCount();
                break;     
            case ItemUnlockType.Perfect:
                    pirce = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().ReturnTotalPerfectCount();
                break;   
            case ItemUnlockType.Event:
                    pirce = 0;
                break;
        }
        
        return pirce;
    }
    #endregion
    #region 测试标识
    public bool isShaBi() {
        return dataService.isShaBi();
    }
    #endregion
    #region 部套装的件默认装备状态
    /// <summary>
    /// Rebuilt only when empty or for another character; a type with no saved id gets its default
    /// part, whose id is saved to prefs.
    /// </summary>
    public Dictionary<ZBPartType, IPartData> GetDefaultEquipmentParts(int characterId = 0) {
        if (DefaultPartList == null || DefaultPartCharacterId != characterId) {
            DefaultPartCharacterId = characterId;
            DefaultPartList = new Dictionary<ZBPartType, IPartData>();
            foreach (ZBPartType e in Enum.GetValues(typeof(ZBPartType))) {
                string partid = dataService.GetDefaultPartIdInPrefs(e, characterId);
                if (string.IsNullOrEmpty(partid)) {
                    partid = GetMoRenEquipmentPart(e).UniqueId;
                    dataService.SetDefaultPartIdInPrefs(e, partid, characterId);
                }
                DefaultPartList.Add(e, GetPartDataByPartId(partid));
            }
        }

        return DefaultPartList;
    }

    public IPartData GetDefaultPartByPartType(ZBPartType partType, int characterId = 0) {
       // The cache is built with every ZBPartType as a key.
       return GetDefaultEquipmentParts(characterId)[partType];
    }

    /// 获取默认上宜下宜晨袜美鞋
    public IPartData GetMoRenEquipmentPart(ZBPartType type) {
        if (MoRenPartList == null) {
            InitShanZhiDatas();
        }
        if (MoRenPartList.TryGetValue(type, out var result)) {
            return result;
        }
        return null;
    }

    /// 获取全部默认部件
    public Dictionary<ZBPartType, IPartData> GetMoRenPartList() {
        if (MoRenPartList == null) {
            InitShanZhiDatas();
        }
        return MoRenPartList;
    }
    
    /// 设置默认装备
    public void SetDefaultPartToMoRen(ZBPartType partType, int charcterId = 0) {
        // Does nothing when the type has no default part.
        IPartData partData = GetMoRenEquipmentPart(partType);
        if (partData != null) {
            SetDefaultEquipmentPart(partData.PartType, partData.UniqueId, charcterId);
        }
    }

    // 设置角色的默认装备
    public void SetDefaultEquipmentPart(ZBPartType partType, string partId, int charcterId = 0) {
        // Goes through GetDefaultEquipmentParts so the cache matches the character before the
        // entry is replaced, then persists the id.
        GetDefaultEquipmentParts(charcterId)[partType] = GetPartDataByPartId(partId);
        dataService.SetDefaultPartIdInPrefs(partType, partId, charcterId);
    }

    public void TuoXiaTryCloth(IPartData _CurEquipmentPart, int i) {
        
        //有的皮肤可能只有0号或者1号色，默认装备不需要脱掉
        //部件未解锁才脱
        //部件是默认装备才脱
        bool OwnYetO = JieFaLaoZi(_CurEquipmentPart.IsOwn).Equals(_CurEquipmentPart.UniqueId + "_8888");
        bool isEquip = PartIsEquipped(_CurEquipmentPart);
        // A part is taken off only when it is not owned and is the equipped part; it is replaced
        // by its type's default for the default character.
        if (!OwnYetO && isEquip) {
            int mPlayerId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxPlayerService().GetDefaultCharacterID();
            SetDefaultPartToMoRen(_CurEquipmentPart.PartType,mPlayerId);
        }
    }

    public bool PartIsEquipped(IPartData part, int characterId = 0) {
        // Compares with the cached equipped part for that type and character.
        return object.Equals(GetDefaultPartByPartType(part.PartType, characterId), part);
    }
    
    #endregion


    #region 衣库数据
    // 取衣库多出来的配置
    public string GetShanZhiNeedShowPlus(IPartData partData) {
        string nowPlus = dataService.GetShanZhiIsPlusInPrefs(partData);
        // The extra config is returned only when it is non-empty and its use flag is set;
        // otherwise an empty string.
        return !string.IsNullOrEmpty(nowPlus) && dataService.GetIsUseShanZhiPlus(partData) ? nowPlus : "";
    }

    // 服装编辑自贴附加配置
    public void SetShanZhiYouPlus(IPartData partData) {
        dataService.SetShanZhiIsPlusInPrefs(partData);
    }

    // 设置是否使用服装编辑配置
    public void SetIsUseShanZhiPlus(IPartData partData, bool usePlus) {
        dataService.SetIsUseShanZhiPlus(partData, usePlus);
    }

    #endregion

    #region 服装自贴数据
    //首先检查是否获得过该自贴
    public string IsGotShanZhiPose(string ziTaiIdMi) {
        return dataService.IsGotShanZhiPoseInPrefs(ziTaiIdMi);
    }

    // 设置基础自贴数据
    public void SetIsGotShanZhiPose(string ziTaiIdMi, string isOwnMi, bool _canFlash = true) {
        dataService.SetIsGotShanZhiPoseInPrefs(ziTaiIdMi, isOwnMi, _canFlash);
    }

    // 获取现有自贴碎片数量
    public string GetOwnShanZhiPoseSuiPianCount(ShanZhiZiTaiConfig ziTaiConfig) {
        // Needs a valid user id; otherwise it logs and returns an empty string.
        string UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if(string.IsNullOrEmpty(UserID) || "-1".Equals(UserID)){
            Debug.LogError("代码错误UDERID为空无法加密");
            return "";
        }
        // Default poses report JiaFaLao of the user id followed by 0.
        if (ziTaiConfig.ZiTaiId.StartsWith("Pose_default")) return FaLaoHuHang.JiaFaLao(UserID + "0");

        string ZiTaiIdMi = ziTaiConfig.ZiTaiId;
        string ownItemKey = (ZiTaiIdMi + UserID).JiaFaLao();
        // A pose whose owned record decodes, after removing the user id, to the pose id returns
        // its HeChengSuiPianCost instead of the stored count.
        if (IsGotShanZhiPose(ownItemKey).JieFaLaoZi().Replace(UserID,"").Equals(ZiTaiIdMi)) return ziTaiConfig.HeChengSuiPianCost;
        return dataService.GetOwnShanZhiPoseSuiPianCountInPrefs(ownItemKey);
    }

    // 存一点碎片
    public void AddOwnShanZhiPoseSuiPianCount(ShanZhiZiTaiConfig ziTaiConfig, string ownCountMi, bool _canFlash = true) {
        // Default poses and owned poses take no fragments.
        if (ziTaiConfig.ZiTaiId.StartsWith("Pose_default")) return;
        
        string UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if(string.IsNullOrEmpty(UserID) || "-1".Equals(UserID)){
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        string ZiTaiIdMi = ziTaiConfig.ZiTaiId;
        string ownItemKey = (ZiTaiIdMi + UserID).JiaFaLao();
        if (IsGotShanZhiPose(ownItemKey).JieFaLaoZi().Replace(UserID,"").Equals(ZiTaiIdMi)) return;
        
        // Reads back through GetOwnShanZhiPoseSuiPianCount, then decodes and removes the user id
        // before adding the decoded increment.
        int curSuiPianCount = IntTool.Parse(GetOwnShanZhiPoseSuiPianCount(ziTaiConfig).JieFaLaoZi().Replace(UserID, string.Empty));
        int adderSuiPianCount = ownCountMi.JieFaLaoZheng();
        
        // Stored as JiaFaLao of the user id followed by the new total.
        dataService.SetOwnShanZhiPoseSuiPianCountInPrefs(ownItemKey, FaLaoHuHang.JiaFaLao(string.Format("{0}{1}",UserID,(curSuiPianCount + adderSuiPianCount))), _canFlash);
    }

    public void DelectOwnShanZhiPoseSuiPianCount(string ziTaiIdMi) {
        dataService.DelectOwnShanZhiPoseSuiPianCountInPrefs(ziTaiIdMi);
    }

    // 获取角色穿戴的自贴
    public string GetCurEquipPose(int characterId = 0) {
        // When nothing is saved, the default pose is built as JiaFaLao of user id plus default
        // pose id and saved for that character.
        string userZiTai = dataService.GetCurEquipPose(characterId);
        if (string.IsNullOrEmpty(userZiTai)) {
            userZiTai = FaLaoHuHang.JiaFaLao(JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId() + GetShanZhiMoRenZiTaiConfig().ZiTaiId);
            dataService.SetCurEquipPose(userZiTai, characterId);
        }
        return userZiTai;
    }
    
    //设置角色穿戴的自贴，自贴切换时调用
    public void SetCurEquipPose(string ziTaiIdMi,int characterId = 0) {
        dataService.SetCurEquipPose(ziTaiIdMi,characterId);
    }

    // 读New信息
    public bool GetIsNewPose(string ziTaiId) {
        return dataService.GetIsNewPose(ziTaiId);
    }

    // 存New信息
    public void SetIsNewPose(string ziTaiId, bool isNew, bool _canFlash = true) {
        dataService.SetIsNewPose(ziTaiId, isNew, _canFlash);
    }

    public string CanCheckOldUserZiTai() {
        return dataService.CanCheckOldUserZiTai();
    }

    public void SetOldUserIsCheckZiTai(string miValue) {
        dataService.SetOldUserIsCheckZiTai(miValue);
    }
    #endregion

    #region 服装特殊骨骼控制

    public bool GetNeedShowSpecialBoneGobj(IPartData partData, int characterId = 0) {
        return dataService.GetNeedShowSpecialBoneGobj(partData, characterId);
    }

    public void SetNeedShowSpecialBoneGobj(IPartData partData, bool show, int characterId = 0) {
        // The flag is saved only for parts that allow special bone control.
        if (partData.CanControllSpecialBone)
            dataService.SetNeedShowSpecialBoneGobj(partData.UniqueId, show, characterId);
    }

    #endregion

    #region 袜子开控制
    public bool GetNeedShowSiWa(IPartData partData, int characterId = 0) {
        return dataService.GetNeedShowSiWa(partData, characterId);
    }

    public void SetNeedShowSiWa(IPartData partData, bool show, int characterId = 0) {
        // The flag is saved only for parts marked isSiWa.
        if (partData.isSiWa)
            dataService.SetNeedShowSiWa(partData.UniqueId, show, characterId);
    }
    #endregion
    
    #region 总结
    public void YingYuxi() {
    }

    public void JieKeDanNi() {
    }
    #endregion

    #region 捏脸预设组
    /// <summary>
    /// Each slot from 1 to mYuSheLanCount is loaded; a saved value is split on commas, ids for
    /// unowned parts are blanked, and positions 0 to 4 fill hair, top, gloves, pants and shoes.
    /// With a,b,c,d,e where c is unowned, ShouTaoId becomes empty.
    /// </summary>
    private void InitYuSheList() {
        ShanZhiYuSheValues = new List<ShanZhiYuSheData>();
        for (int i = 1; i <= mYuSheLanCount; i++) {
            ShanZhiYuSheData data = new ShanZhiYuSheData(i);
            string value = dataService.GetYuSheValue(i);
            if (!string.IsNullOrEmpty(value)) {
                string[] ids = value.Split(',');
                for (int j = 0; j < ids.Length; j++) {
                    if (string.IsNullOrEmpty(ids[j])) {
                        ids[j] = "";
                    }
                    else {
                        IPartData partData = GetPartDataByPartId(ids[j]);
                        bool IsOwnO = JieFaLaoZi(partData.IsOwn).Equals(partData.UniqueId + "_8888");
                        if (!IsOwnO) {
                            ids[j] = "";
                        }
                    }
                }
                data.FaXingId = ids[0];
                data.YiFuId = ids[1];
                data.ShouTaoId = ids[2];
                data.KuZiId = ids[3];
                data.XieZiId = ids[4];
            }
            ShanZhiYuSheValues.Add(data);
        }
    }

    public List<ShanZhiYuSheData> GetYuSheDatas() {
        if (ShanZhiYuSheValues == null) {
            InitYuSheList();
        }
        return ShanZhiYuSheValues;
    }

    public void SaveYuSheData(ShanZhiYuSheData data) {
        // Writes the slot string from ToYuSheSaveData under the slot's Index.
        dataService.SetYuSheValue(data.Index, data.ToYuSheSaveData());
    }
    #endregion

    #region 绑定相关

    /// <summary>
    /// The counters are static, so this reset affects every instance and every registered listener.
    /// </summary>
    private void InitBindData() {
        mOwnFXCount.Value = 0;
        mOwnTopCount.Value = 0;
        mOwnHandsCount.Value = 0;
        mOwnBottomCount.Value = 0;
        mOwnShoseCount.Value = 0;
        mTotalPartCount.Value1 = 0;
        mTotalPartCount.Value2 = 0;
    }

    // 注册发型数量改变监听
    public static void RegisterOwnFXCountEvent(BindablePropertyValueChangeDelegate<int>.CallBack callback,
        int invokeTimes, bool invokeOnAdded) {
        // invokeTimes and invokeOnAdded go straight to BindableProperty.AddEvent.
        mOwnFXCount.AddEvent(callback, invokeTimes, invokeOnAdded);
    }

    // 注销发型数量改变监听
    public static void UnregisterOwnFXCountEvent(BindablePropertyValueChangeDelegate<int>.CallBack callback) {
        mOwnFXCount.RemoveEvent(callback);
    }

    // 注册上衣数量改变监听
    public static void RegisterOwnTopCountEvent(BindablePropertyValueChangeDelegate<int>.CallBack callback,
        int invokeTimes, bool invokeOnAdded) {
        mOwnTopCount.AddEvent(callback, invokeTimes, invokeOnAdded);
    }

    // 注销上衣数量改变监听
    public static void UnregisterOwnTopCountEvent(BindablePropertyValueChangeDelegate<int>.CallBack callback) {
        mOwnTopCount.RemoveEvent(callback);
    }

    // 注册手套数量改变监听
    public static void RegisterOwnHandsCountEvent(BindablePropertyValueChangeDelegate<int>.CallBack callback,
        int invokeTimes, bool invokeOnAdded) {
        mOwnHandsCount.AddEvent(callback, invokeTimes, invokeOnAdded);
    }

    // 注销手套数量改变监听
    public static void UnregisterOwnHandsCountEvent(BindablePropertyValueChangeDelegate<int>.CallBack callback) {
        mOwnHandsCount.RemoveEvent(callback);
    }

    // 注册裤子数量改变监听
    public static void RegisterOwnBottomCountEvent(BindablePropertyValueChangeDelegate<int>.CallBack callback,
        int invokeTimes, bool invokeOnAdded) {
        mOwnBottomCount.AddEvent(callback, invokeTimes, invokeOnAdded);
    }

    // 注销裤子数量改变监听
    public static void UnregisterOwnBottomCountEvent(BindablePropertyValueChangeDelegate<int>.CallBack callback) {
        mOwnBottomCount.RemoveEvent(callback);
    }

    // 注册鞋子数量改变监听
    public static void RegisterOwnShoseCountEvent(BindablePropertyValueChangeDelegate<int>.CallBack callback,
        int invokeTimes, bool invokeOnAdded) {
        mOwnShoseCount.AddEvent(callback, invokeTimes, invokeOnAdded);
    }

    // 注销鞋子数量改变监听
    public static void UnregisterOwnShoseCountEvent(BindablePropertyValueChangeDelegate<int>.CallBack callback) {
        mOwnShoseCount.RemoveEvent(callback);
    }

    // 注册part数量改变的监听
    public static void RegisterTotalPartCountEvent(
        BindablePropertyValueChangeDelegate<int, int>.CallBack callback, int invokeTimes = -1, bool invokeOnAdded = true) {
        // Value1 is the owned part total and Value2 the listed part total.
        mTotalPartCount.AddEvent(callback, invokeTimes, invokeOnAdded);
    }

    // 注销part数量改变的监听
    public static void UnregisterTotalPartCountEvent(BindablePropertyValueChangeDelegate<int, int>.CallBack callback) {
        mTotalPartCount.RemoveEvent(callback);
    }
    
    // 获取套装已收集总数
    public string OwnSetCoun {
        // Counts complete sets among those listed, building set data if needed, and returns the
        // count encoded with JiaFaLao.
        get {
            int count = 0;
            List<ShanZhiData> shanZhiDatas = GetShanZhiDatas();
            for (int i = 0; i < shanZhiDatas.Count; i++) {
                if (shanZhiDatas[i].IsGetALL) {
                    count++;
                }
            }
            return count.JiaFaLao();
        }
    }
        
    // 读一服收集数量
    public string OwnZBPartCount;
    // 读发型收集数量
    public string OwnFXCount;
    /// <summary>
    /// Routes the change to the counter of the given type; other types change nothing.
    /// </summary>
    private void AddOwnPartCount(ZBPartType partType, int add) {
        switch (partType) {
            case ZBPartType.FaXing:
                AddOwnFXCount(add);
                break;
            case ZBPartType.YiFu:
                AddOwnTopCount(add);
                break;
            case ZBPartType.ShouTao:
                AddOwnHandsCount(add);
                break;
            case ZBPartType.KuZi:
                AddOwnBottomCount(add);
                break;
            case ZBPartType.XieZi:
                AddOwnShoseCount(add);
                break;
        }
    }

    /// <summary>
    /// Decodes the stored string, adds, re-encodes it, and updates the type's bindable count and
    /// the owned total Value1.
    /// </summary>
    private void AddOwnFXCount(int add) {
        int curCount = OwnFXCount.JieFaLaoZheng();
        curCount += add;
        OwnFXCount = curCount.JiaFaLao();
        mOwnFXCount.Value += add;
        mTotalPartCount.Value1 += add;
    }

    /// <summary>
    /// Tops, gloves, pants and shoes share the single encoded OwnZBPartCount, while each keeps its
    /// own bindable count.
    /// </summary>
    private void AddOwnTopCount(int add) {
        int curCount = OwnZBPartCount.JieFaLaoZheng();
        curCount += add;
        OwnZBPartCount = curCount.JiaFaLao();
        mOwnTopCount.Value += add;
        mTotalPartCount.Value1 += add;
    }

    private void AddOwnHandsCount(int add) {
        int curCount = OwnZBPartCount.JieFaLaoZheng();
        curCount += add;
        OwnZBPartCount = curCount.JiaFaLao();
        mOwnHandsCount.Value += add;
        mTotalPartCount.Value1 += add;
    }

    private void AddOwnBottomCount(int add) {
        int curCount = OwnZBPartCount.JieFaLaoZheng();
        curCount += add;
        OwnZBPartCount = curCount.JiaFaLao();
        mOwnBottomCount.Value += add;
        mTotalPartCount.Value1 += add;
    }

    private void AddOwnShoseCount(int add) {
        int curCount = OwnZBPartCount.JieFaLaoZheng();
        curCount += add;
        OwnZBPartCount = curCount.JiaFaLao();
        mOwnShoseCount.Value += add;
        mTotalPartCount.Value1 += add;
    }

    #endregion
}
