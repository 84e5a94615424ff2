/*
 * Tracks the player's progress through the badges from LeiLiConfigService, kept in level order.
 * InitService must run first: it loads the configs, links them, and picks as current the first
 * badge that LeiLiHuiZhangInfoCunDataService does not record as done. Experience and the last
 * claimed reward index live in that storage service. CheckCanLevelUpRefreshHuiZhangJieDuan reads
 * them to claim one reward or, at the end of the track, complete the badge and move to the next
 * node.
 */
using System.Collections.Generic;
using UnityEngine;

public class LeiLiHuiZhangInfoDataManager
{
    LeiLiConfigService curLeiliConfigService = new LeiLiConfigService();
    LeiLiHuiZhangInfoCunDataService curCunDataService = new LeiLiHuiZhangInfoCunDataService();

    //当前徽章
    LinkedListNode<LeiLiConfigData> mCurLeiLiData = null;

    /// <summary>
    /// Index of the last config the display may reach; it is -1 until a current badge is found.
    /// </summary>
    int mLessCanShowLeiLiDataIndex = -1; 

    const int ShowMaxIndex = 20;    //只计算前20个数据

    /// <summary>
    /// The same list instance the config service holds, sorted by Level.
    /// </summary>
    List<LeiLiConfigData> curConfigList = null;
    /// <summary>
    /// 初始化数据
    /// </summary>
    public void InitService()
    {
        curLeiliConfigService.InitLeiLiConfigs();
        curConfigList = curLeiliConfigService.GetAllHuiZhangInfo();
        InitCurHuiZangData();
    }
    
    /// <summary>
    /// 初始化一下数据
    /// </summary>
    void InitCurHuiZangData()
    {
        LinkedList<LeiLiConfigData> NextLeiLis = new LinkedList<LeiLiConfigData>();
        LinkedListNode<LeiLiConfigData> curTempLeiLiNode;
        int index = 0;
        if (curConfigList != null)
        {
            for (int i = 0; i < curConfigList.Count; i++)
            {
                curTempLeiLiNode = NextLeiLis.AddLast(curConfigList[i]);
                if (mCurLeiLiData == null)
                {
                    // A badge counts as done when its stored value, passed through JieFaLaoZi,
                    // equals the "{UniqueID}_{Level}_4567" string that HuiZhangLevelUp stores
                    // through JiaFaLao.
                    if (!curCunDataService.GetHuiZhangIsDone(curTempLeiLiNode.Value.UniqueID).JieFaLaoZi().Equals($"{curTempLeiLiNode.Value.UniqueID}_{curTempLeiLiNode.Value.Level}_4567"))
                        mCurLeiLiData = curTempLeiLiNode;
                }
                
                // From the current badge on, the index advances over at most 20 configs: with the
                // current badge at index 3 of 50, it ends at 22. If every badge is done,
                // mCurLeiLiData stays null and the index stays -1.
                if (mCurLeiLiData != null && index < ShowMaxIndex)
                {
                    mLessCanShowLeiLiDataIndex = i;
                    ++index;
                }

            }
        }

    }

    
    #region Get/Set methods
    
    /// <summary>
    /// 更改当前奖励计算时间
    /// </summary>
    public string GetKeLingZhouJiangRiQi()
    {
        // With no stored date, stores and returns the server time minus ten days as ticks passed
        // through JiaFaLao; otherwise returns the next Friday computed from the stored date.
        string curSevenRewardDate = curCunDataService.GetWeekRewardDate();
        if (string.IsNullOrEmpty(curSevenRewardDate))
        {
            var date = new System.DateTime(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime().JieFaLaoChang());
            string lastTime = date.AddDays(-10).Ticks.JiaFaLao();
            curCunDataService.SetGetWeekRewardDate(lastTime);
            return lastTime;
        }
        return JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetNextDayOfWeekDateTime(curSevenRewardDate,System.DayOfWeek.Friday);
    }

    public void SetWeekRewardIsGot()
    {
        // The stored time becomes the base for the next Friday in GetKeLingZhouJiangRiQi.
        curCunDataService.SetGetWeekRewardDate(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime());
    }

    /// <summary>
    /// 获取当前已经加载到的经验
    /// </summary>
    /// <returns></returns>
    public string GetCurExp()
    {
        return curCunDataService.GetCurExp();
    }
    
    /// <summary>
    /// 添加经验值：返回添加后的经验值
    /// </summary>
    /// <param name="NeedAddExp"></param>
    public int AddExp(string NeedAddExp)
    {
        int realExp = NeedAddExp.JieFaLaoZheng();
        // Zero or negative amounts leave storage untouched and return the current total; a stored
        // 40 plus "15" stores and returns 55.
        if (realExp <= 0)
            return curCunDataService.GetCurExp().JieFaLaoZheng();
        int totalExp = realExp + curCunDataService.GetCurExp().JieFaLaoZheng();
        curCunDataService.SetCurExp(totalExp.JiaFaLao(), true);
        return totalExp;
    }

    /// <summary>
    /// 获取当前奖励经验
    /// </summary>
    /// <returns></returns>
    public string GetCurRewardExp()
    {
        int GotRewardId = GetCurGetRewardXuHaoMi().JieFaLaoZheng() + 1;//下一个奖励的ID
        int curRewardTotalExp = GotRewardId;
        int curExp = curCunDataService.GetCurExp().JieFaLaoZheng();
        // Subtracts the costs of the claimed entries, keys 0 through the stored ID, from total
        // experience: stored ID 1, costs 10 and 20, and a total of 45 give 15, while the reset ID
        // -1 subtracts nothing.
        for (int i = 0;i < curRewardTotalExp; ++ i)
        {
            curExp -= mCurLeiLiData.Value.RewardConfigs[i.JiaFaLao()].JingYanCost.JieFaLaoZheng();
        }
        
        return curExp.JiaFaLao();
    }
    
