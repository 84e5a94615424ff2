/*
 * Chooses the popup when the home screen is re-entered from itself. It returns the first window in
 * the home order list that passes CheckCanPopup, at most once per cycle, then offers mail. When
 * nothing qualifies it resets the counter and returns None.
 */
using UnityEngine;

using System.Collections.Generic;
using BrireRel;

/// <summary>
/// 主页回到主页的窗口弹出控制类
/// </summary>
public class HomePopupControl_HomeToHome : HomePopupControl
{
    protected override int mMaxPopupTimes { get { return 1; } }

    /// <summary>
    /// 检查要弹窗的类型
    /// </summary>
    public override HomePopupWindowType CheckHomePopupType()
    {
        if (mCurPopupTimes < mMaxPopupTimes)
        {
            List<HomePopupWindowType> gameToHomePopupOrder = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetHomePopupOrder_Home();
            for (int i = 0; i < gameToHomePopupOrder.Count; i++)
            {
                if (CheckCanPopup(gameToHomePopupOrder[i]))
                {
                    mCurPopupTimes++;
                    return gameToHomePopupOrder[i];
                }
            }
        }
        // Mail bypasses the cap and is not counted, so it can follow the one capped popup.
        if (CheckCanPopup(HomePopupWindowType.YouJian))
        {
            return HomePopupWindowType.YouJian;
        }

        // Resetting only when None is returned opens the next cycle for a new capped popup.
        mCurPopupTimes = 0;
        return HomePopupWindowType.None;
    }
}
