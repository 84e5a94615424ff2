/*
 * Runs queued actions on Unity's main thread each Update, emptying the shared static queue; other
 * threads must lock the same queue when enqueuing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 这个在主线程中运行的队列控制器，留作以后的能力的主干
/// </summary>
public class DoOnMainThread : MonoBehaviour
{
    public static readonly Queue<Action> ExecuteOnMainThread = new Queue<Action>();

    public virtual void Update()
    {
        while (true)
        {
            Action action;
            lock (ExecuteOnMainThread)
            {
                if (ExecuteOnMainThread.Count == 0) break;
                action = ExecuteOnMainThread.Dequeue();
            }
            // Invoked outside the lock so other threads can keep enqueuing while the action runs.
            action.Invoke();
        }
    }
}
