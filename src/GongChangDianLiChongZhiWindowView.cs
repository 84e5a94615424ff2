/*
 * A view built on GongChangJiShiSliderView that sets two cost labels, shows or hides _ChongZhiBth
 * together with _SliderParent, and has a separate switch for each of three buttons. Callers drive
 * each element on its own, so nothing here keeps the three buttons exclusive of one another.
 */
using DG.Tweening;
using BrireRel;
using UnityEngine;

public class GongChangDianLiChongZhiWindowView : GongChangJiShiSliderView
{
    [SerializeField] private UILabel _huiManCostHuob;
    [SerializeField] private GameObject _ChongZhiBth;
    [SerializeField] private GameObject _SliderParent;

    [SerializeField] private GameObject JiaSuBiChongZhiBtn;
    [SerializeField] private GameObject ADChongZhiBtn;
    [SerializeField] private GameObject GemChongZhiBtn;

    [SerializeField] private UILabel labCostDiamond;

    public void SetCostDiamondCount(int cost)
    {
        labCostDiamond.SetTextEx(cost);
    }

    public void SetCostCount(int Cost)
    {
        _huiManCostHuob.SetTextEx(Cost);
    }

    public void SetChongZhiBthState(bool isNeedbth)
    {
        // Both objects take the same flag, so the slider parent is never shown without the button,
        // nor the button without it.
        _ChongZhiBth.SetActiveEx(isNeedbth);
        _SliderParent.SetActiveEx(isNeedbth);
    }


    public void ShowJiaSuBiChongZhiBtn(bool show)
    {
        JiaSuBiChongZhiBtn.SetActive(show);
    }
    public void ShowADChongZhiBtn(bool show)
    {
        ADChongZhiBtn.SetActive(show);
    }
    public void ShowGemChongZhiBtn(bool show)
    {
        GemChongZhiBtn.SetActive(show);
    }

}
