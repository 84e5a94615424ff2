/*
 * Tracks a player's progress through each module's step-by-step guide. Each module maps to one
 * persisted key holding an integer step, read and written through SunnyPlayerPrefs. A table loaded
 * once from the download server ("ElmeTiaInfo") lists each module's steps; lookups by step number
 * or step name search that table. A module counts as finished when its stored step reaches the
 * number of table rows for that module. Most methods return early when isOpenNewXiaoBai is false,
 * and the table is loaded on the first lookup that needs it.
 */
using System.Collections.Generic;
using BrireRel;
using UnityEngine;
using PreviewLabs;
using System;

public static class ElmeTiaNeiHan
{
    /// <summary>
    /// Each field holds the persisted key for one module, and GetKeyValueByModule is the only place
    /// that maps modules to them. All of them come from GMKeys except GuideHuoWen, which is a
    /// literal.
    /// </summary>
    private static string GuideDailyCoffee = GMKeys.K_G_DC;
    private static string GuideSuperBox = GMKeys.K_G_SB;
    private static string GuideEasyGift = GMKeys.K_G_EG;
    private static string GuideYuRenMarket = GMKeys.K_G_YM;
    private static string GuideEventMarket = GMKeys.K_G_EM;
    private static string GuideBattelPass = GMKeys.K_G_BP;
    private static string GuideFreecoin = GMKeys.K_G_FC;
    private static string GuideEventBattle = GMKeys.K_G_EB;
    private static string GuideLevelGift = GMKeys.K_G_LG;
    private static string GuideSuperBoxDuiHuan = GMKeys.K_G_SBD;
    private static string GuideBattelPassMission = GMKeys.K_G_BPM;
    private static string GuideEventMarketDuiHuan = GMKeys.K_G_EMD;
    private static string GuideSettingPage = GMKeys.K_G_SP;


    private static string GuideWeaponPage = GMKeys.K_G_WP;
    private static string GuideEquipmentPage = GMKeys.K_G_EP;
    private static string GuideDarkPage = GMKeys.K_G_DP;

    private static string GuideRolePage = GMKeys.K_G_RP;

    private static string GuideChoosFace = GMKeys.K_G_CF;

    private static string GuideLight = GMKeys.K_G_LP;

    private static string GuideTravel = GMKeys.K_G_TM;

    private static string GuideLightResult = GMKeys.K_G_LR;

    private static string GuideNewbieBattle = GMKeys.K_G_NB;

    private static string GuideHuoWen = "K_HW_JXB";


    private static string GuideNiLingBattle = GMKeys.K_NL_GB;
    private static string GuideNiLingBattleLast = GMKeys.K_NL_GB_L;


    private static string GuideNiLingQA = GMKeys.K_NL_QA;

    private static string GuideHolidayBoss = GMKeys.K_G_HB;

    private static string GuideHolidayBossRewardPage = GMKeys.K_G_HBRP;

    private static string GuideGongChang = GMKeys.K_G_GC;

    private static string GuideGongChangDuiHuan = GMKeys.K_G_GCDH;

    private static string GuideJinBiEvent = GMKeys.K_G_CB;

    private static string GuideJXDGGuide = GMKeys.K_JXDG_G;

    private static string GuideHuiZhang = GMKeys.K_G_HZ;

    private static string GuideGoodXiongBattle = GMKeys.K_BG_GX;

    private static string GuideDaBaBattle = GMKeys.K_BG_DB;

    private static string GuideGoodBadBuLangBattle = GMKeys.K_BG_GBX;

    private static string GuideWenHaoHeZiBattle = GMKeys.K_BG_WHHZ;
    private static string GuideWenHaoHeZiBattleNew = GMKeys.K_BG_WHHZ_N;

    private static string GuideXunBaoEvent = GMKeys.K_BG_XBE;

    private static string GuideHeiDong = GMKeys.K_G_HD;
    private static string GuideHeiDongDuiHuan = GMKeys.K_G_HDDH;
    private static string GuideHeiDongChouJiang = GMKeys.K_G_HDCJ;
    private static string GuideHeiDongEquip = GMKeys.K_G_HDE;

