/*
 * Facade for the LeiLi HuiZhang feature: level, experience and reward state live in a
 * LeiLiHuiZhangInfoDataManager, task progress and callbacks in a LeiLiHuiZhangRenWuAllDataManager,
 * and most public methods forward to one of them. InitService must run before use, since it
 * initialises the info manager and then hands it to the task manager. Claiming a task's experience
 * marks the task and then adds experience, doubled for daily tasks under a YueKa condition, and a
 * separate level-up check rebuilds the task set. It also decides whether the beginner guide shows
 * and collects claimed rewards the player does not own.
 */
using System;
using System.Collections.Generic;

public class LeiLiAllDataManager
{
    /// <summary>
    /// Resolved from the service factory on every access rather than stored.
    /// </summary>
    private YueKaDataManager yueKaManager => JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager();
    private LeiLiHuiZhangRenWuAllDataManager AllRenWuDataManager = new LeiLiHuiZhangRenWuAllDataManager();
    private LeiLiHuiZhangInfoDataManager huiZhangInfoDataManager = new LeiLiHuiZhangInfoDataManager();
    /// <summary>
    /// Replaced by a new list on each GetHuiZhangRewardIsGotNotOwerList call, so a list returned
    /// earlier is not updated.
    /// </summary>
    private List<JinxReward> WaitGetRewards;
    public static bool IsOpenLeiLi = true;
    public static bool IsUnlockHuiZhang { get { return ElmeTiaDSer.IsUnlockHuiZhang(); } }

    public static ElmeTiaXiaoBaiModule XiaoBaiModule { get { return ElmeTiaXiaoBaiModule.HuiZhang; } }

    public void InitService()
    {
        // The info manager is initialised first because the task manager is built against it on
        // the next line.
        huiZhangInfoDataManager.InitService();

        AllRenWuDataManager.IniteALLRenWuDataManager(IsOpenLeiLi, huiZhangInfoDataManager);
    }

    /// <summary>
    /// 根据回章配置获取回章进度数据
    /// </summary>
    public List<LeiLiConfigData> GetLeiLiDataList()
    {
        return huiZhangInfoDataManager.GetLeiLiDataList();
    }

    public LeiLiConfigData GetLeiLiConfig(int number)
    {
        return huiZhangInfoDataManager.GetLeiLiConfig(number);
    }

    /// <summary>
    /// 状态数据 为获取当前级数
    /// </summary>
    public LeiLiConfigData GetCurLeiLiData()
    {
        return huiZhangInfoDataManager.GetCurLeiLiData();
    }

    public LinkedListNode<LeiLiConfigData> GetCurLinkedLeiLiConfigData()
    {
       return huiZhangInfoDataManager.GetCurLinkedLeiLiConfigData();
    }

    /// <summary>
    /// 状态数据 小于等于当前回章配置的最大级数
    /// </summary>
    public int GetLessCanShowLeiLiDataIndex()
    {
        return huiZhangInfoDataManager.GetLessCanShowLeiLiDataIndex();
    }

    /// <summary>
    /// 状态数据 获取当前经验
    /// </summary>
    public string GetCurExp()
    {
        return huiZhangInfoDataManager.GetCurExp();
    }

