/*
 * Keeps the in-memory state of every ZuoLuo (weapon) record. InitZuoLuoData builds one ZuoLuoData
 * per entry from ZuoLuoConfigService, fills its level, ownership and trial state from
 * ZuoLuoDataService prefs, and indexes the records by id, for the UI list, by PinJie, by SuoLong
 * and by DailyCoffe unlock. Later calls such as SetWpYou, SetWqSuoL, SetWpdengi and
 * RestWeaponLevel change one record, write it back through the data service, and then update the
 * shared aggregates: MaxLevelZuoLuo, the SuoLong records that copy its level, AllZuoLuoFSJC,
 * TotalAtkWithoutSuoLong and the per-PinJie owned counts. Most numbers are held as strings made by
 * FaLaoHuHang.JiaFaLao and read back with JieFaLaoZheng or JieFaLaoFu. Ownership and trial are
 * tested by comparing the decoded IsOwn or IsTry with the record's UniqueId plus a fixed suffix.
 * InitService must run first, because it zeroes the counters and totals that InitZuoLuoData then
 * adds to.
 */
using PreviewLabs;
using BrireRel;
using BrireRel.GameCenter;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One instance holds all record collections, while the count binding below is static and shared by
/// every instance.
/// </summary>
public class ZuoLuoManager
{
    /// <summary>
    /// Kept in JiaFaLao string form and decoded with JieFaLaoZheng wherever an int id is needed, as
    /// in GetMoRenZuoLuo and the MaxLevelZuoLuo fallback in InitZuoLuoData.
    /// </summary>
    public static string MoRenZuoLuoId = FaLaoHuHang.JiaFaLao(332);
    /// <summary>
    /// Backing field for AllZuoLuoFSJC. It must only be written through the property setter, or the
    /// stored hash no longer matches and the next read throws.
    /// </summary>
    private string _AllZuoLuoFSJC;
    /// <summary>
    /// 武器加成分数
    /// </summary>
    private string _md5_AllZuoLuoFSJC  =  "";
    /* 所有武器的战斗力 */
    public string AllZuoLuoFSJC
    {
        get
        {
            // The getter recomputes the MD5 of the current field and compares it with the hash
            // saved by the setter. A change to the field that bypasses the setter makes the two
            // differ, so the getter throws instead of returning.
            if (!_md5_AllZuoLuoFSJC.Equals(Core.Kernel.Cipher.MD5Ex.encrypt(_AllZuoLuoFSJC)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _AllZuoLuoFSJC;
        }
        set
        {
            _AllZuoLuoFSJC = value;
            // Storing the hash of the new value here is what lets the next get pass.
            _md5_AllZuoLuoFSJC = Core.Kernel.Cipher.MD5Ex.encrypt(_AllZuoLuoFSJC);
        }
    }
    /// <summary>
    /// Running sum, in JiaFaLao form, of owned record levels. InitZuoLuoData sets it, SetWpYou adds
    /// the level of a newly owned record, SetWpdengi adds 1 and RestWeaponLevel subtracts.
    /// </summary>
    private string TotalAtkWithoutSuoLong = "";
    //新获得的武器编号
    private HashSet<int> NewZuoLuoList;

    /// <summary>
    /// 玩家拥有的武器，展示在UI上
    /// </summary>
    List<ZuoLuoData> ZuoLuoDatasOnUiView;
    /// <summary>
    /// 拥有的武器，归类成品阶，展示在UI上
    /// </summary>
    Dictionary<ItemPinJie, List<ZuoLuoData>> ZuoLuoDatasOnUiViewByPinJie;
    /// <summary>
    /// 玩家拥有的幻化武器
    /// </summary>
    List<ZuoLuoData> ZuoLuoDatasBySuoLong;

    /// <summary>
    /// Every config entry keyed by UniqueIdInt, whether it is shown or owned. Dictionary.Add in
    /// InitZuoLuoData throws if the config repeats an id.
    /// </summary>
    Dictionary<int, ZuoLuoData> ZuoLuoDatasByZuoLuoId;
    /// <summary>
    /// Records whose UnlockType is DailyCoffe. They are collected whether or not they are shown on
    /// the UI list.
    /// </summary>
    Dictionary<int, ZuoLuoData> DailyCoffeZuoLuoDatas;
    /// <summary>
    /// For each PinJie, the highest StartLevel among shown records that unlock by Coin or Diamond.
    /// </summary>
    Dictionary<ItemPinJie, int> ZuoLuoChuShiMeiLiByPinJie;
    /// <summary>
    /// 最大等级的武器
    /// </summary>
    ZuoLuoData MaxLevelZuoLuo;
    /// <summary>
    /// 可升的最大等级的武器
    /// </summary>
    int ZuoLuoCanUpMaxLevel;
    /// <summary>
    /// Highest PinJie among owned records, compared by enum value. This class only ever raises it;
    /// losing a record does not lower it.
    /// </summary>
    public ItemPinJie CurOwnZuoLuoMaxPinJie;

    /// <summary>
    /// Both services are fetched from their singletons on every access rather than cached.
    /// </summary>
    ZuoLuoDataService dataService => BrireRel.SingleTon<ZuoLuoDataService>.ShareSingleTon;
    ZuoLuoConfigService configService => SingleTon<ZuoLuoConfigService>.ShareSingleTon;

    /// <summary>
    /// The order matters. The counters and totals are zeroed and the bind data reset before
    /// InitZuoLuoData, because InitZuoLuoData decodes and adds to those same counters through
    /// AddOwnZuoLuoCount.
    /// </summary>
    public void InitService()
    {
        OwnCCount = FaLaoHuHang.JiaFaLao(0);
        OwnBCount = FaLaoHuHang.JiaFaLao(0);
        OwnACount = FaLaoHuHang.JiaFaLao(0);
        OwnSCount = FaLaoHuHang.JiaFaLao(0);
        OwnSSCount = FaLaoHuHang.JiaFaLao(0);

        AllZuoLuoFSJC = FaLaoHuHang.JiaFaLao(0f);
        TotalAtkWithoutSuoLong = FaLaoHuHang.JiaFaLao(0f);

        InitBindData();
        InitZuoLuoData();
    }

    public ZuoLuoData GetZuoLuoData(int id)
    {
        // Builds all record data on first use. Later calls reuse the dictionary.
        if (ZuoLuoDatasByZuoLuoId == null)
        {
            InitZuoLuoData();
        }
        if (ZuoLuoDatasByZuoLuoId.TryGetValue(id, out var zuoLuoData))
        {
            return zuoLuoData;
        }
        else
        {
            return null;
        }
    }

    public ZuoLuoData GetZuoLuoData(string goodsId)
    {
        // Removes every "w" before parsing, so "w12" looks up id 12.
        return GetZuoLuoData(IntTool.Parse(goodsId.Replace("w", "")));
    }

    public List<ZuoLuoData> GetAllZuoLuoData()
    {
        // Returns a new list of the dictionary values. Unlike the other getters it does not build
        // the data first, so InitService must have run.
        return ZuoLuoDatasByZuoLuoId.ToList((x) => x.Value);
    }

    public List<ZuoLuoData> GetZuoLuoDatas(ItemPinJie? pinJie)
    {
        // A null PinJie means all shown records; a value means only those of that grade.
        if (pinJie != null)
        {
            return GetZuoLuoDatasByPinJie(pinJie.Value);
        }
        else
        {
            return GetZuoLuoDatas();
        }
    }

    public List<ZuoLuoData> GetZuoLuoDatas()
    {
        if (ZuoLuoDatasOnUiView == null)
        {
            InitZuoLuoData();
        }
        return ZuoLuoDatasOnUiView;
    }

    List<ZuoLuoData> GetZuoLuoDatasByPinJie(ItemPinJie pinJie)
    {
        if (ZuoLuoDatasOnUiViewByPinJie == null)
        {
            InitZuoLuoData();
        }
        // A PinJie with no shown records falls back to the whole UI list rather than an empty
        // list.
        return ZuoLuoDatasOnUiViewByPinJie.GetValueOrDefault<ItemPinJie, List<ZuoLuoData>>(pinJie, ZuoLuoDatasOnUiView);
    }
    /// <summary>
    /// 检测武器是否为最高等级
    /// </summary>
    public bool ZuoLuoIsTopLevel(ZuoLuoData weapon)
    {
        // Equal levels count as top. For example, MeiLi 10 with ZuiDaMeiLi 10 gives true, and a
        // SuoLong record lifted above its ZuiDaMeiLi also gives true.
        var level = FaLaoHuHang.JieFaLaoZheng(weapon.MeiLi);//武器当前等级
        var topLevel = FaLaoHuHang.JieFaLaoZheng(weapon.ZuiDaMeiLi);//武器最高等级
        if (level >= topLevel)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 这个状态主要用于玩家可以在玩家等级的2级以下试用武器
    /// </summary>
    /// <returns></returns>
    public bool GetisTuFei()
    {
        return dataService.GetisTuFei();
    }

    void SetWeaponGetFunc(ZuoLuoData _weapon)
    {
        // Applies the record's YouQianRen buff through the role service, keyed by UniqueId and
        // YouQianRenType. ResetEquipmentGetFunc below takes the same arguments to remove it, so
        // the two must stay symmetric.
        JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().OwnItemSetBuff(_weapon.UniqueId, _weapon.YouQianRenType, FaLaoHuHang.JieFaLaoZheng(_weapon.YouQianRen));
    }
    void ResetEquipmentGetFunc(ZuoLuoData _weapon)
    {
        JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().ResetItemBuff(_weapon.UniqueId, _weapon.YouQianRenType, FaLaoHuHang.JieFaLaoZheng(_weapon.YouQianRen));
    }

    public ZuoLuoData GetOwnMaxLevelZuoLuo()
    {
        // Returns MaxLevelZuoLuo as set by InitZuoLuoData, SetWpYou, SetWpdengi, SetDefaultZuoLuo
        // or RecheckMaxLevelZuoLuo. Callers such as GetOwnMaxLevelZuoLuoMeiLi dereference it
        // without a null check.
        return MaxLevelZuoLuo;
    }

    public int GetOwnMaxLevelZuoLuoMeiLi()
    {
        return FaLaoHuHang.JieFaLaoZheng(this.GetOwnMaxLevelZuoLuo().MeiLi);
    }

    public string GetZuoLuoTotalAtkWithoutSuoLong()
    {
        return TotalAtkWithoutSuoLong;
    }

    void RecheckMaxLevelZuoLuo()
    {
        List<ZuoLuoData> zuoLuoDatasOnUiView = GetZuoLuoDatas();
        // Starts at 0 and only moves on a strictly greater level. Ties therefore keep the earliest
        // record in the sorted UI list, and if no owned record is above level 0, MaxLevelZuoLuo
        // keeps its previous value.
        var max = 0;
        for (int i = 0; i < zuoLuoDatasOnUiView.Count; i++)
        {
            // Only owned records are considered; trial records are skipped.
            if (!FaLaoHuHang.JieFaLaoZi(zuoLuoDatasOnUiView[i].IsOwn).Equals(zuoLuoDatasOnUiView[i].UniqueId + "_8888"))
            {
                continue;
            }
            var level = FaLaoHuHang.JieFaLaoZheng(zuoLuoDatasOnUiView[i].MeiLi);
            if (max < level)
            {
                max = level;
                MaxLevelZuoLuo = zuoLuoDatasOnUiView[i];
            }
        }
    }

    public ItemUnlockConfig GetZuoLuoUnlockConfig(int zuoLuoId)
    {
        // An unknown id makes GetZuoLuoData return null, and reading UnlockConfig then throws.
        return this.GetZuoLuoData(zuoLuoId).UnlockConfig;
    }


    public ZuoLuoUpgradeConfig GetMeiLiInfo(int meiLi)
    {
        // The int overload first converts the level to the JiaFaLao string form, so both overloads
        // query the config service with the same key.
        return configService.GetMeiLiInfo(FaLaoHuHang.JiaFaLao(meiLi));
    }

    public ZuoLuoUpgradeConfig GetMeiLiInfo(string meiLi)
    {
        return configService.GetMeiLiInfo(meiLi);
    }

    public Dictionary<int, ZuoLuoData> GetDailyCoffeZuoLuoDatas()
    {
        if (DailyCoffeZuoLuoDatas == null)
        {
            InitZuoLuoData();
        }
        return DailyCoffeZuoLuoDatas;
    }

    public bool IsGotAllDailyCoffeeZuoLuos()
    {
        // Returns true also when no DailyCoffe records exist, because the loop body never runs.
        foreach (var item in GetDailyCoffeZuoLuoDatas().Values)
        {
            if (!FaLaoHuHang.JieFaLaoZi(item.IsOwn).Equals(item.UniqueId + "_8888"))
            {
                return false;
            }
        }
        return true;
    }


    public bool IsUnlockHuanHua()
    {
        // Compares MaxLevelZuoLuo's level with 7. A level of 7 gives true; a level of 6 gives
        // false.
        return FaLaoHuHang.JieFaLaoZheng(this.GetOwnMaxLevelZuoLuo().MeiLi) >= 7;
    }
    public string GetZuoLuoPinJieSpringName(ZuoLuoData zuoLuo)
    {
        string springName = "Player_wuqi_pinjie_Bai";
        // SuoLong overrides PinJie. A PinJie with no case, such as SSS, logs an error and keeps
        // the initial sprite name.
        if (!zuoLuo.SuoLong)
        {
            switch (zuoLuo.PinJie)
            {
                case ItemPinJie.C:
                    springName = "Player_wuqi_pinjie_Bai";
                    break;
                case ItemPinJie.B:
                    springName = "Player_wuqi_pinjie_Lv";
                    break;
                case ItemPinJie.A:
                    springName = "Player_wuqi_pinjie_Lan";
                    break;
                case ItemPinJie.S:
                    springName = "Player_wuqi_pinjie_Zi";
                    break;
                case ItemPinJie.SS:
                    springName = "Player_wuqi_pinjie_Huang";
                    break;
                default:
                    Debug.LogError($" here comes panic!!!");
                    break;
            }
        }
        else
        {
            springName = "Player_wuqi_pinjie_Huanhua";
        }
        return springName;
    }

    public Dictionary<ItemPinJie, int> GetZuoLuoChuShiMeiLiByPinJie()
    {
        // Built lazily like the other collection getters.
        if (ZuoLuoChuShiMeiLiByPinJie == null)
        {
            InitZuoLuoData();
        }
        return ZuoLuoChuShiMeiLiByPinJie;
    }

    //幻化参数
    public const float HuanHuaUpMultipler = 0.1f;
    /// <summary>
    /// 刷新武器的分数加成和UI显示
    /// </summary>
    void RefreshFSJC(ZuoLuoData data)
    {
        // Sums the per-level FSJC values from the config for levels FSJCChuShiMeiLi through
        // FSJCZuiDaMeiLi, inclusive. top takes every level in that range; cur takes only the
        // levels up to the current level, and only when the record is owned.
        float top = 0;
        float cur = 0;
        var IsOwn = FaLaoHuHang.JieFaLaoZi(data.IsOwn).Equals(data.UniqueId + "_8888");
        var isOwnMaxLv = FaLaoHuHang.JieFaLaoZheng(data.FSJCZuiDaMeiLi);
        //curMaxLevel 用于防止没有通过升级获得的武器等级，百搭其仍然有分数加成
        var curMaxLevel = IsOwn ? FaLaoHuHang.JieFaLaoZheng(data.MeiLi) : 0;

        // If FSJCChuShiMeiLi is above FSJCZuiDaMeiLi the loop never runs and both sums stay 0.
        // Levels above FSJCZuiDaMeiLi add nothing.
        for (int i = FaLaoHuHang.JieFaLaoZheng(data.FSJCChuShiMeiLi); i <= isOwnMaxLv; i++)
        {
            var floatFSJC = FaLaoHuHang.JieFaLaoFu(configService.GetMeiLiInfo(FaLaoHuHang.JiaFaLao(i)).FSJC);
            if (i <= curMaxLevel)
            {
                cur += floatFSJC;
            }
            top += floatFSJC;
        }
        //加成幻化的
        if (IsOwn && data.SuoLong)
        {
            cur += ZuoLuoManager.HuanHuaUpMultipler;
        }
        // Only the record is updated here. Callers read FenShuJiaCheng before and after this call
        // and add the difference to AllZuoLuoFSJC themselves.
        data.FenShuJiaCheng = FaLaoHuHang.JiaFaLao(cur);
        data.UIFenShuJiaCheng = cur;
        data.UITopFenShuJiaCheng = top;
    }
    //可加分数转string存储
    public float GetAllFSJC()
    {
        // Reads through the property, so this throws if the stored hash check fails.
        return FaLaoHuHang.JieFaLaoFu(AllZuoLuoFSJC);
    }

    /// <summary>
    /// 若记录的上次使用的武器处于可用状态，设置此武器为默认武器
    /// 否则按武器列表，找到的第一把可使用的设为默认武器
    /// </summary>
    public ZuoLuoData GetDefaultZuoLuo()
    {
        // The stored default id is returned only if that record is owned or on trial. Otherwise
        // the result is GetMoRenZuoLuo, which does no ownership check.
        var zlData = this.GetZuoLuoData(FaLaoHuHang.JieFaLaoZheng(GetDefaultZuoLuoId()));
        if (zlData != null)
        {
            var IsTry = FaLaoHuHang.JieFaLaoZi(zlData.IsTry).Equals(zlData.UniqueId + "_7777");
            if (FaLaoHuHang.JieFaLaoZi(zlData.IsOwn).Equals(zlData.UniqueId + "_8888") || IsTry)
            {
                return zlData;
            }
        }
        return GetMoRenZuoLuo();
    }

    public string GetDefaultZuoLuoId()
    {
        string defaultZuoLuoId;
        //这里做下老玩家重新踏入下引导的默认武器为鞭的兼容
        if (!JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(0) && JinxServiceFactory.isOldGuide)
        {
            defaultZuoLuoId = MoRenZuoLuoId;
        }
        else
        {
            defaultZuoLuoId = this.dataService.GetDefaultZuoLuoIdInPref();
            if (string.IsNullOrEmpty(defaultZuoLuoId))
            {
                defaultZuoLuoId = MoRenZuoLuoId;
            }
        }
        return defaultZuoLuoId;
    }

    public void SetDefaultZuoLuo(ZuoLuoData zuoLuo)
    {
        // Choosing a default also promotes that record to MaxLevelZuoLuo when its level is at
        // least the current maximum, so ties move it too. This needs MaxLevelZuoLuo to be
        // non-null.
        if (!zuoLuo.Equals(MaxLevelZuoLuo) && FaLaoHuHang.JieFaLaoZheng(zuoLuo.MeiLi) >= FaLaoHuHang.JieFaLaoZheng(MaxLevelZuoLuo.MeiLi))
        {
            MaxLevelZuoLuo = zuoLuo;
        }
        // The id is saved in JiaFaLao form, and GetDefaultZuoLuo decodes it with JieFaLaoZheng.
        dataService.SetDefaultZuoLuo(FaLaoHuHang.JiaFaLao(zuoLuo.UniqueIdInt));
    }

    public ZuoLuoData GetMoRenZuoLuo()
    {
        var data = GetZuoLuoData(FaLaoHuHang.JieFaLaoZheng(MoRenZuoLuoId));
        if (data != null)
        {
            return data;
        }
        // Falls back to id 0, which still returns null if 0 is not in the config.
        return GetZuoLuoData(0);
    }

    public ZuoLuoData GetRandomZuoLuo()
    {
        List<ZuoLuoData> zuoLuoDatasOnUiView = GetZuoLuoDatas();
        // Unity's integer Random.Range excludes the upper bound, so the index is in 0..Count-1. An
        // empty list gives 0, and the indexing then throws.
        int randomIndex = UnityEngine.Random.Range(0, zuoLuoDatasOnUiView.Count);
        return zuoLuoDatasOnUiView[randomIndex];
    }

    public void SetMaxLevelZuoLuoToDefault()
    {
        // Passing MaxLevelZuoLuo itself makes the promotion check in SetDefaultZuoLuo a no-op, so
        // only the saved default changes.
        SetDefaultZuoLuo(GetOwnMaxLevelZuoLuo());
    }

    public void SetDefaultWeaponAndIsNotNew(ZuoLuoData zuoLuo)
    {
        SetDefaultZuoLuo(zuoLuo);
        SetZuoLuoIsNew(zuoLuo.UniqueIdInt, false);
    }

    public void SetDefaultWeaponAndIsNotNew(int zuoLuoId)
    {
        SetDefaultWeaponAndIsNotNew(GetZuoLuoData(zuoLuoId));
    }



    /// <summary>
    /// 设置是否拥有武器（不涉及试用）
    /// </summary>
    /// <returns></returns>
    public bool SetWpYou(int Xu, string Yong, bool isFlush = true)
    {
        // Unknown ids are logged and reported as no change.
        ZuoLuoData zuoLuoData = this.GetZuoLuoData(Xu);
        if (zuoLuoData == null)
        {
            UnityEngine.Debug.LogError("没有这个武器ID===" + Xu);
            return false;
        }
        // An identical encoded string means nothing changed, so prefs and aggregates are left
        // alone and false is returned.
        if (zuoLuoData.IsOwn == Yong)
        {
            return false;
        }
        // The new IsOwn is stored before the side effects run. RecheckMaxLevelZuoLuo relies on it,
        // because it must no longer see a lost record as owned.
        zuoLuoData.IsOwn = Yong;
        var state = FaLaoHuHang.JieFaLaoZi(Yong).Equals(zuoLuoData.UniqueId + "_8888");
        bool needChangeMaxLevel = false;
        dataService.SetWuqYouInfoInPfs(Xu, Yong, isFlush);
        // On gain, the trial is cleared first. SetMaoTaiShi resets the buff when the trial state
        // changes, and SetWeaponGetFunc right after it reapplies the buff for ownership.
        if (state)
        {
            //拥有后，试用状态就应该修改为不能试用
            this.SetMaoTaiShi(Xu, FaLaoHuHang.JiaFaLao(0));
            //拥有这个武器可以加的buff（技能、大招）
            this.SetWeaponGetFunc(zuoLuoData);
            //此处额外处理下武器计数统计
            this.AddOwnZuoLuoCount(zuoLuoData.PinJie, 1);
            // A newly owned record above the current maximum level becomes MaxLevelZuoLuo and the
            // SuoLong records copy its level. For example, a level 12 record against a maximum of
            // 10 returns true.
            var curLv = FaLaoHuHang.JieFaLaoZheng(zuoLuoData.MeiLi);
            var maxLv = FaLaoHuHang.JieFaLaoZheng(GetOwnMaxLevelZuoLuo().MeiLi);
            if(curLv > maxLv)
            {
                //获得等级更高的武器后，切换变身为该武器
                this.RefreshSuoLongLevel(zuoLuoData);
                MaxLevelZuoLuo = zuoLuoData;

                needChangeMaxLevel = true;
            }

            // 能按攻击力增序计算到的当前总攻击力
            var oldFSJC = FaLaoHuHang.JieFaLaoZheng(TotalAtkWithoutSuoLong);
            // Adds the record's current level to the running total.
            TotalAtkWithoutSuoLong = FaLaoHuHang.JiaFaLao(oldFSJC + curLv);

            // CurOwnZuoLuoMaxPinJie only rises.
            if ((int)CurOwnZuoLuoMaxPinJie < (int)zuoLuoData.PinJie)
            {
                CurOwnZuoLuoMaxPinJie = zuoLuoData.PinJie;
            }

            // Records marked OnlyShowInOwn are left out of the UI list while unowned, so they join
            // it once owned. ZuoLuoDataJoinUiView ignores repeats, but the list is not re-sorted
            // here.
            if (zuoLuoData.OnlyShowInOwn)
            {
                ZuoLuoDataJoinUiView(zuoLuoData);
            }

            JinxServiceFactory.SharedJinxServiceFactory().GetJinxDailyTaskService().CheskIsUnlockDailyTaskWeapon();
            MonoSingleton<SGGameCenter>.ShareSingleTon.ReportProgress(AchievementType.OwnWeapon);
        }
        else
        {
            //失去武器后，需要
            //1. 修改武器加成属性
            //2. 若该武器为最高武器，刷新武器加成带来的加成值
            this.ResetEquipmentGetFunc(zuoLuoData);
            //此处减去武器计数统计
            this.AddOwnZuoLuoCount(zuoLuoData.PinJie, -1);

            // Losing the current maximum rescans the owned UI records and syncs the SuoLong
            // records to the new maximum.
            if (MaxLevelZuoLuo == zuoLuoData)
            {
                RecheckMaxLevelZuoLuo();
                RefreshSuoLongLevel(MaxLevelZuoLuo);
            }

            var curLv = FaLaoHuHang.JieFaLaoZheng(zuoLuoData.MeiLi);
            var maxLv = FaLaoHuHang.JieFaLaoZheng(GetOwnMaxLevelZuoLuo().MeiLi);
            // If the lost record's level still exceeds the rescanned maximum, the SuoLong records
            // take its level and it becomes MaxLevelZuoLuo again.
            if (curLv > maxLv)
            {
                //顶级武器切换
                foreach(var item in ZuoLuoDatasBySuoLong)
                {
                    item.MeiLi = zuoLuoData.MeiLi;
                    item.UIMeiLi = curLv;
                    dataService.SetWQJiInPfs(item.UniqueIdInt, zuoLuoData.MeiLi);
                }
                MaxLevelZuoLuo = zuoLuoData;
                needChangeMaxLevel = true;
            }
        }
        //总觉得直接加减有问题，算了还是每次刷新吧
        var curFen = FaLaoHuHang.JieFaLaoFu(zuoLuoData.FenShuJiaCheng);
        this.RefreshFSJC(zuoLuoData);
        float newFen = FaLaoHuHang.JieFaLaoFu(zuoLuoData.FenShuJiaCheng) - curFen;
        float oldSumFen = FaLaoHuHang.JieFaLaoFu(AllZuoLuoFSJC);
        AllZuoLuoFSJC = FaLaoHuHang.JiaFaLao(oldSumFen + newFen);
        // True only when a level comparison moved MaxLevelZuoLuo.
        return needChangeMaxLevel;
    }

    public void SortZuoLuoList()
    {
        // Sorts in place with ZuoLuoDataComparer. The tie-breaking in RecheckMaxLevelZuoLuo
        // depends on this order.
        ZuoLuoDatasOnUiView.Sort(new ZuoLuoDataComparer());
    }
    /// <summary>
    /// 是否已经升到本局游戏中可以升的最大等级
    /// </summary>
    /// <returns></returns>
    public bool IsMaxLevel()
    {
        // ZuoLuoCanUpMaxLevel is the highest TopLevel across all config entries. For example, with
        // 30 there and an owned maximum of 30, this gives true.
        return ZuoLuoCanUpMaxLevel <= FaLaoHuHang.JieFaLaoZheng(GetOwnMaxLevelZuoLuo().MeiLi);
    }

    public void JianNanChun()
    {
    }
    /// <summary>
    /// 设置是否试用武器
    /// </summary>
    public void SetMaoTaiShi(int Bian, string Yong)
    {
        ZuoLuoData zuoLuoData = this.GetZuoLuoData(Bian);
        // Same no-op rule as SetWpYou: an identical encoded string changes nothing. An unknown id
        // throws here.
        if (zuoLuoData.IsTry == Yong)
        {
            return;
        }
        zuoLuoData.IsTry = Yong;
        // Saved with flush before the buff changes. A matching trial value applies the buff; any
        // other value removes it.
        dataService.SeWuqShiIPfs(Bian, Yong, true);
        if (FaLaoHuHang.JieFaLaoZi(zuoLuoData.IsTry).Equals(zuoLuoData.UniqueId + "_7777"))
        {
            this.SetWeaponGetFunc(zuoLuoData);
        }
        else
        {
            this.ResetEquipmentGetFunc(zuoLuoData);

        }
    }

    public void SetWqSuoL(int zuoLuoId, string You, string Test)
    {
        this.SetWqSuoL(this.GetZuoLuoData(zuoLuoId), You, Test);
    }

    public void SetWqSuoL(ZuoLuoData data, string You, string Test)
    {
        bool canAdd = true;
        // If decoding fails, the callback reports it through ShowYouCHEATme and clears canAdd, and
        // the method then changes nothing.
        int num = GanSiNiGeSB.DecrypToInt(You, delegate
        {
            GameGate.sharedInstance.ShowYouCHEATme("xiuGaiWuqiowner===" + You);
            canAdd = false;
        });
        if (canAdd)
        {
            bool IsSuoL = false;
            // Only a decoded value of 9999 turns SuoLong on; any other value turns it off.
            if (num == 9999)
            {
                IsSuoL = true;
            }
            // No change in state means no prefs write and no level or score update.
            if (data.SuoLong == IsSuoL)
            {
                return;
            }
            // The prefs write and the SuoLong list update come before the level change, so the
            // list matches the flag that is set next.
            dataService.SetWeaponHuanHuaInfoInPrefs(data.UniqueIdInt, IsSuoL, true);
            this.JiaRuHuanHuaLieBiao(data, IsSuoL);
            data.SuoLong = IsSuoL;

            // Entering SuoLong takes MaxLevelZuoLuo's level. Leaving it restores the level from
            // prefs through GetZuoLuoMeiLiInPref, which may return -1 after a failed check.
            var meiLi = IsSuoL ? GetOwnMaxLevelZuoLuo().MeiLi : FaLaoHuHang.JiaFaLao(GetZuoLuoMeiLiInPref(data.UniqueIdInt));
            var uiMeili = FaLaoHuHang.JieFaLaoZheng(meiLi);
            //更新等级
            data.MeiLi = meiLi;
            data.UIMeiLi = uiMeili;
            data.MeiLiConfig = configService.GetMeiLiInfo(meiLi);
            data.GuiChe = data.MeiLiConfig.GuiChe;
            data.UIGuiChe = data.MeiLiConfig.UIGuiChe;

            //先刷新武器的加成
            var curFen = FaLaoHuHang.JieFaLaoFu(data.FenShuJiaCheng);

            // The new level changes the FSJC, so the difference is added to AllZuoLuoFSJC the same
            // way SetWpYou does it.
            RefreshFSJC(data);//刷新战力相关
            float fsjc = FaLaoHuHang.JieFaLaoFu(data.FenShuJiaCheng) - curFen;
            float oldSumFen = FaLaoHuHang.JieFaLaoFu(AllZuoLuoFSJC);
            AllZuoLuoFSJC = FaLaoHuHang.JiaFaLao(oldSumFen + fsjc);
        }
    }

    void JiaRuHuanHuaLieBiao(ZuoLuoData zuo, bool add = true)
    {
        if (ZuoLuoDatasBySuoLong == null)
        {
            InitZuoLuoData();
        }
        if (add)
        {
            // Adding skips records already present. Removing a record that is absent does nothing.
            if (!ZuoLuoDatasBySuoLong.Contains(zuo))
            {
                ZuoLuoDatasBySuoLong.Add(zuo);
            }
        }
        else
        {
            ZuoLuoDatasBySuoLong.Remove(zuo);
        }
    }


    public int GetZuoLuoMeiLiInPref(int weaponId)
    {
        // A negative stored level is returned unchanged without any check.
        var level = dataService.GetWeaponLevelInPrefs( weaponId);
        if (level >= 0)
        {
            int verifyNum = dataService.GetWQJiYanZheng(weaponId);
            // With no check value yet, the current level becomes the check value.
            if (verifyNum < 0)
            {
                dataService.SetWQJiYanZheng(weaponId, level, true);
            }
            else if (level > verifyNum)
            {
                Debug.Log("作弊了,修改等级：" + weaponId);
                FlurryStatisticsGame.RewriteWeaponLevel(weaponId, level, verifyNum);
                // Direct indexing throws for an id missing from the dictionary.
                ZuoLuoData weaponById = ZuoLuoDatasByZuoLuoId[weaponId];
                dataService.SetWQJiInPfs(weaponId, weaponById.ChuShiMeiLi, true);
                GameGate.sharedInstance.ShowYouCHEATme("XiuWeaponLevel");
                level = -1;
            }
        }
        return level;
    }

    public void RestWeaponLevel(int weaponId, string Test)
    {
        // Any Test value other than the exact literal returns without changes.
        if (Test != "tuolaji")
        {
            return;
        }
        var data = this.GetZuoLuoData(weaponId);
        var curpreviewLv = FaLaoHuHang.JieFaLaoZheng(data.ChuShiMeiLi);//预览敌人等级
        var bagLv = FaLaoHuHang.JieFaLaoZheng(data.MeiLi);//玩家背包武器等级

        var maxWqLv = FaLaoHuHang.JieFaLaoZheng(data.ZuiDaMeiLi);

        // Sets the level back to ChuShiMeiLi and saves it with flush.
        data.MeiLi = data.ChuShiMeiLi;
        data.UIMeiLi = curpreviewLv;
        data.MeiLiConfig = configService.GetMeiLiInfo(data.ChuShiMeiLi);
        data.GuiChe = data.MeiLiConfig.GuiChe;
        data.UIGuiChe = data.MeiLiConfig.UIGuiChe;
        dataService.SetWQJiInPfs(data.UniqueIdInt, data.ChuShiMeiLi, true);
        var oldFSJC = FaLaoHuHang.JieFaLaoZheng(TotalAtkWithoutSuoLong);
        //取武器的当前等级与 “预览敌人等级100级和武器原始等级最大值”的间值
        var NewFSJC = Mathfx.Interval(curpreviewLv, maxWqLv, bagLv) - curpreviewLv;
        TotalAtkWithoutSuoLong = FaLaoHuHang.JiaFaLao(oldFSJC - NewFSJC);

        var curFen = FaLaoHuHang.JieFaLaoFu(data.FenShuJiaCheng);
        // The score is refreshed before the maximum is rescanned, because RecheckMaxLevelZuoLuo
        // does not touch FSJC.
        this.RefreshFSJC(data);
        float newFen = FaLaoHuHang.JieFaLaoFu(data.FenShuJiaCheng) - curFen;
        float oldSumFen = FaLaoHuHang.JieFaLaoFu(AllZuoLuoFSJC);
        AllZuoLuoFSJC = FaLaoHuHang.JiaFaLao(oldSumFen + newFen);

        // If this record was the maximum, the owned records are rescanned and the SuoLong records
        // take the new maximum's level.
        if (MaxLevelZuoLuo == data)
        {
            RecheckMaxLevelZuoLuo();
            RefreshSuoLongLevel(MaxLevelZuoLuo);
        }
    }

    public bool SetWpdengi(ZuoLuoData data, string Test)
    {
        // Like RestWeaponLevel, this only acts when Test equals the exact literal.
        if (Test != "tuolaji")
        {
            return false;
        }
        else
        {
            bool Juedingdengi = false;
            var newLv = FaLaoHuHang.JieFaLaoZheng(data.MeiLi) + 1;
            var newLvStr = FaLaoHuHang.JiaFaLao(newLv);
            // The maximum level is read before the record changes. That way, upgrading the current
            // maximum record still compares its new level with its old one and returns true.
            var maxWqLv = FaLaoHuHang.JieFaLaoZheng(this.GetOwnMaxLevelZuoLuo().MeiLi);
            data.MeiLi = newLvStr;
            data.UIMeiLi = newLv;
            // Moves to the Next entry of the current level config, which must exist for the new
            // level.
            data.MeiLiConfig = data.MeiLiConfig.Next;
            data.GuiChe = data.MeiLiConfig.GuiChe;
            data.UIGuiChe = data.MeiLiConfig.UIGuiChe;
            dataService.SetWQJiInPfs(data.UniqueIdInt, newLvStr, true);
            float curFen = FaLaoHuHang.JieFaLaoFu(data.FenShuJiaCheng);
            // Adds only the new level's FSJC instead of calling RefreshFSJC. For example, 0.3 plus
            // a next value of 0.4 gives 0.7; UITopFenShuJiaCheng is left unchanged.
            float newFen = FaLaoHuHang.JieFaLaoFu(data.MeiLiConfig.FSJC);
            
            data.FenShuJiaCheng = FaLaoHuHang.JiaFaLao(curFen + newFen);
            data.UIFenShuJiaCheng = curFen + newFen;
            float totalFen = FaLaoHuHang.JieFaLaoFu(AllZuoLuoFSJC);
            AllZuoLuoFSJC = FaLaoHuHang.JiaFaLao(totalFen + newFen);

            var oldFSJC = FaLaoHuHang.JieFaLaoZheng(TotalAtkWithoutSuoLong);
            // The running total rises by exactly one level per upgrade.
            oldFSJC++;
            TotalAtkWithoutSuoLong = FaLaoHuHang.JiaFaLao(oldFSJC);
            if (newLv > maxWqLv)
            {
                // For example, upgrading from 10 to 11 while the maximum is 10 syncs the SuoLong
                // records to 11 and returns true.
                RefreshSuoLongLevel(data);
                MaxLevelZuoLuo = data;
                Juedingdengi = true;
            }
            return Juedingdengi;
        }
    }

    void RefreshSuoLongLevel(ZuoLuoData data)
    {
        // Copies the level, its config and GuiChe onto every SuoLong record and saves each one
        // with flush. Their FSJC is not refreshed here.
        foreach (var item in ZuoLuoDatasBySuoLong)
        {
            item.MeiLi = data.MeiLi;
            item.UIMeiLi = data.UIMeiLi;
            item.MeiLiConfig = data.MeiLiConfig;
            item.GuiChe = data.GuiChe;
            item.UIGuiChe = data.UIGuiChe;
            dataService.SetWQJiInPfs(item.UniqueIdInt, data.MeiLi, true);
        }
    }

    string GetZuoLuoXXDJ(int BianHao)
    {
        return FaLaoHuHang.JiaFaLao(0);
    }

    public void SetZuoLuoXXDJ(int BianHao, string dj)
    {
    }
    /// <summary>
    /// 是否有新获得的武器
    /// </summary>
    public bool HaveNewZuoLuo
    {
        get
        {
            // Safe before init: a null set reads as no new records.
            return NewZuoLuoList != null && NewZuoLuoList.Count > 0;
        }
    }

    /// <summary>
    /// 武器是否新拥有
    /// </summary>
    public bool GetZuoLuoIsNew(int weaponId)
    {
        // Throws if InitZuoLuoData has not created the set.
        return NewZuoLuoList.Contains(weaponId);
    }

    /// <summary>
    /// 设置武器是否为新拥有
    /// </summary>
    public void SetZuoLuoIsNew(int weaponId, bool isNew, bool isFlush = true)
    {
        // The HashSet ignores repeated adds and removes of missing ids. The prefs write happens
        // either way.
        if (isNew)
        {
            NewZuoLuoList.Add(weaponId);
        }
        else
        {
            NewZuoLuoList.Remove(weaponId);
        }
        dataService.SetZuoLuoIsNewInPrefs(weaponId, isNew, isFlush);
    }

    /// <summary>
    /// 设置默认炮导光
    /// </summary>
    /// <param name="name"></param>
    public void SetDefaultBaiDaoGuang(string name)
    {
        dataService.SetDefaultBaiDaoGuang(name);
    }

    /// <summary>
    /// 获取默认炮导光
    /// </summary>
    /// <returns></returns>
    public string GetDefaultBaiDaoGuang()
    {
        return dataService.GetDefaultBaiDaoGuang();
    }

    public List<int> ClearAllNew()
    {
        List<int> newWpList;
        if (NewZuoLuoList == null || NewZuoLuoList.Count <= 0)
        {
            newWpList = new List<int>();
        }
        else
        {
            // The ids are copied first because SetZuoLuoIsNew removes from the set being walked.
            // Only the last call flushes, so 3 ids give flush values false, false, true.
            newWpList = NewZuoLuoList.ToList((x) => x);
            for (int i = 0; i < newWpList.Count; i++)
            {
                SetZuoLuoIsNew(newWpList[i], false, (i == newWpList.Count - 1));
            }
        }

        // Returns the cleared ids, or an empty list when there were none.
        return newWpList;
    }

    public ZuoLuoDaoGuangConfig GetDaoGuangConfig(string configId)
    {
        return configService.GetDaoGuangConfig(configId);
    }

    public List<ZuoLuoDaoGuangConfig> GetDaoGuangConfigList()
    {
        return configService.GetDaoGuangConfigList();
    }

    public ZuoLuoDaoGuangConfig GetMoRenDaoGuang(ItemPinJie pinJie)
    {
        return configService.GetMoRenDaoGuang(pinJie);
    }

    public string GetIsOwnDaoGuang(string daoGuangIdMi)
    {
        // The key is passed through as given. InitZuoLuoData builds it with JiaFaLao from the user
        // id followed by the DaoGuangId.
        return dataService.GetIsOwnDaoGuang(daoGuangIdMi);
    }

    public void SetIsOwnDaoGuang(string daoGuangIdMi, string isOwnMi)
    {
        dataService.SetIsOwnDaoGuang(daoGuangIdMi, isOwnMi);
    }

    public string GetCurEquipDaoGuang(int characterId = 0)
    {
        return "";
    }

    public void SetCurEquipDaoGuang(string daoGuangIdMi, int characterId = 0)
    {
    }

    public bool GetIsNewDaoGuang(string daoGuangId)
    {
        return dataService.GetIsNewDaoGuang(daoGuangId);
    }

    public void SetIsNewDaoGuang(string daoGuangId, bool isNew)
    {
        dataService.SetIsNewDaoGuang(daoGuangId, isNew);
    }



    /// <summary>
    /// 初始化武器数据，主要是用于本地化武器数据，即试用武器，配置表武器对应的等级通过上次保存获得编辑
    /// </summary>
    void InitZuoLuoData()
    {
        // A user id is needed because the DaoGuang ownership keys built below embed it. An empty
        // id or "-1" logs an error and leaves every collection as it was.
        string uderID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(uderID) || "-1".Equals(uderID))
        {
            Debug.LogError($@"代码错误UDERID为空无法加密");
            return;
        }
        // These collections are rebuilt on each run, while the UI list and UI lists by PinJie are
        // only created if missing.
        ZuoLuoDatasByZuoLuoId = new Dictionary<int, ZuoLuoData>();
        ZuoLuoDatasBySuoLong = new List<ZuoLuoData>();
        DailyCoffeZuoLuoDatas = new Dictionary<int, ZuoLuoData>();
        ZuoLuoChuShiMeiLiByPinJie = new Dictionary<ItemPinJie, int>();
        NewZuoLuoList = new HashSet<int>();
        ZuoLuoConfig config;
        float allFSJC = 0;
        ZuoLuoData data;
        bool isOwn = false;
        int StartLevel;
        int TopLevel;
        int levelInPrefs;

        // 记录所有启动时已拥有的武器的总攻击力，用于替身能按攻击力增序计算到的当前总攻击力
        int ownWeaponTotalAtk = 0;

        void InnerZuoLuoDataJoinUiView()
        {
            ZuoLuoDataJoinUiView(data);
            // The new flag survives only for owned records. For unowned records it is cleared in
            // prefs.
            if (dataService.GetZuoLuoIsNewInPrefs(data.UniqueIdInt))
            {
                if (isOwn)
                {
                    NewZuoLuoList.Add(data.UniqueIdInt);
                }
                else
                {
                    dataService.SetZuoLuoIsNewInPrefs(data.UniqueIdInt, false, true);
                }
            }

            if (isOwn)
            {
                // 人上人里面的武器等级都以23为封顶；if (当前武器的图鉴记录等级 < 自身等级记录的武器等级 and  小于该武器最高可升的等级)
                int level = Mathfx.Interval(StartLevel, TopLevel, levelInPrefs);

                ownWeaponTotalAtk = ownWeaponTotalAtk + level;
            }
        }

        // The first launch is detected by the K_ZL_ODGC key being absent. That key is written at
        // the end of this method, so only the first successful run sees true.
        bool isFirstLaunch = !SunnyPlayerPrefs.HasKey(GMKeys.K_ZL_ODGC);

        var zuoLuoConfigs = configService.GetZuoLuoConfigs();
        for (int i = 0; i < zuoLuoConfigs.Count; i++)
        {
            config = zuoLuoConfigs[i];
            StartLevel = FaLaoHuHang.JieFaLaoZheng(config.ChuShiMeiLi);
            TopLevel = FaLaoHuHang.JieFaLaoZheng(config.ZuiDaMeiLi);

            data = new ZuoLuoData(config);

            data.UIHeChengSuiPianCost = FaLaoHuHang.JieFaLaoZheng(config.HeChengSuiPianCost);
            data.UIReturnXinPian = FaLaoHuHang.JieFaLaoZheng(config.ReturnXinPian);
            data.UIChuShiMeiLi = StartLevel;
            data.UITopMeiLi = TopLevel;
            // Records with no known locate get null.
            if (JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().TryGetWeaponLocate(config.UniqueIdInt, out WeaponLocate weaponLocate))
            {
                data.Locate = weaponLocate;
            }
            else
            {
                data.Locate = null;
            }
            data.IsOwn = dataService.GetWeaponOwnInfoInPrefs(data.UniqueIdInt, false);
            isOwn = FaLaoHuHang.JieFaLaoZi(data.IsOwn).Equals(data.UniqueId + "_8888");
            // Owned records get a fixed IsTry value instead of their stored trial value, and IsTry
            // is then tested against the trial suffix.
            if (isOwn)
            {
                data.IsTry = FaLaoHuHang.JiaFaLao(6354);
            }
            else
            {
                data.IsTry = dataService.GetWeaponTryInfoInPrefs(data.UniqueIdInt);
            }

            bool IsTry = FaLaoHuHang.JieFaLaoZi(data.IsTry).Equals(data.UniqueId + "_7777");
            // Owned and trial records both get the buff.
            if (isOwn || IsTry)
            {
                SetWeaponGetFunc(data);
            }
            levelInPrefs = dataService.GetWeaponLevelInPrefs(data.UniqueIdInt);
            // The prefs level is used only for owned records above StartLevel. For example, with
            // StartLevel 5 and a prefs level of 8, an owned record gets 8 and an unowned one gets
            // 5.
            if (isOwn && levelInPrefs > StartLevel)
            {
                data.UIMeiLi = levelInPrefs;
                data.MeiLi = FaLaoHuHang.JiaFaLao(levelInPrefs);
            }
            else
            {
                data.UIMeiLi = StartLevel;
                data.MeiLi = data.ChuShiMeiLi;
            }

            data.MeiLiConfig = configService.GetMeiLiInfo(data.MeiLi);
            data.GuiChe = data.MeiLiConfig.GuiChe;
            data.UIGuiChe = data.MeiLiConfig.UIGuiChe;

            // A record is SuoLong if prefs say so or its level is above TopLevel.
            data.SuoLong = dataService.GetWeaponHuanHuaInfoInPrefs(data.UniqueIdInt) || FaLaoHuHang.JieFaLaoZheng(data.MeiLi) > TopLevel;


            // Owned records are always shown. Unowned ones are shown unless marked OnlyShowInOwn
            // or HideInGreen.
            if (isOwn || (!data.OnlyShowInOwn && !data.HideInGreen))
            {
                InnerZuoLuoDataJoinUiView();
                if (config.UnlockConfig.UnlockType == ItemUnlockType.Coin || config.UnlockConfig.UnlockType == ItemUnlockType.Diamond)
                {
                    // Keeps the highest StartLevel for each PinJie.
                    if (ZuoLuoChuShiMeiLiByPinJie.ContainsKey(data.PinJie))
                    {
                        if (ZuoLuoChuShiMeiLiByPinJie[data.PinJie] < StartLevel)
                        {
                            ZuoLuoChuShiMeiLiByPinJie[data.PinJie] = StartLevel;
                        }
                    }
                    else
                    {
                        ZuoLuoChuShiMeiLiByPinJie.Add(data.PinJie, StartLevel);
                    }
                }

                if (isOwn)
                {
                    if (data.SuoLong)
                    {
                        ZuoLuoDatasBySuoLong.Add(data);
                    }

                    //武器数量统计
                    AddOwnZuoLuoCount(data.PinJie, 1);

                    //最高武器
                    if (MaxLevelZuoLuo == null || data.UIMeiLi > MaxLevelZuoLuo.UIMeiLi)
                    {
                        // The owned record with the strictly greatest UIMeiLi wins, so ties keep
                        // the first in config order.
                        MaxLevelZuoLuo = data;
                    }

                    if ((int)CurOwnZuoLuoMaxPinJie < (int)data.PinJie)
                    {
                        CurOwnZuoLuoMaxPinJie = data.PinJie;
                    }
                }

                // While no owned record has been seen, a shown MoRenZuoLuoId record stands in as
                // MaxLevelZuoLuo. An owned record with a greater UIMeiLi replaces it later.
                if (MaxLevelZuoLuo == null && data.UniqueIdInt == FaLaoHuHang.JieFaLaoZheng(MoRenZuoLuoId))
                {
                    MaxLevelZuoLuo = data;
                }
            }
            if (data.UnlockConfig.UnlockType == ItemUnlockType.DailyCoffe)
            {
                DailyCoffeZuoLuoDatas.Add(data.UniqueIdInt, data);
            }
            // Every config entry lands here, shown or not.
            ZuoLuoDatasByZuoLuoId.Add(config.UniqueIdInt, data);

            //应该比第一次从预设中读取的值要高，方便版本更新时候的显示
            dataService.SetWQJiInPfs(data.UniqueIdInt, data.MeiLi, canflush: false);

            //ZuoLuo Info 中的YouQianren会投射成为掉落物
            //如果本地存储和预设不一致的话是会出错的。
            dataService.SetWuqYouInfoInPfs(data.UniqueIdInt, data.IsOwn,false);
            // Level, ownership and trial state are written back for every record, with flushing
            // turned off for each write.
            dataService.SeWuqShiIPfs(data.UniqueIdInt, data.IsTry, false);
            RefreshFSJC(data);
            // The per-record FSJC values are summed and assigned once after the loop, so the
            // setter hashes the total only once.
            allFSJC += FaLaoHuHang.JieFaLaoFu(data.FenShuJiaCheng);

            // A UIAudio value of "0" registers no audio.
            if (data.UIAudio != "0")
            {
                JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().AddWeaponAudio(data.UIAudio);

            }
            // Takes the highest TopLevel across every config entry, including hidden ones.
            if (ZuoLuoCanUpMaxLevel < TopLevel)
            {
                ZuoLuoCanUpMaxLevel = TopLevel;
            }
            if (isFirstLaunch)
            {
                if (isOwn && !data.DaoGuangConfig.DaoGuangId.StartsWith("DaoGuang_Default"))
                {
                    // The key is built from the user id followed by the DaoGuangId, and the value
                    // from the DaoGuangId followed by the user id, both through JiaFaLao.
                    string isOwnKeyMi = FaLaoHuHang.JiaFaLao($"{uderID}{data.DaoGuangConfig.DaoGuangId}");
                    //初始化都拥有炮导光
                    string isOwnMi = FaLaoHuHang.JiaFaLao($"{data.DaoGuangConfig.DaoGuangId}{uderID}");
                    dataService.SetIsOwnDaoGuang(isOwnKeyMi, isOwnMi);
                }
            }
        }

        //对武器配置按照稀有度进行从小到大排序
        SortZuoLuoList();
        AllZuoLuoFSJC = FaLaoHuHang.JiaFaLao(allFSJC);
        TotalAtkWithoutSuoLong = FaLaoHuHang.JiaFaLao(ownWeaponTotalAtk);
        //第一次从预设中读取的值经，应该是最低的，需要修正成玩家拥有的武器的最高的等级
        string maxLevelMi = GetOwnMaxLevelZuoLuo().MeiLi;
        // This needs MaxLevelZuoLuo to be set. SuoLong records below it are raised; for example, a
        // maximum of 14 lifts a level 9 SuoLong record to 14 and saves it.
        int maxLv = FaLaoHuHang.JieFaLaoZheng(maxLevelMi);
        for (int i = 0; i < ZuoLuoDatasBySuoLong.Count; i++)
        {
            data = ZuoLuoDatasBySuoLong[i];
            int curLv = FaLaoHuHang.JieFaLaoZheng(data.MeiLi);
            if (curLv < maxLv)
            {
                data.MeiLi = maxLevelMi;
                data.UIMeiLi = maxLv;
                data.MeiLiConfig = configService.GetMeiLiInfo(maxLevelMi);
                data.GuiChe = data.MeiLiConfig.GuiChe;
                data.UIGuiChe = data.MeiLiConfig.UIGuiChe;
                dataService.SetWQJiInPfs(data.UniqueIdInt, data.MeiLi);
            }
        }

        //重刷一次数据校验
        SunnyPlayerPrefs.SetString(GMKeys.K_SREY, FaLaoHuHang.JiaFaLao(RandomEx.ForLoopNext(0, 7777)), true);
        // Writing K_ZL_ODGC marks later runs as not the first launch.
        SunnyPlayerPrefs.SetString(GMKeys.K_ZL_ODGC, FaLaoHuHang.JiaFaLao(RandomEx.ForLoopNext(0, 7777)), true);
    }

    /// <summary>
    /// 将武器添加进UI呈现列表
    /// </summary>
    /// <param name="data"></param>
    void ZuoLuoDataJoinUiView(ZuoLuoData data)
    {
        if (ZuoLuoDatasOnUiView == null)
        {
            ZuoLuoDatasOnUiView = new List<ZuoLuoData>();
        }
        // Value2 counts a record only the first time it enters the UI list.
        if (!ZuoLuoDatasOnUiView.Contains(data))
        {
            ZuoLuoDatasOnUiView.Add(data);
            mTotalZuoLuoCount.Value2++;
        }

        if (ZuoLuoDatasOnUiViewByPinJie == null)
        {
            ZuoLuoDatasOnUiViewByPinJie = new Dictionary<ItemPinJie, List<ZuoLuoData>>();
        }
        if (!ZuoLuoDatasOnUiViewByPinJie.TryGetValue(data.PinJie, out List<ZuoLuoData> datasListByPinJie))
        {
            datasListByPinJie = new List<ZuoLuoData>();
            ZuoLuoDatasOnUiViewByPinJie.Add(data.PinJie, datasListByPinJie);
        }

        // The grouped lists are created per PinJie on demand and skip records already present.
        if (!datasListByPinJie.Contains(data))
        {
            datasListByPinJie.Add(data);
        }
    }

    #region Bind Data

    /// <summary>
    /// Value1 counts owned records across the five counted grades. Value2 counts records in the UI
    /// list. Being static, the values are shared by all instances.
    /// </summary>
    static BindablePropertyTwoValue<int, int> mTotalZuoLuoCount = new BindablePropertyTwoValue<int, int>(true, 0, 0);

    void InitBindData()
    {
        // Reset before InitZuoLuoData adds to both values.
        mTotalZuoLuoCount.Value1 = 0;
        mTotalZuoLuoCount.Value2 = 0;
    }

    public static void RegisterTotalZuoLuoCountEvent(BindablePropertyValueChangeDelegate<int, int>.CallBack callback, int invokeTimes = -1, bool invokeOnAdded = true)
    {
        mTotalZuoLuoCount.AddEvent(callback, invokeTimes, invokeOnAdded);
    }

    public static void UnregisterTotalZuoLuoCountEvent(BindablePropertyValueChangeDelegate<int, int>.CallBack callback)
    {
        mTotalZuoLuoCount.RemoveEvent(callback);
    }

    #endregion

    #region 计数统计
    public int SuoLongCount
    {
        get
        {
            // Throws before InitZuoLuoData has created the list.
            return ZuoLuoDatasBySuoLong.Count;
        }
    }

    string OwnCCount;

    private void AddOwnCCount(int add)
    {
        // Decodes, adds and re-encodes the count. A negative add from SetWpYou's loss branch
        // lowers it, and Value1 moves by the same amount.
        int count = FaLaoHuHang.JieFaLaoZheng(OwnCCount);
        count += add;
        OwnCCount = FaLaoHuHang.JiaFaLao(count);

        mTotalZuoLuoCount.Value1 += add;
    }

    string OwnBCount;

    private void AddOwnBCount(int add)
    {
        int count = FaLaoHuHang.JieFaLaoZheng(OwnBCount);
        count += add;
        OwnBCount = FaLaoHuHang.JiaFaLao(count);

        mTotalZuoLuoCount.Value1 += add;
    }

    string OwnACount;

    private void AddOwnACount(int add)
    {
        int count = FaLaoHuHang.JieFaLaoZheng(OwnACount);
        count += add;
        OwnACount = FaLaoHuHang.JiaFaLao(count);

        mTotalZuoLuoCount.Value1 += add;
    }

    string OwnSCount;

    private void AddOwnSCount(int add)
    {
        int count = FaLaoHuHang.JieFaLaoZheng(OwnSCount);
        count += add;
        OwnSCount = FaLaoHuHang.JiaFaLao(count);

        mTotalZuoLuoCount.Value1 += add;
    }

    string OwnSSCount;

    private void AddOwnSSCount(int add)
    {
        int count = FaLaoHuHang.JieFaLaoZheng(OwnSSCount);
        count += add;
        OwnSSCount = FaLaoHuHang.JiaFaLao(count);

        mTotalZuoLuoCount.Value1 += add;
    }

    public string GetOwnWeaponCount(ItemPinJie pinJie)
    {
        string ownCount;
        switch (pinJie)
        {
            case ItemPinJie.C:
                ownCount = OwnCCount;
                break;
            case ItemPinJie.B:
                ownCount = OwnBCount;
                break;
            case ItemPinJie.A:
                ownCount = OwnACount;
                break;
            case ItemPinJie.S:
                ownCount = OwnSCount;
                break;
            case ItemPinJie.SS:
                ownCount = OwnSSCount;
                break;
            // SSS is never counted by AddOwnZuoLuoCount, so it always reports zero, as any
            // unlisted grade does.
            case ItemPinJie.SSS:
                ownCount = FaLaoHuHang.JiaFaLao(0);
                break;
            default:
                ownCount = FaLaoHuHang.JiaFaLao(0);
                break;
        }
        return ownCount;
    }

    public string GetOwnAllWeaponCount()
    {
        int cCount = FaLaoHuHang.JieFaLaoZheng(GetOwnWeaponCount(ItemPinJie.C));
        int bCount = FaLaoHuHang.JieFaLaoZheng(GetOwnWeaponCount(ItemPinJie.B));
        int aCount = FaLaoHuHang.JieFaLaoZheng(GetOwnWeaponCount(ItemPinJie.A));
        int sCount = FaLaoHuHang.JieFaLaoZheng(GetOwnWeaponCount(ItemPinJie.S));
        int ssCount = FaLaoHuHang.JieFaLaoZheng(GetOwnWeaponCount(ItemPinJie.SS));
        // Sums only the five counted grades.
        return FaLaoHuHang.JiaFaLao(cCount + bCount + aCount + sCount + ssCount);
    }

    private void AddOwnZuoLuoCount(ItemPinJie pinJie, int add)
    {
        // A PinJie with no case, including SSS, changes neither the grade counters nor Value1.
        switch (pinJie)
        {
            case ItemPinJie.C:
                AddOwnCCount(add);
                break;
            case ItemPinJie.B:
                AddOwnBCount(add);
                break;
            case ItemPinJie.A:
                AddOwnACount(add);
                break;
            case ItemPinJie.S:
                AddOwnSCount(add);
                break;
            case ItemPinJie.SS:
                AddOwnSSCount(add);
                break;
        }
    }

    #endregion
}
