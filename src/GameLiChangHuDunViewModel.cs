/*
 * Shows a shield indicator with the fixed label "1" on each refresh, and hides it when the in-game
 * data reports no shield.
 */
using UnityEngine;
using BrireRel;
using DG.Tweening;

[RequireComponent(typeof(GameLiChangHuDunView))]
public class GameLiChangHuDunViewModel : ViewModeBase<GameLiChangHuDunView> {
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
    #endregion

    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        // The shield flag is compared with whatever FaLaoHuHang.JiaFaLao(234) returns; any other
        // result counts as no shield.
        bool have_hugan= CurGameDataManager.GetHaveHuGanDun()== FaLaoHuHang.JiaFaLao(234);
        mUIView.SeLabValue("1");
        if (!have_hugan)
        {
            HideView();
        }
    }


}
