using BrireRel;
using UnityEngine;

/// <summary>
/// 精灵物品基类
/// </summary>
/// <typeparam name="IReward"></typeparam>
public abstract class SpriteGoodsInfoBase<IReward> : GoodsInfoBase<IReward> where IReward : IRewardConfig
{
    [SerializeField]
    private UISprite sprRewardIcon;

    /// <summary>
    /// 设置奖励图标
    /// </summary>
    /// <param name="spriteName"></param>
    protected void SetSprRewardIcon(string spriteName,AtlasTypes atlasTypes)
    {
        sprRewardIcon.spriteName_UIAtlas(spriteName, atlasTypes);
    }
}
