/*
 * Drives the in-game energy bar. Each refresh computes the ratio of current to maximum energy and
 * stores it in a bindable property. That property pushes the value to the view's slider once
 * OnInite has subscribed it. Callers can also switch the bar's background style.
 */
using UnityEngine;
using BrireRel;

[RequireComponent(typeof(GameEnergyUiView))]
public class GameEnergyUiViewModel : ViewModeBase<GameEnergyUiView> {

    #region 业务变量

    /// <summary>
    /// 游戏管理
    /// </summary>
    private Player curPlay
    {
        get { return Player.sharedPlayer(); }
    }
    /// <summary>
    /// 数据管理器
    /// </summary>
    private InGameDataManager ingamedatamanager
    {
        get { return curPlay.ingamedatamanager; }
    }

    /// <summary>
    /// 当前能量值
    /// </summary>
    private BindableProperty<float> CurEnergySliderVale = new BindableProperty<float>(true, 0f);
    #endregion

    #region  刷新

    public override void AutoRefreshData()
    {
        float curEnergySliderValue = ingamedatamanager.getEnergy() / ingamedatamanager.GetCurMaxEnergy();
        CurEnergySliderVale.Value = curEnergySliderValue;
    }

    #endregion

    #region 层级重写
    protected override void OnInite()
    {
        mUIView.SetEnergySlider(0);
        HideView();
        // Subscribing after the reset means the view starts at 0 and follows only values set from
        // here on.
        CurEnergySliderVale.AddEvent(mUIView.SetEnergySlider);
    }

    protected override void OnRest()
    {

    }
    #endregion

    #region 业务逻辑

    /// <summary>
    /// 设置格子 显示 type
    /// </summary>
    public void SetEnergyisDoubel(bool isDoubel)
    {
        mUIView.SetEnergyBG(isDoubel);
    }

    #endregion
}
