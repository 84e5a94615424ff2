/*
 * Shows the combo rank: it passes the level to the view, shows the view, and then plays that
 * level's voice line.
 */
using BrireRel;
using UnityEngine;


[RequireComponent(typeof(GameComboLevelUIView))]
public class GameComboLevelUIViewModel : ViewModeBase<GameComboLevelUIView>
{
    #region 实现基类方法

    public override void AutoRefreshData()
    {

    }

    protected override void OnInite()
    {
        HideView();
    }

    protected override void OnRest()
    {

    }

    #endregion

    #region 从service中获取数据

    /// <summary>
    /// 显示连击等级
    /// </summary>
    /// <param name="level"></param>
    public void ShowComboLevelInfoUI(int level)
    {
        // The level goes through unchanged, so it must stay within the view's 1 to 6 range.
        mUIView.SetComboLevelInfo(level);
        ShowView(true);
        mUIView.playComboSound(level);
    }
    #endregion
}
