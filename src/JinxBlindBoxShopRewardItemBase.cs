/*
 * Base view for one blind-box reward entry: IntiItem stores the reward before calling
 * SetRewardItem then RefreshButton, so both overrides can read CurReward.
 */
using UnityEngine;
using BrireRel;

public abstract class JinxBlindBoxShopRewardItemBase : ViewBase
{
    protected BlindBoxRewardData CurReward;
    protected abstract void SetRewardItem(BlindBoxRewardData reward);
    protected abstract void RefreshButton();
    public virtual void IntiItem(BlindBoxRewardData reward)
    {
        CurReward = reward;
        SetRewardItem(reward);
        RefreshButton();
    }
    /// <summary>
    /// Ownership is looked up by the reward's type key alone.
    /// </summary>
    protected bool CurRewardIsOwn(JinxReward m_reward)
    {
        return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetRewardIsOwn(m_reward.rewardType);
    }
}
