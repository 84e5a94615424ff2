/*
 * Attaches timed callbacks to one AnimationClip. IniteAnimaitonClip must be called first to set
 * the clip. Each IniteAnimaitonEvent call then stores its callback in DicOnPlayEvent under a time,
 * and adds an OnPlayingDo AnimationEvent carrying that time unless the clip already has one there.
 * When the clip plays, Unity calls OnPlayingDo on this GameObject's scripts with that float, which
 * looks up and runs the callbacks. On destroy, the events this component added are removed from
 * the clip and the dictionary is dropped.
 */
using System;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

/// <summary>
/// 类似于动画播放时间调用函数  归属动画自身
/// </summary>
public class AnimationClipEventTool : MonoBehaviour
{
    /// <summary>
    /// Callbacks keyed by clip time in seconds; a key must equal exactly the float that OnPlayingDo
    /// later receives, or the callback never runs.
    /// </summary>
    private Dictionary<float, Action> DicOnPlayEvent = new Dictionary<float, Action>();

	/// <summary>
	/// Clip that events are added to; IniteAnimaitonEvent returns false while this is still null.
	/// </summary>
	private AnimationClip NeedSetAnimaitonClip;

	/// <summary>
	/// Events this component added to the clip, kept so ClearAnimationEvent removes only those and
	/// leaves the clip's other events.
	/// </summary>
	private List<AnimationEvent> ListCurAnimationEvnet = new List<AnimationEvent>();
    /// <summary>
    /// 获取到有动画片段的组建
    /// </summary>
    /// <param name="curSetAnimaitonClip"></param>
    public void IniteAnimaitonClip(AnimationClip curSetAnimaitonClip)
    {
        NeedSetAnimaitonClip = curSetAnimaitonClip;
    }

    #region 播放动画方法
    private Action TempOnPlayEvent = null;
    /// <summary>
    /// 根据指定动画中的时间段或者结束的 声明调用函数
    /// </summary>
    /// <param name="PAnimaitonFuc">需要自动调用的函数</param>
    /// <param name="time">调用函数的时间</param>
    /// <returns></returns>
    public bool IniteAnimaitonEvent(Action PAnimaitonFuc, float time = -1)
    {
        if (NeedSetAnimaitonClip == null)
        {
            return false;
        }
       
        if (DicOnPlayEvent == null)
        {
            DicOnPlayEvent = new Dictionary<float, Action>();
        }
		// A negative time, the default -1, means the end of the clip: for a 2-second clip the
		// callback is keyed and fired at 2.
		if (time < 0)
		{
            time = NeedSetAnimaitonClip.length;
		}

        // Removing before adding keeps the same delegate from being chained twice under one time,
        // so registering a method twice still runs it once.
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
        AnimationEvent NeedAipAnimaitionEvent = new AnimationEvent();
		NeedAipAnimaitionEvent.functionName = "OnPlayingDo";
        NeedAipAnimaitionEvent.time = time;
		// The time also goes into floatParameter because that is the value OnPlayingDo receives
		// and uses as the dictionary key.
		NeedAipAnimaitionEvent.floatParameter = time;
        // Only one OnPlayingDo event is added per time; a second callback at the same time just
        // joins the existing delegate and true is still returned.
        if (HaveNeedAddAnimaitonEventInAnimationClip(NeedSetAnimaitonClip,NeedAipAnimaitionEvent))
        {
            NeedSetAnimaitonClip.AddEvent(NeedAipAnimaitionEvent);
			ListCurAnimationEvnet.Add(NeedAipAnimaitionEvent);
		}
        else
        {
            Log($"宝贝，动画clip在:{time}时间点中已有动画事件！无需重复添加事件，回调函数已成功增加");
        }
        return true;
    }
    /// <summary>
    /// 销毁时需要调用，防止因为动画事件导致的GC
    /// </summary>
    private void ClearAnimationEvent()
    {
        if (NeedSetAnimaitonClip != null)
        {
            // Copies the clip's current events into a list so the added ones can be taken out and
            // the rest written back.
            List<AnimationEvent> OldAnimationEvents = CollectionExpansion.ToList(NeedSetAnimaitonClip.events, x => x);
            for (int i = 0; i < ListCurAnimationEvnet.Count; i++)
            {
                if (OldAnimationEvents.Contains(ListCurAnimationEvnet[i]))
                {
				    OldAnimationEvents.Remove(ListCurAnimationEvnet[i]);
			    }
            }
            // Assigning events replaces the clip's whole event array, so events not added here are
            // kept only because they stay in this list.
            NeedSetAnimaitonClip.events = OldAnimationEvents.ToArray();
        }
        ListCurAnimationEvnet.Clear();

	}

