/*
 * A goods detail view variant that shows the item as a sprite, chosen by sprite name and atlas.
 */
using BrireRel;
using UnityEngine;

/// <summary>
/// 用图标展示道具的道具详情界面
/// </summary>
public class SpriteGoodsInfoUIView : GoodsInfoUIView
{
    [SerializeField]
    private UISprite sprRewardIcon;

    public void SetSprRewardIcon(string spriteName, AtlasTypes atlasTypes)
    {
        sprRewardIcon.spriteName_UIAtlas(spriteName, atlasTypes);
    }
}
