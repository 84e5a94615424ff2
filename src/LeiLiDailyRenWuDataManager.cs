/*
 * Chooses the daily tasks for the current level. It pools the configured daily tasks of every
 * level from 0 up to the player's level, draws CanRandomDailyRenWuCount of them, and saves their
 * ids so the same set reloads until the day rolls over. On init it restores the saved set if every
 * id still resolves and the day is unchanged; otherwise it draws again, and either way it rebuilds
 * the base class's per-mode lists.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 珍珠杯的每日任务
/// </summary>
public class LeiLiDailyRenWuDataManager : LeiLiHuiZhangRenWuDataManagerBase, IRenWuService
{
    #region SHenMe


    private LeiLiDailyRenWuConfigService configService = new LeiLiDailyRenWuConfigService();

    /// <summary>
    /// Number of tasks drawn from the pool on each refresh.
    /// </summary>
    private int CanRandomDailyRenWuCount = 2;

    private List<LeiLiRenWuConfigData> CurCanRandomDailyTaskList = new List<LeiLiRenWuConfigData>();

    private LeiLiDailyRenWuCunDataService dataService
    {
        get
        {
            return BrireRel.SingleTon<LeiLiDailyRenWuCunDataService>.ShareSingleTon;
        }
    }
    #endregion


    #region baseImp
    public override void IniteRenWu(bool IsOpenLeiLi, LeiLiHuiZhangInfoDataManager curHuiZhangInfoDM)
    {
        if (IsOpenLeiLi == true)
        {
            configService.OnInitService();

            curLeiLiHuiZhangInfoData = curHuiZhangInfoDM;
            this.CurRenWuType = LeiLiRenWuType.Daily;
            this.CurRenWuList = new List<LeiLiRenWuConfigData>();

            // The pool must exist before IniteCurDailyLeiLiRenWuConfigList, because a missing or
            // stale save leads straight to a draw from it.
            RefreshCanRandomDailyTaskList();
            IniteCurDailyLeiLiRenWuConfigList();
        }
        // The base call runs last because ClearAllAroundRenWuJinDu walks CurRenWuList, which is
        // assigned above.
        base.IniteRenWu(IsOpenLeiLi, curHuiZhangInfoDM);
    }


    #endregion

    #region OwnFun

    public void RefreshCanRandomDailyTaskList()
    {

        CurCanRandomDailyTaskList = new List<LeiLiRenWuConfigData>();

        int curUserLevel = curLeiLiHuiZhangInfoData.GetCurLeiLiData().Level;
        Dictionary<string, List<LeiLiRenWuConfigData>> dataDic = configService.GetAllDailyTaskDic();
        // Levels 0 through the current level are merged, the current level included; for level 2
        // the keys for 0, 1 and 2 are looked up, and a missing level adds nothing.
        for (int i = 0; i < curUserLevel + 1; i++)
        {
            List<LeiLiRenWuConfigData> temp;
            if (dataDic.TryGetValue(FaLaoHuHang.JiaFaLao(i), out temp))
            {
                CurCanRandomDailyTaskList.AddRange(temp);
            }
        }


    }

    /// <summary>
    /// 从担存中拿取每日任务数据，将珍珠杯每日任务列表数据拿出来
    /// </summary>
    private void IniteCurDailyLeiLiRenWuConfigList()
    {
        List<LeiLiRenWuConfigData> savedList = GetSavedDailyRenWuList();
        // After a rollover, the read inside GetSavedDailyRenWuList has already blanked the saved
        // string, so the empty result is what usually triggers the redraw here; a null from an
        // unknown id does too.
        if (savedList == null || savedList.Count == 0 || dataService.GetDailyRenWuIsAfterLastTime() == true)
        {
            RefreshCurDailyLeiLiRenWuConfigList();
        }
        else
        {
            CurRenWuList = savedList;
            RefreshCurRenWuListBattleType();
        }
    }

    /// <summary>
    /// 刷新每日任务
    /// </summary>
    public void RefreshCurDailyLeiLiRenWuConfigList()
    {
        List<LeiLiRenWuConfigData> GetRandomDailyTask()
        {
            return RandomEx.GetBuChongFuRandomList<LeiLiRenWuConfigData>(CurCanRandomDailyTaskList, CanRandomDailyRenWuCount);
        }

        // Saving comes before RefreshCurRenWuListBattleType because the save wipes this type's
        // claim record, so a redrawn task that was claimed earlier no longer reads as finished
        // when the mode lists are built.
        CurRenWuList = GetRandomDailyTask();
        SaveDailyRenWuList();
        RefreshCurRenWuListBattleType();
    }

    /// <summary>
    /// 保存当日任务列表，并清空已领经验记录
    /// </summary>
    private void SaveDailyRenWuList()
    {
        CunDataService.DeleteisCompleteRenWuGotExpList(CurRenWuType);
        string saveList = "";

        for (int i = 0; i < CurRenWuList.Count; i++)
        {
            // Each id is followed by a comma, e.g. ids 12 and 34 give "12,34,", and the reader
            // skips the empty piece after the last comma.
            saveList += string.Format("{0},", CurRenWuList[i].RenWuId);
        }

        saveList = FaLaoHuHang.JiaFaLao(saveList);
        dataService.SetDailyRenWuList(saveList);
        // The time stamped here is what the next rollover test is measured against.
        dataService.SetDailyRenWuLastDateTime();
    }

    private List<LeiLiRenWuConfigData> GetSavedDailyRenWuList()
    {
        List<LeiLiRenWuConfigData> allList = new List<LeiLiRenWuConfigData>();
        string saveList = dataService.GetDailyRenWuList();
        if (!string.IsNullOrEmpty(saveList))
        {
            string[] idList = FaLaoHuHang.JieFaLaoZi(saveList).Split(',');
            for (int i = 0; i < idList.Length; i++)
            {
                if (!string.IsNullOrEmpty(idList[i]))
                {
                    int curid = int.Parse(idList[i]);
                    LeiLiRenWuConfigData rewuCOfig = configService.GetDailyRenWu(curid);
                    if (rewuCOfig != null)
                    {
                        allList.Add(rewuCOfig);
                    }
                    else
                    {
                        // One id with no config rejects the whole saved set, returning null so the
                        // caller redraws rather than keeping a partial list.
                        return null;
                    }
                }
            }
        }
        return allList;
    }

    /// <summary>
    /// 判断这个地方是不是已经不同一天了，如果是，则需要刷新
    /// </summary>
    /// <returns></returns>
    public bool CheckisAfterDayRefreshDailyRenWu()
    {
        if (dataService.GetDailyRenWuIsAfterLastTime() == true)
        {
            // Draws from the pool as last built; the pool is not rebuilt here, so after a level
            // change RefreshCanRandomDailyTaskList has to run first.
            RefreshCurDailyLeiLiRenWuConfigList();
            return true;
        }
        return false;
    }
    #endregion
}
