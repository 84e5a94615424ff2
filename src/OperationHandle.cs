/*
 * Wraps either a Unity ResourceRequest or a YooAsset AssetHandle behind one completion interface,
 * so callers can subscribe to Completed, await Task, yield the handle in a coroutine, or read
 * AssetObject without knowing which loader produced it. Each constructor stores one source and
 * hooks that source's completion event to a private callback, which forwards the loaded asset,
 * cast to T, to the subscribers gathered in _callback. Every member checks the YooAsset handle
 * first, then the Unity request, and falls back to null or an error once Dispose has cleared both.
 * On the Unity path, Task is backed by a lazily created TaskCompletionSource that UnityCallback
 * completes.
 */
using System;
using System.Collections;
using System.Threading.Tasks;
using UnityEngine;
using YooAsset;

public partial class OperationHandle<T> : IDisposable, IEnumerator
        where T : UnityEngine.Object
{
    public OperationHandle(ResourceRequest unity)
    {
        this.unity = unity;
        // Hooking the event here lets subscribers that are added to Completed before the request
        // finishes be reached through UnityCallback.
        this.unity.completed += UnityCallback;
    }
    public OperationHandle(AssetHandle yooAsset)
    {
        this.yooAsset = yooAsset;
        this.yooAsset.Completed += YooAssetCallback;
    }

    private void UnityCallback(AsyncOperation handle)
    {
        // unity.asset as T gives null instead of throwing when the asset is not a T. unityTask
        // exists only if Task was read while the request was pending, and TrySetResult does not
        // throw if the source is already completed.
        _callback?.Invoke(unity.asset as T);
        unityTask?.TrySetResult(null);
    }
    private void YooAssetCallback(AssetHandle handle)
    {
        // No task is completed here because the Task property hands out the YooAsset handle's own
        // task.
        _callback?.Invoke(yooAsset.GetAssetObject<T>());
    }
    public event Action<T> Completed
    {
        add
        {
            // A handle that is already done invokes the new subscriber at once and does not store
            // it, so a late subscriber still receives the asset once.
            if (yooAsset != null)
            {
                if (yooAsset.IsDone)
                {
                    value?.Invoke(yooAsset.GetAssetObject<T>());
                }
                else
                {
                    _callback += value;
                }
            }
            else if (unity != null)
            {
                if (unity.isDone)
                {
                    value?.Invoke(unity.asset as T);
                }
                else
                {
                    _callback += value;
                }
            }
            else
            {
                // Both sources are null only after Dispose, so subscribing to a released handle
                // logs an error and never calls the subscriber.
                Debug.LogError("Handle Released");
            }
        }
        remove
        {
            _callback -= value;
        }
    }

    /// <summary>
    /// 资源对象
    /// </summary>
    public T AssetObject
    {
        get
        {
            if (yooAsset != null)
            {
                return yooAsset.GetAssetObject<T>();
            }

            if (unity != null)
            {
                return unity.asset as T;
            }
            return default;
        }
    }

    /// <summary>
    /// The subscribers are cleared and the completion events unhooked before the sources are
    /// dropped. A load that finishes after Dispose therefore calls no subscriber, and later reads
    /// of AssetObject and Task return null.
    /// </summary>
    private void ReleaseInternal()
    {
        unityTask = null;
        _callback = null;
        if (unity != null)
        {
            unity.completed -= UnityCallback;
            unity = null;
        }
        if (yooAsset != null)
        {
            yooAsset.Completed -= YooAssetCallback;
            yooAsset = null;
        }
      
    }

    public void Dispose()
    {
        ReleaseInternal();
    }


}
public partial class OperationHandle<T> where T : UnityEngine.Object
{
    private ResourceRequest unity = null;
    private AssetHandle yooAsset = null;

    private Action<T> _callback;
    private TaskCompletionSource<object> unityTask;

    public Task Task
    {
        get
        {
            if (yooAsset != null)
                return yooAsset.Task;
            if (unity != null)
            {
                // Created on first read. If the request has already finished, it is completed
                // immediately, because the completed event has already fired and will not complete
                // it.
                if (unityTask == null)
                {
                    unityTask = new TaskCompletionSource<object>();
                    if (unity.isDone)
                        unityTask.SetResult(null);
                }
                return unityTask.Task;
            }
            return null;

        }
    }

    #region 实现迭代器接口
    /// <summary>
    /// Returns true while the load is running, so a coroutine that yields this handle keeps
    /// waiting. After Dispose it returns false.
    /// </summary>
    bool IEnumerator.MoveNext()
    {
        if (yooAsset != null)
            return !yooAsset.IsDone;
        if (unity != null)
            return !unity.isDone;
        return false;
    }
    void IEnumerator.Reset()
    {

    }
    object IEnumerator.Current
    {
        get
        {
            if (yooAsset != null)
                return yooAsset;
            if (unity != null)
                return unity;
            return null;
        }
    }
    #endregion
}
