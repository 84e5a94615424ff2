/*
 * Level-number view that hides itself in fever and shows itself otherwise, through two local
 * functions that wrap DoHide and DoShow.
 */
using BrireRel;

using UnityEngine;

/// <summary>
/// 第几关ui
/// </summary>
public class GameLevelJinduLevelNumberInfoView : LevelNumberView
{
    public void SetLevelNumberInfoState(bool isInfever)
    {
        void NeiGuanModelShow()
        {
            DoShow();
        }
        void FeverHide()
        {
            DoHide();
        }
        if (isInfever) FeverHide(); else NeiGuanModelShow();
    }
}
