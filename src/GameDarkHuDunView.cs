/*
 * Slider view with an extra text label that callers set directly.
 */
using BrireRel;

using UnityEngine;

public class GameDarkHuDunView : UISliderView
{
    [SerializeField]
    protected UILabel LabText;

    public virtual void SeLabValue(string lab)
    {
        LabText.SetTextEx(lab);
    }
}
