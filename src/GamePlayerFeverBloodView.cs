/*
 * Fever health bar. When fever starts it colors its background with the fever color and shows
 * itself; when fever ends it hides. Hiding leaves the background color as it was.
 */
using UnityEngine;
using BrireRel;

public class GamePlayerFeverBloodView : UISliderView {

    [SerializeField]
    protected UILabel _labText;

    [SerializeField]
    protected UISprite _sliderBG;

    public void SeLabValue(string lab) {
        UIViewEx.SetTextEx(_labText, lab);
    }

    public void SetPlayerFeverBloodUIState(bool isInfever)
    {
        if (isInfever){
          
            _sliderBG.color = PostEffectFever.FeverColor;
            DoShow();
        }
        else
        {
            DoHide();
        }
    }
}