    private static string GuideWuSuoPuEvent = GMKeys.K_BG_WSPE;

    private static string GuideRedKuLouBattle = GMKeys.K_BG_RKLB;

    private static string GuideYiTong = GMKeys.K_G_YT;

    /// <summary>
    /// When false, the setters return without writing. The readers return 0 or null, except
    /// GetXiaoBaiAllWan, which returns true so that no guide is shown.
    /// </summary>
    public static bool isOpenNewXiaoBai = true;

    /// <summary>
    /// Maps each module to its step rows in table order. It stays null until IniteElmeTia runs, and
    /// after that it is never rebuilt.
    /// </summary>
    private static Dictionary<ElmeTiaXiaoBaiModule, List<XiaoBaiNeiHanInfo>> DicModuleXiaoBaiInfo;

    /// <summary>
    /// Returns the sentinel "None" for a module that has no case here, and logs it. Every caller
    /// compares against "None" before touching player prefs, so an unmapped module is never read or
    /// written.
    /// </summary>
    private static string GetKeyValueByModule(ElmeTiaXiaoBaiModule module)
    {
        string key = "None";
        switch (module)
        {
            case ElmeTiaXiaoBaiModule.DailyCoffee:
                key = GuideDailyCoffee;
                break;
            case ElmeTiaXiaoBaiModule.SuperBox:
                key = GuideSuperBox;
                break;
            case ElmeTiaXiaoBaiModule.EasyGift:
                key = GuideEasyGift;
                break;
            case ElmeTiaXiaoBaiModule.YuRenMarket:
                key = GuideYuRenMarket;
                break;
            case ElmeTiaXiaoBaiModule.EventMarket:
                key = GuideEventMarket;
                break;
            case ElmeTiaXiaoBaiModule.BattelPass:
                key = GuideBattelPass;
                break;
            case ElmeTiaXiaoBaiModule.Freecoin:
                key = GuideFreecoin;
                break;
            case ElmeTiaXiaoBaiModule.EventMode:
                key = GuideEventBattle;
                break;
            case ElmeTiaXiaoBaiModule.LevelGift:
                key = GuideLevelGift;
                break;
            case ElmeTiaXiaoBaiModule.SuperBoxDuiHuan:
                key = GuideSuperBoxDuiHuan;
                break;
            case ElmeTiaXiaoBaiModule.BattelPassMission:
                key = GuideBattelPassMission;
                break;
            case ElmeTiaXiaoBaiModule.EventMarketDuiHuan:
                key = GuideEventMarketDuiHuan;
                break;
            case ElmeTiaXiaoBaiModule.SettingPage:
                key = GuideSettingPage;
                break;
            case ElmeTiaXiaoBaiModule.WeaponPage:
                key = GuideWeaponPage;
                break;
            case ElmeTiaXiaoBaiModule.EquipmentPage:
                key = GuideEquipmentPage;
                break;
            case ElmeTiaXiaoBaiModule.DarkPage:
                key = GuideDarkPage;
                break;
            case ElmeTiaXiaoBaiModule.RolePage:
                key = GuideRolePage;
                break;
            case ElmeTiaXiaoBaiModule.ChooseFace:
                key = GuideChoosFace;
                break;
            case ElmeTiaXiaoBaiModule.LightPage:
                key = GuideLight;
                break;
            case ElmeTiaXiaoBaiModule.TravelMode:
                key = GuideTravel;
                break;
            case ElmeTiaXiaoBaiModule.LightResultPage:
                key = GuideLightResult;
                break;
            case ElmeTiaXiaoBaiModule.NewbieBattle:
                key = GuideNewbieBattle;
                break;
            case ElmeTiaXiaoBaiModule.HuoWen:
                key = GuideHuoWen;
                break;
            case ElmeTiaXiaoBaiModule.NiLin:
                key = GuideNiLingBattle;
                break;
            case ElmeTiaXiaoBaiModule.LastNiLin:
                key = GuideNiLingBattleLast;
                break;
            case ElmeTiaXiaoBaiModule.NiLinQA:
                key = GuideNiLingQA;
                break;
            case ElmeTiaXiaoBaiModule.HolidayBoss:
                key = GuideHolidayBoss;
                break;
            case ElmeTiaXiaoBaiModule.HolidayBossRewardPage:
                key = GuideHolidayBossRewardPage;
                break;
            case ElmeTiaXiaoBaiModule.GongChang:
                key = GuideGongChang;
                break;
            case ElmeTiaXiaoBaiModule.GongChangDuiHuan:
                key = GuideGongChangDuiHuan;
                break;
            case ElmeTiaXiaoBaiModule.JinBiEvent:
                key = GuideJinBiEvent;
                break;
            case ElmeTiaXiaoBaiModule.JiXieDiGuo:
                key = GuideJXDGGuide;
                break;
            case ElmeTiaXiaoBaiModule.HuiZhang:
                key = GuideHuiZhang;
                break;
            case ElmeTiaXiaoBaiModule.GoodXiongBattle:
                key = GuideGoodXiongBattle;
                break;
            case ElmeTiaXiaoBaiModule.DaBaBattle:
                key = GuideDaBaBattle;
                break;
            case ElmeTiaXiaoBaiModule.WenHaoHeZiBattle:
                key = GuideWenHaoHeZiBattle;
                break;
            case ElmeTiaXiaoBaiModule.GoodBadBuLangBattle:
                key = GuideGoodBadBuLangBattle;
                break;
            case ElmeTiaXiaoBaiModule.WenHaoHeZiBattleNew:
                key = GuideWenHaoHeZiBattleNew;
                break;
            case ElmeTiaXiaoBaiModule.XunBaoEvent:
                key = GuideXunBaoEvent;
                break;
            case ElmeTiaXiaoBaiModule.HeiDong:
                key = GuideHeiDong;
                break;
            case ElmeTiaXiaoBaiModule.HeiDongDuiHuan:
                key = GuideHeiDongDuiHuan;
                break;
            case ElmeTiaXiaoBaiModule.HeiDongChouJiang:
                key = GuideHeiDongChouJiang;
                break;
            case ElmeTiaXiaoBaiModule.WuSuoPuEvent:
                key = GuideWuSuoPuEvent;
                break;
            case ElmeTiaXiaoBaiModule.RedKuLouBattle:
                key = GuideRedKuLouBattle;
                break;
            case ElmeTiaXiaoBaiModule.HeiDongEquip:
                key = GuideHeiDongEquip;
                break;
            case ElmeTiaXiaoBaiModule.YiTong:
                key = GuideYiTong;
                break;
            default:
                LogError("模块未配置KEY值请立即处理");
                break;
        }
        return key;
    }

