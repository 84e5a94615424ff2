/*
 * Wraps DOTween.To into extension helpers that animate a Transform's local or world position,
 * local scale, local rotation or local Euler angles, eased by either an Ease or an AnimationCurve.
 * The Tween* wrappers on GameObject and Transform mostly forward to the DoTween* methods with the
 * timescale flag false, so those tweens follow Time.timeScale. Each DoTween* method first writes
 * startValue to the Transform when one is given. It then builds a tween whose getter and setter
 * act on the live property, sets the ease and update mode, and returns the tween for the caller to
 * chain or keep.
 */
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using DG.Tweening.Core;


/// <summary>  
/// 不希望作为类的成员出现的Transform类的公共方法我们可以将它声明为扩展方法，即使它们属于不同的程序集，只要加了static 引用相应的命名空间就可以用了。  (区分于isMemberMethod)
/// </summary>  
public static class DoTweenTool
{
    //ShortCutExtensions  短 方法
    //ShortCutExtensions43 短 方法
    //ShortCutExtensions46  短 方法
    //ShortCutExtensionsPro 长 方法

    // 我的坐标 我的缩放
    public static Tweener TweenLocalPositon(this GameObject DuiXiang, Vector3? startValue, Vector3 EndValue, float Times, AnimationCurve DoTweenType) => DoTweenTool.DoTweenLocalPositon(DuiXiang.transform, startValue, EndValue, Times, DoTweenType, false);
    /// <summary>
    /// Forwards to the Transform overload with the timescale flag false, so the tween slows and
    /// pauses with Time.timeScale.
    /// </summary>
    public static Tweener TweenLocalPositon(this GameObject DuiXiang, Vector3? startValue, Vector3 EndValue, float Times, Ease DoTweenType = Ease.Linear) => DoTweenTool.DoTweenLocalPositon(DuiXiang.transform, startValue, EndValue, Times, DoTweenType, false);

    /// <summary>
    /// Same forwarding; a null startValue starts from the current local scale.
    /// </summary>
    public static Tweener TweenLocalScale(this GameObject DuiXiang, Vector3? startValue, Vector3 EndValue, float Times, Ease DoTweenType = Ease.Linear) => DoTweenTool.DoTweenLocalScale(DuiXiang.transform, startValue, EndValue, Times, DoTweenType, false);
    public static Tweener TweenLocalScale(this GameObject DuiXiang, Vector3? startValue, Vector3 EndValue, float Times, AnimationCurve DoTweenType) => DoTweenTool.DoTweenLocalScale(DuiXiang.transform, startValue, EndValue, Times, DoTweenType, false);

    /// <summary>
    /// EndValue is in Euler degrees while startValue is a Quaternion, which is applied before the
    /// tween is built.
    /// </summary>
    public static Tweener TweenLocalRotation(this GameObject DuiXiang, Quaternion? startValue, Vector3 EndValue, float Times, Ease DoTweenType = Ease.Linear) => DoTweenTool.DoTweenLocalRotation(DuiXiang.transform, startValue, EndValue, Times, DoTweenType, false);
    public static Tweener TweenLocalRotation(this GameObject DuiXiang, Quaternion? startValue, Vector3 EndValue, float Times, AnimationCurve DoTweenType) => DoTweenTool.DoTweenLocalRotation(DuiXiang.transform, startValue, EndValue, Times, DoTweenType, false);




    #region 方法 TweenLocalPositon
    /// <summary>
    /// Transform forms of the same wrappers, also running on scaled time.
    /// </summary>
    public static Tweener TweenLocalPositon(this Transform DuiXiang, Vector3? startValue, Vector3 EndValue, float Times, AnimationCurve DoTweenType) => DoTweenTool.DoTweenLocalPositon(DuiXiang, startValue, EndValue, Times, DoTweenType, false);
    public static Tweener TweenLocalPositon(this Transform DuiXiang, Vector3? startValue, Vector3 EndValue, float Times, Ease DoTweenType = Ease.Linear) => DoTweenTool.DoTweenLocalPositon(DuiXiang, startValue, EndValue, Times, DoTweenType, false);
    /// <summary>
    /// Moves the world position, not the local one, so the object ends at EndValue in world space
    /// even if its parent moves during the tween.
    /// </summary>
    public static Tweener TweenPositon(this Transform DuiXiang, Vector3? startValue, Vector3 EndValue, float Times, Ease DoTweenType = Ease.Linear) => DoTweenTool.DoTweenPositon(DuiXiang, startValue, EndValue, Times, DoTweenType, false);
    #endregion

