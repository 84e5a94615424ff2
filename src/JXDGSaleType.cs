/*
 * Four sale kinds: ShuXingBi is pinned at 0, and the rest follow as 1 to 3.
 */
using UnityEngine;

public enum JXDGSaleType
{
    ShuXingBi =0,
    DuiHuan,
    Daily,
    Limit,
}
