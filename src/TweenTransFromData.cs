/*
 * Per-axis tween settings: a duration in seconds and an ease curve that is linear by default.
 */
using System;
using DG.Tweening;
using UnityEngine;

[Serializable]
public class TweenTransFromData
{
    public float TweenTimes;

    public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 1f), new Keyframe(1, 1, 1f, 0));
}
