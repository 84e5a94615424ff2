/*
 * Drives a panel that works as either a pause screen or a rebirth screen, holding no state beyond
 * its serialized scene references. Callers pick the mode with SetCurisPauseOrRebirth, then fill in
 * the mode name, slider values, countdown text and cost labels. SetFuhuoBthType then chooses which
 * single rebirth button group is visible. The two switching methods toggle separate sets of
 * objects, and each setter writes straight to its widgets, so the calls can come in any order and
 * be repeated.
 */
using BrireRel;
using UnityEngine;
using UnityEngine.UI;

public class RebirthPauseView : ViewBase
{
    [SerializeField] private UILabel _labCurModeName;
    /// <summary>
    /// Both rebirth sliders always receive the same value from SetCurFuHuoDaoJiShiSliderValue.
    /// </summary>
    [SerializeField] private UISlider _sliderRebirth;
    [SerializeField] private UISlider _sliderRebirth2;
    [SerializeField] private GameObject _gobjSliderRebirthPaPa;

    [SerializeField] private UILabel _labZuanShiFuhuoCost;

    /// <summary>
    /// These two labels get the same cost, since at most one of their button groups is shown at a
    /// time.
    /// </summary>
    [SerializeField] private UILabel _labZuanShiADFuhuoZuanShiCost;
    [SerializeField] private UILabel _labLowZuanShiADFuhuoZuanShiCost;

    [SerializeField] private GameObject _gobjPauseTitle;
    [SerializeField] private GameObject _gobjRebirthTitle;

    [SerializeField] private GameObject _gobjPauseBthPaPa;
    [SerializeField] private GameObject _gobjRebirthBthPaPa;

    [SerializeField] private GameObject _gobjFreeFuHuoBthPaPa;
    [SerializeField] private GameObject _gobjZuanShiADBthPaPa;
    [SerializeField] private GameObject _gobjADBthPaPa;
    [SerializeField] private GameObject _gobjLowZuanShiADBthPaPa;
    [SerializeField] private GameObject _gobjZuanShiBthPaPa;
    [SerializeField] private GameObject _gobjCloseFuHuoBth;
    [SerializeField] private GameObject _gobjSettingBth;

    [SerializeField] protected GameObject gobjHuiZhangRedPoint;

    /// <summary>
    /// Both countdown labels mirror the same number.
    /// </summary>
    [SerializeField] private UILabel _LabDaoJiShi;
    [SerializeField] private UILabel _LabDaoJiShi2;



    /// <summary>
    /// Passing true shows the pause title, the pause buttons and the setting button, and hides the
    /// rebirth title, the rebirth buttons, the close button and the slider parent. Passing false
    /// flips every one of these.
    /// </summary>
    public void SetCurisPauseOrRebirth(bool isPause)
    {
        _gobjPauseTitle.SetActive(isPause);
        _gobjPauseBthPaPa.SetActive(isPause);
        _gobjSettingBth.SetActive(isPause);

        _gobjRebirthTitle.SetActive(!isPause);
        _gobjRebirthBthPaPa.SetActive(!isPause);
        _gobjCloseFuHuoBth.SetActive(!isPause);
        _gobjSliderRebirthPaPa.SetActive(!isPause);
    }

    public void SetCurModelName(string name)
    {
        _labCurModeName.SetTextEx(name);
    }

    public void SetCurFuHuoDaoJiShiSliderValue(float value)
    {
        _sliderRebirth.value = value;
        _sliderRebirth2.value = value;
    }

    public void SetDaoJiShiLab(int second)
    {
        // Negative input is clamped, so -3 is shown as "0".
        if (second<0)
        {
            second = 0;
        }
        _LabDaoJiShi.text = second + "";
        _LabDaoJiShi2.text = second + "";
    }

    public void SetZuanShiFuHuoCost(int CostCount)
    {
        // The cast boxes the count, so the call resolves to a SetTextEx overload that takes
        // object.
        _labZuanShiFuhuoCost.SetTextEx((object)CostCount);
    }

    public void SetZuanShiADFuHuoCost(int CostCount)
    {
        _labZuanShiADFuhuoZuanShiCost.SetTextEx((object)CostCount);
        _labLowZuanShiADFuhuoZuanShiCost.SetTextEx((object)CostCount);
    }

    public void SetFuhuoBthType(string JiaMiEnuType)
    {
        // The incoming string goes through JieFaLaoZi before EnumGetter maps it to a RebirthType.
        var curEnum = EnumGetter<RebirthType>.GetEnum(JiaMiEnuType.JieFaLaoZi());
        // Each case leaves exactly one of the five button groups active. Any RebirthType value
        // other than the four named ones falls to the default, which shows the ZuanShiAD group.
        switch (curEnum)
        {
            case RebirthType.Free:
                _gobjFreeFuHuoBthPaPa.SetActive(true);
                _gobjZuanShiADBthPaPa.SetActive(false);
                _gobjZuanShiBthPaPa.SetActive(false);
                _gobjADBthPaPa.SetActive(false);
                _gobjLowZuanShiADBthPaPa.SetActive(false);
                break;
            case RebirthType.Dianmond:
                _gobjFreeFuHuoBthPaPa.SetActive(false);
                _gobjZuanShiADBthPaPa.SetActive(false);
                _gobjZuanShiBthPaPa.SetActive(true);
                _gobjADBthPaPa.SetActive(false);
                _gobjLowZuanShiADBthPaPa.SetActive(false);
                break;
            case RebirthType.LowDianmondAD:
                _gobjFreeFuHuoBthPaPa.SetActive(false);
                _gobjZuanShiADBthPaPa.SetActive(false);
                _gobjZuanShiBthPaPa.SetActive(false);
                _gobjADBthPaPa.SetActive(false);
                _gobjLowZuanShiADBthPaPa.SetActive(true);
                break;
            case RebirthType.AD:
                _gobjFreeFuHuoBthPaPa.SetActive(false);
                _gobjZuanShiADBthPaPa.SetActive(false);
                _gobjZuanShiBthPaPa.SetActive(false);
                _gobjADBthPaPa.SetActive(true);
                _gobjLowZuanShiADBthPaPa.SetActive(false);
                break;
            default://MoRen
                _gobjFreeFuHuoBthPaPa.SetActive(false);
                _gobjZuanShiADBthPaPa.SetActive(true);
                _gobjZuanShiBthPaPa.SetActive(false);
                _gobjADBthPaPa.SetActive(false);
                _gobjLowZuanShiADBthPaPa.SetActive(false);
                break;
        }
    }

    public void ShowHuiZhangRedPoint(bool show)
    {
        // SetActiveEx is used here, unlike the plain SetActive calls above.
        gobjHuiZhangRedPoint.SetActiveEx(show);
    }

}
