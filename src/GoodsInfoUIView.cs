using BrireRel;
using UnityEngine;

/// <summary>
/// Passive view for one goods entry whose setters push a name, a description and a type icon with
/// its tint onto the serialized widgets, keeping no state of their own.
/// </summary>
public class GoodsInfoUIView : ViewBase
{
    [SerializeField]
    private UILabel labGoodsName;

    [SerializeField]
    private UISprite sprTypeIcon;

    [SerializeField]
    private UILabel labGoodsDes;

    public void SetLabGoodsDes(string des)
    {
        labGoodsDes.SetTextEx(des);
    }
    
    public void SetLabGoodsName(string goodsName)
    {
        labGoodsName.SetTextEx(goodsName);
    }

    /// <summary>
    /// The sprite name and the atlas type are passed together, so they must describe the same icon.
    /// </summary>
    public void SetGoodsTypeIcon(string spriteName, AtlasTypes atlasTypes)
    {
        sprTypeIcon.spriteName_UIAtlas(spriteName, atlasTypes);
    }

    public void SetGoodsTypeIconColor(Color32 color)
    {
        sprTypeIcon.SetColorEx(color);
    }
}