    public static void IniteElmeTia()
    {
        // With the system off, the table is not loaded. That is harmless, because each caller of
        // GetDicModuleXiaoBaiInfo checks isOpenNewXiaoBai first.
        if (!isOpenNewXiaoBai)
        {
            return;
        }
        if (null == DicModuleXiaoBaiInfo)
        {
            // The dictionary is assigned before the text is loaded and parsed. If parsing throws
            // part-way, the rows added so far stay in it, and the null check stops any later
            // reload.
            DicModuleXiaoBaiInfo = new Dictionary<ElmeTiaXiaoBaiModule, List<XiaoBaiNeiHanInfo>>();

            string[] jxbInfos = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("ElmeTiaInfo", true).Split('\n');
            int length = jxbInfos.Length;
            // Starts at row 1, so row 0 is skipped as a header.
            for (int i = 1; i < length; i++)
            {
                // The first blank row ends the table; any rows after it are ignored.
                if (jxbInfos[i].Trim().Length == 0)
                {
                    break;
                }
                // Fields split on tabs and spaces, and DeleteBlank drops the empty entries that
                // runs of separators leave. The seven columns are, in order: module, step,
                // stepName, StepType, LocKey, printTime, Statistics.
                string[] split = jxbInfos[i].Split(new char[] { '\t', ' ' });
                split = DeleteStringBlank.DeleteBlank(split);
                int colum = 0;
                XiaoBaiNeiHanInfo itemInfo = new XiaoBaiNeiHanInfo();
                itemInfo.Module = EnumGetter<ElmeTiaXiaoBaiModule>.GetEnum(split[colum++]);
                itemInfo.step = int.Parse(split[colum++]);
                itemInfo.stepName = split[colum++];
                itemInfo.StepType = EnumGetter<XiaoBaiStepType>.GetEnum(split[colum++]);
                // A single column holds several keys separated by ';'. For example, "a;b" becomes
                // two entries, which GetBalaBalaBystep later returns as the array.
                itemInfo.LocKey = split[colum++].Split(';');
                // printTime is parsed with the server time service's culture, so the decimal
                // separator does not depend on the device locale.
                itemInfo.printTime = float.Parse(split[colum++], JinxServerTimeServiceImpl.cultureInfo);
                // Statistics must read as a .NET boolean ("True" or "False", case-insensitive), or
                // bool.Parse throws.
                itemInfo.Statistics = bool.Parse(split[colum]);

                List<XiaoBaiNeiHanInfo> tempLst = null;
                // Rows are grouped by module and keep the table's order. Duplicate step numbers
                // within a module are all kept, but step lookups return the first match.
                if (!DicModuleXiaoBaiInfo.TryGetValue(itemInfo.Module, out tempLst))
                {
                    tempLst = new List<XiaoBaiNeiHanInfo>();
                    DicModuleXiaoBaiInfo.Add(itemInfo.Module, tempLst);
                }
                tempLst.Add(itemInfo);
            }
        }
    }