    #region 方法 TweenScale
    /// <summary>
    /// Ease defaults to Linear when omitted; passing a curve selects the AnimationCurve overload.
    /// </summary>
    public static Tweener TweenLocalScale(this Transform DuiXiang, Vector3? startValue, Vector3 EndValue, float Times, Ease DoTweenType = Ease.Linear) => DoTweenTool.DoTweenLocalScale(DuiXiang, startValue, EndValue, Times, DoTweenType, false);
    public static Tweener TweenLocalScale(this Transform DuiXiang, Vector3? startValue, Vector3 EndValue, float Times, AnimationCurve DoTweenType) => DoTweenTool.DoTweenLocalScale(DuiXiang, startValue, EndValue, Times, DoTweenType, false);
    #endregion

    #region 方法 TweenLocalRotation
    /// <summary>
    /// The rotation wrappers forward to DoTweenLocalRotation, which tweens localRotation toward the
    /// given Euler end.
    /// </summary>
    public static Tweener TweenLocalRotation(this Transform DuiXiang, Quaternion? startValue, Vector3 EndValue, float Times, Ease DoTweenType = Ease.Linear) => DoTweenTool.DoTweenLocalRotation(DuiXiang, startValue, EndValue, Times, DoTweenType, false);
    public static Tweener TweenLocalRotation(this Transform DuiXiang, Quaternion? startValue, Vector3 EndValue, float Times, AnimationCurve DoTweenType) => DoTweenTool.DoTweenLocalRotation(DuiXiang, startValue, EndValue, Times, DoTweenType, false);
    #endregion

    #region 方法 TweenLocalEulerAngles
    /// <summary>
    /// Unlike the other wrappers, this one builds its own tween and sets no update mode, so
    /// DOTween's default update settings apply.
    /// </summary>
    public static Tweener TweenLocalEulerAngles(this Transform DuiXiang, Vector3? startValue, Vector3 EndValue, float Times, AnimationCurve DoTweenType)
    {
        // The start is written at once, so the object jumps there before the tween begins playing.
        if (startValue != null)
            DuiXiang.localEulerAngles = startValue.Value;

        // Each axis is interpolated as a plain number, and Unity reports localEulerAngles in the
        // range 0 to 360, so going from 350 to 10 turns 340 degrees backwards rather than 20
        // forwards.
        return DOTween.To(() => DuiXiang.localEulerAngles, x => DuiXiang.localEulerAngles = x, EndValue, Times).SetEase(DoTweenType);
    }
    #endregion

    /// <summary>
    /// 平移、缩放、旋转、动画比较
    /// </summary>
    /// <param name="startValue"></param>
    /// <param name="EndValue"></param>
    public static Tweener TweenLocalMoveX(this Transform DuiXiang, float startValue, float endValue, float Times, AnimationCurve DoTweenType)
    {
        // Y and Z are read once here; the tween rewrites the whole vector each frame, so any other
        // change to Y or Z during the tween is overwritten.
        var temp = DuiXiang.localPosition;
        // Example: from (5,2,0), TweenLocalMoveX with start 0 and end 10 snaps to (0,2,0) and ends
        // at (10,2,0).
        return DoTweenTool.TweenLocalPositon(DuiXiang, new Vector3(startValue, temp.y, temp.z), new Vector3(endValue, temp.y, temp.z), Times, DoTweenType);
    }
    public static Tweener TweenLocalMoveY(this Transform DuiXiang, float startValue, float endValue, float Times, AnimationCurve DoTweenType)
    {
        var temp = DuiXiang.localPosition;
        // Same as the X form with the axes swapped: X and Z stay frozen at their values when the
        // method is called.
        return DoTweenTool.TweenLocalPositon(DuiXiang, new Vector3(temp.x, startValue, temp.z), new Vector3(temp.x, endValue, temp.z), Times, DoTweenType);
    }

    /// <summary>
    /// 我的坐标
    /// </summary>
    /// <param name="DuiXiang"></param>
    /// <param name="startValue"></param>
    /// <param name="EndValue"></param>
    /// <param name="Times"></param>
    /// <param name="DoTweenType"></param>
    /// <param name="No_TimeScale">是否受TimeScale影响</param>
    /// <returns></returns>
    public static Tweener DoTweenPositon(Transform DuiXiang, Vector3? startValue, Vector3 EndValue, float Times, Ease DoTweenType = Ease.Linear, bool No_TimeScale = false)
    {
        // A given start is written before the tween exists, even if the tween is delayed
        // afterwards.
        if (startValue != null)
            DuiXiang.position = startValue.Value;

        // The getter reads the live position when the tween starts, so a null start begins
        // wherever the object is at that moment; SetUpdate(true) ignores Time.timeScale.
        return DOTween.To(() => DuiXiang.position, x => DuiXiang.position = x, EndValue, Times).SetEase(DoTweenType).SetUpdate(No_TimeScale);
    }

