/*
 * Attaches callbacks to points in time on an AnimationClip and runs them when playback reaches
 * those points. The registration methods find the clip through HaveAnimationClip and merge the
 * callback into DicOnPlayEvent under its time in seconds. They add an event that calls OnPlayingDo
 * only if HaveNeedAddAnimaitonEventInAnimationClip reports that none is already there. Events
 * added this way are tracked so OnDestroy can strip them from the clip.
 */
using System.Collections.Generic;
using UnityEngine;
using Core;
using DG.Tweening;
using System;
using System.Linq;
namespace BrireRel;


public class AnimationEventControl : MonoBehaviour
{
    //直接把动画控制组件的动画要绑动画事件的Clip拖进来就可以了
    [CustomLabel("需要绑定事件的动画Clip")]
    [SerializeField]
    private AnimationClip NeedSetAnimaitonClip;
    //如果Clip拖不进来,默认获取animation，指定播放某个Clip
    [CustomLabel("需要绑定事件的动画Animation")]
    [SerializeField]
    private Animation NeedSetAnimaiton;
    /// <summary>
    /// Only gates Log; while it is false no diagnostic text is written.
    /// </summary>
    private static bool isDebug;

    /// <summary>
    /// Maps an event time in seconds to the callbacks for it; lookups need the exact stored float,
    /// which holds because the same value is written as the key and as the event's floatParameter.
    /// </summary>
    private Dictionary<float, Action> DicOnPlayEvent = new Dictionary<float, Action>();
    private List<AnimationEvent> ListCurAnimationEvnet = new List<AnimationEvent>();

    /// <summary>
    /// Scratch delegate, shared by both registration methods, used as the out target of lookups and
    /// to build the combined callback before it is stored back.
    /// </summary>
    private event Action TempOnPlayEvent;

    /// <summary>
    /// 初始化动画
    /// </summary>
    public bool IniteAnimaitonEvent(Action PAnimaitonFuc, string PClipName = "", float time = -1f, bool needClearOld = false)
    {
        if (!HaveAnimationClip(PClipName)) return false;
        if (DicOnPlayEvent == null)
            DicOnPlayEvent = new Dictionary<float, Action>();
        // A negative time, including the default of -1, places the event at the end of the clip.
        if (time < 0)
        {
            time = NeedSetAnimaitonClip.length;

        }

        // Removing before adding keeps this callback in the slot at most once, however often it is
        // registered.
        if (DicOnPlayEvent.TryGetValue(time, out TempOnPlayEvent))
        {
            TempOnPlayEvent -= PAnimaitonFuc;
            TempOnPlayEvent += PAnimaitonFuc;
            DicOnPlayEvent[time] = TempOnPlayEvent;
        }
        else
        {
            TempOnPlayEvent = null;
            TempOnPlayEvent -= PAnimaitonFuc;
            TempOnPlayEvent += PAnimaitonFuc;
            DicOnPlayEvent.Add(time, TempOnPlayEvent);
        }

        AnimationEvent AniEventTemp = new AnimationEvent();
        AniEventTemp.functionName = "OnPlayingDo";
        AniEventTemp.time = time;
        AniEventTemp.floatParameter = time;

        // When an event already sits at this time, the callback is still stored above, so that
        // existing event will invoke it.
        if (HaveNeedAddAnimaitonEventInAnimationClip(NeedSetAnimaitonClip, AniEventTemp, needClearOld))
        {
            NeedSetAnimaitonClip.AddEvent(AniEventTemp);
            ListCurAnimationEvnet.Add(AniEventTemp);
        }
        else
        {
            Log(string.Format("宝贝，动画clip在:{0}时间点中已有动画事件！无需重复添加事件，回调函数已成功增加", time));
        }

        return true;
    }

    /// <summary>
    /// Inites the animaiton event use zhen and many time.
    /// </summary>
    /// <returns><c>true</c>, if animaiton event use zhen and many time was initeed, <c>false</c> otherwise.</returns>
    /// <param name="PAnimaitonFuc">P animaiton fuc.</param>
    /// <param name="PClipName">P clip name.</param>
    /// <param name="Zhen">Zhen.</param>
    public bool IniteAnimaitonEventUseZhenAndManyTime(Action PAnimaitonFuc, string PClipName = "", float Zhen = -1f, bool needClearOld = false)
    {
        if (!HaveAnimationClip(PClipName)) return false;
        if (DicOnPlayEvent == null)
            DicOnPlayEvent = new Dictionary<float, Action>();
        // Converts a frame index to seconds with the clip's own frame rate, e.g. frame 30 at 60
        // fps gives 0.5 seconds; the default Zhen of -1 gives a negative time and falls back to
        // the clip length.
        var SixtyFPS = NeedSetAnimaitonClip.frameRate;

        var time = Zhen / SixtyFPS;

        if (time < 0)
        {
            time = NeedSetAnimaitonClip.length;
        }

        // The callback is not removed first here, so registering the same delegate again makes it
        // run once more per event.
        if (DicOnPlayEvent.TryGetValue(time, out TempOnPlayEvent))
        {
            TempOnPlayEvent += PAnimaitonFuc;
            DicOnPlayEvent[time] = TempOnPlayEvent;
        }
        else
        {
            TempOnPlayEvent = null;
            TempOnPlayEvent += PAnimaitonFuc;
            DicOnPlayEvent.Add(time, TempOnPlayEvent);
        }
        AnimationEvent AniEventTemp = new AnimationEvent();
        AniEventTemp.functionName = "OnPlayingDo";
        AniEventTemp.time = time;
        AniEventTemp.floatParameter = time;

        if (HaveNeedAddAnimaitonEventInAnimationClip(NeedSetAnimaitonClip, AniEventTemp, needClearOld))
        {
            NeedSetAnimaitonClip.AddEvent(AniEventTemp);
            ListCurAnimationEvnet.Add(AniEventTemp);
        }
        else
        {
            Log(string.Format("宝贝，动画clip在:{0}时间点中已有动画事件！无需重复添加事件，回调函数已成功增加", time));
        }

        return true;
    }

