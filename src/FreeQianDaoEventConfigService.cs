/*
 * Holds the free sign-in event's activation window and its per-day reward table in a singleton
 * service. OnInitService sets the start and stop times, then parses the downloaded
 * FreeQianDaoConfig text into a list and a dictionary keyed by DayIndex. GetQianDaoConfigs parses
 * again if the list was never built. The two activation checks compare the stored times with a
 * server time passed through FaLaoHuHang.JieFaLaoChang.
 */
using System;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

public class FreeQianDaoEventConfigService : SingleTon<FreeQianDaoEventConfigService>
{
    private DateTime mStartActivationTime;

    private DateTime mStopActivationTime;

    private List<FreeQianDaoConfig> mQianDaoConfigs;

    private Dictionary<int, FreeQianDaoConfig> mDicQianDaoConfigs;

    /// <summary>
    /// Creates both collections from scratch, so a second call throws away earlier rows instead of
    /// adding to them.
    /// </summary>
    private void InitQianDaoConfig()
    {
        mQianDaoConfigs = new List<FreeQianDaoConfig>();
        mDicQianDaoConfigs = new Dictionary<int, FreeQianDaoConfig>();
        
        int index = 0;
        FreeQianDaoConfig configTemp;
        var fileInfoTemp =
            JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer()
                .Load("FreeQianDaoConfig", true);
        string[] taskStrs = fileInfoTemp.Split('\n');
        // Starts at 1 to skip the header row, and reads rows only until the first blank line;
        // anything after that line is ignored.
        for (int i = 1; i < taskStrs.Length; i++)
        {
            if (taskStrs[i].Trim().Length == 0)
            {
                break;
            }

            // Fields may be split by tabs or spaces, in the order ConfigId, DayIndex, reward type,
            // reward count, BuQianCost; for example, a row 3 3 X 100 20 gives day 3 a reward of
            // 100 X and a cost of 20.
            string[] thisLine = taskStrs[i].Split(new char[] { '\t', ' ' });
            thisLine = DeleteStringBlank.DeleteBlank(thisLine);

            index = 0;
            configTemp = new FreeQianDaoConfig();
            configTemp.ConfigId = int.Parse(thisLine[index++]);
            configTemp.DayIndex = int.Parse(thisLine[index++]);
            configTemp.Reward = new JinxReward
                {rewardType = thisLine[index++], rewardCount = int.Parse(thisLine[index++])};
            configTemp.BuQianCost = int.Parse(thisLine[index]);
            mQianDaoConfigs.Add(configTemp);
            // Dictionary.Add throws on a repeated DayIndex and int.Parse throws on a non-numeric
            // field, so one bad row stops the whole load.
            mDicQianDaoConfigs.Add(configTemp.DayIndex, configTemp);
        }

        // Orders the list by DayIndex, whatever order the file rows were in.
        mQianDaoConfigs.Sort((x, y) => { return x.DayIndex.CompareTo(y.DayIndex); });
    }

    public override void OnInitService()
    {
        mStartActivationTime = DateTime.Parse("2022-03-13 00:00:00", JinxServerTimeServiceImpl.cultureInfo);
        mStopActivationTime = DateTime.Parse("2022-04-30 00:00:00", JinxServerTimeServiceImpl.cultureInfo);
        
        InitQianDaoConfig();
    }

    public DateTime GetStartActivationTime()
    {
        return mStartActivationTime;
    }
    
    public bool GetIsStartCanActivationEvent()
    {
        // The value returned by JieFaLaoChang is used as a tick count for the current time.
        System.DateTime falaoCurTime = new System.DateTime(FaLaoHuHang.JieFaLaoChang(
            JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()
        ));
        
        // The check is inclusive, so it is true from the exact start tick onward.
        return (mStartActivationTime.Ticks <= falaoCurTime.Ticks);
    }

    public bool GetIsStopCanActivationEvent()
    {
        System.DateTime falaoCurTime = new System.DateTime(FaLaoHuHang.JieFaLaoChang(
            JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()
        ));
        
        return (mStopActivationTime.Ticks <= falaoCurTime.Ticks);
    }

    private string mEventPrefabName = "PrimitiveObjects/BigEvent/2022YR/AweiQianDao";

    public string GetEventPrefabName()
    {
        return mEventPrefabName;
    }
    
    public List<FreeQianDaoConfig> GetQianDaoConfigs()
    {
        if (mQianDaoConfigs == null)
        {
            InitQianDaoConfig();
        }
        
        return mQianDaoConfigs;
    }

}