    /// <summary>
    /// 我的坐标
    /// </summary>
    /// <param name="DuiXiang"></param>
    /// <param name="startValue"></param>
    /// <param name="EndValue"></param>
    /// <param name="Times"></param>
    /// <param name="DoTweenType"></param>
    /// <param name="No_TimeScale">是否受TimeScale影响</param>
    /// <returns></returns>
    public static Tweener DoTweenLocalPositon(Transform DuiXiang, Vector3? startValue, Vector3 EndValue, float Times, AnimationCurve DoTweenType, bool No_TimeScale = false)
    {
        // Curve overload: the curve's X span is stretched over Times, and its Y gives progress,
        // with 0 at the start value and 1 at EndValue.
        if (startValue != null)
            DuiXiang.localPosition = startValue.Value;

        // With No_TimeScale set to true, the tween keeps running while the game is paused by a
        // zero timeScale.
        return DOTween.To(() => DuiXiang.localPosition, x => DuiXiang.localPosition = x, EndValue, Times).SetEase(DoTweenType).SetUpdate(No_TimeScale);
    }
    /// <summary>
    /// 移动X
    /// </summary>
    /// <param name="DuiXiang"></param>
    /// <param name="startValue"></param>
    /// <param name="endValue"></param>
    /// <param name="Times"></param>
    /// <param name="DoTweenType"></param>
    /// <param name="No_TimeScale">是否受TimeScale影响</param>
    /// <returns></returns>
    public static Tweener DoTweenLocalMoveX(this Transform DuiXiang, float startValue, float endValue, float Times, AnimationCurve DoTweenType, bool No_TimeScale = false)
    {
        // Extension form of the X move that also passes the timescale flag through.
        var temp = DuiXiang.localPosition;
        // Example: from localPosition (1,4,2), DoTweenLocalMoveX with -3 and 3 snaps to (-3,4,2),
        // then slides to (3,4,2).
        return DoTweenLocalPositon(DuiXiang, new Vector3(startValue, temp.y, temp.z), new Vector3(endValue, temp.y, temp.z), Times, DoTweenType, No_TimeScale);
    }
    /// <summary>
    /// 移动Y
    /// </summary>
    /// <param name="DuiXiang"></param>
    /// <param name="startValue"></param>
    /// <param name="endValue"></param>
    /// <param name="Times"></param>
    /// <param name="DoTweenType"></param>
    /// <param name="No_TimeScale">是否受TimeScale影响</param>
    /// <returns></returns>
    public static Tweener DoTweenLocalMoveY(this Transform DuiXiang, float startValue, float endValue, float Times, AnimationCurve DoTweenType, bool No_TimeScale = false)
    {
        var temp = DuiXiang.localPosition;
        // Y is tweened from startValue to endValue, with X and Z held at their values at call
        // time.
        return DoTweenLocalPositon(DuiXiang, new Vector3(temp.x, startValue, temp.z), new Vector3(temp.x, endValue, temp.z), Times, DoTweenType, No_TimeScale);
    }


    /// <summary>
    /// 我的坐标
    /// </summary>
    /// <param name="DuiXiang"></param>
    /// <param name="startValue"></param>
    /// <param name="EndValue"></param>
    /// <param name="Times"></param>
    /// <param name="DoTweenType"></param>
    /// <param name="No_TimeScale">是否受TimeScale影响</param>
    /// <returns></returns>
    public static Tweener DoTweenLocalPositon(Transform DuiXiang, Vector3? startValue, Vector3 EndValue, float Times, Ease DoTweenType = Ease.Linear, bool No_TimeScale = false)
    {
        // Ease overload of the local move; Ease.Linear is used when none is given.
        if (startValue != null)
            DuiXiang.localPosition = startValue.Value;

        // The returned Tweener can be chained or killed by the caller; nothing here keeps a
        // reference to it.
        return DOTween.To(() => DuiXiang.localPosition, x => DuiXiang.localPosition = x, EndValue, Times).SetEase(DoTweenType).SetUpdate(No_TimeScale);
    }

