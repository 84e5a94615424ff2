/*
 * Shared enums for input kinds, directions, item grade and subscription period. ItemPinJie starts
 * at HuiSe = -1, so C is 0 and SSS is 5.
 */
using UnityEngine;

public enum InputType
{
    CLICK,
    SLICE,
    SHAKE,
    TILT,
    HOLD,
}

public enum InputTypeEnum
{
    Up,
    Left,
    Right,
    Down,
    None,


}

public enum ItemPinJie {  HuiSe = -1,C,B,A,S,SS,SSS }
public enum IosSubscriptionType
{
    month,
    week
}
