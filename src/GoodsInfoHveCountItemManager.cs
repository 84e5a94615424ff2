/*
 * Adds a count label to a goods item button: the base reward setup is awaited first, then the
 * label shows the reward's count.
 */
using System.Threading.Tasks;
using BrireRel;
using UnityEngine;

/// <summary>
/// 可以设置书写，数量的goods 小道具的按钮的逻辑
/// </summary>
public class GoodsInfoHveCountItemManager : GoodsInfoItemManager
{
    [SerializeField] private UILabel labRewardCount;

    public override async Task SetRewardInfo(JinxReward reward)
    {
        await base.SetRewardInfo(reward);
        labRewardCount.SetTextEx(reward.rewardCount);
    }
}
