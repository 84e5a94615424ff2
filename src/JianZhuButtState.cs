/*
 * Four button states valued implicitly, from Max = 0 through CompelteLvUp = 3.
 */
using UnityEngine;

public enum JianZhuButtState
{
    Max,
    LevelUping,
    CanLevelUp,
    CompelteLvUp
}
