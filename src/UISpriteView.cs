/*
 * Sprite view that writes the sprite name through SetSpriteNameEx and reads it back directly.
 */
using System;
using UnityEngine;
using BrireRel;

public class UISpriteView : UIWidgetViewBase<UISprite>
{
    public void SetSpriteName(string spriteName) {
        uiView.SetSpriteNameEx(spriteName);
    }

    public String GetSpriteName() {
        return uiView.spriteName;
    }
}