    public string GetCurGetRewardXuHaoMi()
    {
        return curCunDataService.GetCurGotRewardID();
    }


    /// <summary>
    /// 检测是否可以开启徽章等级
    /// </summary>
    /// <param name="ClassName"></param>
    /// <param name="FunName"></param>
    /// <returns></returns>
    public bool CheckCanLevelUpRefreshHuiZhangJieDuan(string ClassName, string FunName)
    {
        int targetExp = mCurLeiLiData.Value.TargetExp.JieFaLaoZheng();
        int curExp = curCunDataService.GetCurExp().JieFaLaoZheng();
        int GotRewardId = GetCurGetRewardXuHaoMi().JieFaLaoZheng() + 1;
        bool isCurHuiZhanComplete = false;
        // Count - 1 is the closing entry that CalaculateRewardConfigs adds, so reaching it means
        // every listed reward is claimed, and total experience is then checked against TargetExp,
        // the sum of all costs.
        if (GotRewardId == mCurLeiLiData.Value.RewardConfigs.Count - 1)
        {
            //已经到了最后一个，检测是否可以开启下一个勋章
            if (curExp >= targetExp)
            {
                isCurHuiZhanComplete = true;
                HuiZhangLevelUp(ClassName, FunName);
            }
        }
        else 
        {
            // 可领取奖励
            if(GetCurRewardExp().JieFaLaoZheng() >= mCurLeiLiData.Value.RewardConfigs[GotRewardId.JiaFaLao()].JingYanCost.JieFaLaoZheng())
            {
                // Claims at most one reward per call by advancing the stored ID; only a completed
                // badge makes the method return true.
                HuiZhangJinDuComplete();
            }
        }
        return isCurHuiZhanComplete;
    }
    
    /// <summary>
    /// 开启下一个勋章
    /// </summary>
    void HuiZhangLevelUp(string ClassName, string FunName)
    {
        int targetExp = mCurLeiLiData.Value.TargetExp.JieFaLaoZheng();
        int curExp = curCunDataService.GetCurExp().JieFaLaoZheng();
        // This is the string InitCurHuiZangData compares against, so the badge is treated as done
        // on the next initialization; ClassName and FunName only pass through to storage.
        string InputCunString = $"{mCurLeiLiData.Value.UniqueID}_{mCurLeiLiData.Value.Level}_4567";
        string encode = InputCunString.JiaFaLao();
        curCunDataService.SetHuiZhangIsDone(mCurLeiLiData.Value.UniqueID, encode,mCurLeiLiData.Value.Level, ClassName,FunName,false);
        // Only TargetExp is removed, so surplus experience carries into the next badge, whose
        // claimed ID restarts at -1.
        curExp -= targetExp;
        curCunDataService.SetCurExp(curExp.JiaFaLao(), true);
        curCunDataService.SetCurGetRewardXuHaoID((-1).JiaFaLao());
        // After the last badge, Next is null and no current badge remains.
        mCurLeiLiData = mCurLeiLiData.Next;
        BrireRel.GameCenter.SGGameCenter.ShareSingleTon.ReportProgress(BrireRel.GameCenter.AchievementType.CompleteHuiZhang);
        // The display index grows by one per completed badge, capped at the last config.
        if (mLessCanShowLeiLiDataIndex < curConfigList.Count - 1)
            mLessCanShowLeiLiDataIndex = mLessCanShowLeiLiDataIndex + 1;
    }

    /// <summary>
    /// 完成当前勋章进度
    /// </summary>
    void HuiZhangJinDuComplete()
    {
        // Stores the next entry's index as claimed; the caller checks the experience first.
        int GotRewardId = GetCurGetRewardXuHaoMi().JieFaLaoZheng() + 1;
        curCunDataService.SetCurGetRewardXuHaoID(GotRewardId.JiaFaLao());
    }

    public List<LeiLiConfigData> GetLeiLiDataList()
    { 
        return curConfigList;
    }

    public LeiLiConfigData GetLeiLiConfig(int number) {
        return curLeiliConfigService.GetHuiZhangConfigByID(number);
    }

    public int GetLessCanShowLeiLiDataIndex()
    {
        if (mLessCanShowLeiLiDataIndex < 0)//小于0重新初始化
        {
            InitCurHuiZangData();
        }
        // Never returns less than 7, even when fewer configs exist.
        if (mLessCanShowLeiLiDataIndex >= 7)
            return mLessCanShowLeiLiDataIndex;
        return 7;
    }

    public LeiLiConfigData GetCurLeiLiData()
    {
        if (mCurLeiLiData == null)
            UnityEngine.Debug.Log("系统未初始化徽章数据请检查初始化相关数据====");
        return mCurLeiLiData.Value;
    }

    public LinkedListNode<LeiLiConfigData> GetCurLinkedLeiLiConfigData()
    {
        if (mCurLeiLiData == null)
            UnityEngine.Debug.Log("系统未初始化徽章数据请检查初始化相关数据====");
        return mCurLeiLiData;
    }

    public int GetCurHuiZhangLevel()
    {
        if (mCurLeiLiData != null)
            return mCurLeiLiData.Value.Level;
        // Returns -1 when no current badge is set.
        return -1;
    }
    
    #endregion
}
