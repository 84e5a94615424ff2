/*
 * Refreshes the home screen's column of holiday entry buttons and reports how much height the
 * hidden ones free up. RefreshButton runs a fixed sequence of Check methods. Each Check hides or
 * shows its button, sets its badge, countdown and end tips from service state, and outputs the
 * button's ItemHeight when hidden or 0 when shown. The sum becomes the return value, and the whole
 * panel stays active only if some check returned true. AddYZhou shifts the panel vertically from a
 * cached starting position.
 */
using System;
using UnityEngine;
using BrireRel;
using UnityEngine.UI;

public class JinxHomeUIHolidayBtnUI : ViewBase
{
    [SerializeField]
    private UIGrid HolidayBtnGrid;
    [SerializeField]
    private HolidayRuKouBtn CurEventButton;
    [SerializeField]
    private HolidayRuKouBtn LastEventButton;
    [SerializeField]
    private HolidayRuKouBtn ChunJieDuiHuanBtn;
    [SerializeField]
    private OldHolidaySaleRuKouBtn oldSaleRuKou;
    [SerializeField]
    private HolidayRuKouBtn ChunJieSaleRuKou;
    [SerializeField]
    private HolidayRuKouBtn ChunJieWeaponSaleRuKou;
    [SerializeField]
    private HolidayRuKouBtn WeaponSaleRuKou;
    [SerializeField]
    private HolidayRuKouBtn PlayerBackRuKou;
    [SerializeField]
    private HolidayRuKouBtn ChunJieQianDaoRuKou;
    [SerializeField]
    private HolidayRuKouBtn EquipSignRuKou;

    /// <summary>
    /// Null until AddYZhou first runs; it then holds the starting local position that every later
    /// offset is measured from.
    /// </summary>
    Vector3? original = null;
    protected override void OnAwake() { }

    /// <summary>
    /// Every button except EquipSignRuKou is used without a null check, so they must be assigned in
    /// the inspector. The equip sign entry is optional.
    /// </summary>
    protected override void DoInitialize()
    {
        CurEventButton.InitBtn(transform);
        LastEventButton.InitBtn(transform);
        ChunJieDuiHuanBtn.InitBtn(transform);
        oldSaleRuKou.InitBtn(transform);
        ChunJieSaleRuKou.InitBtn(transform);
        ChunJieWeaponSaleRuKou.InitBtn(transform);
        WeaponSaleRuKou.InitBtn(transform);
        PlayerBackRuKou.InitBtn(transform);
        ChunJieQianDaoRuKou.InitBtn(transform);
        if(EquipSignRuKou != null)
        {
            EquipSignRuKou.InitBtn(transform);
        }
    }

    /// <summary>
    /// 刷新节日按钮列表
    /// 返回右侧列表偏离位置
    /// </summary>
    public float RefreshButton()
    {
        // Every Check assigns curOffHeight on each path, so each call's value can be added without
        // clearing it first.
        bool isShow = false;
        float totalOffHeight = 0;
        float curOffHeight;

        if (CheckCurEvent(out curOffHeight))
        {
            isShow = true;
        }
        totalOffHeight += curOffHeight;

        if (CheckLastEvent(out curOffHeight))
        {
            isShow = true;
        }
        totalOffHeight += curOffHeight;

        if (CheckChunJieDuiHuanEvent(out curOffHeight))
        {
            isShow = true;
        }
        totalOffHeight += curOffHeight;

        if (CheckOldHolidaySale(out curOffHeight))
        {
            isShow = true;
        }
        totalOffHeight += curOffHeight;

        if (CheckWeaponSale(out curOffHeight))
        {
            isShow = true;
        }
        totalOffHeight += curOffHeight;

        if (CheckPlayerBackSign(out curOffHeight))
        {
            isShow = true;
        }
        totalOffHeight += curOffHeight;

        if (CheckChunJieQianDao(out curOffHeight))
        {
            isShow = true;
        }
        totalOffHeight += curOffHeight;

        if (CheckEquipSign(out curOffHeight))
        {
            isShow = true;
        }
        totalOffHeight += curOffHeight;

        // Asks the grid to re-lay out its children so the shown buttons close up the gaps left by
        // hidden ones.
        HolidayBtnGrid.repositionNow = true;
        // If every check returned false, the whole holiday panel is deactivated.
        gameObject.SetActiveEx(isShow);

        // Example: two hidden buttons of ItemHeight 80 and the rest shown give a return value of
        // 160.
        return totalOffHeight;
    }

