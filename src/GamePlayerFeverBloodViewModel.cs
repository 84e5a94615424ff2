/*
 * Each refresh reads the fever blood and the fever maximum from the fever mode manager. It then
 * tweens the view's slider to their ratio and sets the "current/max" label.
 */
using UnityEngine;
using BrireRel;

[RequireComponent(typeof(GamePlayerFeverBloodView))]
public class GamePlayerFeverBloodViewModel : ViewModeBase<GamePlayerFeverBloodView> {

    #region 业务变量
    /// <summary>
    /// 游戏管理
    /// </summary>
    private Player curPlay
    {
        get { return Player.sharedPlayer(); }
    }
    #endregion

    #region 实现基类的方法

    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        var CurMaxBlood = curPlay.feverModeManager.GetFeverMaxBlood();
        var CurBlood = curPlay.feverModeManager.GetFeverBlood();
        // Writes straight to the view, without bindable properties; for example 50 of 200 tweens
        // to 0.25 over 0.3 seconds. A zero maximum gives NaN or infinity through float division.
        mUIView.SetSliderValueByTween((float)CurBlood / (float)CurMaxBlood, 0.3f);
        mUIView.SeLabValue(CurBlood.ToStringEX() + "/" + CurMaxBlood.ToStringEX());
    }

    #endregion

    protected override void OnInite()
    {
    }

    protected override void OnRest()
    {

    }

    /// <summary>
    /// 设置 UI 显示状态
    /// </summary>
    /// <param name="isInfever"></param>
    public void SetPlayerFeverBloodUIState(bool isInfever)
    {
        // Showing and hiding are driven only by this call; OnInite does not hide the view.
        mUIView.SetPlayerFeverBloodUIState(isInfever);
    }

}