    /// <summary>
    /// This lazy accessor lets the lookups work even when IniteElmeTia was never called directly.
    /// </summary>
    private static Dictionary<ElmeTiaXiaoBaiModule, List<XiaoBaiNeiHanInfo>> GetDicModuleXiaoBaiInfo()
    {
        if (null == DicModuleXiaoBaiInfo)
        {
            IniteElmeTia();
        }
        return DicModuleXiaoBaiInfo;
    }

    /// <summary>
    /// Stores an absolute step, overwriting any earlier value. SetXiaoBaiAllWan and
    /// SetXiaoBaiRestart both go through here.
    /// </summary>
    public static void SetXiaoBaiSte(ElmeTiaXiaoBaiModule xiaoBaiM, int step)
    {
        if (!isOpenNewXiaoBai)
        {
            LogWarning("未开启新版引导");
            return;
        }

        string key = GetKeyValueByModule(xiaoBaiM);
        if (key == "None")
        {
            LogWarning("此版块引导未配置，请先配置");
            return;
        }
        SunnyPlayerPrefs.SetInt(key, step, true);
    }

    public static void ChangeXiaoBaiSet(ElmeTiaXiaoBaiModule original, ElmeTiaXiaoBaiModule target)
    {
        if (!isOpenNewXiaoBai)
        {
            LogWarning("未开启新版引导");
            return;
        }

        // Both modules must map to a key; if either is "None", nothing is changed.
        string originalKey = GetKeyValueByModule(original);
        string targetKey = GetKeyValueByModule(target);

        if (originalKey == "None" || targetKey == "None")
        {
            LogWarning("此版块引导未配置，请先配置");
            return;
        }
        SunnyPlayerPrefs.ChangeKey(originalKey, targetKey);
    }

    /// <param name="target"></param>
    public static void DeleteXiaoBaiSet(ElmeTiaXiaoBaiModule target)
    {
        if (!isOpenNewXiaoBai)
        {
            LogWarning("未开启新版引导");
            return;
        }

        // Once the key is deleted, GetXiaoBaiSte returns 0 for this module again, the same as a
        // player who never started it.
        string targetKey = GetKeyValueByModule(target);
        if (targetKey == "None")
        {
            LogWarning("此版块引导未配置，请先配置");
            return;
        }
        SunnyPlayerPrefs.DeleteKey(targetKey, true);
    }