    bool CheckCurEvent(out float offHeight)
    {
        // Before the guide end occurrence, this button is hidden and its height counts toward the
        // offset.
        if (!JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(NewbieGuideConst.GuideOccuryToEnd))
        {
            CurEventButton.DoHide();
            offHeight = CurEventButton.ItemHeight;
            return false;
        }

        // After the guide ends the button is always shown, even with no active event. In that case
        // it only shows a name, with no countdown.
        CurEventButton.DoShow();
        CurEventButton.SetEventName(JinxServiceFactory.SharedJinxServiceFactory().GetCurHuoDongRuKouService().HomeRuKouName());

        // Red point and end tips are reset first so stale state from an earlier refresh does not
        // persist when no event is active.
        CurEventButton.ShowRedPoint(false);
        CurEventButton.ShowEndTips(false);
        if (JinxServiceFactory.SharedJinxServiceFactory().GetCurHuoDongRuKouService().IsActiveEvent() && !(JinxServiceFactory.SharedJinxServiceFactory().GetCurHuoDongRuKouService().IsRealEnd()))
        {
            DateTime end = JinxServiceFactory.SharedJinxServiceFactory().GetCurHuoDongRuKouService().GetRuKouEndTime();
            // When the countdown reaches the end time, the end tips are shown instead of hiding
            // the button.
            CurEventButton.SetDaoJiShi(end, () => { CurEventButton.ShowEndTips(true);});
            bool showRedPoint = JinxServiceFactory.SharedJinxServiceFactory().GetCurHuoDongRuKouService().HaveRedPoint();
            CurEventButton.ShowRedPoint(showRedPoint);
        }
        offHeight = 0;
        return true;
    }

    bool CheckLastEvent(out float offHeight)
    {
        // Hidden up front, so every path that does not reach DoShow below leaves it hidden.
        LastEventButton.DoHide();
        if (!JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(NewbieGuideConst.GuideOccuryToEnd))
        {
            offHeight = LastEventButton.ItemHeight;
            return false;
        }
        LastEventButton.ShowEndTips(false);

        // The button is shown only for an active event that has not really ended. Otherwise it
        // contributes its full height.
        if (JinxServiceFactory.SharedJinxServiceFactory().GetLastHuoDongRuKouService().IsActiveEvent() && !JinxServiceFactory.SharedJinxServiceFactory().GetLastHuoDongRuKouService().IsRealEnd())
        {
            DateTime end = JinxServiceFactory.SharedJinxServiceFactory().GetLastHuoDongRuKouService().GetRuKouEndTime();
            LastEventButton.SetDaoJiShi(end, () => { LastEventButton.ShowEndTips(true); });
            bool showRedPoint = JinxServiceFactory.SharedJinxServiceFactory().GetLastHuoDongRuKouService().HaveRedPoint();
            LastEventButton.ShowRedPoint(showRedPoint);
            LastEventButton.SetEventName(JinxServiceFactory.SharedJinxServiceFactory().GetLastHuoDongRuKouService().HomeRuKouName());
            LastEventButton.DoShow();
            offHeight = 0;
            return true;
        }
        offHeight = LastEventButton.ItemHeight;
        return false;
    }

    bool CheckChunJieDuiHuanEvent(out float offHeight)
    {
        // Starts hidden; only an active, unfinished event shows it with a countdown and red point.
        ChunJieDuiHuanBtn.DoHide();
        if (!JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(NewbieGuideConst.GuideOccuryToEnd))
        {
            offHeight = ChunJieDuiHuanBtn.ItemHeight;
            return false;
        }
        ChunJieDuiHuanBtn.ShowEndTips(false);

        if (JinxServiceFactory.SharedJinxServiceFactory().GetElephontDataManager().IsActiveEvent() && !(JinxServiceFactory.SharedJinxServiceFactory().GetElephontDataManager().IsRealEnd()))
        {
            DateTime end = JinxServiceFactory.SharedJinxServiceFactory().GetElephontDataManager().GetEndTime();
            ChunJieDuiHuanBtn.SetDaoJiShi(end, () => { ChunJieDuiHuanBtn.ShowEndTips(true); });
            bool showRedPoint = JinxServiceFactory.SharedJinxServiceFactory().GetElephontDataManager().HaveRedPoint();
            ChunJieDuiHuanBtn.ShowRedPoint(showRedPoint);
            ChunJieDuiHuanBtn.DoShow();
            offHeight = 0;
            return true;
        }
        offHeight = ChunJieDuiHuanBtn.ItemHeight;
        return true;
    }

