/*
 * Slider view that also writes progress as a whole percentage on each SetSlider call and shows a
 * level number.
 */
using BrireRel;
using UnityEngine;

public class RebirthPauseLevelJinDuBaseView : UISliderView
{
    [SerializeField]
    private UILabel _labJinDuBaiFenBi;
    [SerializeField]
    private UILabel _labLevelNumber;

    public override void SetSlider(float JinDu)
    {
        void SetJinDuBaiFenBi()
        {
            // The cast truncates, so 0.876 gives "87%".
            UIViewEx.SetTextEx(_labJinDuBaiFenBi, string.Format("{0}%", (int)(JinDu * 100f)));
        }

        base.SetSlider(JinDu);
        SetJinDuBaiFenBi();
    }

    public void SetCurLevelNumber(int LevelNumb)
    {
        UIViewEx.SetTextEx(_labLevelNumber, LevelNumb);
    }
}
