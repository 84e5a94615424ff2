/*
 * Switches a sprite-and-label bonus view between a fever look and a normal look, and restores the
 * colors that IniteColor captured earlier.
 */
using BrireRel;
using UnityEngine;

public class GameFenShuJiaChengView : UISprLabView
{
    [SerializeField] private UISprite SprViewBG;
    
    private Color _colorLabelOrigi;
    private Color _colorSpriteOrigi;
    private Color _colorSprViewBG;

    /// <summary>
    /// Call before SetInNoMomarlState; until then the saved fields hold default Color, all zero.
    /// </summary>
    public void IniteColor()
    {
        _colorLabelOrigi = Lable.color;
        _colorSpriteOrigi = Sprite.color;
        _colorSprViewBG = SprViewBG.color;
    }

    public void SetInFeverState()
    {
        SetSprite("FeverJiaCheng");
        Lable.SetColorEx(PostEffectFever.FeverColor);
        Sprite.SetColorEx(PostEffectFever.FeverColor);
        // The background turns opaque black in fever, and the normal state restores the saved
        // color.
        SprViewBG.SetColorEx(new Color32(0, 0, 0, 255));
    }

    public void SetInNoMomarlState()
    {
        SetSprite("Player_Icon_Jiacheng_big");
        Lable.SetColorEx(_colorLabelOrigi);
        Sprite.SetColorEx(_colorSpriteOrigi);
        SprViewBG.SetColorEx(_colorSprViewBG);
    }
}