    bool CheckOldHolidaySale(out float offHeight)
    {
        // Hidden before the guide ends or once the special old sale is over.
        if (!JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(NewbieGuideConst.GuideOccuryToEnd) ||
            JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().SpecialOldSaleIsEnd())
        {
            offHeight = oldSaleRuKou.ItemHeight;
            oldSaleRuKou.DoHide();
            return false;
        }
        oldSaleRuKou.ShowEndTips(false);
        // Once the sale's countdown has started, the red point is off and the button hides itself
        // at the end time. Before that, only the red point is shown, with no countdown.
        if (JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().SpecialOldSaleIsStartDaoJiShi())
        {
            oldSaleRuKou.ShowRedPoint(false);
            DateTime end = JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().GetSpecialOldSaleEndTime();
            oldSaleRuKou.SetDaoJiShi(end, () => { oldSaleRuKou.DoHide(); });
        }
        else
        {
            oldSaleRuKou.ShowRedPoint(true);
        }
        oldSaleRuKou.RefreshRamdonBtn();
        oldSaleRuKou.DoShow();
        offHeight = 0;
        return true;
    }

    bool CheckChunJieSale(out float offHeight)
    {
        if (!JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().IsOpenChunJieSale()
            || ElmeTiaDSer.HuGanGiftNotStart
            || JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().GetChunJieSaleIsBuy())
        {
            offHeight = ChunJieSaleRuKou.ItemHeight;
            ChunJieSaleRuKou.DoHide();
            return false;
        }
        DateTime endTime = JinxServiceFactory.SharedJinxServiceFactory().GetHuoDongService().EndActiveTime(false).AddSeconds(1);
        long ticks = FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime());
        if (endTime.Ticks <= ticks)
        {
            offHeight = ChunJieSaleRuKou.ItemHeight;
            ChunJieSaleRuKou.DoHide();
            return false;
        }
        ChunJieSaleRuKou.ShowEndTips(false);
        ChunJieSaleRuKou.ShowRedPoint(JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().NeedShowChunJieSaleRedPoint());
        ChunJieSaleRuKou.DoShow();
        ChunJieSaleRuKou.SetDaoJiShi(endTime, () => { ChunJieSaleRuKou.DoHide(); });
        offHeight = 0;
        return true;
    }

    bool CheckChunJieWeaponSale(out float offHeight)
    {
        if (!JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().IsOpenChunJieSale()
            || ElmeTiaDSer.HuGanGiftNotStart
            || JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().GetChunJieWeaponSaleIsBuy())
        {
            offHeight = ChunJieWeaponSaleRuKou.ItemHeight;
            ChunJieWeaponSaleRuKou.DoHide();
            return false;
        }
        DateTime endTime = JinxServiceFactory.SharedJinxServiceFactory().GetHuoDongService().EndActiveTime(false).AddSeconds(1);
        long ticks = FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime());
        if (endTime.Ticks <= ticks)
        {
            offHeight = ChunJieWeaponSaleRuKou.ItemHeight;
            ChunJieWeaponSaleRuKou.DoHide();
            return false;
        }
        ChunJieWeaponSaleRuKou.ShowEndTips(false);
        ChunJieWeaponSaleRuKou.ShowRedPoint(JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().NeedShowChunJieWeaponSaleRedPoint());
        ChunJieWeaponSaleRuKou.DoShow();
        ChunJieWeaponSaleRuKou.SetDaoJiShi(endTime, () => { ChunJieWeaponSaleRuKou.DoHide(); });
        offHeight = 0;
        return true;
    }

    bool CheckWeaponSale(out float offHeight)
    {
        // The sale must be open and have buy times left. The check on the first item of
        // GetZuoLuoDatas runs only when both hold, and that list must then be non-empty.
        if (!WeaponOptionalSaleManager.ShareSingleTon.IsOpen() ||
            WeaponOptionalSaleManager.ShareSingleTon.GetLessBuyTimes() <= 0 ||
            WeaponOptionalSaleManager.ShareSingleTon.GetZuoLuoDatas()[0].IsOwnForSort)
        {
            offHeight = WeaponSaleRuKou.ItemHeight;
            WeaponSaleRuKou.DoHide();
            return false;
        }
        WeaponSaleRuKou.ShowEndTips(false);
        WeaponSaleRuKou.ShowRedPoint(false);
        // The countdown targets one second after the sale's end time and hides the button when it
        // finishes.
        DateTime endTime = WeaponOptionalSaleManager.ShareSingleTon.GetEndTime().AddSeconds(1);
        WeaponSaleRuKou.SetDaoJiShi(endTime, () => { WeaponSaleRuKou.DoHide(); });
        WeaponSaleRuKou.DoShow();
        offHeight = 0;
        return true;
    }

    bool CheckPlayerBackSign(out float offHeight)
    {
        //引流签到
        if (!UserReturnEventManager.ShareSingleTon.IsActiveSignEvent())
        {
            offHeight = PlayerBackRuKou.ItemHeight;
            PlayerBackRuKou.DoHide();
            return false;
        }
        PlayerBackRuKou.ShowEndTips(false);
        // Same pattern as the old sale: before the sign-in countdown starts only the red point
        // shows, and after it starts the countdown hides the button at the end.
        if (UserReturnEventManager.ShareSingleTon.IsStartSignEventDaoJiShi())
        {
            PlayerBackRuKou.ShowRedPoint(false);
            var endTime = UserReturnEventManager.ShareSingleTon.GetSignEndTime().AddSeconds(1);
            PlayerBackRuKou.SetDaoJiShi(endTime, () => { PlayerBackRuKou.DoHide();});
        }
        else
        {
            PlayerBackRuKou.ShowRedPoint(true);
        }
        PlayerBackRuKou.DoShow();
        offHeight = 0;
        return true;
    }

    bool CheckChunJieQianDao(out float offHeight)
    {
        //签到
        if (!ChunJieQianDaoService.ShareSingleTon.IsChunJieQianDao())
        {
            offHeight = ChunJieQianDaoRuKou.ItemHeight;
            ChunJieQianDaoRuKou.DoHide();
            return false;
        }
        ChunJieQianDaoRuKou.ShowEndTips(false);
        // The red point stays on until today's sign-in is done.
        ChunJieQianDaoRuKou.ShowRedPoint(!ChunJieQianDaoService.ShareSingleTon.TodayIsDone());
        var endTime = ChunJieQianDaoService.ShareSingleTon.ChunJieQianDaoEndTime().AddSeconds(1);
        ChunJieQianDaoRuKou.SetDaoJiShi(endTime, () => { ChunJieQianDaoRuKou.DoHide();});
        ChunJieQianDaoRuKou.DoShow();
        offHeight = 0;
        return true;
    }


    /// <summary>
    /// 检查装备签到入口按钮统一回调
    /// </summary>
    private bool CheckEquipSign(out float offHeight)
    {
        // With no button assigned, the check adds no height and does not count as shown.
        if (EquipSignRuKou == null)
        {
            offHeight = 0f;
            return false;
        }

        EquipQDManager manager = JinxServiceFactory.SharedJinxServiceFactory().GetEquipSignManager();
        // Hidden unless the feature is unlocked and available and not every day has been signed.
        if (!manager.IsUnlock() || !manager.IsEquipSignAvailable() || manager.IsSignedAllDay())
        {
            offHeight = EquipSignRuKou.ItemHeight;
            EquipSignRuKou.DoHide();
            return false;
        }

        EquipSignRuKou.ShowEndTips(false);
        // Without an entry countdown, any earlier countdown display is turned off explicitly.
        if (manager.ShouldShowEntryCountdown())
        {
            DateTime end = manager.GetParticipateEndTime().AddSeconds(1);
            EquipSignRuKou.SetDaoJiShi(end, () => { EquipSignRuKou.DoHide(); });
        }
        else
        {
            EquipSignRuKou.HideDaoJiShi();
        }

        EquipSignRuKou.ShowRedPoint(manager.ShouldShowEntryRedPoint());
        EquipSignRuKou.DoShow();
        offHeight = 0f;
        return true;
    }

    public void AddYZhou(float offset)
    {
        // Caching the first position makes offsets absolute rather than cumulative. Example:
        // original y 100, AddYZhou(50) gives 150, then AddYZhou(20) gives 120, not 170.
        if (original == null)
        {
            original = transform.localPosition;
        }
        var kk = original.Value;
        transform.localPosition = new Vector3(kk.x, kk.y + offset , kk.z);
    }
}
