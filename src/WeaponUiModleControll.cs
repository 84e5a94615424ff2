/*
 * Lets the player drag-rotate a displayed weapon about y, eases out the spin after release, and
 * snaps it to a whole turn two seconds after the last drag. Each drag event records its time and
 * rotates the grandchild. Update damps the leftover per-frame rotation toward zero and starts a
 * DOTween tween to the angle GetRoationDestion picks. New drags are ignored while that tween
 * plays.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class WeaponUiModleControll : MonoBehaviour
{ //用于控制武器展示时，UIDrag和渐停转动。
  public enum FingerStyle
  {
    Down,
    Moving,
    Up
  }

  [Range(0, 1), Header("摩擦力, 0脚底丝般顺滑， 1能把Milo脚皮都摩掉"), HideInInspector]
  public float rotate_Lerp = 0.2f;
  float speed = 0.5f;

  float rotate_Result;
  Transform target;
  float lastDragTime;
  Tweener backTween;
  bool canTween;
  float tweenTime;
  float tweenEnd;

  public FingerStyle current_FingerStyle { get; protected set; }


  void Start()
  {
    target = transform.GetChild(0).GetChild(0);
  }

  void OnDragStart()
  {
    current_FingerStyle = FingerStyle.Down;
  }

  void OnDrag(Vector2 delta)
  {
    current_FingerStyle = FingerStyle.Moving;
    if (backTween != null && backTween.IsPlaying())
    {
      return;
    }
    UICamera.currentTouch.clickNotification = UICamera.ClickNotification.None;
    lastDragTime = Time.realtimeSinceStartup;
    canTween = true;
    // Example: a drag with delta.x = 10 gives -5 degrees for this event.
    rotate_Result = -1 * delta.x * speed;
    if (target != null)
    {
      target.localRotation = Quaternion.Euler(0, rotate_Result, 0) * target.localRotation;
    }
  }

  void OnDragEnd()
  {
    current_FingerStyle = FingerStyle.Up;
  }

  void Update()
  {
    if (Time.realtimeSinceStartup - lastDragTime >= 2f && canTween)
    {
      canTween = false;
      if (backTween != null)
      {
        backTween.Kill();
        backTween = null;
      }

      tweenEnd = GetRoationDestion(target.localEulerAngles.y);
      // Duration is one second per full turn of distance, so a tween from 270 to 360 takes 0.25 s.
      tweenTime = Mathf.Abs(target.localEulerAngles.y - tweenEnd) / 360f * 1f;

      //DOTween.To(getter, setter, endValue, duration) 使用 DOTween.To() 方法第一个和第二个参数分别是：
      //委托，用于获取当前位置。
      //委托，用于设置对象位置。
      //设置目标值。
      //设置补间动画持续时间。

      backTween = DOTween.To(() => { return target.localEulerAngles; }, x => { target.localEulerAngles = x; },
          new Vector3(0, tweenEnd, 0), tweenTime).OnComplete(
          TweenComplete);
    }

    if (current_FingerStyle == FingerStyle.Up && target != null && rotate_Result != 0)
    {
      // With rotate_Lerp at 0.2, the step shrinks by a fifth each frame: -5, -4, -3.2 and so on.
      rotate_Result = Mathf.Lerp(rotate_Result, 0, rotate_Lerp);
      target.localRotation = Quaternion.Euler(0, rotate_Result, 0) * target.localRotation;
    }
  }

  void TweenComplete()
  {
    target.localEulerAngles = new Vector3(0, tweenEnd, 0);
  }

  /// <summary>
  /// localEulerAngles.y is read in the range 0 to 360. Above 180 it rounds up to the next multiple
  /// of 360, so 270 becomes 360. At or below 180 it rounds down, so 90 becomes 0.
  /// </summary>
  float GetRoationDestion(float nowAngle)
  {
    if (Mathf.Abs(nowAngle % 360) > 180)
    {
      if ((nowAngle % 360) < 0)
      {
        return (nowAngle % 360 - 360) + nowAngle;
      }
      else
      {
        return nowAngle + (360 - (nowAngle % 360));
      }
    }
    else
    {
      if (nowAngle % 360 < 0)
      {
        return nowAngle % 360 + nowAngle;
      }
      else
      {
        return nowAngle - (nowAngle % 360);
      }
    }
  }
}
