/*
 * Moves this object in world space from StartTransform's position to TagetTransform's position
 * after a delay. X, Y and Z are animated by three independent DOTween tweens, each with its own
 * duration and curve. Each tween drives one cached float, and every tween update writes all three
 * floats back to transform.position. Once all three tweens have completed, the onFinished
 * delegates run; enabling the object again restarts the whole sequence.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Serialization;

public class TweenLocalPosTool : MonoBehaviour
{
    [SerializeField] [HideInInspector] private TweenTransFromData TargetXTran;

    [SerializeField] [HideInInspector] private TweenTransFromData TargetYTran;

    [SerializeField] [HideInInspector] private TweenTransFromData TargetZTran;

    /// <summary>
    /// Its position is read when the tweens start, so moving it afterwards does not change the
    /// destination.
    /// </summary>
    [SerializeField] [HideInInspector] private Transform TagetTransform;

    [SerializeField] [HideInInspector] private Transform StartTransform;

    [SerializeField]
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    /// <summary>
    /// 延迟执行动画时间
    /// </summary>
    [SerializeField] [HideInInspector] private float DelayTimes;

    private Tween TweenTranLocalPosXFormSequence;
    private Tween TweenTranLocalPosYFormSequence;
    private Tween TweenTranLocalPosZFormSequence;

    // 用于计数动画播放完成的次数
    private int CompleteCount;

    // 当前物体位置
    private float Xpos;

    /// <summary>
    /// SetTransformPos combines Xpos, Ypos and Zpos, so an axis whose tween has already ended keeps
    /// its final value while the others move.
    /// </summary>
    private float Ypos;
    private float Zpos;

    void OnEnable()
    {
        transform.position = StartTransform.position;
        Xpos = transform.position.x;
        Ypos = transform.position.y;
        Zpos = transform.position.z;

        KillTween();
        // Stopping by name before starting prevents a second delayed run if the object is
        // re-enabled during the delay. This works because the coroutine is also started by name.
        StopCoroutine("DelayTweenPos");
        StartCoroutine("DelayTweenPos");
    }

    IEnumerator DelayTweenPos()
    {
        yield return new WaitForSeconds(DelayTimes);
        TweenPos();
    }

    private void TweenPos()
    {
        // Reset here so that a restarted run counts its three completions from zero.
        CompleteCount = 0;
        // DOTween.To reads and writes Xpos through the getter and setter lambdas. SetEase with an
        // AnimationCurve shapes the progress along that curve.
        TweenTranLocalPosXFormSequence = DOTween.To(() => Xpos, (x) => Xpos = x, TagetTransform.transform.position.x,
                TargetXTran.TweenTimes)
            .OnUpdate(SetTransformPos)
            .SetEase(TargetXTran.animationCurve)
            .OnComplete(
                () =>
                {
                    DoOnfinish();
                    TweenTranLocalPosXFormSequence = null;
                });
        TweenTranLocalPosYFormSequence = DOTween.To(() => Ypos, (x) => Ypos = x, TagetTransform.transform.position.y,
                TargetYTran.TweenTimes)
            .OnUpdate(SetTransformPos)
            .SetEase(TargetYTran.animationCurve)
            .OnComplete(
                () =>
                {
                    DoOnfinish();
                    TweenTranLocalPosYFormSequence = null;
                });
        TweenTranLocalPosZFormSequence = DOTween.To(() => Zpos, (x) => Zpos = x, TagetTransform.transform.position.z,
                TargetZTran.TweenTimes)
            .OnUpdate(SetTransformPos)
            .SetEase(TargetZTran.animationCurve)
            .OnComplete(
                () =>
                {
                    DoOnfinish();
                    TweenTranLocalPosZFormSequence = null;
                });
    }

    private void SetTransformPos()
    {
        transform.position = new Vector3(Xpos, Ypos, Zpos);
    }

    private void DoOnfinish()
    {
        CompleteCount++;
        // Example: with durations of 1, 2 and 3 seconds, the count reaches 3 three seconds after
        // the delay ends, and onFinished runs then.
        if (CompleteCount >= 3)
        {
            EventDelegate.Execute(onFinished);
        }
    }

    private void OnDestroy()
    {
        KillTween();
    }

    private void KillTween()
    {
        // Kill as called here does not run OnComplete, so an interrupted tween never adds to
        // CompleteCount. Finished tweens have already cleared their own field.
        if (TweenTranLocalPosXFormSequence != null)
        {
            TweenTranLocalPosXFormSequence.Kill();
            TweenTranLocalPosXFormSequence = null;
        }

        if (TweenTranLocalPosYFormSequence != null)
        {
            TweenTranLocalPosYFormSequence.Kill();
            TweenTranLocalPosYFormSequence = null;
        }

        if (TweenTranLocalPosZFormSequence != null)
        {
            TweenTranLocalPosZFormSequence.Kill();
            TweenTranLocalPosZFormSequence = null;
        }
    }
}