    /// <summary>
    /// 添加经验
    /// </summary>
    private void AddExp(LeiLiRenWuConfigData config,LeiLiRenWuType renWuType)
    {
        
        int exp = FaLaoHuHang.JieFaLaoZheng(config.Exp);
        // A configured experience of zero or less ends here, so neither the doubling nor the
        // statistics call happens.
        if (exp <= 0)
        {
            return;
        }
        bool ismiaoshaka =false;
        // Only daily tasks can be doubled, and only when the YueKa id string is non-empty.
        if (renWuType == LeiLiRenWuType.Daily)
        {
          string yuekastr = yueKaManager.GetCurYiGouMaiYueKaIdWhitoutTimesTiaoJian();
            if (!string.IsNullOrEmpty(yuekastr)) {

                string miyao = yueKaManager.GetCurYiGouMaiYueKaIdMiYao();
                // The string is converted by LianHuaQingWenstr, the key text is removed, and the
                // result is split on underscores; its last segment is the one compared below.
                string[] items = QiaoGeNiuBi.LianHuaQingWenstr(yuekastr).Replace(miyao, "").Split("_", StringSplitOptions.None);


                // A last segment equal to 753 doubles the experience and flags the statistics
                // event; an experience of 20 becomes 40.
                if (IntTool.Parse(items[items.Length - 1]) == 753)
                {
                    exp *= 2;
                    ismiaoshaka = true;
                }
            }
        }
        // The info manager's AddExp returns the value compared against the target experience
        // below.
        int needExp = huiZhangInfoDataManager.AddExp(FaLaoHuHang.JiaFaLao(exp));
        LeiLiConfigData configLeiLi = GetCurLeiLiData();

        // The third argument is true when needExp is at least the current level's TargetExp as
        // read through JieFaLaoZheng.
        FlurryStatisticsGame.LeiLi_GetExp(configLeiLi.Level, config.RenWuId.ToString(),needExp>= FaLaoHuHang.JieFaLaoZheng(configLeiLi.TargetExp),ismiaoshaka);
    }

    public bool GetRewardReturnCanLevelUp(string ClassName,string FunName)
    {
        // ClassName and FunName are passed through unchanged; when a level change is reported the
        // task lists are rebuilt before the result returns.
        bool needChange = huiZhangInfoDataManager.CheckCanLevelUpRefreshHuiZhangJieDuan(ClassName, FunName);
        if (needChange)
        {
            AllRenWuDataManager.HuiZhangLevelUpRefreshRenWu();
        }
        return needChange;
    }

    /// <summary>
    /// 根据索引获取当前回章经验--已领取奖励的级数索引
    /// </summary>
    public string GetCurRewardExp()
    {
        return huiZhangInfoDataManager.GetCurRewardExp();
    }

    /// <summary>
    /// 获取当前领取奖励的序号
    /// </summary>
    public string GetCurGetRewardXuHaoMi()
    {
        return huiZhangInfoDataManager.GetCurGetRewardXuHaoMi();
    }

    /// <summary>
    /// 获取回章可以奖励的日期
    /// </summary>
    public string GetKeLingZhouJiangRiQi()
    {
        return huiZhangInfoDataManager.GetKeLingZhouJiangRiQi();
    }

    public void SetWeekRewardIsGot()
    {
        huiZhangInfoDataManager.SetWeekRewardIsGot();
    }

    public bool CheckisAfterDayRefreshDailyRenWu()
    {
        return AllRenWuDataManager.CheckisAfterDayRefreshDailyRenWu();
    }

    /// <summary>
    /// 获取每日任务的配置
    /// </summary>
    public List<LeiLiRenWuConfigData> GetDailyRenWuConfig()
    {
        return AllRenWuDataManager.GetCurRenWuListByRenWuType(LeiLiRenWuType.Daily);
    }

    /// <summary>
    /// 获取每周任务的配置
    /// </summary>
    public List<LeiLiRenWuConfigData> GetNormalRenWuConfig()
    {
        return AllRenWuDataManager.GetCurRenWuListByRenWuType(LeiLiRenWuType.Normal);
    }

    /// <summary>
    /// 获取挑站类型的任务配置
    /// </summary>
    public List<LeiLiRenWuConfigData> GetTiaoZhanRenWuConfig()
    {
        return AllRenWuDataManager.GetCurRenWuListByRenWuType(LeiLiRenWuType.TiaoZhan);
    }

    public LeiLiRenWuConfigData GetTiaoZhanRenWuByRenWuKey(string key)
    {
        return AllRenWuDataManager.GetTiaoZhanRenWuByRenWuKey(key);
    }

    public List<LeiLiRenWuConfigData> GetCurRenWuListBattleType(LeiLiRenWuType renWuType, GAMEPLAYMODE curPlayModel)
    {
        return AllRenWuDataManager.GetCurRenWuListBattleType(renWuType, curPlayModel);
    }

    /// <summary>
    /// 获取任务进度
    /// </summary>
    public string GetRenWuJinDu(LeiLiRenWuConfigData config,LeiLiRenWuType renWuType)
    {
        return AllRenWuDataManager.GetRenWuJinDu(renWuType,config);
    }

