/*
 * Checks whether a JumpWay target can be opened and, if so, hands the caller a callback that posts
 * the matching notification. Each case sets three values: the notification name, whether the
 * target is unlocked and whether it has already finished. It then either shows one popup or calls
 * onJump with a closure that does the posting. This lets the caller decide when the notification
 * goes out. The method returns false only for None; every other value returns true, even when a
 * popup is shown instead of a jump.
 */
using System.Collections;
using UnityEngine;

public static class StructExtension
{
    public static bool TryJump(this JumpWay way, Component aSender, System.Action<System.Action> onJump, Hashtable hashTable)
    {
        if (way == JumpWay.None) return false;
        // Defaults to unlocked, so cases that set no check, such as Recharge or BagShop, always
        // pass the lock test.
        bool hasUnlock = true;
        bool isFinish = false;
        // Stays empty for any JumpWay without a case, which later shows the locked popup.
        string noti = "";
        switch (way)
        {
            case JumpWay.NurseShop:
                hasUnlock = JinxServiceFactory.SharedJinxServiceFactory().GetNurseShopDataService().GetIsUnlockHuShiEvent();
                noti = JinXNotificationConstant.JINX_HOME_SHOW_NURSE_SHOP;
                break;
            case JumpWay.JokerShop:
                hasUnlock = ElmeTiaDSer.isUnlockYRShopHuodong();
                noti = JinXNotificationConstant.JINX_HOME_SHOW_YUREN_SHOP;
                break;
            case JumpWay.SuperBox:
                hasUnlock = ElmeTiaDSer.isUnlockSuperBox;
                noti = JinXNotificationConstant.JINX_HOME_SHOW_SUPERBOX;
                break;
            case JumpWay.Levelmode:
                hasUnlock = GameLevelModeStatisticsServiceImpl.SharedGameStatisticsService().isUnlockDarkMode();
                noti = JinXNotificationConstant.JINX_HOME_TO_LEVELMODE;
                break;
            case JumpWay.HolidayEvent:
                // The current event counts as finished when it can neither be activated nor is
                // active; otherwise IsRealEnd decides. The false argument selects the current
                // event, and the true in the next case selects the last one.
                if (!JinxServiceFactory.SharedJinxServiceFactory().GetHuoDongService().CanActiveEvent(false) && !JinxServiceFactory.SharedJinxServiceFactory().GetHuoDongService().IsActiveEvent(false))
                {
                    isFinish = true;
                }
                else
                {
                    isFinish = JinxServiceFactory.SharedJinxServiceFactory().GetHuoDongService().IsRealEnd(false);
                }
                // Unlocked requires IsUnlock and also that the event is not in its not-yet-started
                // state.
                hasUnlock = JinxServiceFactory.SharedJinxServiceFactory().GetHuoDongService().IsUnlock(false) && !JinxServiceFactory.SharedJinxServiceFactory().GetHuoDongService().IsNotStartActiveEvent(false);
                noti = JinXNotificationConstant.RealShowCurHuoDong;
                break;
            case JumpWay.HolidayEventLast:
                // Same checks as HolidayEvent with true passed, which selects the last event and
                // its own notification.
                if (!JinxServiceFactory.SharedJinxServiceFactory().GetHuoDongService().CanActiveEvent(true) && !JinxServiceFactory.SharedJinxServiceFactory().GetHuoDongService().IsActiveEvent(true))
                {
                    isFinish = true;
                }
                else
                {
                    isFinish = JinxServiceFactory.SharedJinxServiceFactory().GetHuoDongService().IsRealEnd(true);
                }
                hasUnlock = JinxServiceFactory.SharedJinxServiceFactory().GetHuoDongService().IsUnlock(true) && !JinxServiceFactory.SharedJinxServiceFactory().GetHuoDongService().IsNotStartActiveEvent(true);
                noti = JinXNotificationConstant.RealShowLastHuoDong;
                break;
            case JumpWay.HolidaySign:
                // Holiday sign-in is finished when everything has ended, and unlocked only when it
                // is unlocked and everything has started.
                isFinish = JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySignDataService().GetIsAllEnd();
                hasUnlock = JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySignDataService().IsUnlock() && JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySignDataService().GetIsAllStart();
                noti = JinXNotificationConstant.JINX_HOME_SHOW_HUODONGSIGN;
                break;
            case JumpWay.Recharge:
                noti = JinXNotificationConstant.JINX_HOME_SHOW_RECHARGE;
                break;
            case JumpWay.FreeQianDao:
                // Finished unless the event value, passed through FaLaoHuHang.JieFaLaoZi, equals
                // the literal key; the lock check keeps its default, so only this result can block
                // the jump.
                isFinish = (FaLaoHuHang.JieFaLaoZi(JinxServiceFactory.SharedJinxServiceFactory().GetLuckyNumberHDDataManager().GetIsActiveEvent()) != "LuckyNumber2023");
                noti = JinXNotificationConstant.JINX_HOME_SHOW_FREEQIANDAO;
                break;
            case JumpWay.BagShop:
                noti = JinXNotificationConstant.HOME_TO_MARKET_BAGSALE;
                break;
            case JumpWay.HuiZhang:
                noti = JinXNotificationConstant.HOME_TO_HUIZHANG;
                break;
            case JumpWay.Battle:
                noti = JinXNotificationConstant.JINX_CHOOSEGAME_BTH;
                break;
            case JumpWay.ShanZhi:
                noti = JinXNotificationConstant.ShowNewZBToEquipment;
                break;
            case JumpWay.ZuoLuo:
                noti = JinXNotificationConstant.ShowNewZBToWeapon;
                break;
            case JumpWay.LuFei:
                noti = JinXNotificationConstant.ShowNewZBToRole;
                break;
            case JumpWay.DianQuanShop:
                noti = JinXNotificationConstant.HOME_TO_MARKET_DIANQUAN;
                break;
            case JumpWay.HeiDong:
                hasUnlock = ElmeTiaDSer.isUnlockRole();
                noti = JinXNotificationConstant.ShowHeiDongShop;
                break;
            case JumpWay.ElephontEvent:
                // Follows the same finished and unlocked rules as the holiday event, using the
                // elephant event data manager with no argument.
                if (!JinxServiceFactory.SharedJinxServiceFactory().GetElephontDataManager().CanActiveEvent() && !JinxServiceFactory.SharedJinxServiceFactory().GetElephontDataManager().IsActiveEvent())
                {
                    isFinish = true;
                }
                else
                {
                    isFinish = JinxServiceFactory.SharedJinxServiceFactory().GetElephontDataManager().IsRealEnd();
                }
                hasUnlock = JinxServiceFactory.SharedJinxServiceFactory().GetElephontDataManager().IsUnlock() && !JinxServiceFactory.SharedJinxServiceFactory().GetElephontDataManager().IsNotStartActiveEvent();
                noti = JinXNotificationConstant.OpenElephontEvent;
                break;
        }
        // The order of checks matters: a missing notification comes first, then finished, then
        // locked. A target that is both finished and locked shows the closed message.
        if (string.IsNullOrEmpty(noti))
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("HuoDongLocked");
        }
        else if (isFinish)
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("WeaponUnlock_WeaponButton_HolidayEventClosed");
        }
        else if (!hasUnlock)
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("HuoDongLocked");
        }
        else
        {
            // Nothing is posted here; the closure captures aSender, noti and hashTable and posts
            // only when onJump calls it. A null onJump means no notification at all.
            onJump?.Invoke(() =>
            {
                // A null table chooses the overload with no payload instead of passing null on.
                if (hashTable != null)
                {
                    NotificationCenter.DefaultCenter.PostNotification(aSender, noti, hashTable);
                }
                else
                {
                    NotificationCenter.DefaultCenter.PostNotification(aSender, noti);
                }
            });
        }

        // Also reached after a popup, so true means the way was handled, not that a jump happened.
        return true;
    }
}
