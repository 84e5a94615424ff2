/*
 * Provides a lazily created, scene-persistent MonoBehaviour that static callers use to run
 * coroutines and timed callbacks without owning a component. Invoke registers an InvokeHandler
 * keyed by its delegate. Each Update adds the frame's deltaTime to every registered handler, which
 * runs its delegate once its accumulated time reaches its interval and counts down its repeats.
 * Finished handlers are then removed, and CancelInvoke removes a handler by the same delegate key.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 工具建立一个挂载脚本的处理器，不会被销毁的对象
/// </summary>
public class ToolScript : MonoBehaviour
{
    /// <summary>
    /// 工具脚本
    /// </summary>
    private static ToolScript _toolScript;
    public static ToolScript instance
    {

        get
        {
            // Unity's overloaded bool test also treats a destroyed object as missing, so the
            // holder is rebuilt if it was destroyed.
            if (!_gobj)
            {
                _gobj = new GameObject("Default ToolScript");
                _toolScript = _gobj.AddComponent<ToolScript>();
                DontDestroyOnLoad(_gobj);
            }
            return _toolScript;
        }
    }
    /// <summary>
    /// 工具对象
    /// </summary>
    private static GameObject _gobj;

    /// <summary>
    /// 开启协程
    /// </summary>
    /// <param name="enumerator">协程</param>
    public static void TempStartCoroutine(IEnumerator enumerator)
    {
        instance.StartCoroutine(enumerator);
    }
    //中断协程
    public static void TempStopCoroutine(IEnumerator enumerator)
    {
        // StopCoroutine(IEnumerator) stops only a coroutine started with that same enumerator
        // instance.
        instance.StopCoroutine(enumerator);
    }
    /// <summary>
    /// 延迟调用方法
    /// </summary>
    /// <param name="method">方法</param>
    /// <param name="time">执行延迟时间s</param>
    /// <param name="repeat">重复执行次数小于0无限</param>
    public static void Invoke(InvokeHandler.Handler method, float time, int repeat = 1)
    {

        InvokeHandler tem = new InvokeHandler()
        {
            method = method,
            repeatTime = time,
            repeat = repeat,
        };
        // If an equal delegate is already registered, this new handler is dropped and the existing
        // timer continues unchanged.
        instance.AddHandler(tem);
    }
    /// <summary>
    /// 取消延迟调用
    /// </summary>
    /// <param name="method"></param>
    public static void CancelInvoke(InvokeHandler.Handler method)
    {
        instance.RemoveHandler(method);
    }
    #region 延迟方法
    private Dictionary<InvokeHandler.Handler, InvokeHandler> handlerList = new Dictionary<InvokeHandler.Handler, InvokeHandler>();
    private void Update()
    {
        // Iterates over a copy so callbacks may add or cancel handlers; the lookup skips entries
        // that were cancelled or replaced earlier in this pass.
        foreach (var dic in new List<KeyValuePair<InvokeHandler.Handler, InvokeHandler>>(handlerList))
        {
            if (handlerList.TryGetValue(dic.Key, out var handler) && handler == dic.Value)
            {
                dic.Value.AddTime(Time.deltaTime);
            }
        }
        DeleteComplete();
    }
    /// <summary>
    /// Runs after the time pass each frame, so handlers whose repeat reached zero are dropped. A
    /// handler created with repeat 0 is removed without its delegate ever running.
    /// </summary>
    private void DeleteComplete()
    {
        List<InvokeHandler.Handler> completeList = new List<InvokeHandler.Handler>();
        foreach (var h in handlerList.Values)
        {
            if (h.IsComplete)
            {
                completeList.Add(h.method);
            }
        }
        foreach (var m in completeList)
        {
            handlerList.Remove(m);
        }
    }
    private void AddHandler(InvokeHandler temp)
    {
        if (!handlerList.ContainsKey(temp.method))
        {
            handlerList.Add(temp.method, temp);
        }
    }
    private void RemoveHandler(InvokeHandler.Handler method)
    {
        if (handlerList.ContainsKey(method))
        {
            handlerList.Remove(method);
        }
    }
    /// <summary>
    /// 延迟方法
    /// </summary>
    public class InvokeHandler
    {
        /// <summary>
        /// 代理
        /// </summary>
        public Handler method;
        /// <summary>
        /// 多久触发，秒
        /// </summary>
        public float repeatTime = 1f;
        /// <summary>
        /// 重复次数 负数无限，正数，执行完这些次数后移除
        /// </summary>
        public int repeat = 1;
        /// <summary>
        /// 是否完成
        /// </summary>
        public bool IsComplete
        {
            get
            {
                return repeat == 0;
            }
        }
        /// <summary>
        /// 当前时间
        /// </summary>
        public float curTime = 0f;

        public delegate void Handler();
        /// <summary>
        /// 修改执行时间
        /// </summary>
        /// <param name="time"></param>
        public void AddTime(float time)
        {
            // Runs at most once per call. With repeatTime 1, curTime 0.9 and time 0.3, curTime
            // becomes 1.2, the method runs once and 0.2 carries over; a frame longer than two
            // intervals still runs it only once.
            curTime += time;
            if (curTime >= repeatTime)
            {
                curTime -= repeatTime;
                execute();
            }
        }
        /// <summary>
        /// 执行方法
        /// </summary>
        private void execute()
        {
            if (repeat != 0 && method != null)
            {
                method();
            }
            // A negative repeat is never decremented, so IsComplete stays false and the handler
            // runs until it is cancelled.
            if (repeat > 0)
            {
                repeat -= 1;
            }
        }
    }


    #endregion
}
