/*
 * Reads the current and maximum blood from the in-game data on each refresh. It stores the fill
 * ratio and the "current/max" text in two bindable properties, and OnInite ties those to the
 * view's label and slider. The view starts hidden, with the guide text off and the six-segment
 * divider style.
 */
using UnityEngine;
using BrireRel;

[RequireComponent(typeof(GamePlayerBloodView))]
public class GamePlayerBloodViewModel : ViewModeBase<GamePlayerBloodView> {

    #region 业务变量

    /// <summary>
    /// 数据管理器
    /// </summary>
    private InGameDataManager CurGameDataManager
    {
        get
        {
            return Player.sharedPlayer().ingamedatamanager;
        }
    }

    /// <summary>
    /// 当前血量文字
    /// </summary>
    private BindableProperty<string> CurBloodLabValue = new BindableProperty<string>(false, null);

    /// <summary>
    /// 当前血量进度
    /// </summary>
    private BindableProperty<float> CurBloodSliderValue = new BindableProperty<float>(false, 0f);
    #endregion

    #region 刷新

    public override void AutoRefreshData()
    {
        int curMaxBlood = CurGameDataManager.GetMaxBlood();
        int curBlood = CurGameDataManager.getBlood();
        // The ratio uses float division, for example 30 of 40 gives 0.75. A maximum of 0 gives NaN
        // (0/0) or infinity, not an exception.
        CurBloodSliderValue.Value = (float)curBlood / (float)curMaxBlood;
        // Both numbers are formatted by ToStringEX and joined with a slash, current first.
        CurBloodLabValue.Value = curBlood.ToStringEX() + "/" + curMaxBlood.ToStringEX();
    }

    #endregion

    #region 层级重写

    protected override void OnInite()
    {
        SetGuideShouZhiShow(false);
        HideView();
        mUIView.SetBloodFenGeYangShi(true);
        // Listeners are added here, so view updates from value changes start only after OnInite
        // has run.
        CurBloodLabValue.AddEvent(mUIView.SeLabValue);
        CurBloodSliderValue.AddEvent(mUIView.SetBloodSlider);
    }

    protected override void OnRest()
    {

    }
    #endregion

    #region 业务逻辑

    /// <summary>
    /// 设置血量分割样式
    /// </summary>
    public void SetBloodFenGeYangShi(bool isSix)
    {
        mUIView.SetBloodFenGeYangShi(isSix);
    }

    /// <summary>
    /// 设置 守住守住文字 ui
    /// </summary>
    public void SetGuideShouZhiShow(bool isGuide)
    {
        mUIView.SetGuideShouZhiShow(isGuide);
    }
    #endregion
}
