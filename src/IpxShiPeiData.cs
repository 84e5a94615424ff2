/*
 * One Transform to shift, plus whether it takes only half of each shift.
 */
using System;
using UnityEngine;

[Serializable]
public class IpxShiPeiData {
    public Transform ShiPeiZhuJian;
    public bool HalfShiPeiCanShu;
    
}