    /// <summary>
    /// 本地缩放
    /// </summary>
    /// <param name="DuiXiang"></param>
    /// <param name="startValue"></param>
    /// <param name="EndValue"></param>
    /// <param name="Times"></param>
    /// <param name="DoTweenType"></param>
    /// <param name="No_TimeScale">是否受TimeScale影响</param>
    /// <returns></returns>
    public static Tweener DoTweenLocalScale(this Transform DuiXiang, Vector3? startValue, Vector3 EndValue, float Times, Ease DoTweenType = Ease.Linear, bool No_TimeScale = false)
    {
        // Local scale is tweened as a whole vector, so a uniform scale needs equal components in
        // EndValue.
        if (startValue != null)
            DuiXiang.localScale = startValue.Value;

        // Example: with start (1,1,1), end (2,2,2), Ease.Linear and Times 0.5, the scale is
        // (1.5,1.5,1.5) at 0.25 seconds.
        return DOTween.To(() => DuiXiang.localScale, x => DuiXiang.localScale = x, EndValue, Times).SetEase(DoTweenType).SetUpdate(No_TimeScale);
    }

    /// <summary>
    /// 本地缩放
    /// </summary>
    /// <param name="DuiXiang"></param>
    /// <param name="startValue"></param>
    /// <param name="EndValue"></param>
    /// <param name="Times"></param>
    /// <param name="DoTweenType"></param>
    /// <param name="No_TimeScale">是否受TimeScale影响</param>
    /// <returns></returns>
    public static Tweener DoTweenLocalScale(Transform DuiXiang, Vector3? startValue, Vector3 EndValue, float Times, AnimationCurve DoTweenType, bool No_TimeScale = false)
    {
        // Curve overload of the scale tween; a curve that goes above 1 pushes the scale past
        // EndValue.
        if (startValue != null)
            DuiXiang.localScale = startValue.Value;

        return DOTween.To(() => DuiXiang.localScale, x => DuiXiang.localScale = x, EndValue, Times).SetEase(DoTweenType).SetUpdate(No_TimeScale);
    }

    /// <summary>
    /// 我的角度
    /// </summary>
    /// <param name="DuiXiang"></param>
    /// <param name="startValue"></param>
    /// <param name="EndValue"></param>
    /// <param name="Times"></param>
    /// <param name="DoTweenType"></param>
    /// <param name="No_TimeScale">是否受TimeScale影响</param>
    /// <returns></returns>
    public static Tweener DoTweenLocalRotation(Transform DuiXiang, Quaternion? startValue, Vector3 EndValue, float Times, Ease DoTweenType = Ease.Linear, bool No_TimeScale = false)
    {
        // The start Quaternion is set at once; the end is given in Euler degrees and converted by
        // DOTween's quaternion plugin.
        if (startValue != null)
            DuiXiang.localRotation = startValue.Value;

        // Returns the generic Tweener, so quaternion-specific options such as rotate mode are left
        // at their defaults.
        return DOTween.To(() => DuiXiang.localRotation, x => DuiXiang.localRotation = x, EndValue, Times).SetEase(DoTweenType).SetUpdate(No_TimeScale);
    }
    /// <summary>
    /// 我的角度
    /// </summary>
    /// <param name="DuiXiang"></param>
    /// <param name="startValue"></param>
    /// <param name="EndValue"></param>
    /// <param name="Times"></param>
    /// <param name="DoTweenType"></param>
    /// <param name="No_TimeScale">是否受TimeScale影响</param>
    /// <returns></returns>
    public static Tweener DoTweenLocalRotation(Transform DuiXiang, Quaternion? startValue, Vector3 EndValue, float Times, AnimationCurve DoTweenType, bool No_TimeScale = false)
    {
        if (startValue != null)
            DuiXiang.localRotation = startValue.Value;

        // The same quaternion tween, driven by the curve instead of an Ease.
        return DOTween.To(() => DuiXiang.localRotation, x => DuiXiang.localRotation = x, EndValue, Times).SetEase(DoTweenType).SetUpdate(No_TimeScale);
    }

    /// <summary>
    /// 我的角度
    /// </summary>
    /// <param name="DuiXiang"></param>
    /// <param name="startValue"></param>
    /// <param name="EndValue"></param>
    /// <param name="Times"></param>
    /// <param name="DoTweenType"></param>
    /// <param name="No_TimeScale">是否受TimeScale影响</param>
    /// <returns></returns>
    public static Tweener DoTweenLocalEulerAngles(Transform DuiXiang, Vector3? startValue, Vector3 EndValue, float Times, Ease DoTweenType = Ease.Linear, bool No_TimeScale = false)
    {
        // Ease form of the Euler tween; unlike the curve version above, it does set the update
        // mode.
        if (startValue != null)
            DuiXiang.localEulerAngles = startValue.Value;

        // Same per-axis wraparound as the curve version: a start and end near 0 and 360 spin the
        // long way round.
        return DOTween.To(() => DuiXiang.localEulerAngles, x => DuiXiang.localEulerAngles = x, EndValue, Times).SetEase(DoTweenType).SetUpdate(No_TimeScale);
    }
}
