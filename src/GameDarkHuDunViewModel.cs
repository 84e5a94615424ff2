/*
 * Shows the player's dark shield amount as a label and a slider, and hides itself once the shield
 * runs out.
 */
using UnityEngine;
using BrireRel;


[RequireComponent(typeof(GameDarkHuDunView))]
public class GameDarkHuDunViewModel : ViewModeBase<GameDarkHuDunView> {

    #region 业务变量

    /// <summary>
    /// 数据管理器
    /// </summary>
    private InGameDataManager CurGameDataManager {
        get {
            return Player.sharedPlayer().ingamedatamanager;
        }
    }

    #endregion

    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        int curDarkShield = CurGameDataManager.GetDarkShield();
        int curMaxShield = CurGameDataManager.GetMaxShield();
        // On each refresh the slider is tweened to full (1) over 0.3 seconds.
        float curSliderValue = 1;
        mUIView.SeLabValue(curDarkShield.ToStringEX()??"");
        mUIView.SetSliderValueByTween(curSliderValue, 0.3f);
        // A shield of 0 or below hides the view after the label has been set.
        if (curDarkShield <= 0)
        {
            HideView();
        }
    }


    #region 层级重写

    protected override void OnInite()
    {
        HideView();
    }

    protected override void OnRest()
    {

    }
    #endregion


}
