/*
 * Declares reward operations: collecting rewards by id, reward object, task or rank list, opening
 * chests, reading chest probabilities and goods info, and turning server rewards into JinxReward
 * values. CollectRewardPure has three overloads, differing in whether a save flag is passed and
 * whether the caller's class and function names are required or defaulted. The interface holds no
 * state of its own.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public interface JinxRewardService
{
    void CollectRewardPure(string rewardId, string haoDuo,string className, string funName);

    void CollectRewardPure(string rewardId, string haoDuo, bool SaveDataNow, string ClassName = "JinxUiGuiButton", string FunName = "CollectRewardPure");

    void CollectRewardPure(JinxReward reward, bool SaveDataNow, string ClassName, string FunName);

    /// <summary>
    /// 当接取任务时，直接去加上任务标签，再CollectReward
    /// 传进来时,如果strrewardExpress = "P.A~Gold~1000;W~2;V.B~Diamond~100;I~1;C~1;G~1", 
    /// 传出去时,strrewardExpress="W~2"
    /// </summary>
    /// <param name="jinxTask"></param>
    void CollectRewardByTask(JinxTask jinxTask);

    string[] GetRewardInfo(string rewardType);

    JinxReward OpenTheChest(string chestId);

    IList<JinxReward> GetChestProbability(string chestId);

    GoodsInfo GetGoodsInfo(string goodsId);

    void RecordErrorModelName(string errorModelName, string chestId = "-1");
    //【X21-排行榜系统】显示排行榜，领取玩家
    /// <summary>
    /// 【X21-排行榜系统】现在只支持领奖励的排名，不再支持【X9-兑换系统】社交区奖励，后期可以拓展成从自身的物品系统自主领取
    /// </summary>
    /// <param name="RankRewardList"></param>
    void CollectRewardByEventRank(List<JinxReward> RankRewardList);

    /// <summary>
    /// 这里传入的JinxReward是从服务器上传来的数据，项目中没有，因此不能直接调用使用GetChestProbability中的JinxReward，传入的JinxReward不包含wrongModelType
    /// </summary>
    /// <param name="_JinxReward">传入的JinxReward是从服务器上传来的数据，项目中没有，因此不能直接调用使用GetChestProbability中的JinxReward，传入的JinxReward不包含wrongModelType</param>
    /// <param name="NeedChange">需要根据wrongModelType替换为另外一个物品</param>
    /// <returns></returns>
    JinxReward GetRealReward(JinxReward _JinxReward, bool NeedChange = true,bool RewardFromManghe=false);

    /// <summary>
    /// Counterpart of GetRealReward for a Reward argument, without the RewardFromManghe flag;
    /// NeedChange likewise defaults to true.
    /// </summary>
    JinxReward GetRealRewardFromReward(Reward _Reward, bool NeedChange = true);

    void NewCollectRewardPure(string CollectrewardId, string haoDuo, bool flushNow, bool SaveDataNow, string className, string funName);


    /// <summary>
    /// Overloaded with the method below for a list and a single JinxReward, each returning the same
    /// shape it receives.
    /// </summary>
    List<JinxReward> CheckCountryLevelReward(List<JinxReward> needCheck);


    JinxReward CheckCountryLevelReward(JinxReward needCheck);
}
