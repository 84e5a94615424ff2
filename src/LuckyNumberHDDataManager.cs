/*
 * Wraps two singletons: the config service supplies the item configs and end time, and the data
 * service supplies today's lucky number, remaining count and active flag as strings. ChouQuYiCi
 * performs one draw. It returns -1 when no draws remain today and -999 when isYYHaoinfo is true
 * for every configured reward type. Otherwise it spends one draw and returns a random value,
 * caching a reward only when that value equals today's lucky number. IsChouFinish applies the same
 * per-config check.
 */
using System.Collections.Generic;
using UnityEngine;

public class LuckyNumberHDDataManager
{

    public List<LuckyNumberItemConfig> GetItemConfigs()
    {
        return LuckyNumberHDConfigService.ShareSingleTon.GetItemConfigs();
    }

    public string GetLuckNumberEndTime()
    {
        return LuckyNumberHDConfigService.ShareSingleTon.GetLuckNumberEndTime();
    }

    /// <summary>
    /// 获取今日幸运数字
    /// </summary>
    /// <returns></returns>
    public string GetJinRiXingYunShuZi()
    {
        return LuckyNumberHDDataService.ShareSingleTon.GetJinRiXingYunShuZi();
    }

    /// <summary>
    /// 获取今日还可以抽取的次数
    /// </summary>
    /// <returns></returns>
    public string GetJinRiChouQuShengYuTimes()
    {
        return LuckyNumberHDDataService.ShareSingleTon.GetJinRiChouQuShengYuTimes();
    }

    public string GetIsActiveEvent()
    {
        return LuckyNumberHDDataService.ShareSingleTon.GetIsActiveEvent();
    }

    /// <summary>
    /// 抽取并缓存入队
    /// 1抽取 stop 2缓存道具3返回抽取结果
    /// -999=全部抽取完了，在次抽取不会得道具，-1=今天抽取完了
    /// </summary>
    /// <returns></returns>
    public int ChouQuYiCi()
    {
        // Walks the configs in list order and returns a count-one reward for the first type whose
        // isYYHaoinfo check is false; returns null when every type passes the check or the list is
        // empty.
        JinxReward GetCurReward()
        {
            bool find = false;
            List<LuckyNumberItemConfig> cfgs = GetItemConfigs();
            JinxReward reward = null;
            for (int i = 0; i < cfgs.Count; i++)
            {
                reward = new JinxReward()
                {
                    rewardType = FaLaoHuHang.JieFaLaoZi(cfgs[i].JiangLiType),
                    rewardCount = 1
                };
                if (!JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().isYYHaoinfo(reward))
                {
                    find = true;
                    break;
                }
            }
            // Without this reset, the last reward built in the loop would be returned even though
            // every type was rejected.
            if (!find)
            {
                reward = null;
            }
            return reward;
        }

        int jinRiChouQuShengYuTimes = FaLaoHuHang.JieFaLaoZheng(GetJinRiChouQuShengYuTimes());
        if (jinRiChouQuShengYuTimes <= 0)
        {
            return -1;
        }
        // -999 stays the result when no reward is found, and in that case no draw is spent.
        int randomIndex = -999;
        var reward = GetCurReward();
        if (reward != null)
        {
            // The count is lowered and stored before the random draw, so a draw is spent whether
            // or not it matches.
            LuckyNumberHDDataService.ShareSingleTon.SetJinRiChouQuShengYuTimes(FaLaoHuHang.JiaFaLao(jinRiChouQuShengYuTimes - 1));
            randomIndex = RandomEx.ForLoopNext(1, 40);
            int luckyNumber = FaLaoHuHang.JieFaLaoZheng(GetJinRiXingYunShuZi());
            // For example, if today's lucky number is 7 and the draw gives 7, the lucky number is
            // refreshed and the reward is cached; any other value only uses up the draw.
            if (randomIndex == luckyNumber)//幸运数字对了,重新
            {
                LuckyNumberHDDataService.ShareSingleTon.RefreshJinRiXingYunShuZi();
                //获取奖励并缓存等待领取时候发放
                chestPlayingUIManager.chestPlayingUIManagerInstance.SetAndSaveJinxduplicateReward(reward);
            }
        }
        return randomIndex;
    }

    /// <summary>
    /// 是否全收集完了
    /// </summary>
    /// <returns></returns>
    public bool IsChouFinish()
    {
        // With an empty config list no type fails the check, so the method returns true.
        List<LuckyNumberItemConfig> cfgs = GetItemConfigs();

        for (int i = 0; i < cfgs.Count; i++)
        {
            JinxReward reward = new JinxReward()
            {
                rewardType = FaLaoHuHang.JieFaLaoZi(cfgs[i].JiangLiType),
                rewardCount = 1
            };
            if (!JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().isYYHaoinfo(reward))
            {

                return false;
            }
        }
        return true;
    }
}
