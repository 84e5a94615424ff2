/*
 * Implements IHeiDongYuLanConfig for an entry identified by WeaponId. It holds a name, BgmName
 * with BgmVo, an optional show window, PinJie and IsUp. It has none of the role data, ZiTaiId or
 * audio fields of HeiDongShanZhiYuLanConfig.
 */
using System;
using Newtonsoft.Json;
public class HeiDongZuoLuoYuLanConfig :IHeiDongYuLanConfig
{
    public int WeaponId;

    public string YuLanName
    {
        get;
        set;
    }

    public string BgmName
    {
        get;
        set;
    }

    public float BgmVo
    {
        get;
        set;
    }

    public DateTime? StartShowTime
    {
        get;
        set;
    }

    public DateTime? EndShowTime
    {
        get;
        set;
    }

    public ItemPinJie PinJie
    {
        get;
        set;
    }

    public bool IsUp
    {
        get;
        set;
    }
}
