/*
 * Keeps one player's recharge-event progress in SunnyPlayerPrefs: a cumulative total, a second
 * total used by the single-recharge reward, per-tier claim records, and two claimed flags. Init
 * compares the configured event name with the one last stored and, when they differ, calls
 * ChangeKey from each of the five current keys to its _Old key. Purchases are counted only while
 * the server time lies between the config's start and end times, and each accepted amount goes
 * into both totals. Tier claims are parsed lazily from one delimited string into a cached
 * dictionary and the whole string is rewritten on each new claim.
 */
using System.Collections.Generic;
using UnityEngine;
using BrireRel;
/// <summary>
/// 累充活动与单次充值活动的本地数据
/// </summary>
public class RechargeService
{
    //当前累充事件的礼包领取信息
    //key：累充礼包的标识符
    //value：领取记录
    private Dictionary<string, List<string>> dic_curRechargeEventTypeGotRewards;


    /// <summary>
    /// Prefs key for the cumulative total, read by GetUserRechargeTotalAmount and written only by
    /// AddUserRechargeTotalAmount.
    /// </summary>
    private readonly string key_RechargeTotalAmount = GMKeys.K_R_TA_5;

    /// <summary>
    /// Prefs key holding the serialized tier-claim dictionary in the form
    /// "tier,reward,reward;tier;".
    /// </summary>
    private readonly string key_CurRechargeEventTypeGot = GMKeys.K_RE_G_5;

    //首次充值领取标记
    private readonly string key_FirstRechargeRewardIsGot = GMKeys.K_FR_G_5;

    //单次充值记录，  仅仅使用于 单次充值领取钻石活动
    private string Key_SingleRechargeTotalAmount = GMKeys.K_SR_TA_5;

    //单次充值领取记录，  仅仅使用于 单次充值领取钻石活动
    private string Key_SingleRechargeRewardIsGot = GMKeys.K_SR_IG_5;




    /// <summary>
    /// The _Old keys appear only as ChangeKey targets in Init; nothing in this class reads them.
    /// </summary>
    private readonly string key_RechargeTotalAmount_Old = GMKeys.K_R_TA_5_L;
    private readonly string key_CurRechargeEventTypeGot_Old = GMKeys.K_RE_G_5_L;
    private readonly string key_FirstRechargeRewardIsGot_Old = GMKeys.K_FR_G_5_L;

    private string Key_SingleRechargeTotalAmount_Old = GMKeys.K_SR_TA_5_L;
    private string Key_SingleRechargeRewardIsGot_Old = GMKeys.K_SR_IG_5_L;