    /// <summary>
    /// 增加进度
    /// </summary>
    public void AddRenWuJinDu(RenWuTargetType targetType,string addCount)
    {
        AllRenWuDataManager.AddRenWuJinDu(targetType,addCount);
    
    }
    
    /// <summary>
    /// 刷新记录中最大值
    /// </summary>
    public void RefreshMaxRenWuJinDu(RenWuTargetType targetType,string maxCount)
    {
        AllRenWuDataManager.RefreshMaxRenWuJinDu(targetType,maxCount);
    }
    
    /// <summary>
    /// 任务战斗过程完成记录
    /// </summary>
    public void AddRenWuJinDuARound(RenWuTargetType targetType, string addCount)
    {
        AllRenWuDataManager.AddRenWuJinDuARound(targetType, addCount);
    }

    /// <summary>
    /// 刷新记录max进度
    /// </summary>
    public void RefreshMaxRenWuJinDuARound(RenWuTargetType targetType, string maxCount)
    {
        AllRenWuDataManager.RefreshMaxRenWuJinDuARound(targetType, maxCount);
    }

    /// <summary>
    /// 清理战斗中累积的任务进度
    /// </summary>
    public void ClearAllAroundRenWuJinDu()
    {
        AllRenWuDataManager.ClearAllAroundRenWuJinDu();
    }

    /// <summary>
    /// 获取任务状态
    /// </summary>
    public RenWuState GetRenWuState(LeiLiRenWuConfigData renWuConfig,LeiLiRenWuType renWuType)
    {
        return AllRenWuDataManager.GetRenWuState(renWuConfig, renWuType);
    }

    /// <summary>
    /// 获取经验结算
    /// </summary>
    public void GetRenWuExpDo(LeiLiRenWuConfigData renWuConfig,LeiLiRenWuType renWuType)
    {
        // The task is marked as collected before its experience is added, so a zero-experience
        // task is still marked.
        AllRenWuDataManager.RenWuCompletedGetExpDo(renWuConfig,renWuType);
        AddExp(renWuConfig,renWuType);
    }

    /// <summary>
    /// true 有可领取的
    /// </summary>
    public bool HaveRenWuCanComplete()
    {
        return AllRenWuDataManager.CheckHaveRenWuCompleteAndNotGetReward();
    }

    /// <summary>
    /// true 有可领取的
    /// </summary>
    public bool HaveRewardCanGet()
    {
        LinkedListNode<LeiLiConfigData> manager = GetCurLinkedLeiLiConfigData();
        int curgetexpIndex = FaLaoHuHang.JieFaLaoZheng(GetCurGetRewardXuHaoMi());
        // The current level node's reward table is read at the entry after the last collected
        // index; a collected index of 2 reads the entry keyed by JiaFaLao(3) and compares its
        // JingYanCost with the reward experience.
        LeiLiRewardConfig nextTarget = manager.Value.RewardConfigs[FaLaoHuHang.JiaFaLao(curgetexpIndex + 1)];
        int exptarget = FaLaoHuHang.JieFaLaoZheng(nextTarget.JingYanCost);
        int curExp = FaLaoHuHang.JieFaLaoZheng(GetCurRewardExp());
        // Only on the final level, when that next entry carries no reward, is nothing collectable
        // regardless of experience.
        if (manager.Next == null && nextTarget.Reward == null)
        {
            //最后一个且没有奖励
            return false;
        }
        // Equal experience counts as enough: a cost of 300 with 300 reward experience returns
        // true.
        return exptarget <= curExp;
    }


    /// <summary>
    /// 添加计算回调
    /// </summary>
    public void AddRenWuCompleteCallBack(RenWuJinDuCompleteCallBack completeCallBack)
    {
        AllRenWuDataManager.AddRenWuCompleteCallBack(completeCallBack);
    }

    public void ReduceRenWuCompleteCallBack(RenWuJinDuCompleteCallBack completeCallBack)
    {
        AllRenWuDataManager.ReduceRenWuCompleteCallBack(completeCallBack);
    }

