/*
 * Fills a sprite-based reward slot with the localized name and icon from the goods config, plus a
 * label showing the reward amount. Callers can change the count color through
 * SetLabRewardCountColor, separately from SetRewardInfo.
 */
using BrireRel;
using UnityEngine;

/// <summary>
/// 一般物品
/// </summary>
public class NormalGoodsInfo<IReward> : SpriteGoodsInfoBase<IReward> where IReward : IRewardConfig
{
    /// <summary>
    /// Assigned in the Inspector. Both SetRewardInfo and SetLabRewardCountColor write to it, so it
    /// must be set before either is called.
    /// </summary>
    [SerializeField]
    private UILabel labRewardCount;

    public override async System.Threading.Tasks.Task SetRewardInfo(IReward reward)
    {
        var goodsInfo = GoodsConfigService.ShareSingleTon.GetGoodsInfo(reward.rewardType);
        //商品名
        SetLabGoodsName(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
            .GetLanguage(goodsInfo.localizedName));
        //商品图
        SetSprRewardIcon(goodsInfo.spriteName, goodsInfo.AtlasType);
        //商品的数量
        SetLabRewardCount(reward.rewardCount);
    }
    
    /// <summary>
    /// 显示奖励的数量
    /// </summary>
    /// <param name="count"></param>
    private void SetLabRewardCount(int count)
    {
        labRewardCount.SetTextEx(count);
    }

    /// <summary>
    /// 设置奖励数量文本颜色
    /// </summary>
    /// <param name="color"></param>
    public void SetLabRewardCountColor(Color32 color)
    {
        labRewardCount.SetColorEx(color);
    }
}
