/*
 * Four kinds valued implicitly, from Battle = 0 up to Pool = 3.
 */
using UnityEngine;

public enum JianZhuType
{
    Battle,
    ShengChan,
    JianZhuDianChang,
    Pool
}