    /// <summary>
    /// Reads and then writes, so the new value is stored + 1. For example, a stored 2 becomes 3. A
    /// key that was never stored counts as 0, so the first call writes 1.
    /// </summary>
    private static void AddXiaoBaiSte(ElmeTiaXiaoBaiModule xiaoBaiM)
    {
        if (!isOpenNewXiaoBai)
        {
            LogWarning("未开启新版引导");
            return;
        }

        string key = GetKeyValueByModule(xiaoBaiM);
        if (key == "None")
        {
            LogWarning("此版块引导未配置，请先配置");
            return;
        }
        int step = GetXiaoBaiSte(xiaoBaiM) + 1;
        SunnyPlayerPrefs.SetInt(key, step, true);
    }

    /// <summary>
    /// 0 stands for "no step done". It is also the result when the system is off, the module is
    /// unmapped, or the key was never stored.
    /// </summary>
    public static int GetXiaoBaiSte(ElmeTiaXiaoBaiModule xiaoBaiM)
    {
        if (!isOpenNewXiaoBai)
        {
            LogWarning("未开启新版引导");
            return 0;
        }

        string key = GetKeyValueByModule(xiaoBaiM);
        if (key == "None")
        {
            LogWarning("此版块引导未配置，请先配置");
            return 0;
        }

        if (SunnyPlayerPrefs.HasKey(key))
        {
            return SunnyPlayerPrefs.GetInt(key);
        }
        return 0;
    }

    /// <summary>
    /// A step counts as done when it is not above the stored step. With 3 stored, steps 1 to 3 are
    /// done and step 4 is not; with nothing stored, only steps of 0 or below count as done.
    /// </summary>
    public static bool GetXiaoBaiStepWan(ElmeTiaXiaoBaiModule xiaoBaiM, int step)
    {
        int curStep = GetXiaoBaiSte(xiaoBaiM);
        return step <= curStep;
    }

    
    /// <summary>
    /// Resolves the name to its row's step number, then defers to the numeric overload. An unknown
    /// name logs an error and falls back to step 0, which is reported as done whenever the stored
    /// step is 0 or more.
    /// </summary>
    public static bool GetXiaoBaiStepWan(ElmeTiaXiaoBaiModule xiaoBaiM, string stepname)
    {
        XiaoBaiNeiHanInfo item = GetXiaoBaiNeiHanInfoByStep(xiaoBaiM, stepname);
        int step = 0;
        if (null!=item)
        {
            step = GetXiaoBaiNeiHanInfoByStep(xiaoBaiM, stepname).step;
        }
        else
        {
            LogError("查询的引导名字错误，stepname===="+ stepname);
        }
        return GetXiaoBaiStepWan(xiaoBaiM, step);
    }

    /// <summary>
    /// Stores the module's row count. For example, with 5 rows it stores 5, which GetXiaoBaiAllWan
    /// then treats as finished.
    /// </summary>
    public static void SetXiaoBaiAllWan(ElmeTiaXiaoBaiModule xiaoBaiM)
    {
        if (!isOpenNewXiaoBai)
        {
            LogWarning("未开启新版引导");
            return;
        }
        List<XiaoBaiNeiHanInfo> lstNeiHans;
        if (!GetDicModuleXiaoBaiInfo().TryGetValue(xiaoBaiM, out lstNeiHans))
        {
            LogError("请先配置这个模块的引导，宝贝");
            return;
        }
        int allStep = lstNeiHans.Count;
        SetXiaoBaiSte(xiaoBaiM, allStep);
    }

