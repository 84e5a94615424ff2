/*
 * Splits the time display across two GongChangJiShiSliderView instances. SetTimeState activates
 * the one that matches a ShengChanShiJianType. The label and slider setters forward to the view
 * chosen by an isJiaSu flag, and that flag is not checked against the active type. An update
 * therefore shows only if its flag agrees with the last SetTimeState call.
 */
using DG.Tweening;
using BrireRel;
using UnityEngine;

public class GongChangShengChanTimeView : ViewBase
{
    [SerializeField]
    private GongChangJiShiSliderView _SliderViewNorTime;

    [SerializeField]
    private GongChangJiShiSliderView _SliderViewTimeTiSu;

    [SerializeField]
    private GameObject _GobjEndTips;
    public void SetTimeState(ShengChanShiJianType curType)
    {
        // A type other than Normal or JiaSu hides both slider views.
        _SliderViewNorTime.gameObject.SetActiveEx(curType == ShengChanShiJianType.Normal);
        _SliderViewTimeTiSu.gameObject.SetActiveEx(curType == ShengChanShiJianType.JiaSu);
    }


    public void SetDaoJiShiLabel(long Ticks,bool isJiaSu)
    {
        if (isJiaSu)
        {
            _SliderViewTimeTiSu.SetDaoJiShiLabel(Ticks);
        }
        else
        {
            _SliderViewNorTime.SetDaoJiShiLabel(Ticks);
        }
    }

    public void SetJinDuSlider(float Value,bool isJiaSu)
    {
        if (isJiaSu)
        {
            _SliderViewTimeTiSu.SetJinDuSlider(Value);
        }
        else
        {
            _SliderViewNorTime.SetJinDuSlider(Value);
        }
    }

    public void ShowEndTips(bool show)
    {
        _GobjEndTips.SetActiveEx(show);
    }
}
