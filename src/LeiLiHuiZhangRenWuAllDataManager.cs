/*
 * Gathers the daily, normal and TiaoZhan task data managers behind one object and forwards each
 * call to them. IniteALLRenWuDataManager has to run first: it initializes all three sub-managers
 * with the same open flag and badge info, then registers this object as a service with the
 * RenWuJianTingManager. Type-specific queries switch on LeiLiRenWuType and go to a single
 * sub-manager, while progress, refresh and callback calls go to all three in the order daily,
 * normal, TiaoZhan. Progress updates are dropped while LeiLiAllDataManager.IsUnlockHuiZhang is
 * false.
 */
using System.Collections.Generic;
using UnityEngine;

public class LeiLiHuiZhangRenWuAllDataManager : IRenWuService
{
    /// <summary>
    /// Fetched from the shared JinxServiceFactory on every access instead of being cached, so it
    /// returns whatever manager the factory currently reports.
    /// </summary>
    protected RenWuJianTingManager RenWuManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetCurRenWuJianTingManager();
        }
    }



    /// <summary>
    /// The three sub-managers exist from construction, but their task lists are only filled once
    /// IniteALLRenWuDataManager passes the open flag and badge info to them.
    /// </summary>
    private LeiLiDailyRenWuDataManager CurLeiLiDailyRenWuDataManger = new LeiLiDailyRenWuDataManager(); //每日任务

    private LeiLiNormalRenWuDataManager CurLeiLiNormalRenWuDataManger = new LeiLiNormalRenWuDataManager(); //普通任务

    private LeiLiTiaoZhanRenWuDataManager CurLeiLiTiaoZhanRenWuDataManger = new LeiLiTiaoZhanRenWuDataManager(); //挑战任务



    /// <summary>
    /// The sub-managers are initialized before this object is registered, so their lists already
    /// exist by the time RenWuManager holds the service.
    /// </summary>
    public void IniteALLRenWuDataManager(bool isOpenHZ, LeiLiHuiZhangInfoDataManager curHuiZhangInfoDM)
    {
        CurLeiLiDailyRenWuDataManger.IniteRenWu(isOpenHZ, curHuiZhangInfoDM);
        CurLeiLiNormalRenWuDataManger.IniteRenWu(isOpenHZ, curHuiZhangInfoDM);
        CurLeiLiTiaoZhanRenWuDataManger.IniteRenWu(isOpenHZ, curHuiZhangInfoDM);
        RenWuManager.AddRenWuService(this);
        RenWuManager.AddLogInGame(FaLaoHuHang.JiaFaLao(1));
    }
    /// <summary>
    /// Returns the chosen sub-manager's own list. An unknown type logs a message and returns null,
    /// so callers must check for null.
    /// </summary>
    public List<LeiLiRenWuConfigData> GetCurRenWuListByRenWuType(LeiLiRenWuType renWuType)
    {
        if (renWuType == LeiLiRenWuType.Daily)
        {
            return CurLeiLiDailyRenWuDataManger.GetRenWuConfigList();
        }
        else if (renWuType == LeiLiRenWuType.Normal)
        {
            return CurLeiLiNormalRenWuDataManger.GetRenWuConfigList();
        }
        else if (renWuType == LeiLiRenWuType.TiaoZhan)
        {
            return CurLeiLiTiaoZhanRenWuDataManger.GetRenWuConfigList();
        }
        else
        {
            Debug.Log(string.Format("任务类型传入错误，没有该类型的任务,任务类型未：{0}",renWuType));
            return null;
        }
    }



    /// <summary>
    /// Only the TiaoZhan manager keeps tasks by key. The key is the task's RenWuJiShuType and
    /// RenWuTargetType joined by an underscore, and null comes back when no chain has that key.
    /// </summary>
    public LeiLiRenWuConfigData GetTiaoZhanRenWuByRenWuKey(string key)
    {
        return CurLeiLiTiaoZhanRenWuDataManger.GetTiaoZhanRenWuByRenWuKey(key);
    }

    /// <summary>
    /// Call this only after the badge level has risen. The normal and TiaoZhan managers read the
    /// current level and append that level's tasks, so calling it twice at one level adds the same
    /// tasks twice. The daily manager is refreshed through its own method instead.
    /// </summary>
    public void HuiZhangLevelUpRefreshRenWu()
    {
        CurLeiLiDailyRenWuDataManger.RefreshCanRandomDailyTaskList();

        CurLeiLiNormalRenWuDataManger.HuiZhangLevelUpRefreshRenWu();

        CurLeiLiTiaoZhanRenWuDataManger.HuiZhangLevelUpRefreshRenWu();
    }
    /// <summary>
    /// 分对战类型和非对战类型
    /// </summary>
    /// <param name="renWuType"></param>
    /// <returns></returns>
    public List<LeiLiRenWuConfigData> GetCurRenWuListBattleType(LeiLiRenWuType renWuType,GAMEPLAYMODE curPlayModel)
    {
        // Uses the same dispatch as GetCurRenWuListByRenWuType, but asks the chosen sub-manager
        // for the list that matches curPlayModel. An unknown type logs a message and returns null.
        if (renWuType == LeiLiRenWuType.Daily)
        {
            return CurLeiLiDailyRenWuDataManger.GetRenWuListBattleType(curPlayModel);
        }
        else if (renWuType == LeiLiRenWuType.Normal)
        {
            return CurLeiLiNormalRenWuDataManger.GetRenWuListBattleType(curPlayModel);
        }
        else if (renWuType == LeiLiRenWuType.TiaoZhan)
        {
            return CurLeiLiTiaoZhanRenWuDataManger.GetRenWuListBattleType(curPlayModel);
        }
        else
        {
            Debug.Log("类型传入错误没有这个类型");
            return null;
        }
    }

    /// <summary>
    /// 检测是否是离第2天了,需要处理更新每日任务
    /// </summary>
    /// <returns></returns>
    public bool CheckisAfterDayRefreshDailyRenWu()
    {
        // Only the daily manager tracks the day change, so the answer comes from it alone.
        return CurLeiLiDailyRenWuDataManger.CheckisAfterDayRefreshDailyRenWu();
    }
    #region 任务进度增加
    /// <summary>
    /// 增加任务进度
    /// </summary>
    /// <param name="addCount"></param>
    public void AddRenWuJinDu(RenWuTargetType targetType, string addCount)
    {
        // While the badge is locked, progress is discarded rather than queued, so events before
        // unlocking never count. All three managers receive the same targetType and addCount.
        if (LeiLiAllDataManager.IsUnlockHuiZhang)
        {
            CurLeiLiDailyRenWuDataManger.AddRenWuJinDu(targetType, addCount);
            CurLeiLiNormalRenWuDataManger.AddRenWuJinDu(targetType, addCount);
            CurLeiLiTiaoZhanRenWuDataManger.AddRenWuJinDu(targetType, addCount);
        }

    }
    /// <summary>
    /// 增加任务进度（一轮连击）
    /// </summary>
    /// <param name="addCount"></param>
    public void AddRenWuJinDuARound(RenWuTargetType targetType, string addCount)
    {
        // Uses the same lock check as AddRenWuJinDu, so per-round progress that arrives while
        // locked is lost.
        if (LeiLiAllDataManager.IsUnlockHuiZhang)
        {
            CurLeiLiDailyRenWuDataManger.AddRenWuJinDuARound(targetType, addCount);
            CurLeiLiNormalRenWuDataManger.AddRenWuJinDuARound(targetType, addCount);
            CurLeiLiTiaoZhanRenWuDataManger.AddRenWuJinDuARound(targetType, addCount);
        }

    }
    #endregion

    #region 任务进度（最大值检测）
    /// <summary>
    /// 增加任务最大量进度
    /// </summary>
    /// <param name="addCount"></param>
    public void RefreshMaxRenWuJinDu(RenWuTargetType targetType, string addCount)
    {
        // The amount stays a string and is passed on unchanged to each manager. A locked badge
        // drops the update.
        if (LeiLiAllDataManager.IsUnlockHuiZhang)
        {
            CurLeiLiDailyRenWuDataManger.RefreshMaxRenWuJinDu(targetType, addCount);
            CurLeiLiNormalRenWuDataManger.RefreshMaxRenWuJinDu(targetType, addCount);
            CurLeiLiTiaoZhanRenWuDataManger.RefreshMaxRenWuJinDu(targetType, addCount);
        }
    }
    /// <summary>
    /// 刷新最大任务进度（一轮连击）
    /// </summary>
    /// <param name="targetType"></param>
    /// <param name="maxCount"></param>
    public void RefreshMaxRenWuJinDuARound(RenWuTargetType targetType, string maxCount)
    {

        // Uses the same lock gate as the other progress methods, applied to the per-round maximum.
        if (LeiLiAllDataManager.IsUnlockHuiZhang)
        {
            CurLeiLiDailyRenWuDataManger.RefreshMaxRenWuJinDuARound(targetType, maxCount);
            CurLeiLiNormalRenWuDataManger.RefreshMaxRenWuJinDuARound(targetType, maxCount);
            CurLeiLiTiaoZhanRenWuDataManger.RefreshMaxRenWuJinDuARound(targetType, maxCount);
        }
    }
    #endregion
    public string GetRenWuJinDu(LeiLiRenWuType curRenWuType, LeiLiRenWuConfigData configData)
    {
        // Starts from FaLaoHuHang.JiaFaLao(0), so an unknown type returns that default instead of
        // null.
        string renWuJinDu = FaLaoHuHang.JiaFaLao(0);
        if (curRenWuType == LeiLiRenWuType.Daily)
        {
            renWuJinDu = CurLeiLiDailyRenWuDataManger.GetRenWuJinDu(configData);
        }
        else if (curRenWuType == LeiLiRenWuType.Normal)
        {
            renWuJinDu = CurLeiLiNormalRenWuDataManger.GetRenWuJinDu(configData);
        }
        else if (curRenWuType == LeiLiRenWuType.TiaoZhan)
        {
            renWuJinDu = CurLeiLiTiaoZhanRenWuDataManger.GetRenWuJinDu(configData);
        }
        return renWuJinDu;
    }
    /// <summary>
    /// Forwards the reset to all three managers whatever the unlock flag is, unlike the progress
    /// methods.
    /// </summary>
    public void ClearAllAroundRenWuJinDu()
    {
        CurLeiLiDailyRenWuDataManger.ClearAllAroundRenWuJinDu();
        CurLeiLiNormalRenWuDataManger.ClearAllAroundRenWuJinDu();
        CurLeiLiTiaoZhanRenWuDataManger.ClearAllAroundRenWuJinDu();
    }

    #region 任务完成

    public RenWuState GetRenWuState(LeiLiRenWuConfigData renWuConfig, LeiLiRenWuType renWuType)
    {
        // An unknown type falls through to RenWuState.JinXing instead of raising an error.
        if (renWuType == LeiLiRenWuType.Daily)
        {
            return CurLeiLiDailyRenWuDataManger.GetRenWuState(renWuConfig);
        }
        else if (renWuType == LeiLiRenWuType.Normal)
        {
            return CurLeiLiNormalRenWuDataManger.GetRenWuState(renWuConfig);
        }
        else if (renWuType == LeiLiRenWuType.TiaoZhan)
        {
            return CurLeiLiTiaoZhanRenWuDataManger.GetRenWuState(renWuConfig);
        }
        return RenWuState.JinXing;
    }

    public void RenWuCompletedGetExpDo(LeiLiRenWuConfigData renWuConfig, LeiLiRenWuType renWuType)
    {
        // An unknown type does nothing. The normal and TiaoZhan overrides also drop the task from
        // their visible list once its progress reaches the target.
        if (renWuType == LeiLiRenWuType.Daily)
        {
            CurLeiLiDailyRenWuDataManger.RenWuCompletedGetExpDo(renWuConfig);
        }
        else if (renWuType == LeiLiRenWuType.Normal)
        {
            CurLeiLiNormalRenWuDataManger.RenWuCompletedGetExpDo(renWuConfig);
        }
        else if (renWuType == LeiLiRenWuType.TiaoZhan)
        {
            CurLeiLiTiaoZhanRenWuDataManger.RenWuCompletedGetExpDo(renWuConfig);
        }
    }

    public bool CheckHaveRenWuCompleteAndNotGetReward()
    {
        // Stops at the first manager that reports a pending reward, checking daily, then normal,
        // then TiaoZhan. It returns false only when none of them do.
        if (CurLeiLiDailyRenWuDataManger.CheckHaveRenWuCompleteAndNotGetReward())
        {
            return true;
        }
        if (CurLeiLiNormalRenWuDataManger.CheckHaveRenWuCompleteAndNotGetReward())
        {
            return true;
        }
        if (CurLeiLiTiaoZhanRenWuDataManger.CheckHaveRenWuCompleteAndNotGetReward())
        {
            return true;
        }
        return false;
    }

    public void AddRenWuCompleteCallBack(RenWuJinDuCompleteCallBack completeCallBack)
    {
        // The same delegate is added to all three managers, so one listener hears completions of
        // every task type. ReduceRenWuCompleteCallBack detaches it from all three.
        CurLeiLiDailyRenWuDataManger.AddRenWuCompleteCallBack(completeCallBack);
        CurLeiLiNormalRenWuDataManger.AddRenWuCompleteCallBack(completeCallBack);
        CurLeiLiTiaoZhanRenWuDataManger.AddRenWuCompleteCallBack(completeCallBack);
    }
    public void ReduceRenWuCompleteCallBack(RenWuJinDuCompleteCallBack completeCallBack)
    {
        CurLeiLiDailyRenWuDataManger.ReduceRenWuCompleteCallBack(completeCallBack);
        CurLeiLiNormalRenWuDataManger.ReduceRenWuCompleteCallBack(completeCallBack);
        CurLeiLiTiaoZhanRenWuDataManger.ReduceRenWuCompleteCallBack(completeCallBack);
    }
    public void ClearRenWuCompleteCallBack()
    {
        // Clears the callbacks on each of the three managers in one call.
        CurLeiLiDailyRenWuDataManger.ClearRenWuCompleteCallBack();
        CurLeiLiNormalRenWuDataManger.ClearRenWuCompleteCallBack();
        CurLeiLiTiaoZhanRenWuDataManger.ClearRenWuCompleteCallBack();

    }
    #endregion

}
