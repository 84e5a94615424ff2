/*
 * Tracks progress and claim state for the tasks of one type, storing both through the
 * LeiLiHuiZhangRenWuCunDataService singleton under the task id and CurRenWuType. A subclass's
 * IniteRenWu fills CurRenWuList and CurRenWuType, has RefreshCurRenWuListBattleType sort
 * unfinished tasks into five per-mode lists, and then calls this IniteRenWu, which zeroes
 * unfinished per-round progress. Game events feed progress through the Add and RefreshMax entry
 * points, which cap it at the target and notify callbacks on completion; RenWuCompletedGetExpDo
 * then records the claim and drops the task from the mode lists.
 */
using System.Collections.Generic;
using UnityEngine;

public class LeiLiHuiZhangRenWuDataManagerBase
{
    protected LeiLiHuiZhangRenWuCunDataService CunDataService
    {
        get { return BrireRel.SingleTon<LeiLiHuiZhangRenWuCunDataService>.ShareSingleTon; }
    }

    /// <summary>
    /// Looked up from the service factory on each access rather than cached.
    /// </summary>
    protected RenWuJianTingManager RenWuManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetCurRenWuJianTingManager();
        }
    }

    /// <summary>
    /// Selects the storage bucket: progress and claim records are read and written under this type,
    /// so it must be set before any of them are touched.
    /// </summary>
    protected LeiLiRenWuType CurRenWuType;

    /// <summary>
    /// The progress loops and ClearAllAroundRenWuJinDu iterate this list directly, so a subclass
    /// must assign it first.
    /// </summary>
    protected List<LeiLiRenWuConfigData> CurRenWuList;

    /// <summary>
    /// The five per-mode lists hold unfinished tasks and are rebuilt by
    /// RefreshCurRenWuListBattleType; claiming a task removes it from all of them.
    /// </summary>
    protected List<LeiLiRenWuConfigData> CurBattleRenWuEasyModel = new List<LeiLiRenWuConfigData>();

    protected List<LeiLiRenWuConfigData> CurBattleRenWuNorMalModel = new List<LeiLiRenWuConfigData>();

    protected List<LeiLiRenWuConfigData> CurBattleRenWuHardModel = new List<LeiLiRenWuConfigData>();

    protected List<LeiLiRenWuConfigData> CurBattleRenWuEventModel = new List<LeiLiRenWuConfigData>();

    protected List<LeiLiRenWuConfigData> CurBattleRenWuDarkModel = new List<LeiLiRenWuConfigData>();

    protected LeiLiHuiZhangInfoDataManager curLeiLiHuiZhangInfoData;

    /// <summary>
    /// Multicast delegate, fired with the type and config whenever an Add or RefreshMax call
    /// reaches a task's target.
    /// </summary>
    private RenWuJinDuCompleteCallBack CurRenWuCallBack;

    public virtual void IniteRenWu(bool IsOpenLeiLi, LeiLiHuiZhangInfoDataManager curHuiZhangInfoDM)
    {
        // Zeroes per-round progress that has not reached its target and keeps finished progress so
        // it can still be claimed.
        ClearAllAroundRenWuJinDu();
    }

    protected Dictionary<int, string> GetCompletedRenWuGotExpDicByRenWuType()
    {
        Dictionary<int, string> dic = new Dictionary<int, string>();
        // The record is one string of ids, each followed by a comma, passed through
        // FaLaoHuHang.JiaFaLao when saved and JieFaLaoZi here; "3,7," splits into "3", "7" and an
        // empty piece, which is skipped.
        string zfc = CunDataService.GetisCompleteRenWuGotExpList(CurRenWuType);
        if (!string.IsNullOrEmpty(zfc))
        {
            zfc = FaLaoHuHang.JieFaLaoZi(zfc);


            string[] curstrList = zfc.Split(',');
            for (int i = 0; i < curstrList.Length; i++)
            {
                if (!string.IsNullOrEmpty(curstrList[i]))
                {
                    // Dictionary.Add throws if an id appears twice in the record; the id is not
                    // appended twice because RenWuCompletedGetExpDo checks for an existing claim
                    // before calling SetRenWuisCompeletedGotExp.
                    dic.Add(IntTool.Parse(curstrList[i]), curstrList[i]);
                }
            }
        }
        return dic;
    }

    protected Dictionary<int, LeiLiRenWuConfigData> RenWuListToDicByRenWuID(List<LeiLiRenWuConfigData> renWuList)
    {
        Dictionary<int, LeiLiRenWuConfigData> dic = new Dictionary<int, LeiLiRenWuConfigData>();
        for (int i = 0; i < renWuList.Count; i++)
        {
            // Add throws ArgumentException when two configs share a RenWuId.
            dic.Add(renWuList[i].RenWuId, renWuList[i]);
        }
        return dic;
    }



    /// <summary>
    /// Only Total-counted tasks with this target type advance here; per-round counted ones go
    /// through AddRenWuJinDuARound, and both share AddLeiJiRenWuJinDu.
    /// </summary>
    public void AddRenWuJinDu(RenWuTargetType targetType, string addCount)
    {
        for (int i = 0; i < CurRenWuList.Count; i++)
        {
            if (CurRenWuList[i].RenWuTargetType == targetType
                && CurRenWuList[i].RenWuJiShuType == LeiLiRenWuJiShuType.Total)
            {
                AddLeiJiRenWuJinDu(CurRenWuList[i], addCount);
            }
        }
    }

    public void AddRenWuJinDuARound(RenWuTargetType targetType, string addCount)
    {
        for (int i = 0; i < CurRenWuList.Count; i++)
        {
            if (CurRenWuList[i].RenWuTargetType == targetType
                && CurRenWuList[i].RenWuJiShuType == LeiLiRenWuJiShuType.ARoudLeiJi)
            {
                AddLeiJiRenWuJinDu(CurRenWuList[i], addCount);
            }
        }
    }

    /// <summary>
    /// Worked case: stored 3, target 5, add 4 gives 7, so 5 is stored and the callback fires; a
    /// later call finds 5 &lt; 5 false, leaves newLvint at 0 and fires nothing again.
    /// </summary>
    private void AddLeiJiRenWuJinDu(LeiLiRenWuConfigData config, string count)
    {
        // Claimed tasks stop counting; their progress key was deleted when the claim was recorded.
        if (GetRenWuisCompeletedGotExp(config.RenWuId))
        {
            return;
        }

        // The unlock statistic is sent only while no progress is stored for the task under this
        // type.
        if (!CunDataService.GetHasRenWuJinDu(config.RenWuId, CurRenWuType))
        {
            FlurryStatisticsGame.LeiLi_RenWuJieSuo(CurRenWuType, config.RenWuId);

        }

        int curlvsint = FaLaoHuHang.JieFaLaoZheng(CunDataService.GetRenWuJinDu(config.RenWuId, CurRenWuType));
        int leijiTargetcount = FaLaoHuHang.JieFaLaoZheng(config.TargetCount);
        int newLvint = 0;
        if (curlvsint < leijiTargetcount)
        {
            int addcount = FaLaoHuHang.JieFaLaoZheng(count);
            newLvint = curlvsint + addcount;
            // Progress is capped at the target, so the stored value never exceeds it even when the
            // added amount overshoots.
            CunDataService.SetRenWuJinDu(config.RenWuId, CurRenWuType, FaLaoHuHang.JiaFaLao(Mathf.Min(newLvint, leijiTargetcount)));
        }

        // newLvint stays 0 when progress was already at the target, which stops the completion
        // statistic and callback from firing a second time.
        if (newLvint >= leijiTargetcount)
        {
            FlurryStatisticsGame.LeiLi_RenWuComplete(CurRenWuType, config);
            CurRenWuCallBack?.Invoke(CurRenWuType, config);
        }
    }


    /// <summary>
    /// Max-counted tasks keep the highest value reported rather than a sum;
    /// RefreshMaxRenWuJinDuARound does the same for per-round max tasks.
    /// </summary>
    public void RefreshMaxRenWuJinDu(RenWuTargetType targetType, string maxCount)
    {
        for (int i = 0; i < CurRenWuList.Count; i++)
        {
            if (CurRenWuList[i].RenWuTargetType == targetType && CurRenWuList[i].RenWuJiShuType == LeiLiRenWuJiShuType.Max)
            {
                RefreshMaxRenWuJinDu(CurRenWuList[i], maxCount);
            }
        }
    }

    public void RefreshMaxRenWuJinDuARound(RenWuTargetType targetType, string maxCount)
    {
        for (int i = 0; i < CurRenWuList.Count; i++)
        {
            if (CurRenWuList[i].RenWuTargetType == targetType && CurRenWuList[i].RenWuJiShuType == LeiLiRenWuJiShuType.ARoundMax)
            {
                RefreshMaxRenWuJinDu(CurRenWuList[i], maxCount);
            }
        }
    }

    private void RefreshMaxRenWuJinDu(LeiLiRenWuConfigData config, string needRefreshNewMaxValue)
    {
        if (GetRenWuisCompeletedGotExp(config.RenWuId))
        {
            return;
        }
        if (!CunDataService.GetHasRenWuJinDu(config.RenWuId, CurRenWuType))
        {
            FlurryStatisticsGame.LeiLi_RenWuJieSuo(CurRenWuType, config.RenWuId);
        }

        int curlvsint = FaLaoHuHang.JieFaLaoZheng(CunDataService.GetRenWuJinDu(config.RenWuId, CurRenWuType));
        int leijiTargetcount = FaLaoHuHang.JieFaLaoZheng(config.TargetCount);
        // Worked case: stored 2, target 10; reporting 6 stores 6, reporting 4 changes nothing,
        // reporting 12 stores 10 and fires completion; after that 10 < 10 is false, so nothing
        // fires again.
        if (curlvsint < leijiTargetcount)
        {
            int needRefreshMax = FaLaoHuHang.JieFaLaoZheng(needRefreshNewMaxValue);
            if (needRefreshMax > curlvsint)
            {
                CunDataService.SetRenWuJinDu(config.RenWuId, CurRenWuType, FaLaoHuHang.JiaFaLao(Mathf.Min(needRefreshMax, leijiTargetcount)));
            }
            // Completion is tested on the reported value, not the stored one, so it fires on the
            // report that first meets the target.
            if (needRefreshMax >= leijiTargetcount)
            {
                FlurryStatisticsGame.LeiLi_RenWuComplete(CurRenWuType, config);
                CurRenWuCallBack?.Invoke(CurRenWuType, config);
            }
        }
    }

    public string GetRenWuJinDu(LeiLiRenWuConfigData config)
    {
        // A claimed task reports its target as progress, since its stored progress was deleted on
        // claim.
        if (GetRenWuisCompeletedGotExp(config.RenWuId))
        {
            return config.TargetCount;
        }
        string curvalue = "";
        // Max, Total and the two per-round types read stored progress; AllMax and AllTotal ask
        // RenWuJianTingManager for the all-time count; AllTimeOnece is all or nothing; any other
        // type returns an empty string.
        switch (config.RenWuJiShuType)
        {
            case LeiLiRenWuJiShuType.Max:

            case LeiLiRenWuJiShuType.Total:
                curvalue = CunDataService.GetRenWuJinDu(config.RenWuId, CurRenWuType);
                break;
            case LeiLiRenWuJiShuType.AllMax:
            case LeiLiRenWuJiShuType.AllTotal:
                curvalue = RenWuManager.GetAllChengJiuCount(config.RenWuTargetType);
                break;

            case LeiLiRenWuJiShuType.AllTimeOnece:
                // Returns the target when the manager reports the goal met, otherwise zero passed
                // through JiaFaLao, the same form as stored values.
                curvalue = RenWuManager.GetisCompleteOrOwern(config.RenWuTargetType, config.TargetCount) ? config.TargetCount : FaLaoHuHang.JiaFaLao(0);
                break;
            case LeiLiRenWuJiShuType.ARoudLeiJi:
            case LeiLiRenWuJiShuType.ARoundMax:
                curvalue =  CunDataService.GetRenWuJinDu(config.RenWuId, CurRenWuType);
                break;

        }
        return curvalue;
    }

    private void ClearCurJinDu(int renwuID)
    {
        CunDataService.SetRenWuJinDu(renwuID, CurRenWuType, FaLaoHuHang.JiaFaLao(0));
    }

    /// <summary>
    /// Runs from IniteRenWu; only ARoudLeiJi and ARoundMax tasks below target are reset, e.g. 3 of
    /// 5 goes back to 0 while 5 of 5 is kept for claiming.
    /// </summary>
    public void ClearAllAroundRenWuJinDu()
    {
        for (int i = 0; i < CurRenWuList.Count; i++)
        {
            if (CurRenWuList[i].RenWuJiShuType == LeiLiRenWuJiShuType.ARoudLeiJi || CurRenWuList[i].RenWuJiShuType == LeiLiRenWuJiShuType.ARoundMax)
            {
                int curlvsint = FaLaoHuHang.JieFaLaoZheng(CunDataService.GetRenWuJinDu(CurRenWuList[i].RenWuId, CurRenWuType));
                int leijiTargetcount = FaLaoHuHang.JieFaLaoZheng(CurRenWuList[i].TargetCount);
                if (curlvsint < leijiTargetcount)
                {
                    ClearCurJinDu(CurRenWuList[i].RenWuId);
                }
            }
        }
    }

    public List<LeiLiRenWuConfigData> GetRenWuConfigList()
    {
        if (CurRenWuList == null)
        {
            // Logs when called before a subclass has assigned the list, then returns null anyway.
            Debug.Log("未初始化任务列表，不要偷懒再这里增加，注意代码执行顺序。任务类型");
        }
        return CurRenWuList;
    }

    /// <summary>
    /// TRAVEL, CHUNJIE, CHUNJIE_LAST and JINBI_EVENT share the normal list; DARK, EASYTTRAVEL,
    /// HELLTTRAVEL and JINXEVENT each have their own; any other mode logs and returns null.
    /// </summary>
    public List<LeiLiRenWuConfigData> GetRenWuListBattleType(GAMEPLAYMODE curPlayModel)
    {
        switch (curPlayModel)
        {

            case GAMEPLAYMODE.TRAVEL:

            case GAMEPLAYMODE.CHUNJIE:

            case GAMEPLAYMODE.CHUNJIE_LAST:
            case GAMEPLAYMODE.JINBI_EVENT:
                if (CurBattleRenWuNorMalModel == null)
                {
                    Debug.Log("未初始化任务列表，不要偷懒再这里增加，注意代码执行顺序。任务类型");
                }
                return CurBattleRenWuNorMalModel;

            case GAMEPLAYMODE.DARK:
                if (CurBattleRenWuDarkModel == null)
                {
                    Debug.Log("未初始化任务列表，不要偷懒再这里增加，注意代码执行顺序。任务类型");
                }
                return CurBattleRenWuDarkModel;

            case GAMEPLAYMODE.EASYTTRAVEL:
                if (CurBattleRenWuEasyModel == null)
                {
                    Debug.Log("未初始化任务列表，不要偷懒再这里增加，注意代码执行顺序。任务类型");
                }
                return CurBattleRenWuEasyModel;
            case GAMEPLAYMODE.HELLTTRAVEL:
                if (CurBattleRenWuHardModel == null)
                {
                    Debug.Log("未初始化任务列表，不要偷懒再这里增加，注意代码执行顺序。任务类型");
                }
                return CurBattleRenWuHardModel;
            case GAMEPLAYMODE.JINXEVENT:
                if (CurBattleRenWuEventModel == null)
                {
                    Debug.Log("未初始化任务列表，不要偷懒再这里增加，注意代码执行顺序。任务类型");
                }
                return CurBattleRenWuEventModel;
            default:
                Debug.Log("参数错误没有对应的类型：" + curPlayModel.ToString());
                return null;
        }
    }

    /// <summary>
    /// The claim check comes first, so YiLingQuExp takes priority over Complete, even though
    /// GetRenWuJinDu would also report the target for a claimed task.
    /// </summary>
    public RenWuState GetRenWuState(LeiLiRenWuConfigData renWuConfig)
    {
        if (GetRenWuisCompeletedGotExp(renWuConfig.RenWuId))
        {
            return RenWuState.YiLingQuExp;
        }

        if (FaLaoHuHang.JieFaLaoZheng(GetRenWuJinDu(renWuConfig)) >= FaLaoHuHang.JieFaLaoZheng(renWuConfig.TargetCount))
        {
            return RenWuState.Complete;
        }
        else
        {
            return RenWuState.JinXing;
        }
    }

    /// <summary>
    /// Records a claim only when progress has reached the target; calls on an already-claimed or
    /// unfinished task do nothing.
    /// </summary>
    public virtual void RenWuCompletedGetExpDo(LeiLiRenWuConfigData renWuConfig)
    {
        if (GetRenWuisCompeletedGotExp(renWuConfig.RenWuId))
        {
            return;
        }
        if (FaLaoHuHang.JieFaLaoZheng(GetRenWuJinDu(renWuConfig)) >= FaLaoHuHang.JieFaLaoZheng(renWuConfig.TargetCount))
        {
           

            SetRenWuisCompeletedGotExp(renWuConfig.RenWuId);
            // The task leaves every mode list at once instead of waiting for the next rebuild.
            RemoveBattleNeedShowTaskList(renWuConfig);
        }
    }

    private bool GetRenWuisCompeletedGotExp(int renWuId)
    {
        return GetCompletedRenWuGotExpDicByRenWuType().ContainsKey(renWuId);
    }

    /// <summary>
    /// Appends the id with a trailing comma, e.g. "3," becomes "3,7,", stores it back through
    /// JiaFaLao, then deletes the task's progress key.
    /// </summary>
    private void SetRenWuisCompeletedGotExp(int RenWuId)
    {
        string zfc = CunDataService.GetisCompleteRenWuGotExpList(CurRenWuType);


        zfc = FaLaoHuHang.JieFaLaoZi(zfc);
        zfc += string.Format("{0},", RenWuId);
        CunDataService.SetCompleteRenWuGotExpList(CurRenWuType, FaLaoHuHang.JiaFaLao(zfc));
        CunDataService.DeleteRenWuJinDuKey(RenWuId, CurRenWuType);
    }

    protected virtual void RefreshCurRenWuListBattleType()
    {
        if (CurRenWuList != null)
        {
            CurBattleRenWuEasyModel = new List<LeiLiRenWuConfigData>();
            CurBattleRenWuEventModel = new List<LeiLiRenWuConfigData>();
            CurBattleRenWuNorMalModel = new List<LeiLiRenWuConfigData>();
            CurBattleRenWuHardModel = new List<LeiLiRenWuConfigData>();
            CurBattleRenWuDarkModel = new List<LeiLiRenWuConfigData>();

            for (int i = 0; i < CurRenWuList.Count; i++)
            {
                bool iscompleteandgetexp = false;
                // Tasks that have reached their target are left out whether or not they were
                // claimed, because GetRenWuJinDu reports the target for claimed ones.
                if (FaLaoHuHang.JieFaLaoZheng(GetRenWuJinDu(CurRenWuList[i])) >= FaLaoHuHang.JieFaLaoZheng(CurRenWuList[i].TargetCount))
                {

                    iscompleteandgetexp = true;
                }
                if (!iscompleteandgetexp)
                {
                    // AllBattle tasks go into all five lists; each other listed show type goes
                    // into one list; show types not listed here go into none.
                    switch (CurRenWuList[i].BattleShowType)
                    {
                        case HZTaskBattleShowType.AllBattle:
                            CurBattleRenWuEasyModel.Add(CurRenWuList[i]);
                            CurBattleRenWuNorMalModel.Add(CurRenWuList[i]);
                            CurBattleRenWuHardModel.Add(CurRenWuList[i]);
                            CurBattleRenWuDarkModel.Add(CurRenWuList[i]);
                            CurBattleRenWuEventModel.Add(CurRenWuList[i]);
                            break;
                        case HZTaskBattleShowType.EventTravel:

                            CurBattleRenWuEventModel.Add(CurRenWuList[i]);
                            break;
                        case HZTaskBattleShowType.Dark:

                            CurBattleRenWuDarkModel.Add(CurRenWuList[i]);
                            break;
                        case HZTaskBattleShowType.EasyTravel:
                            CurBattleRenWuEasyModel.Add(CurRenWuList[i]);
                            break;
                        case HZTaskBattleShowType.NoramlTravel:
                            CurBattleRenWuNorMalModel.Add(CurRenWuList[i]);
                            break;
                        case HZTaskBattleShowType.HardTravel:
                            CurBattleRenWuHardModel.Add(CurRenWuList[i]);
                            break;
                    }
                }
            }
        }
    }

    private void RemoveBattleNeedShowTaskList(LeiLiRenWuConfigData needMoveData)
    {
        // List.Remove returns false when the item is absent, so lists that never held the task are
        // left unchanged.
        CurBattleRenWuEasyModel.Remove(needMoveData);
        CurBattleRenWuNorMalModel.Remove(needMoveData);
        CurBattleRenWuHardModel.Remove(needMoveData);
        CurBattleRenWuDarkModel.Remove(needMoveData);
        CurBattleRenWuEventModel.Remove(needMoveData);

    }

    public void AddRenWuCompleteCallBack(RenWuJinDuCompleteCallBack completeCallBack)
    {
        // Adding the same delegate twice makes it fire twice; -= removes one occurrence.
        CurRenWuCallBack += completeCallBack;
    }

    public void ReduceRenWuCompleteCallBack(RenWuJinDuCompleteCallBack completeCallBack)
    {
        CurRenWuCallBack -= completeCallBack;
    }

    public void ClearRenWuCompleteCallBack()
    {
        // Drops every subscriber at once.
        CurRenWuCallBack = null;
    }

    /// <summary>
    /// 检查是否有已完成但尚未领取的任务
    /// </summary>
    /// <returns></returns>
    public bool CheckHaveRenWuCompleteAndNotGetReward()
    {
        // The claim record is read once outside the loop; the search stops at the first unclaimed
        // task whose progress has reached its target.
        Dictionary<int, string> gotRewardedTaskDic = GetCompletedRenWuGotExpDicByRenWuType();
        foreach (LeiLiRenWuConfigData data in CurRenWuList)
        {
            if (!gotRewardedTaskDic.ContainsKey(data.RenWuId))
            {
                int curValue = FaLaoHuHang.JieFaLaoZheng(GetRenWuJinDu(data));
                int targetValue = FaLaoHuHang.JieFaLaoZheng(data.TargetCount);
                if (curValue >= targetValue)
                {

                    return true;
                }
            }
        }
        return false;
    }
}
