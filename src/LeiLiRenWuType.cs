/*
 * Declares a seven-member counting mode and a three-member task category.
 */
using UnityEngine;

public enum LeiLiRenWuJiShuType
{
    Max,
    Total,
    AllMax,
    AllTotal,
    AllTimeOnece,
    ARoudLeiJi,
    ARoundMax,
}

public enum LeiLiRenWuType
{
    Daily,
    Normal,
    TiaoZhan,
}
