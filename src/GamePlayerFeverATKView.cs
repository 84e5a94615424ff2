/*
 * Tints the sprite and label of the attack display with the fever color during fever, and white
 * otherwise.
 */
using UnityEngine;

public class GamePlayerFeverATKView : UISprLabView {

    public void SetPlayerATKViewUIState(bool isInfever)
    {
        if (isInfever)
        {
            Sprite.color = PostEffectFever.FeverColor;
            Lable.color = PostEffectFever.FeverColor;
        }
        else
        {
            Sprite.color = Color.white;
            Lable.color = Color.white;
        }
    }
}
