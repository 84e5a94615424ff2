/*
 * Extends ShanZhiRoleInfoData and implements IHeiDongYuLanConfig through plain auto-properties: a
 * ZiTaiId, a name, audio and background music names with the float values AudioVo and BgmVo, an
 * optional show window, a PinJie grade and an IsUp flag.
 */
using System;
using Newtonsoft.Json;
public class HeiDongShanZhiYuLanConfig : ShanZhiRoleInfoData, IHeiDongYuLanConfig
{
    public string ZiTaiId
    {
        get;
        set;
    }

    public string YuLanName
    {
        get;
        set;
    }

    public string AudioName
    {
        get;
        set;
    }

    public float AudioVo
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
