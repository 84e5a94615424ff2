/*
 * Sets every sprite in SprHuoBiIcons from one GoodsInfo through the spriteName_UIAtlas extension,
 * so all listed icons show the same item.
 */
using System.Collections.Generic;
using BrireRel;
using UnityEngine;
using UnityEngine.UI;

public class WeiLaiHeZiUIController : MonoBehaviour
{
    [SerializeField]
    private List<UISprite> SprHuoBiIcons;

    public void InitHeZi(GoodsInfo HuoBi)
    {
        for (int i = 0, length = SprHuoBiIcons.Count; i < length; i++)
        {
            SprHuoBiIcons[i].spriteName_UIAtlas(HuoBi);
        }
    }
}
