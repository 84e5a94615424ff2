/*
 * A slider view that also swaps its button object with _gobjYiJiaSu, so exactly one of the two is
 * active after each SetJiaSuButtonState call.
 */
using DG.Tweening;
using UnityEngine;

public class GongChangShengChanJiaSuButtonView : GongChangJiShiSliderView
{
    [SerializeField]
    private GameObject _gobjJiaSuButton;
    [SerializeField]
    private GameObject _gobjYiJiaSu;

    public void SetJiaSuButtonState(bool isJiaSu)
    {
        _gobjJiaSuButton.SetActive(!isJiaSu);
        _gobjYiJiaSu.SetActive(isJiaSu);
    }
}
