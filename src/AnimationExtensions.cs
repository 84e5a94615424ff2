/*
 * Extension methods that start a legacy Animation clip, an Animator state or a PlayableDirector
 * timeline at a chosen point given in seconds or as a frame number. Each public method checks its
 * target, looks up the clip and then hands off to a private InnerPlay or InnerPlayFromStartSeconds
 * that does the seek. Frame numbers become seconds through one of two GetTimeForFrame overloads.
 * Clips use their own frameRate for this, while timelines use the asset's editor frame rate.
 */
using BrireRel;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

public static class AnimationExtensions
{

    /// <summary>
    /// 播放传统的Animation动画文件
    /// </summary>
    /// <param name="target"></param>
    /// <param name="clipName"></param>
    /// <param name="targetTime"></param>
    public static void PlayWithTime(this Animation target, string clipName, float targetTime = 0f)
    {
        if (target == null)
        {
            return;
        }
        // An unknown clip name makes the call do nothing, with no log.
        if (target.GetClip(clipName) != null)
        {
            InnerPlay(target, clipName, targetTime);
        }

    }
    /// <summary>
    /// 播放传统的Animation动画文件
    /// </summary>
    /// <param name="target"></param>
    /// <param name="clipName"></param>
    /// <param name="targetFrame"></param>
    public static void PlayWhitFrame(this Animation target, string clipName, int targetFrame)
    {

        if (target == null)
        {
            return;
        }

        AnimationClip targetClip = target.GetClip(clipName);

        if (targetClip != null)
        {
            InnerPlay(target, clipName, GetTimeForFrame(targetClip, targetFrame));
        }
    }
    /// <summary>
    /// Play runs first and the time is assigned afterwards. A time of zero or below is never
    /// assigned, so the state keeps whatever time Play left it at.
    /// </summary>
    private static void InnerPlay(Animation target, string clipName, float time)
    {
        target.Play(clipName);
        if (time > 0)
        {
            target[clipName].time = time;
        }
    }
    /// <summary>
    /// 把时间设置到结尾
    /// </summary>
    /// <param name="target"></param>
    /// <param name="clipName"></param>
    public static void Kill(this Animation target, string clipName)
    {
        // Jumping the state's time to its length puts the clip at its final pose. The target must
        // be non-null and must contain clipName, because a missing clip makes the indexer return
        // null and the assignment throw.
        target[clipName].time = target[clipName].length;

    }






    /// <summary>
    /// 播放新的Animator 动画文件
    /// </summary>
    /// <param name="target"></param>
    /// <param name="clipName"></param>
    /// <param name="targetTime"></param>
    public static void PlayWithTime(this Animator target, string clipName, float targetTime = 0f)
    {
        if (target == null)
        {
            return;
        }
        AnimationClip targetClip = target.GetClip(clipName);
        if (targetClip != null)
        {
            InnerPlay(target, targetClip, targetTime);
        }
    }

    /// <summary>
    /// 播放指定的动画的帧数到指定的时间
    /// </summary>
    /// <param name="target"></param>
    /// <param name="clipName"></param>
    /// <param name="targetFrame"></param>
    public static void PlayWhitFrame(this Animator target, string clipName, int targetFrame)
    {
        if (target == null)
        {
            return;
        }


        AnimationClip targetClip = target.GetClip(clipName);

        if (targetClip != null)
        {
            InnerPlay(target, targetClip, GetTimeForFrame(targetClip, targetFrame));
        }
    }

    /// <summary>
    /// Animator.Play takes a normalized time, so seconds are divided by the clip length and clamped
    /// to 0..1. For example, 1.5 s on a 3 s clip gives 0.5, and 4 s gives 1. The state is looked up
    /// by the clip's name, so the controller needs a state named the same as the clip. Layer -1
    /// plays the first state found with that name.
    /// </summary>
    private static void InnerPlay(Animator target, AnimationClip clip, float time)
    {
       float temp= time / clip.length;
        if (temp < 0)
        {
            temp = 0;
        }
        if (temp>1)
        {
            temp = 1;
        }
        target.Play(clip.name, -1, temp);
        
    }



    /// <summary>
    /// 播放TimeelineAsset文件
    /// </summary>
    /// <param name="director"></param>
    /// <param name="startFrame"></param>
    public static void PlayFromStartFrame(this PlayableDirector director, int startFrame)
    {
        // The asset is cast to TimelineAsset here. A null asset arrives in GetTimeForFrame as
        // null, which logs an error and starts at 0.
        var startTime = GetTimeForFrame((TimelineAsset)director.playableAsset, startFrame);
        InnerPlayFromStartSeconds(director, startTime);
    }

    /// <summary>
    /// 播放TimeelineAsset文件
    /// </summary>
    /// <param name="director"></param>
    /// <param name="startTime"></param>
    public static void PlayFromStartSeconds(this PlayableDirector director, double startTime)
    {
        InnerPlayFromStartSeconds(director, startTime);
    }

    private static void InnerPlayFromStartSeconds(PlayableDirector director, double startTime)
    {
        if (director == null)
        {
            Debug.LogError($"PlayableDirector is null.");
            return;
        }
        // Stopping first makes the following Play begin a new run from the assigned time.
        director.Stop();
        director.time = startTime;
        director.Play();
    }

    private static float GetTimeForFrame(AnimationClip animationClip, int targetFrame)
    {
        if (animationClip == null)
        {
            return 0;
        }
        // The total frame count is length times frameRate, and the frame's share of that count is
        // scaled back by length, which comes to frame / frameRate. For example, a 2 s clip at 30
        // fps has 60 frames, so frame 15 gives 15/60*2 = 0.5 s.
        float assetFrames = animationClip.length * animationClip.frameRate;
        float targetTime = (targetFrame / assetFrames) * animationClip.length;
        return targetTime;
    }
    private static double GetTimeForFrame(TimelineAsset timelineAsset, int startFrame)
    {
        if (timelineAsset == null)
        {
            Debug.LogError($"playableAsset is not of type TimelineAsset");
            return 0;
        }
        // 这里需注意的是：对于Timeline而言，一帧的事件是1 / Asset.editorSettings.frameRate，而不是1 / File.GameFrameRate
        double oneFrameTimeForTimeline = 1d / timelineAsset.editorSettings.frameRate;
        // For example, an editor frame rate of 60 and frame 30 give 30 * (1/60) = 0.5 s.
        return startFrame * oneFrameTimeForTimeline;
    }
}
