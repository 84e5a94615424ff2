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
}
