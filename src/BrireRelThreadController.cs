/*
 * Runs actions posted from other threads on Unity's main thread, using the ExecuteOnMainThread
 * queue inherited from DoOnMainThread. Awake records the main thread id and keeps the object
 * across scene loads. PostTask runs a task at once when it is already on that thread, and
 * otherwise queues it. Update runs the queued tasks once per frame.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

/// <summary>
/// 把其他线程（SDK 回调）投递的任务放到主线程执行；启动时创建一次，跨场景常驻
/// </summary>
public class BrireRelThreadController : DoOnMainThread
{
    /// <summary>
    /// This stays -1 until Awake runs, so every task posted before then is queued.
    /// </summary>
    private static int mMainThreadId = -1;

    private readonly List<Action> mRunningTasks = new List<Action>();

    private void Awake()
    {
        mMainThreadId = Thread.CurrentThread.ManagedThreadId;
        DontDestroyOnLoad(gameObject);
    }

    /// <param name="waitNextFrame">为 false 且已经在主线程时直接执行</param>
    public static void PostTask(Action task, bool waitNextFrame = false)
    {
        if (task == null)
        {
            return;
        }
        if (!waitNextFrame && Thread.CurrentThread.ManagedThreadId == mMainThreadId)
        {
            task();
            return;
        }
        lock (ExecuteOnMainThread)
        {
            ExecuteOnMainThread.Enqueue(task);
        }
    }

    public override void Update()
    {
        lock (ExecuteOnMainThread)
        {
            while (ExecuteOnMainThread.Count > 0)
            {
                mRunningTasks.Add(ExecuteOnMainThread.Dequeue());
            }
        }
        // The tasks run outside the lock, so posting threads are not blocked while they run. A
        // task that throws is logged, and the remaining tasks still run.
        for (int i = 0; i < mRunningTasks.Count; i++)
        {
            try
            {
                mRunningTasks[i].Invoke();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
        mRunningTasks.Clear();
    }
}
