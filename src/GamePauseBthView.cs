/*
 * Pause button icon that switches its sprite and tint between a normal look and a fever look, and
 * can be made almost invisible or fully opaque.
 */
using UnityEngine;
using BrireRel;
using DG.Tweening;

public class GamePauseBthView : ViewBase {

    #region 变量

    private const string _normarICONName ="ingame_zanting";

    private const string _feverICONName ="ingame_fever_zanting";


    [SerializeField]
    private UISprite _sprBthICON;

    private Color _colorSprBthICON;


    #endregion

    #region 逻辑

    /// <summary>
    /// Call this first, because the non-fever branch of SetGamePauseBthState restores the tint
    /// captured here.
    /// </summary>
    public void IniteColor()
    {
        _colorSprBthICON = _sprBthICON.color;
    }
    public void SetGamePauseBthState(bool isInfever)
    {
        if (isInfever) {
            _sprBthICON.spriteName = _feverICONName;
            _sprBthICON.color = PostEffectFever.FeverColor;
        }
        else
        {
            _sprBthICON.spriteName = _normarICONName;
            _sprBthICON.color = _colorSprBthICON;
        }
    }

    public void SetPauseBtnAlph1() {
        // An alpha of 1 out of 255 leaves the icon about 0.4% opaque. Both alpha setters replace
        // the tint with white, so the captured color comes back only through
        // SetGamePauseBthState(false).
        _sprBthICON.color = new Color32(255, 255, 255, 1);
    }
    public void SetPauseBtnAlph255() {
        _sprBthICON.color = new Color32(255, 255, 255, 255);
    }
    #endregion
}
