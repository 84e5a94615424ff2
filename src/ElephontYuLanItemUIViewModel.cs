/*
 * Shows one reward slot of the preview and its owned tag, asking the game statistics service
 * whether the stored reward type is owned.
 */
using UnityEngine;

[RequireComponent(typeof(ElephontYuLanItemUIView))]
public class ElephontYuLanItemUIViewModel : BrireRel.ViewModeBase<ElephontYuLanItemUIView>
{
    [SerializeField] private GoodsInfoItemManager rewardUI;

    private JinxReward mRewardData;
    /// <summary>
    /// 设置象牙塔物品信息
    /// </summary>
    /// <param name="rewardData"></param>
    public void SetRewardInfo(JinxReward rewardData)
    {
        mRewardData = rewardData;
        rewardUI.SetRewardInfo(rewardData);
        RefreshOwn();
    }

    /// <summary>
    /// 刷新拥有
    /// </summary>
    public void RefreshOwn()
    {
        // Needs SetRewardInfo to have run first, because the reward type comes from the stored
        // mRewardData.
        mUIView.ShowOwnTag(JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService()
                                            .GetRewardIsOwn(mRewardData.rewardType));
    }

    
}
