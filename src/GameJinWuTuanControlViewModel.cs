/*
 * Forwards list data for the JinWuTuan control, together with a count of remaining arrows, to its
 * view, either to build the list or to refresh the current item; it holds no state of its own.
 */
using UnityEngine;
using BrireRel;

[RequireComponent(typeof(GameJinWuTuanControlView))]
public class GameJinWuTuanControlViewModel : ViewModeBase<GameJinWuTuanControlView> {

    #region 继承

    protected override void OnInite()
    {
    }

    protected override void OnRest()
    {

    }

    #endregion

    #region  业务方法


    public void  IniteData(JinWuTuanCurDatasList _curList, int LeftArrowCount)
    {
        mUIView.IniteList(_curList, LeftArrowCount);
    }

    public  void RefreshCurListItem(JinWuTuanCurDatasList _NextList, int LeftArrowCount)
    {
        mUIView.RefreshCurListItem(_NextList, LeftArrowCount);
    }
    #endregion

}
