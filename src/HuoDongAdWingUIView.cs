/*
 * Sets this view's serialized currency sprite from a GoodsInfo's sprite name and atlas, and its
 * count label from an int.
 */
using BrireRel;
using UnityEngine;

public class HuoDongAdWingUIView : ViewBase
{
    [SerializeField]
    UISprite labHuoBiIcon;
    
    [SerializeField]
    UILabel labHuoBiCount;
    
    public void SetHuoBiIcon(GoodsInfo goods)
    {
        labHuoBiIcon.spriteName_UIAtlas(goods.spriteName,goods.AtlasType);
    }
    
    public void SetHuoBiCount(int count)
    {
        labHuoBiCount.SetTextEx(count);
    }
}