    public static void SetXiaoBaiRestart(ElmeTiaXiaoBaiModule xiaoBaiM)
    {
        if (!isOpenNewXiaoBai)
        {
            LogWarning("未开启新版引导");
            return;
        }

        // Restarting needs the module to have rows in the table. A module with a key but no rows
        // is left unchanged.
        if (!GetDicModuleXiaoBaiInfo().ContainsKey(xiaoBaiM))
        {
            LogError("请先配置这个模块的引导，宝贝");
            return;
        }
        SetXiaoBaiSte(xiaoBaiM, 0);
    }
    public static bool GetXiaoBaiAllWan(ElmeTiaXiaoBaiModule xiaoBaiM)
    {
        // The skip list is checked before the on/off switch. This means the two SuperBox modules
        // report finished in every case.
        if(NeedSkipXiaoBai(xiaoBaiM)) 
            return true;
        if (!isOpenNewXiaoBai)
        {
            LogWarning("未开启新版引导");
            return true;
        }
        List<XiaoBaiNeiHanInfo> lstNeiHans;
        if (!GetDicModuleXiaoBaiInfo().TryGetValue(xiaoBaiM, out lstNeiHans))
        {
            LogError("请先配置这个模块的引导，宝贝");
            // A module missing from the table reports unfinished (false). When the system is off,
            // the result is finished instead.
            return false;
        }
        int curStep = GetXiaoBaiSte(xiaoBaiM);
        int allStep = lstNeiHans.Count;
        // Compares progress with the row count, not with the highest step number. With rows 1 to 4
        // and a stored 4, the module is finished.
        return curStep >= allStep;
    }

    /// <summary>
    /// Only GetXiaoBaiAllWan consults this list. Step queries for these modules still read their
    /// stored value.
    /// </summary>
    private static bool NeedSkipXiaoBai(ElmeTiaXiaoBaiModule xiaoBaiM) 
    {
        bool isNeedSkip = false;
        if (xiaoBaiM==ElmeTiaXiaoBaiModule.SuperBox
            || xiaoBaiM == ElmeTiaXiaoBaiModule.SuperBoxDuiHuan)
        {
            isNeedSkip = true;
        }

        return isNeedSkip;
    }

    public static XiaoBaiNeiHanInfo GetXiaoBaiNeiHanInfoByStep(ElmeTiaXiaoBaiModule xiaoBaiM, int step)
    {
        if (!isOpenNewXiaoBai)
        {
            LogWarning("未开启新版引导");
            return null;
        }
        List<XiaoBaiNeiHanInfo> lstNeiHans;
        if (!GetDicModuleXiaoBaiInfo().TryGetValue(xiaoBaiM, out lstNeiHans))
        {
            LogError("请先配置这个模块的引导，宝贝");
            return null;
        }
        if (null != lstNeiHans)
        {
            // This is a linear search that returns the first row whose step equals the requested
            // number.
            for (int i = 0; i < lstNeiHans.Count; i++)
            {
                if (lstNeiHans[i].step == step)
                {
                    return lstNeiHans[i];
                }
            }
        }
        else
        {
            LogError("配置错误宝贝，模块引导中没有任何步骤 List<XiaoBaiNeiHanInfo>==null");
        }
        // Reached both when no row has the step and after the null-list error. Either way the
        // caller gets null.
        LogError("超出配置表最大步骤，宝贝");
        return null;
    }

    public static XiaoBaiNeiHanInfo GetXiaoBaiNeiHanInfoByStep(ElmeTiaXiaoBaiModule xiaoBaiM, string stepName)
    {
        if (!isOpenNewXiaoBai)
        {
            LogWarning("未开启新版引导");
            return null;
        }
        List<XiaoBaiNeiHanInfo> lstNeiHans;
        if (!GetDicModuleXiaoBaiInfo().TryGetValue(xiaoBaiM, out lstNeiHans))
        {
            LogError("请先配置这个模块的引导，宝贝");
            return null;
        }
        if (null != lstNeiHans)
        {
            for (int i = 0; i < lstNeiHans.Count; i++)
            {
                // Names are compared exactly, including case.
                if (lstNeiHans[i].stepName == stepName)
                {
                    return lstNeiHans[i];
                }
            }
        }
        else
        {
            LogError("配置错误宝贝，模块引导中没有任何步骤 List<XiaoBaiNeiHanInfo>==null");
        }
        LogError("超出配置表最大步骤，宝贝");
        return null;
    }

