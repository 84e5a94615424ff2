/*
 * Tints every UISprite under this object with one color, including inactive sprites and any sprite
 * on the object itself.
 */
using UnityEngine;

/// <summary>
/// 图标后面的光：活动页换背景色时把光的所有图片染成对应的颜色
/// </summary>
public class ShineLikeADaimon : MonoBehaviour
{
    public void SetShineColor(Color32 color)
    {
        foreach (UISprite sprite in GetComponentsInChildren<UISprite>(true))
        {
            sprite.color = color;
        }
    }
}
