/*
 * Chooses the popup shown when returning to the home screen from a game. Within the cap of one, it
 * first tries the HuGan sale, which is tried at most once a day. It then walks the configured
 * game-return order and returns the first window that passes CheckCanPopup. Mail is checked
 * outside the cap. When nothing qualifies, the counter is reset and None is returned.
 */
using UnityEngine;
using System.Collections.Generic;
using BrireRel;

/// <summary>
/// 游戏内回到主页的窗口弹出控制类
/// </summary>
public class HomePopupControl_GameToHome : HomePopupControl
{
    protected override int mMaxPopupTimes { get { return 1; } }
    /// <summary>
    /// One-shot static gate for the special HuGan attempt. It is cleared before the check runs, so
    /// a failed check does not retry until it is set again.
    /// </summary>
    public static bool GameToHomeCanPopupHuGanSale;
    /// <summary>
    /// 检查要弹窗的类型
    /// </summary>
    public override HomePopupWindowType CheckHomePopupType()
    {
        if (mCurPopupTimes < mMaxPopupTimes)
        {
            if (GameToHomeCanPopupHuGanSale   && !JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().ToDayISShowHuGan())
            {
                GameToHomeCanPopupHuGanSale = false;
                // Forces the shared flag true so the HuGanSale case depends only on gift state and
                // the day check above.
                HomeCanAutoPopupHuGanSale = true;
                if (CheckCanPopup(HomePopupWindowType.HuGanSale))
                {
                    JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().SetToDayShowHuGan();
                    mCurPopupTimes++;
                    return HomePopupWindowType.HuGanSale;
                }
            }
            // The order comes from the data service; an empty list skips straight to the mail
            // check.
            List<HomePopupWindowType> gameToHomePopupOrder = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetHomePopupOrder_Game();
            for (int i = 0; i < gameToHomePopupOrder.Count; i++)
            {
                if (CheckCanPopup(gameToHomePopupOrder[i]))
                {
                    mCurPopupTimes++;
                    return gameToHomePopupOrder[i];
                }
            }
        }
        // Example: call 1 returns a sale and the count becomes 1. Call 2 skips the capped block
        // and returns YouJian if mail is pending, without counting it. Call 3 reaches None and
        // resets the count.
        if (CheckCanPopup(HomePopupWindowType.YouJian))
        {
            return HomePopupWindowType.YouJian;
        }
        mCurPopupTimes = 0;
        return HomePopupWindowType.None;
    }
}
