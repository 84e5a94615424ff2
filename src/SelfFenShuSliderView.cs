/*
 * Displays the player's score, a progress slider with its percent label, and the player's icon
 * with a YueKa status badge, as SelfFenShuSliderViewModel sets them.
 */
using DG.Tweening;
using BrireRel;
using UnityEngine;
using UnityEngine.UI;

public class SelfFenShuSliderView : ViewBase
{
    [SerializeField] 
    private UISlider _sliderCurJindu;
    [SerializeField]
    private UILabel _labCurFenShu;
    [SerializeField]
    private UILabel _labCurFenShuBaiFenBi;
    [SerializeField]
    private UserIconUIViewModel _sprCurSelfICON;
    public void SetCurSliderJinDu(float Value)
    {
        // Values above 1 are capped at 1. NaN fails this test and falls through to the next check.
        if (Value >= 1)
        {
            Value = 1f;
        }

        // NaN, zero, negative and tiny values become 0.01, so the slider never sits at exactly
        // zero.
        if (float.IsNaN(Value) || Value <= 0.01f)
        {
            Value = 0.01f;
        }
        // The cast truncates toward zero: 0.537 gives 53, and the 0.01 floor gives 1, shown as
        // "1%".
        var curProN = (int)(Value * 100);
        _sliderCurJindu.SetValueEx(Value);
        _labCurFenShuBaiFenBi.SetTextEx($"{curProN}%");
    }

    public void SetCurFenShuLab(int FenShu)
    {
        _labCurFenShu.SetTextEx(FenShu);
    }

    public void SetSelfICON(string iconNmae, YueKaState state)
    {
        _sprCurSelfICON.SetUserIcon(iconNmae, false, LayerEnum.Default);
        _sprCurSelfICON.SetYueKaStatus(state, false, LayerEnum.NGUI);
    }
}
