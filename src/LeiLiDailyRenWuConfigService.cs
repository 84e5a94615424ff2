/*
 * Loads the "LeiLiDailyRenWuConfig" table through the base class, then builds a second index that
 * maps every task ID to its row across all groups. OnInitService must run before GetDailyRenWu;
 * until then lookups log an error and return null.
 */
using System.Collections.Generic;
using UnityEngine;

public class LeiLiDailyRenWuConfigService : LeiLiRenWuDataConfigServiceBase
{
    private Dictionary<int, LeiLiRenWuConfigData> mDailyRenWuConfigDataDicByRenWuID;
    public override void OnInitService()
    {
        // The name must be set before the base call, because the base loads the table by this
        // name.
        PeiZhiBiaoName = "LeiLiDailyRenWuConfig";
        base.OnInitService();
        // Runs after the base call because it reads the groups that the base call fills.
        IniteDailyRenWuConfigDataDicByRenWuID();
    }


    /// <summary>
    /// 每日任务，珍珠杯识别的key是任务ID
    /// </summary>
    private void IniteDailyRenWuConfigDataDicByRenWuID()
    {
        mDailyRenWuConfigDataDicByRenWuID = new Dictionary<int, LeiLiRenWuConfigData>();
        foreach (var kv in mDicLeiLiRenWuConfigs)
        {
            for (int i = 0; i < kv.Value.Count; i++)
            {
                // Add throws on a duplicate task ID, even one in a different group, which stops
                // initialization.
                mDailyRenWuConfigDataDicByRenWuID.Add(kv.Value[i].RenWuId, kv.Value[i]);
            }
        }
    }

    public LeiLiRenWuConfigData GetDailyRenWu(int id)
    {
        if (mDailyRenWuConfigDataDicByRenWuID == null)
        {
            Debug.LogError("徽章中每日任务的配置表未初始化");
            return null;
        }

        LeiLiRenWuConfigData DailyTaskData;
        if (mDailyRenWuConfigDataDicByRenWuID.TryGetValue(id, out DailyTaskData))
        {
            return DailyTaskData;
        }
        Debug.LogError(string.Format("徽章中每日任务的配置未查询到该ID==={0}", id));
        return null;
    }


    public Dictionary<string, List<LeiLiRenWuConfigData>> GetAllDailyTaskDic()
    {
        if (mDicLeiLiRenWuConfigs == null)
        {
            Debug.LogError("配置表没有初始化，配置表名字===" + PeiZhiBiaoName);
        }
        // Returns the shared grouped dictionary itself, so caller changes affect the base data; it
        // is null, after an error is logged, when not yet initialized.
        return mDicLeiLiRenWuConfigs;
    }
}