    private static XiaoBaiNeiHanInfo GetCurrentXiaoBaiNeiHanInfo(ElmeTiaXiaoBaiModule xiaoBaiM)
    {
        if (!isOpenNewXiaoBai)
        {
            LogWarning("未开启新版引导");
            return null;
        }
        // The stored step is used directly as the row's step number. With 0 stored, this finds a
        // row only if the table has one numbered 0.
        int step = GetXiaoBaiSte(xiaoBaiM);
        return GetXiaoBaiNeiHanInfoByStep(xiaoBaiM, step);
    }

    public static XiaoBaiNeiHanInfo GetNextStepXiaoBaiInfo(ElmeTiaXiaoBaiModule xiaoBaiM,bool isNeedSaveStep=false)
    {
        if (!isOpenNewXiaoBai)
        {
            LogWarning("未开启新版引导");
            return null;
        }
        // The step is read before the optional save. With 2 stored and saving on, 3 is written and
        // row 3 is returned; the next call returns row 4. Without saving, repeated calls keep
        // returning row 3.
        int step = GetXiaoBaiSte(xiaoBaiM);
        if (isNeedSaveStep)
        {
            AddXiaoBaiSte(xiaoBaiM);
        }
        return GetXiaoBaiNeiHanInfoByStep(xiaoBaiM, step + 1);
    }

    /// <param name="xiaoBaiM"></param>
    /// <param name="step"></param>
    /// <returns></returns>
    public static string[] GetBalaBalaBystep(ElmeTiaXiaoBaiModule xiaoBaiM, int step)
    {
        if (!isOpenNewXiaoBai)
        {
            LogWarning("未开启新版引导");
            return null;
        }
        // Returns the row's LocKey array as it was split from the table. It returns null when the
        // system is off or no row has that step.
        XiaoBaiNeiHanInfo neiHan = GetXiaoBaiNeiHanInfoByStep(xiaoBaiM, step);
        if (neiHan != null)
        {
            return neiHan.LocKey;
        }
        return null;
    }

    public static string[] GetCurrentBalaBala(ElmeTiaXiaoBaiModule xiaoBaiM)
    {
        if (!isOpenNewXiaoBai)
        {
            LogWarning("未开启新版引导");
            return null;
        }

        // Uses the row whose step number equals the stored progress. Nothing is added to it,
        // unlike GetNextStepXiaoBaiInfo.
        XiaoBaiNeiHanInfo neiHan = GetCurrentXiaoBaiNeiHanInfo(xiaoBaiM);
        if (neiHan != null)
        {
            return neiHan.LocKey;
        }
        return null;
    }

    /// <summary>
    /// Both logging helpers write only while isDebug is true, and each adds a fixed prefix before
    /// the message.
    /// </summary>
    private static bool isDebug = true;
    static void LogWarning(string warning) 
    {
        if (isDebug) 
        {
            Debug.LogWarning("新手引导警告====="+ warning);
        }
    }
    static void LogError(string error)
    {
        if (isDebug)
        {
            Debug.LogWarning("新手引导错误====="+error);
        }
    }

    public static bool NeedRestartHuoDongBattleGuide = false;
}


/// <summary>
/// Holds one row of the ElmeTiaInfo table, filled field by field by IniteElmeTia in column order.
/// The step field is the number compared with a module's stored progress, and the rows for one
/// module are kept in table order.
/// </summary>
public class XiaoBaiNeiHanInfo
{
    public int step;
    public string stepName;
    public XiaoBaiStepType StepType;
    public string[] LocKey;

    public float printTime;

    public ElmeTiaXiaoBaiModule Module;
    public bool Statistics;
}
