/*
 * Runs the home screen's holiday promotion column: two holiday sale buttons, a base sale button
 * and a festival sale entry button. InitCuXiaoList must run first, because it gives each button
 * its click handler. RefreshCuXiaoBtn then refreshes every button, decides whether the festival
 * entry is shown, and asks the grid to lay out the visible buttons again.
 * AutoPopupHolidayLimitLiBaoWindow lets at most one button auto-open its sale window, and the
 * login-day count decides which button gets the first try. AddYZhou moves the whole column
 * vertically from its cached starting position.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class HomeHolidayCuXiaoList : MonoBehaviour
{
    [SerializeField] private HolidaySaleHomeBtn holidaySaleHomeBtn_KaMen;
    [SerializeField] private HolidaySaleHomeBtn holidaySaleHomeBtn_HaiDao;
    [SerializeField] private BaseHolidaySaleHomeBtn baseHolidaySaleHomeBtn;
    [SerializeField] private HolidayRuKouBtn ChunJieSaleRuKou;

    [SerializeField] private UIGrid grid;
    /// <summary>
    /// Starting local position, captured on the first AddYZhou call; null until then.
    /// </summary>
    private Vector3? original;

    /// <summary>
    /// Both holiday buttons get the same handler and the base button gets its own; the festival
    /// entry button only receives this transform.
    /// </summary>
    public void InitCuXiaoList(Action<JinxMarketHolidaySaleData> OnClickHolidaySaleBtn,
        Action<JinxMarketHolidaySaleData> OnClickBaseHolidaySaleBtn,
        Action<HolidayLeiChongData> OnClickHolidayLeiChongBtn)
    {
        baseHolidaySaleHomeBtn.InitSaleBtn(OnClickBaseHolidaySaleBtn, null);
        holidaySaleHomeBtn_KaMen.InitSaleBtn(OnClickHolidaySaleBtn, null);
        holidaySaleHomeBtn_HaiDao.InitSaleBtn(OnClickHolidaySaleBtn, null);

        ChunJieSaleRuKou.InitBtn(transform);
    }

    /// <summary>
    /// 刷新特殊价格促销Btn
    /// </summary>
    private void RefreshSpecialSaleBtn()
    {
        // The random refresh runs before the RefreshBtn calls in RefreshCuXiaoBtn, so the base
        // button's normal refresh sees the new state.
        baseHolidaySaleHomeBtn.RefreshRandomBtn();
    }

    public void RefreshCuXiaoBtn()
    {
        RefreshSpecialSaleBtn();

        holidaySaleHomeBtn_KaMen.RefreshBtn();
        holidaySaleHomeBtn_HaiDao.RefreshBtn();
        baseHolidaySaleHomeBtn.RefreshBtn();
        
        CheckChunJieSale();
        // Set after all visibility changes so the NGUI grid repositions only the buttons that
        // ended up active.
        grid.repositionNow = true;
    }


    /// <summary>
    /// 刷新累充Btn
    /// </summary>
    public void RefreshLeiChongBtn()
    {
    }

    /// <summary>
    /// Returns false as soon as one button shows a popup and true when none did. With 3 login days
    /// the order tried is base, KaMen, HaiDao; with 12 days it is KaMen, HaiDao, base.
    /// </summary>
    public bool AutoPopupHolidayLimitLiBaoWindow(Action<JinxMarketHolidaySaleData> AutoPopupHolidayLimitSale)
    {
        if (JinxServiceFactory.SharedJinxServiceFactory()
                .GetGameStatisticsService().GetLogInTotalDays() < 10)
        {
            if (baseHolidaySaleHomeBtn.AutoPopup(AutoPopupHolidayLimitSale))
            {
                return false;
            }
        }

        // The || short-circuits, so HaiDao is not asked once KaMen has popped up.
        if (
            holidaySaleHomeBtn_KaMen.AutoPopup(AutoPopupHolidayLimitSale) ||
            holidaySaleHomeBtn_HaiDao.AutoPopup(AutoPopupHolidayLimitSale))
        {
            return false;
        }

        if (JinxServiceFactory.SharedJinxServiceFactory()
                .GetGameStatisticsService().GetLogInTotalDays() >= 10)
        {
            if (baseHolidaySaleHomeBtn.AutoPopup(AutoPopupHolidayLimitSale))
            {
                return false;
            }
        }

        return true;
    }

    public void AddYZhou(float offset)
    {
        // Offsets are always applied to the cached origin, so they never add up: with origin y
        // 100, AddYZhou(20) then AddYZhou(-10) leaves y at 90, not 110.
        original ??= transform.localPosition;
        transform.localPosition = new Vector3(original.Value.x, original.Value.y + offset, original.Value.z);
    }

    #region 新的活动

    void CheckChunJieSale()
    {
        // The entry is shown only when the festival sale is open, the HuGanGiftNotStart flag is
        // false and the sale has not been bought; otherwise it is hidden.
        if (JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().IsOpenChunJieSale()
            && !ElmeTiaDSer.HuGanGiftNotStart
            && !JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().GetChunJieSaleIsBuy()) //还没有购买过
        {

            // One second is added to the activity end time before it becomes both the expiry check
            // and the countdown target.
            var toTime = JinxServiceFactory.SharedJinxServiceFactory().GetHuoDongService().EndActiveTime(false)
                    .AddSeconds(1);
            var curTime = FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime());

            // The converted server time is compared against the end time's ticks; at or past the
            // end the entry is hidden as if the sale were closed.
            if (toTime.Ticks <= curTime)
            {   //时间到了，视为没有开启
                ChunJieSaleRuKou.DoHide();
                return;
            }

            ChunJieSaleRuKou.ShowEndTips(false);
            ChunJieSaleRuKou.ShowRedPoint(JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().NeedShowChunJieSaleRedPoint());
            ChunJieSaleRuKou.DoShow();
            // When the countdown finishes, the sale service moves on to its next state and the
            // whole column is refreshed. That refresh runs this check again with the new data.
            ChunJieSaleRuKou.SetDaoJiShi(toTime, () =>
            {
                //next
                JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().CheckNeedSetToNext();
                RefreshCuXiaoBtn();
            });
        }
        else
        {
            ChunJieSaleRuKou.DoHide();
        }
    }

    #endregion
}
