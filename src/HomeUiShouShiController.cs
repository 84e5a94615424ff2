/*
 * Lets touch gestures show or hide the home UI, reporting each change through a callback supplied
 * by InitHomeUiShouShiController. Update checks gestures only after SetCanCheck(true). A double
 * tap with one finger shows the UI. With two or more fingers, the distance between the first two
 * touches is compared with its value when either finger began. A change of more than 200 units
 * fires once and then waits for a new touch to begin. OnClickHideOrShowHomeUi toggles the same
 * state from a button.
 */
using System;
using UnityEngine;

public class HomeUiShouShiController : MonoBehaviour
{
    /// <summary>
    /// The distance change must exceed this by at least 0.01 before a pinch counts.
    /// </summary>
    private const float TouchHideOrShowHomeUiDistance = 200f;
    /// <summary>
    /// The last state that was reported. It starts as shown.
    /// </summary>
    private bool mIsShowHomeUi = true;
    private bool mCanCheckShouShi;
    private Touch beganTouch1;
    private Touch beganTouch2;
    private Action<bool, Action> mHideOrShowHomeUi;
    private bool IsCachedBeganTouch;

    private bool NeedStopCheckWaitNext;

    private bool mIsOpenedTwoFingerHideUi => ElmeTiaDSer.IsUnlockShouShiHideUi();


    public void InitHomeUiShouShiController(Action<bool, Action> hideOrShowHomeUi)
    {
        mHideOrShowHomeUi = hideOrShowHomeUi;
    }

    public void SetCanCheck(bool canCheck)
    {
        mCanCheckShouShi = canCheck;
    }

    /// <summary>
    /// Does nothing when the requested state is already current, so the callback fires only on real
    /// changes.
    /// </summary>
    private void ShouShiHideOrShowHomeUi(bool show, Action callback)
    {
        if (mIsShowHomeUi == show) return;

        mIsShowHomeUi = show;

        mHideOrShowHomeUi?.Invoke(show, callback);
    }

    /// <summary>
    /// Returns the state after toggling. In the shown code the callback passed to the UI always
    /// receives a null continuation.
    /// </summary>
    public bool OnClickHideOrShowHomeUi()
    {
        ShouShiHideOrShowHomeUi(!mIsShowHomeUi, null);

        return mIsShowHomeUi;
    }


    private void Update()
    {
        if (!mCanCheckShouShi)
            return;

        TwoFingerHideUi();
    }

    private void TwoFingerHideUi()
    {
        // A double tap is only detected in the Began phase, so it fires once per tap and not on
        // every frame the finger stays down.
        if (Input.touchCount == 1)
            if (Input.GetTouch(0).phase == TouchPhase.Began)
                if (Input.GetTouch(0).tapCount == 2)
                {
                    ShouShiHideOrShowHomeUi(true, null);
                    return;
                }

        if (Input.touchCount >= 2)
            CheckTouchHideOrShowHomeUi();
    }

    private void CheckTouchHideOrShowHomeUi()
    {
        var nowTouch1 = Input.GetTouch(0);
        var nowTouch2 = Input.GetTouch(1);

        // When either of the first two fingers has just begun, a new baseline is stored and the
        // next gesture is armed. Comparison starts from the following frame.
        if (nowTouch2.phase == TouchPhase.Began || nowTouch1.phase == TouchPhase.Began)
        {
            beganTouch2 = nowTouch2;
            beganTouch1 = nowTouch1;
            NeedStopCheckWaitNext = false;
            return;
        }

        // Set after a gesture fires. It blocks further triggers until a finger lands again.
        if (NeedStopCheckWaitNext)
            return;

        CheckShouShiHideOrShowHomeUi(nowTouch1, nowTouch2);
    }

    private void CheckShouShiHideOrShowHomeUi(Touch nowTouch1, Touch nowTouch2)
    {
        // Despite their names, the first value is the baseline finger distance and the second is
        // how much that distance has changed. For example, a baseline of 500 that drops to 250
        // gives −250. The check |−250| − 200 = 50 passes, and because the value is negative the UI
        // is shown. Spreading the fingers to 800 gives +300, which hides it.
        var beganTouch1PosMagnitude = Vector2.Distance(beganTouch1.position, beganTouch2.position);
        var nowTouch1PosMagnitude = Vector2.Distance(nowTouch1.position, nowTouch2.position) - beganTouch1PosMagnitude;
        if (Math.Abs(nowTouch1PosMagnitude) - TouchHideOrShowHomeUiDistance >= 0.01f)
        {
            NeedStopCheckWaitNext = true;
            IsCachedBeganTouch = false;
            ShouShiHideOrShowHomeUi(nowTouch1PosMagnitude < 0, null);
        }
    }
}
