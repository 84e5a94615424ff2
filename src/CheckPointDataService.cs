/*
 * Holds the per-level reward table for the game mode the run was started in and decides which
 * reward a level grants. IniteCheckPointDicRewards must run first, because it fetches that mode's
 * list from CheckPointGiftConfigService. GetCurReward then indexes the list by level. It hands out
 * the first-clear reward until a reward of that type is owned, and the normal reward after that.
 * GetCheckPoinRewardModel separately fetches a pooled display object for a reward name and passes
 * it on through a callback.
 */
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

//关卡礼物数据存储
public class CheckPointDataService
{
    /// <summary>
    /// This is the same list instance the config service holds for the mode, not a copy. It stays
    /// null until IniteCheckPointDicRewards runs.
    /// </summary>
    private List<CheckPointJiangLi> ListCheckPointReward;


    private GAMEPLAYMODE CurGamePlayMode
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetStartGameMode(); }
    }


    public void IniteCheckPointDicRewards()
    {
        ListCheckPointReward = CheckPointGiftConfigService.GetCurLevelModeCheckPointReward(CurGamePlayMode);
    }


    /// <summary>
    ///根据当前等级数值 获取对应的配置k-v
    /// </summary>
    /// <param name="CurLevel"></param>
    /// <returns></returns>
    public bool GetCurReward(int CurLevel, out JinxReward CurReward)
    {
        bool isFirstLevelGift = false;
        // Ownership is checked by reward type only, so owning any reward of the first-clear
        // reward's type counts as already having it.
        bool isOwn(JinxReward _jinxReward)
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetRewardIsOwn(_jinxReward.rewardType);
        }

        // CurLevel is 1-based. With 5 entries, level 3 reads index 2, while level 8 falls to the
        // else branch and reuses index 4, the last entry.
        if (CurLevel <= ListCheckPointReward.Count)
        {
            //第一次到了
            if (isOwn(ListCheckPointReward[CurLevel - 1].CurLevelFirstReward))
            {
                //拥有了 返回普通奖励
                CurReward = ListCheckPointReward[CurLevel - 1].CurLevelNomalReward;
            }
            else
            {
                //没拥有 返回首关奖励
                CurReward = ListCheckPointReward[CurLevel - 1].CurLevelFirstReward;
                isFirstLevelGift = true;
            }
        }
        else
        {
            //超了基本上有了直接返回普通的
            if (isOwn(ListCheckPointReward[ListCheckPointReward.Count - 1].CurLevelFirstReward))
            {
                //拥有了 返回普通奖励
                CurReward = ListCheckPointReward[ListCheckPointReward.Count - 1].CurLevelNomalReward;
            }
            else
            {
                //没拥有 返回首关奖励
                CurReward = ListCheckPointReward[ListCheckPointReward.Count - 1].CurLevelFirstReward;
                isFirstLevelGift = true;
            }
        }

        // True only when the first-clear reward was chosen rather than the normal one.
        return isFirstLevelGift;
    }

    /// <summary>
    /// 获取奖励预制体
    /// </summary>
    /// <param name="GobjParent"></param>
    /// <param name="RewardName"></param>
    /// <param name="callBack"></param>
    public void GetCheckPoinRewardModel(Transform GobjParent, string RewardName, System.Action<GameObject> callBack)
    {
        GameObject NeedSetGameObject = null;
        string resName = SingleTon<GoodsConfigService>.ShareSingleTon.GetRealResLuJin(RewardName);
        ObjectPool.DefaultObjectPool.GetObjectFromPool(resName, (gobj) =>
        {
            NeedSetGameObject = gobj;
            NeedSetGameObject.transform.parent = GobjParent;
            // Only names starting with "h" get this fixed placement, zero rotation apart from 30
            // degrees about Y, and a scale of 3. Other objects keep their local transform
            // unchanged here.
            if (RewardName.StartsWith("h"))
            {
                NeedSetGameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
                NeedSetGameObject.transform.localEulerAngles = new Vector3(0f, 30, 0f);
                NeedSetGameObject.transform.localScale = Vector3.one * 3;
            }

            callBack(gobj);
        });
    }
}
