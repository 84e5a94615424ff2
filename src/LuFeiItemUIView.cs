/*
 * Tints a two-layer item icon by ownership: both sprites share one image, shown white when owned
 * and in two different greys when not, after the base ownership update runs.
 */
using BrireRel;
using UnityEngine;

public class LuFeiItemUIView : ShiYongItemViewBase
{
    Color32 IconOwnColor=Color.white;
    Color32 IconNotOwnColor=new Color32(66, 66, 66, 255);
    /// <summary>
    /// Not-owned grey for the light layer, brighter than the main icon's (154 versus 66 per
    /// channel).
    /// </summary>
    Color32 IconNotOwnColorLight=new Color32(154, 154, 154, 255);

    [SerializeField]
    UISprite ItemIcon;
    [SerializeField]
    UISprite ItemIconLight;

    public void SetItemIcon(string spriteName)
    {
        ItemIcon.SetSpriteNameEx( spriteName);
        ItemIconLight.SetSpriteNameEx( spriteName);
    }

    public override void SetItemIsOwn(bool isOwn)
    {
        base.SetItemIsOwn( isOwn);
        ItemIcon.SetColorEx( isOwn ? IconOwnColor : IconNotOwnColor, false);
        ItemIconLight.SetColorEx( isOwn ? IconOwnColor : IconNotOwnColorLight, false);
    }
}
