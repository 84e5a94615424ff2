/*
 * Switches the event bonus badge between fever and normal looks. In fever it uses a black label,
 * the fever sprite colour and no text effect. Otherwise it restores the colours captured by
 * IniteColor, with a shadow.
 */
using UnityEngine;

public class GameEventAddtionInfoView : UISprLabView
{

    private Color _colorLabeOrig;
    private Color _colorSpriteOrig;
    public void IniteColor()
    {
        // This must run before the first non-fever switch, or both colours stay at default
        // (0,0,0,0).
        _colorLabeOrig = Lable.color;
        _colorSpriteOrig = Sprite.color;

    }

    public void SetEventAdditionInfoUIState(bool isInfever)
    {

        if (isInfever)
        {

            Lable.color = Color.black;
            Sprite.color = PostEffectFever.FeverColor;
            Lable.effectStyle = UILabel.Effect.None;
        }
        else
        {
            Lable.color = _colorLabeOrig;
            Sprite.color = _colorSpriteOrig;
            Lable.effectStyle = UILabel.Effect.Shadow;
        }
    }
}
