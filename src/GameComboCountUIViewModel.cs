/*
 * Passes the combo count and the fever state to the combo-count view. At start-up it runs the
 * view's colour setup and then hides the view.
 */
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(GameComboCountUIView))]
public class GameComboCountUIViewModel : ViewModeBase<GameComboCountUIView>
{
    #region 实现基类方法
    public override void AutoRefreshData()
    {

    }

    protected override void OnInite()
    {
        mUIView.IniteColor();
        HideView();
    }

    protected override void OnRest()
    {

    }

    #endregion

    public void SetComboCount(int count)
    {
        mUIView.SetComboCount(count);
    }

    public void SetComboUIState(bool isInfever)
    {
        mUIView.SetComboUIState(isInfever);
    }
}
