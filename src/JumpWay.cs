/*
 * Names the jump destinations, with values assigned implicitly from 0 in declaration order, so
 * None is the enum's default and inserting a member shifts every later value.
 */
using UnityEngine;

public enum JumpWay
{
    None,

    NurseShop,

    JokerShop,

    DuiHuanEvent,

    SuperBox,

    Levelmode,

    HolidayShop,

    HolidaySign,

    SingleRecharge,

    Recharge,

    FreeQianDao,

    HolidayEvent,

    HolidayEventLast,

    BagShop,

    HuiZhang,

    Battle,

    ShanZhi,

    ZuoLuo,

    LuFei,
    DianQuanShop,

    HeiDong,

    ElephontEvent,

    /// <summary>累力任务：不跳转，弹出获取途径说明</summary>
    GetFuLi,
}
