/*
 * Settable entry data: an ItemPinJie grade, a name, a BGM name with a float volume, an IsUp flag,
 * and nullable start and end show times.
 */
using System;
using UnityEngine;

public interface IHeiDongYuLanConfig
{
    ItemPinJie PinJie { get; set; }
    string YuLanName { get; set; }
    string BgmName { get; set; }
    float BgmVo { get; set; }
    bool IsUp { get; set; }
    DateTime? StartShowTime { get; set; }
    DateTime? EndShowTime { get; set; }
}
