/*
 * Fills a sprite-based reward slot by looking up the goods config for the reward type, then
 * showing its localized name and its icon sprite from the configured atlas.
 */
using BrireRel;
using UnityEngine;

/// <summary>
/// 物品图标节点类（姿态）
/// </summary>
public class ZiTaiGoodsInfo<IReward> : SpriteGoodsInfoBase<IReward> where IReward : IRewardConfig
{
    public override async System.Threading.Tasks.Task SetRewardInfo(IReward reward)
    {
        var goodsInfo = GoodsConfigService.ShareSingleTon.GetGoodsInfo(reward.rewardType);
        string goodsName =
            JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(goodsInfo.localizedName);
        //商品名
        SetLabGoodsName(goodsName);
        //商品图
        SetSprRewardIcon(goodsInfo.spriteName, goodsInfo.AtlasType);
    }
}
