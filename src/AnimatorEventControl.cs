/*
 * Attaches timed callbacks to clips of an Animator, keyed by clip name plus time.
 * IniteAnimaitonEvent first checks the Animator and clip through HaveAnimationClip. It then stores
 * the callback in DicOnPlayEvent under that key and adds an OnPlayingDo event carrying the key as
 * its string parameter. During playback OnPlayingDo receives the key and runs the stored
 * callbacks. On destroy, events recorded in ListCurAnimationEvnet are removed from each clip in
 * CurXiuAnimationClip and the dictionary is dropped.
 */
using System;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

/// <summary>
/// 类似于动画播放时间调用函数  归属动画自身
/// </summary>
public class AnimatorEventControl : MonoBehaviour
{
    /// <summary>
    /// Can be set in the Inspector; if left empty, HaveAnimationClip fills it from this
    /// GameObject's Animator.
    /// </summary>
    [SerializeField,CustomLabel("需要绑定事件的动画Animator")]
	private Animator NeedSetAnimator;

    /// <summary>
    /// Keys are the clip name followed by the time, as built in IniteAnimaitonEvent.
    /// </summary>
    private Dictionary<string, Action> DicOnPlayEvent = new Dictionary<string, Action>();

    /// <summary>
    /// Clips that ClearAnimatorEvent strips added events from; while it is null that step is
    /// skipped and only the record list is cleared.
    /// </summary>
    private List<AnimationClip> CurXiuAnimationClip = null;

    private List<AnimationEvent> ListCurAnimationEvnet = new List<AnimationEvent>();
    #region 播放动画方法
    private Action TempOnPlayEvent = null;
    /// <summary>
    /// 根据指定动画中的时间段或者结束的 声明调用函数
    /// </summary>
    /// <param name="PAnimaitonFuc">需要自动调用的函数</param>
    /// <param name="time">调用函数的时间</param>
    /// <returns></returns>
    public bool IniteAnimaitonEvent(Action PAnimaitonFuc, string PClipName = "", float time = -1)
    {
        // Returns false early when there is no Animator or no clip by that name, so the GetClip
        // call below has a clip to use.
        if (!HaveAnimationClip(PClipName))
        {
            Debug.Log("!HaveAnimationClip");
            return false;
        }
        if (DicOnPlayEvent == null)
        {
            DicOnPlayEvent = new Dictionary<string, Action>();
        }

        AnimationClip NeedAipAnimaitionEventClip = NeedSetAnimator.GetClip(PClipName);

        // A negative time means the clip's length, so the callback fires at the end of the clip.
        if (time < 0)
        {
            time = NeedAipAnimaitionEventClip.length;
        }
        // Clip name and time are joined with no separator: clip "Attack" at 0.5 gives "Attack0.5",
        // and the default end time of a 1.2-second clip gives "Attack1.2".
        string Key = string.Format("{0}{1}", PClipName, time);

        if (DicOnPlayEvent.TryGetValue(Key, out TempOnPlayEvent))
        {
            // Removing then adding keeps one copy of the same delegate per key, so repeated
            // registration runs it once.
            TempOnPlayEvent -= PAnimaitonFuc;
            TempOnPlayEvent += PAnimaitonFuc;
            DicOnPlayEvent[Key] = TempOnPlayEvent;
        }
        else
        {
            TempOnPlayEvent = null;
            TempOnPlayEvent -= PAnimaitonFuc;
            TempOnPlayEvent += PAnimaitonFuc;
            DicOnPlayEvent.Add(Key, TempOnPlayEvent);
        }
        AnimationEvent NeedAipAnimaitionEvent = new AnimationEvent();
        NeedAipAnimaitionEvent.functionName = "OnPlayingDo";
        NeedAipAnimaitionEvent.time = time;
        // The key travels on the event so OnPlayingDo can find the callbacks for this clip and
        // time.
        NeedAipAnimaitionEvent.stringParameter = Key;
        // The duplicate check compares function name and time only, so an existing OnPlayingDo
        // event at this time in this clip is reused and only the delegate grows.
        if (HaveNeedAddAnimaitonEventInAnimationClip(NeedAipAnimaitionEventClip, NeedAipAnimaitionEvent))
        {
            NeedAipAnimaitionEventClip.AddEvent(NeedAipAnimaitionEvent);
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
    private void ClearAnimatorEvent()
    {
        if (CurXiuAnimationClip!=null)
        {
            for (int count = 0; count < CurXiuAnimationClip.Count; count++)
            {
                // For each clip, copies its events, drops the ones this component recorded, and
                // writes the remainder back as the clip's event array.
                List<AnimationEvent> OldAnimationEvents = CollectionExpansion.ToList(CurXiuAnimationClip[count].events, x => x);
                for (int i = 0; i < ListCurAnimationEvnet.Count; i++)
                {
                    if (OldAnimationEvents.Contains(ListCurAnimationEvnet[i]))
                    {
                        OldAnimationEvents.Remove(ListCurAnimationEvnet[i]);
                    }
                }
                CurXiuAnimationClip[count].events = OldAnimationEvents.ToArray();
            }
        }
        ListCurAnimationEvnet.Clear();

    }
    /// <summary>
    /// Sets the speed of the whole Animator; events sit at clip times, so they fire sooner or later
    /// in real time as speed changes.
    /// </summary>
    public void SetSpeed(float speed)
    {
        NeedSetAnimator.speed = speed;
    }
    /// <summary>
    /// 添加的动画事件时/查询 存不存在，防止重复添加
    /// </summary>
    /// <param name="NeedCheckAnimaitonClip"></param>
    /// <param name="NeedAddAnimaitionEvent"></param>
    /// <returns></returns>
    private bool HaveNeedAddAnimaitonEventInAnimationClip(AnimationClip NeedCheckAnimaitonClip, AnimationEvent NeedAddAnimaitionEvent)
    {
        // Returns false on the first event with the same function name and exactly the same time;
        // a clip with no events returns true.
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
    /// 查询gameobject 是否带有Animator  或者参数引入 是否有Animator
    /// </summary>
    /// <param name="PClipName">需要调用的动画名字</param>
    /// <returns></returns>
    private bool HaveAnimationClip(string PClipName = "")
    {
        if (NeedSetAnimator == null)
        {
            NeedSetAnimator = this.gameObject.GetComponent<Animator>();
            if (NeedSetAnimator == null)
            {
                Log("宝贝，没有animator搞不成！");
                return false;
            }
        }
          
        // Looks the clip up by name through a GetClip helper on the Animator; a null result fails
        // the check.
        if (NeedSetAnimator.GetClip(PClipName) == null)
        {
            Log("宝贝，有animation,但是没有对应名字的anmationClip，请检查是名字传错，还是没有改文件，ClipName:" + PClipName);
            return false;
        }
        
        return true;
    }

    /// <summary>
    /// 调用指定时间对应的方法
    /// </summary>
    /// <param name="ID"></param>
    private void OnPlayingDo(string ID)
    {
        Action events;
        // Unknown keys and null delegates are ignored.
        if (DicOnPlayEvent.TryGetValue(ID, out events) && events != null)
        {
            events.Invoke();
        }
    }
    #endregion
    private void OnDestroy()
    {
        ClearAnimatorEvent();
        // Dropped after the clip events are cleared; IniteAnimaitonEvent recreates it if called
        // again.
        DicOnPlayEvent = null;
    }

    #region 编辑器测试用 Log

    /// <summary>
    /// Log prints only when this is true.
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
