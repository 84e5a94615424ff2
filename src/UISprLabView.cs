/*
 * Base view holding one sprite and one label. All setters are virtual so subclasses can change how
 * the icon and text are applied.
 */
using BrireRel;
using UnityEngine;

/// <summary>
/// 一个图标加一个文本的 View
/// </summary>
public class UISprLabView : ViewBase
{
    [SerializeField]
    protected GameObject GobjViewm;
    [SerializeField]
    protected UISprite Sprite;
    [SerializeField]
    protected UILabel Lable;

    public virtual void SetSprite(string sprName)
    {
        Sprite.SetSpriteNameEx(sprName);
    }

    /// <summary>
    /// This overload names the atlas explicitly, while the GoodsInfo overload takes both sprite and
    /// atlas from the goods entry.
    /// </summary>
    public virtual void SetSprite(string sprName, AtlasTypes atlasType)
    {
        Sprite.spriteName_UIAtlas(sprName, atlasType);
    }

    public virtual void SetSprite(GoodsInfo goodsInfo)
    {
        Sprite.spriteName_UIAtlas(goodsInfo);
    }

    public virtual void SetUILabel(string text)
    {
        Lable.SetTextEx(text);
    }

    public virtual void SetUILabel(int Value)
    {
        // Integers go through IntTool.ToStringEX before they are displayed.
        Lable.SetTextEx(IntTool.ToStringEX(Value));
    }
}