    //获取累计充值总额
    private int GetUserRechargeTotalAmount()
    {
        // A missing key reads as 0, so a player with no counted purchase in this event has a total
        // of zero.
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(key_RechargeTotalAmount))
        {
            return 0;
        }
        return PreviewLabs.SunnyPlayerPrefs.GetInt(key_RechargeTotalAmount);
    }

    /// <summary>
    /// AddUserRechargeTotalAmount
    /// </summary>
    /// <param name="amount"></param>
    private void AddUserRechargeTotalAmount(int amount, bool canFlush)
    {
        // Zero and negative amounts change neither total.
        if (amount <= 0)
        {
            return;
        }
        // Amounts above the limit are dropped whole rather than capped: 64800 is added, 64801 adds
        // nothing to either total.
        if (amount > 64800)
        {
            return;
        }
        int needAdd = 0;
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(key_RechargeTotalAmount))
        {
            needAdd = PreviewLabs.SunnyPlayerPrefs.GetInt(key_RechargeTotalAmount);
        }
        // Read-add-write with canFlush passed through, so callers batching several additions can
        // defer the flush.
        PreviewLabs.SunnyPlayerPrefs.SetInt(key_RechargeTotalAmount, needAdd + amount, canFlush);

        // The same amount is also added to the single-recharge total, so the two totals grow
        // together.
        needAdd = 0;
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(Key_SingleRechargeTotalAmount))
        {
            needAdd = PreviewLabs.SunnyPlayerPrefs.GetInt(Key_SingleRechargeTotalAmount);
        }
        PreviewLabs.SunnyPlayerPrefs.SetInt(Key_SingleRechargeTotalAmount, needAdd + amount, canFlush);
    }

    /// <summary>
    /// 当前服务器时间
    /// </summary>
    private string mCurSvTime
    {
        get
        {
            // Re-evaluated on every access; nothing here caches the server time.
            return JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime();
        }
    }
    /// <summary>
    /// Resolved from the factory on every access rather than stored.
    /// </summary>
    private RechargeConfigService mConfigService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetRechargeConfigService();
        }
    }

    //===Jinx=================================================================================

    /// <summary>
    /// 活动变更时，记录新活动并迁移本地充值记录
    /// </summary>
    public void Init()
    {
        // The event name comes from the SingleTon instance, not from the mConfigService property
        // used elsewhere.
        string evName = SingleTon<RechargeConfigService>.ShareSingleTon.GetRechargeBaseData().EventName;
        // Stays empty when no name was ever stored, so the first run with a non-empty configured
        // name counts as a change.
        string evNameInLoc = "";
        string key_RET = GMKeys.K_CS_RET;
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(key_RET))
        {
            evNameInLoc = PreviewLabs.SunnyPlayerPrefs.GetString(key_RET);
        }
        if (!evName.Equals(evNameInLoc))
        {
            // The new name is stored and flushed before the keys are changed, so a second Init
            // with the same config skips the block.
            PreviewLabs.SunnyPlayerPrefs.SetString(key_RET, evName, true);
            // Only prefs keys change here; a claim dictionary already loaded into memory keeps its
            // contents.
            PreviewLabs.SunnyPlayerPrefs.ChangeKey(key_RechargeTotalAmount, key_RechargeTotalAmount_Old);
            PreviewLabs.SunnyPlayerPrefs.ChangeKey(key_CurRechargeEventTypeGot, key_CurRechargeEventTypeGot_Old);
            PreviewLabs.SunnyPlayerPrefs.ChangeKey(key_FirstRechargeRewardIsGot, key_FirstRechargeRewardIsGot_Old);
            PreviewLabs.SunnyPlayerPrefs.ChangeKey(Key_SingleRechargeTotalAmount, Key_SingleRechargeTotalAmount_Old);
            PreviewLabs.SunnyPlayerPrefs.ChangeKey(Key_SingleRechargeRewardIsGot, Key_SingleRechargeRewardIsGot_Old);
        }
    }


    /// <summary>
    /// IsUnlock
    /// </summary>
    public bool IsUnlock
    {
        get
        {
            // Delegates to the HuoDong service's IsUnlock with false.
            return JinxServiceFactory.SharedJinxServiceFactory().GetHuoDongService().IsUnlock(false);
        }
    }

    public bool IsOpenDuLiLeiChong
    {
        get
        {
            // Returns false whatever the stored data.
            return false;
        }
    }
    //===Jinx=================================================================================


    //==============危险区域三体==================================
    /// <summary>
    /// 初始化
    /// </summary>
    private void InitCurRechargeEventTypeGotRewards()
    {
        // Each call builds a fresh dictionary, replacing any earlier one.
        dic_curRechargeEventTypeGotRewards = new Dictionary<string, List<string>>();
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(key_CurRechargeEventTypeGot))
        {
            string data = PreviewLabs.SunnyPlayerPrefs.GetString(key_CurRechargeEventTypeGot);
            if (!string.IsNullOrEmpty(data))
            {
                // A trailing ';' yields a final empty entry, which the check below skips.
                string[] datas1 = data.Split(';');
                for (int i = 0; i < datas1.Length; i++)
                {
                    if (!string.IsNullOrEmpty(datas1[i]))
                    {
                        string[] datas2 = datas1[i].Split(',');
                        // The first comma field is the tier id and the remaining fields are its
                        // recorded rewards.
                        string idKey = datas2[0];
                        // A repeated tier id is logged and ignored, so the first occurrence wins.
                        if (dic_curRechargeEventTypeGotRewards.ContainsKey(idKey))
                        {
                            Debug.LogError("已拥有key===" + idKey);
                            continue;
                        }
                        List<string> list_Rewards = new List<string>();
                        dic_curRechargeEventTypeGotRewards.Add(idKey, list_Rewards);
                        // Empty fields are skipped: "t1,,r2" gives t1 the list ["r2"], and a bare
                        // "t1" gives it an empty list yet still marks it claimed.
                        for (int j = 1; j < datas2.Length; j++)
                        {
                            if (!string.IsNullOrEmpty(datas2[j]))
                            {
                                list_Rewards.Add(datas2[j]);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 将此累充事件的礼包信息更新到本地
    /// </summary>
    /// <param name="GotRewards"></param>
    private void SaveCurRechargeEventTypeGotRewardsInPrefs(Dictionary<string, List<string>> GotRewards)
    {
        // Writes the inverse of the parser: {"t1":["a","b"],"t2":[]} becomes "t1,a,b;t2;". Ids and
        // rewards containing ',' or ';' would split differently on reload.
        System.Text.StringBuilder listRewards = new System.Text.StringBuilder();
        foreach (KeyValuePair<string, List<string>> kv in GotRewards)
        {
            listRewards.Append(kv.Key);
            for (int i = 0; i < kv.Value.Count; i++)
            {
                listRewards.Append("," + kv.Value[i]);
            }
            listRewards.Append(";");
        }
        PreviewLabs.SunnyPlayerPrefs.SetString(key_CurRechargeEventTypeGot, listRewards.ToString(), true);
    }

    /// <summary>
    /// 当前累充事件礼包领取情况
    /// </summary>
    private Dictionary<string, List<string>> curRechargeEventTypeGotRewards
    {
        get
        {
            // Loaded once on first access; later changes to the prefs string are not reread.
            if (dic_curRechargeEventTypeGotRewards == null)
            {
                InitCurRechargeEventTypeGotRewards();
            }
            return dic_curRechargeEventTypeGotRewards;
        }
    }

    /// <summary>
    /// 设置当前累充事件指定档位的奖励的已领取状态（并更新到本地）
    /// </summary>
    /// <param name="dataBiaoShi">累充档位的标识符</param>
    public void SetRechargeRewardIsGot(string dataBiaoShi, List<string> changeRewards)
    {
        // Only the first claim of a tier is stored; a repeat call with the same id neither
        // replaces the list nor writes prefs.
        if (!curRechargeEventTypeGotRewards.ContainsKey(dataBiaoShi))
        {
            // The caller's list object itself is stored, and its later contents are written
            // whenever any new claim triggers a save.
            curRechargeEventTypeGotRewards[dataBiaoShi] = changeRewards;
            SaveCurRechargeEventTypeGotRewardsInPrefs(curRechargeEventTypeGotRewards);
        }
    }

    /// <summary>
    /// 获取当前累充事件指定档位的奖励领取情况
    /// </summary>
    /// <param name="dataBiaoShi">累充档位的标识符</param>
    /// <returns></returns>
    public bool GetRechargeRewardIsGot(string dataBiaoShi)
    {
        // A tier counts as claimed by key presence alone, even with an empty reward list.
        return curRechargeEventTypeGotRewards.ContainsKey(dataBiaoShi);
    }



    /// <summary>
    /// 返回指定档位的领取记录，未领取返回null
    /// </summary>
    /// <returns></returns>
    public List<string> GetRechargeRewardLingQuZhuangTai(string dataBiaoShi)
    {
        // Null means unclaimed, while an empty list means claimed with no rewards recorded.
        if (curRechargeEventTypeGotRewards.TryGetValue(dataBiaoShi, out List<string> list))
        {
            return list;
        }
        return null;
    }
    //==============危险区域三体==================================
    //==============固定，UI，操作区域===============================
    /// <summary>
    /// 获取当前累充事件类型的累充总金额
    /// </summary>
    /// <returns></returns>
    public int GetCurRechargeEventTypeUserRechargeTotalAmount()
    {
        return GetUserRechargeTotalAmount();
    }

    /// <summary>
    /// 增加当前充值金额
    /// 1,增加当前累充事件类型的累充总金额
    /// </summary>
    /// <param name="amount"></param>
    public void AddCurRechargeEventTypeUserRechargeTotalAmount(int amount, bool canFlush = true)
    {
        // Purchases outside the window are not counted; at exactly EndTime AllIsClose is already
        // true, so the amount is ignored.
        if (AllIsStart() && !AllIsClose())
        {
            AddUserRechargeTotalAmount(amount, canFlush);
        }
    }

    //有未领取的奖励
    public bool HaveRewardCanGet
    {
        get
        {
            int rt = GetCurRechargeEventTypeUserRechargeTotalAmount();
            int target;
            // Scans from the last config to the first and returns false at the first tier the
            // total has not reached. With targets [600,300,100] and a total of 350, tiers 100 and
            // 300 are checked for claims and tier 600 ends the scan.
            for (int i = mConfigService.RechargeConfigs.Count - 1; i >= 0; i--)
            {
                target = mConfigService.RechargeConfigs[i].totalAmount.DecrypToInt();
                // A non-positive target becomes int.MaxValue, so that tier is unreached for any
                // smaller total and stops the scan.
                if (target <= 0)
                {
                    target = int.MaxValue;
                }
                if (rt >= target)
                {
                    if (!GetRechargeRewardIsGot(mConfigService.RechargeConfigs[i].dataBiaoShi))
                    {
                        return true;
                    }
                }
                //因为他是从大到小排序的，所以一旦小于他说明后面的都是小于他的
                else
                {
                    return false;
                }
            }
            // Reached only when every tier is reached and claimed, or when the list is empty.
            return false;
        }
    }

    //已领取全部奖励
    public bool IsGetAllReward
    {
        get
        {
            // An empty config list returns true.
            for (int i = 0; i < mConfigService.RechargeConfigs.Count; i++)
            {
                if (!GetRechargeRewardIsGot(mConfigService.RechargeConfigs[i].dataBiaoShi))
                {
                    return false;
                }
            }
            return true;
        }
    }
    //==============固定，UI，操作区域===============================

    //==============钻石充值礼包操作===============================

    /// <summary>
    /// 首次充值奖励是否领取过
    /// </summary>
    public bool IsGetFirstRechargeReward
    {
        get
        {
            // An unset flag reads as false.
            if (!PreviewLabs.SunnyPlayerPrefs.HasKey(key_FirstRechargeRewardIsGot))
            {
                return false;
            }
            return PreviewLabs.SunnyPlayerPrefs.GetBool(key_FirstRechargeRewardIsGot);
        }
    }

    /// <summary>
    /// SetIsGetFirstRechargeReward
    /// </summary>
    public void SetIsGetFirstRechargeReward(bool isGet)
    {
        // Always flushed immediately.
        PreviewLabs.SunnyPlayerPrefs.SetBool(key_FirstRechargeRewardIsGot, isGet, true);
    }

    //==============钻石充值礼包操作===============================


    //==============单次充值钻石===============================
    /// <summary>
    /// 获取单次充值活动的累计充值金额
    /// </summary>
    public int GetSingleRechargeTotalAmount()
    {
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(Key_SingleRechargeTotalAmount))
        {
            return 0;
        }
        return PreviewLabs.SunnyPlayerPrefs.GetInt(Key_SingleRechargeTotalAmount);
    }

    /// <summary>
    /// 判断是否够充值领取奖励
    /// </summary>
    /// <returns></returns>
    public bool CanGetSingleRechargeReward()
    {
        // Inclusive comparison: with a target of 30, a single-recharge total of exactly 30
        // qualifies.
        return GetSingleRechargeTotalAmount() >= mConfigService.GetRechargeBaseData().SingleRechargeTargetAmount;
    }

    /// <summary>
    /// 判断奖励是否已经全部拥有
    /// </summary>
    /// <returns></returns>
    public bool GetSingleRechargeRewardIsGot()
    {
        // Checks ownership through the game statistics service, not the stored flag; an empty
        // reward list returns true.
        foreach (var item in mConfigService.GetRechargeBaseData().SingleRechargeReward)
        {
            if (!JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetRewardIsOwn(item.rewardType))
            {
                return false;
            }
        }
        return true;
    }


    /// <summary>
    /// Sets the flag that IsGetDuLiLeiChong reads, with an immediate flush.
    /// </summary>
    public void SetIsGetDuLiLeiChong(bool isGet)
    {
        PreviewLabs.SunnyPlayerPrefs.SetBool(Key_SingleRechargeRewardIsGot, isGet, true);
    }

    /// <summary>
    /// 判断领取了单次充值奖励
    /// </summary>
    /// <returns></returns>
    public bool IsGetDuLiLeiChong()
    {
        // A missing key reads as not claimed.
        return PreviewLabs.SunnyPlayerPrefs.HasKey(Key_SingleRechargeRewardIsGot) && PreviewLabs.SunnyPlayerPrefs.GetBool(Key_SingleRechargeRewardIsGot);
    }
    //==============单次充值钻石===============================







    //==============各种状态===============================
    /// <summary>
    /// 活动已结束
    /// </summary>
    /// <returns></returns>
    public bool AllIsClose()
    {
        // Compares EndTime's Ticks with the value JieFaLaoChang returns for the server time
        // string; the end instant itself counts as closed.
        long endTime = AllEndTime().Ticks;

        long curTime = FaLaoHuHang.JieFaLaoChang(mCurSvTime);
        return endTime <= curTime;
    }

    /// <summary>
    /// 活动已开始
    /// </summary>
    /// <returns></returns>
    public bool AllIsStart()
    {
        // Inclusive: the start instant itself counts as started.
        long startTime = mConfigService.GetRechargeBaseData().StartTime.Ticks;

        long curTime = FaLaoHuHang.JieFaLaoChang(mCurSvTime);
        return startTime <= curTime;
    }

    /// <summary>
    /// 累充活动的结束时间
    /// </summary>
    /// <returns></returns>
    public System.DateTime AllEndTime()
    {
        // Read from the config on each call, so a config change takes effect without Init.
        return mConfigService.GetRechargeBaseData().EndTime;
    }

    //==============各种状态===============================
}
