/*
 * Four tiers valued implicitly, from LV = 0 up to RainBow = 3.
 */
using UnityEngine;

public enum JianZhuPinJie
{
    LV,
    Zi,
    Cheng,
    RainBow
}
