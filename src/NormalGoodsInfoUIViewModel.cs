/*
 * Adds the reward icon sprite, taken from the goods info's sprite name and atlas, on top of the
 * shared detail fields.
 */
using UnityEngine;

/// <summary>
/// 一般道具的详情：名称、描述和图标
/// </summary>
public class NormalGoodsInfoUIViewModel : GoodsInfoUIViewModel<SpriteGoodsInfoUIView>
{
    protected override void SetGoodsInfoUI(GoodsInfo goodsInfo)
    {
        base.SetGoodsInfoUI(goodsInfo);
        mUIView.SetSprRewardIcon(goodsInfo.spriteName, goodsInfo.AtlasType);
    }
}