    public void ClearRenWuCompleteCallBack()
    {
        AllRenWuDataManager.ClearRenWuCompleteCallBack();
    }

    public int GetCurHuiZhangLevel()
    {
        return huiZhangInfoDataManager.GetCurHuiZhangLevel();
    }

    #region 新手指引-----------------------------------------------------------------
    public bool NeedShowGuide()
    {

        bool needGuide = false;

        // No guide when the feature is locked, the old guide flag is set, or this guide is already
        // marked finished.
        if (IsUnlockHuiZhang && !JinxServiceFactory.isOldGuide && !IsFinishGuide())
        {
            // A step below 1 means the guide has not started: a player past level 1, or whose
            // reward date is at or after current server time, is marked finished instead of shown.
            if (ElmeTiaNeiHan.GetXiaoBaiSte(XiaoBaiModule) < 1)
            {
                if (GetCurHuiZhangLevel() > 1)
                {
                    ElmeTiaNeiHan.SetXiaoBaiAllWan(XiaoBaiModule);
                }
                else
                {
                    string dateTime = JinxServiceFactory.SharedJinxServiceFactory().GetLeiLiDataManager().GetKeLingZhouJiangRiQi();
                    long lastTime = FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime());
                    if (FaLaoHuHang.JieFaLaoChang(dateTime) >= lastTime)
                    {
                        ElmeTiaNeiHan.SetXiaoBaiAllWan(XiaoBaiModule);
                    }
                    else
                    {
                        // Level 1 with the reward date already passed is the only unstarted case
                        // that shows the guide.
                        needGuide = true;
                    }

                }
            }
            else
            {
                // Once a step of 1 or more is recorded, the guide keeps showing until it is marked
                // finished.
                needGuide = true;
            }
        }

        return needGuide;

    }

    public bool IsFinishGuide()
    {
        return ElmeTiaNeiHan.GetXiaoBaiAllWan(XiaoBaiModule);
    }

    #endregion
    #region History HuiZhang Money

    private bool CheckHuiZhangRewardisOwner(JinxReward RewaredName)
    {
        // Rewards for which the statistics service answers false are treated as not yet owned.
        return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().isYYHaoinfo(RewaredName,true);
    }

    public List<JinxReward> GetHuiZhangRewardIsGotNotOwerList()
    {
        // Rebuilds WaitGetRewards on each call before returning it.
        IniteRewardListIsGotNotOwer();
        return WaitGetRewards;
        
    }

    private void IniteRewardListIsGotNotOwer()
    {
        int curShowGetRewardIndex = FaLaoHuHang.JieFaLaoZheng(GetCurGetRewardXuHaoMi());
        var rewardConfigs = GetLeiLiDataList();

        WaitGetRewards = new List<JinxReward>();

        // Loops over list positions 0 through Level-1, treating position i as level i+1; Level 3
        // with a collected index of 2 takes every reward of positions 0 and 1 and the entries
        // keyed JiaFaLao(0) and JiaFaLao(1) of position 2.
        for (int i = 0;i <= GetCurLeiLiData().Level - 1; i ++)
        {
            // For the current level only entries below the collected index count, since later ones
            // have not been claimed.
            if (i == GetCurLeiLiData().Level -1)
            {
                for (int j = 0; j < curShowGetRewardIndex; j++)
                {
                    var reward = rewardConfigs[i].RewardConfigs[FaLaoHuHang.JiaFaLao(j)].Reward;
                    if (reward != null)
                    {
                        if (!CheckHuiZhangRewardisOwner(reward))
                        {
                            WaitGetRewards.Add(reward);
                        }
                    }
                }
            }
            else
            {
                // Earlier levels contribute every non-null reward in their table, in the table's
                // enumeration order.
                foreach (var config in rewardConfigs[i].RewardConfigs.Values)
                {
                    if (config.Reward != null)
                    {
                        // Owned rewards are left out, so the list holds claimed rewards the player
                        // does not currently own.
                        if (!CheckHuiZhangRewardisOwner(config.Reward))
                        {
                            WaitGetRewards.Add(config.Reward);
                        }
                    }
                }
            }
        }

    }
    #endregion
}