    /// <summary>
    /// 添加的动画事件时/查询 存不存在，防止重复添加
    /// </summary>
    /// <param name="NeedCheckAnimaitonClip"></param>
    /// <param name="NeedAddAnimaitionEvent"></param>
    /// <returns></returns>
    private bool HaveNeedAddAnimaitonEventInAnimationClip(AnimationClip NeedCheckAnimaitonClip,AnimationEvent NeedAddAnimaitionEvent)
    {
        // Returns false as soon as an event with the same function name and exactly the same time
        // exists, and true otherwise, including for a clip with no events.
        for (int i = 0; i < NeedCheckAnimaitonClip.events.Length; i++)
        {
            if (NeedCheckAnimaitonClip.events[i].functionName == NeedAddAnimaitionEvent.functionName &&
                NeedCheckAnimaitonClip.events[i].time == NeedAddAnimaitionEvent.time)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 查询gameobject 是否带有Animation  或者参数引入 是否有Animaition
    /// </summary>
    /// <param name="PClipName">需要调用的动画名字</param>
    /// <returns></returns>
    private bool HaveAnimationClip(string PClipName = "")
    {
        // With no clip set, it is looked up by name on the Animation component; with a clip whose
        // name differs, the clip is cleared and the lookup repeats, and true is returned in that
        // branch whatever the repeat finds.
        if (NeedSetAnimaitonClip == null)
        {
            if (this.gameObject.GetComponent<Animation>() == null)
            {
                Log("宝贝，没有animiton搞不成！");
                return false;
            }
            NeedSetAnimaitonClip = this.gameObject.GetComponent<Animation>().GetClip(PClipName);
            if (NeedSetAnimaitonClip == null)
            {
                Log("宝贝，有animation,但是没有对应名字的anmationClip，请检查是名字传错，还是没有改文件，ClipName:" + PClipName);
                return false;
            }
        }
        else
        {
            Log("NeedSetAnimaitonClip.name==="+ NeedSetAnimaitonClip.name+ "==PClipName==="+ PClipName);
            if (NeedSetAnimaitonClip.name != PClipName)
            {
                NeedSetAnimaitonClip = null;
                HaveAnimationClip(PClipName);
               
            }
        }
       
        return true;
    }

    /// <summary>
    /// 调用指定时间对应的方法
    /// </summary>
    /// <param name="time"></param>
    private void OnPlayingDo(float time)
    {
        Action events;
        // Times with no entry, or whose delegate is null, are ignored.
        if (DicOnPlayEvent.TryGetValue(time, out events) && events != null)
        {
			events.Invoke();
        }
    }
    #endregion
    private void OnDestroy()
    {
        ClearAnimationEvent();
		// Dropped after the clip is cleared; a later IniteAnimaitonEvent creates a fresh
		// dictionary.
		DicOnPlayEvent = null;
    }
    #region 编辑器测试用 Log

    /// <summary>
    /// Log writes to the Unity console only when this is true.
    /// </summary>
    private static bool isDebug = false;

    private void Log(string Text)
    {
        if (isDebug)
        {
            Debug.Log(Text);
        }
    }
    #endregion
}
