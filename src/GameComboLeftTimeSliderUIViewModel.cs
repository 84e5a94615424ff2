/*
 * Drives the combo time-out slider while the view is shown. Each frame it reads the elapsed combo
 * time from the in-game data manager, pushes the remaining fraction to the slider and the
 * remaining time to the label through two bindable properties. Showing the view reads the maximum
 * duration and starts the updates, and hiding it stops them.
 */
using BrireRel;
using UnityEngine;


[RequireComponent(typeof(GameComboLeftTimeSliderUIView))]
public class GameComboLeftTimeSliderUIViewModel : ViewModeBase<GameComboLeftTimeSliderUIView>
{
    private BindableProperty<float> _daoJiShiSliderValue = new BindableProperty<float>(true, 0);
    private BindableProperty<float> _daoJiShiLabValue = new BindableProperty<float>(true, 0);

    /// <summary>
    /// Maximum combo duration, read again every time the view is about to show.
    /// </summary>
    private float TotalTimes;

    private bool isStartComb;
    private float _curLeftTime;

    private InGameDataManager Ingamedatamanager
    {
        get { return Player.sharedPlayer().ingamedatamanager; }
    }

    #region 实现基类方法

    public override void AutoRefreshData()
    {

    }

    protected override void OnInite()
    {
        mUIView.IninteColor();
        HideView();
        _daoJiShiSliderValue.AddEvent(mUIView.SetSlider, -1, false);
        _daoJiShiLabValue.AddEvent(mUIView.SetLeftTimes, -1, false);
    }

    #endregion

    private void Update()
    {
        if (isStartComb == true)
        {
            // Example: a total of 5 with 2 elapsed leaves 3, so the slider gets 0.6.
            _curLeftTime = TotalTimes - Ingamedatamanager.GetCurcomboDurationTiming();
            // Frames where the remaining time equals the last label value push nothing to either
            // property.
            if (_curLeftTime == _daoJiShiLabValue.Value)
            {
                return;
            }
            _daoJiShiSliderValue.Value = _curLeftTime / TotalTimes;
            SetLeftTimeLab(_curLeftTime);
        }
    }

    private void SetLeftTimeLab(float LeftTime)
    {
        // Negative remaining time shows as 0 on the label. The slider still gets the raw ratio.
        if (LeftTime <= 0)
        {
            _daoJiShiLabValue.Value = 0;
            return;
        }
        _daoJiShiLabValue.Value = LeftTime;
    }

    protected override void OnReadyShowView()
    {
        base.OnReadyShowView();
        // Reading the total here picks up the current combo's limit before the first Update.
        TotalTimes = Ingamedatamanager.GetMaxComboDurationTiming();
        isStartComb = true;
    }

    protected override void OnReadyHideView()
    {
        base.OnReadyHideView();
        isStartComb = false;
    }

    protected override void OnRest()
    {

    }


    public void SetComboTimeSliderUIState(bool isInfever)
    {
        mUIView.SetTimeSliderUIState(isInfever);
    }
}
