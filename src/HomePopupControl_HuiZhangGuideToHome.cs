/*
 * Picks the HuGanSale window and falls back to HolidayLimitSale. When neither passes CheckCanPopup
 * it resets the counter and returns None.
 */
using UnityEngine;
using BrireRel;

/// <summary>
/// 徽章引导后第一次回到主页的窗口弹出控制类
/// </summary>
public class HomePopupControl_HuiZhangGuideToHome : HomePopupControl
{
    protected override int mMaxPopupTimes { get { return 2; } }

    /// <summary>
    /// 检查要弹窗的类型
    /// </summary>
    public override HomePopupWindowType CheckHomePopupType()
    {
        if (mCurPopupTimes < mMaxPopupTimes)
        {
            // HuGanSale is checked first, so when both qualify, HolidayLimitSale's one-shot flag
            // is left set for a later call.
            if (CheckCanPopup(HomePopupWindowType.HuGanSale))
            {
                return HomePopupWindowType.HuGanSale;
            }
            else if (CheckCanPopup(HomePopupWindowType.HolidayLimitSale))
            {
                return HomePopupWindowType.HolidayLimitSale;
            }
        }
        mCurPopupTimes = 0;
        return HomePopupWindowType.None;
    }
}
