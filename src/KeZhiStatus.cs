/*
 * None is 0, so unset fields of this type read as None.
 */
using UnityEngine;

public enum KeZhiStatus
{
    None,
    KeZhi,
    BeiKeZhi
}