    public void Play(string p_Animation = null)
    {
        NeedSetAnimaiton.Play(p_Animation);
    }

    public bool IsPlaying()
    {
        return NeedSetAnimaiton.isPlaying;
    }

    public void Stop()
    {
        NeedSetAnimaiton.Stop();
    }

    public void Kill(string p_Animation)
    {
        NeedSetAnimaiton.Kill(p_Animation);
    }

    /// <summary>
    /// Rebuilds the clip's event array without the events this component recorded, then forgets
    /// them.
    /// </summary>
    private void ClearAnimationEvent()
    {
        var TempList = NeedSetAnimaitonClip.events.ToList((x) => x);
        for (int i = 0; i < ListCurAnimationEvnet.Count; i++)
        {
            if (TempList.Contains(ListCurAnimationEvnet[i]))
            {
                TempList.Remove(ListCurAnimationEvnet[i]);
            }
        }
        NeedSetAnimaitonClip.events = TempList.ToArray();
        ListCurAnimationEvnet.Clear();
    }

    private void ClearAnimationEvent(AnimationEvent NeedClearAnimaitionEvent)
    {
        var TempList = NeedSetAnimaitonClip.events.ToList((x) => x);
        for (int i = 0; i < TempList.Count; i++)
        {
            if (TempList.Contains(NeedClearAnimaitionEvent))
            {
                TempList.Remove(NeedClearAnimaitionEvent);
            }
        }
        NeedSetAnimaitonClip.events = TempList.ToArray();
    }

    /// <summary>
    /// Returns true when the event should be added: no event with the same function name and time
    /// exists, or one did and needClearOld removed the first such match. Returns false when a match
    /// exists and is kept.
    /// </summary>
    private bool HaveNeedAddAnimaitonEventInAnimationClip(AnimationClip NeedCheckAnimaitonClip, AnimationEvent NeedAddAnimaitionEvent, bool needClearOld)
    {
        for (int i = 0; i < NeedCheckAnimaitonClip.events.Length; i++)
        {
            if (NeedCheckAnimaitonClip.events[i].functionName == NeedAddAnimaitionEvent.functionName && NeedCheckAnimaitonClip.events[i].time == NeedAddAnimaitionEvent.time)
            {
                if (needClearOld)
                {
                    var TempEvents = NeedCheckAnimaitonClip.events.ToList((x) => x);
                    TempEvents.RemoveAt(i);
                    NeedCheckAnimaitonClip.events = TempEvents.ToArray();
                    return true;
                }
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Resolves NeedSetAnimaitonClip for the requested name; a set clip with another name is
    /// dropped and the method recurses to look the name up on this object's Animation component,
    /// failing if there is no Animation or no clip by that name.
    /// </summary>
    private bool HaveAnimationClip(string PClipName = "")
    {

        if (NeedSetAnimaitonClip == null)
        {
            if (this.gameObject.GetComponent<Animation>() == null)
            {
                Log("宝贝，没有animiton搞不成！");
                return false;
            }
            else
            {
                NeedSetAnimaitonClip = this.gameObject.GetComponent<Animation>().GetClip(PClipName);
                if (NeedSetAnimaitonClip == null)
                {
                    Log("宝贝，有animation,但是没有对应名字的anmationClip，请检查是名字传错，还是没有改文件，ClipName:" + PClipName);
                    return false;
                }
            }
        }
        else
        {
            Log("NeedSetAnimaitonClip.name===" + NeedSetAnimaitonClip.name + "==PClipName===" + PClipName);
            if (NeedSetAnimaitonClip.name != PClipName)
            {
                NeedSetAnimaitonClip = null;
                return HaveAnimationClip(PClipName);
            }
        }
        return true;
    }

    /// <summary>
    /// Called by name from every event added here; runs the callbacks stored for the time carried
    /// in the float parameter and ignores times with no entry.
    /// </summary>
    private void OnPlayingDo(float time)
    {
        Action a;
        if (DicOnPlayEvent.TryGetValue(time, out a))
        {
            if (a != null)
                a();
        }
    }

    private void ClearEvent(AnimationClip needClearClip)
    {
        needClearClip.events = null;
    }

    /// <summary>
    /// Removes the events this component added from the clip and drops every registered callback.
    /// </summary>
    void OnDestroy()
    {
        ClearAnimationEvent();
        DicOnPlayEvent = null;
    }

    void Log(string Text)
    {
        if (isDebug)
            Debug.Log(Text);
    }
}
