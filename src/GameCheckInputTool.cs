/*
 * Turns the first screen touch into at most one swipe direction per touch, polled by calling
 * GetUserInput. Its state lives in static fields shared by every caller: the last finger id,
 * whether a swipe is still armed, and where it began. A swipe fires once its length passes
 * minSwipeDist, either while moving or on release, and then disarms until a new touch begins.
 */
using UnityEngine;

public class GameCheckInputTool : MonoBehaviour
{
    public static bool isInContralTips = false;

    private static float ShouGanValue = 0.048f;

    /// <summary>
    /// The threshold in pixels scales with screen density, e.g. 0.048 × 320 dpi ≈ 15.4 pixels; when
    /// Screen.dpi reports 0 the threshold is 0, so any movement counts.
    /// </summary>
    public static float minSwipeDist
    {
        get
        {
            return ShouGanValue * Screen.dpi;
        }
    }
    /// <summary>
    /// This is an instance method that writes the static value, so it changes the threshold for
    /// every caller.
    /// </summary>
    public void SetShouGanValue(float value)
    {
        ShouGanValue = value;
    }

    public static InputTypeEnum GetUserInput()
    {
        InputTypeEnum res = InputTypeEnum.None;

        if (Input.touchCount > 0)
        {
            Touch t = Input.GetTouch(0);

            // A finger id that differs from the last one seen counts as a new touch, and isBefore
            // becomes false; since CurfingerId starts at 0, a first touch with id 0 counts as
            // already tracked.
            bool isBefore = true;
            if (CurfingerId != t.fingerId)
            {
                CurfingerId = t.fingerId;
                isBefore = false;
            }

            bool needCheckDirection = false;
            switch (t.phase)
            {
                case TouchPhase.Began:
                    isSwipe = true;
                    fingerStartPos = t.position;
                    break;

                case TouchPhase.Canceled:
                    isSwipe = false;
                    break;

                case TouchPhase.Moved:

                    // A Moved event from a newly seen finger only records its start and arms the
                    // swipe; no direction is checked this frame.
                    if (isBefore == false)
                    {
                        fingerStartPos = t.position;
                        isSwipe = true;
                        break;
                    }

                    float dst1 = (t.position - fingerStartPos).magnitude;
                    // Only movement past the threshold asks for a check, so small jitter does not
                    // use up the armed swipe.
                    if (isSwipe && dst1 > minSwipeDist)//滑动
                    {
                        needCheckDirection = true;
                    }
                    break;

                case TouchPhase.Ended:
                    // A release always asks for a check; a short release fails the distance test
                    // below but still disarms.
                    needCheckDirection = true;
                    break;

                default:
                    break;
            }

            // Requiring isBefore means an Ended event from a newly seen finger id yields nothing.
            if (needCheckDirection && isSwipe && isBefore)
            {
                isSwipe = false;
                float dst = (t.position - fingerStartPos).magnitude;

                if (dst > minSwipeDist)
                {
                    Vector2 pos = t.position - fingerStartPos;
                    // Ties go to horizontal; e.g. a delta of (-30, 20) gives Left and a delta of
                    // (10, -40) gives Down.
                    if (Mathf.Abs(pos.y) <= Mathf.Abs(pos.x))
                    {
                        res = pos.x < 0 ? InputTypeEnum.Left : InputTypeEnum.Right;
                    }
                    else
                    {
                        res = pos.y > 0 ? InputTypeEnum.Up : InputTypeEnum.Down;
                    }
                }
            }
        }
        return res;
    }

    static int CurfingerId = 0;

    static bool isSwipe;
    //开始接触的坐标存储
    static Vector2 fingerStartPos;

}
