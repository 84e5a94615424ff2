/*
 * Gives a moment SDK an abstract singleton base: subclasses implement opening, closing and
 * notification fetching, while the base owns eight callback events. Outside code subscribes with
 * the Add/Remove pairs, and a subclass fires an event by calling the matching protected
 * On...Callback method, which forwards its arguments to every current subscriber. IMomentSDK
 * repeats the public surface so callers need not name the generic type, and its static Instance
 * hands out the shared DefaultMomentSDK singleton.
 */
using System;
using BrireRel;

/// <summary>
/// The self-referencing constraint passes the concrete subclass to SingleTon&lt;T&gt;, and new()
/// requires that subclass to have a public parameterless constructor.
/// </summary>
public abstract class AbsMomentSDK<T> : SingleTon<T>, IMomentSDK where T : AbsMomentSDK<T>, new()
{
    public abstract bool IsOpen { get; }
    public abstract void FetchNotification(object args = null);
    public abstract void OpenMoment();
    public abstract bool OpenSpecialMomentEntrance(string sceneId);
    public abstract void CloseMoment();
    public abstract void CloseMomentByTips(string title, string desc);
    #region Callback

    /// <summary>
    /// The events are public, so outside code can also use += and -= directly; those and the
    /// Add/Remove methods below change the same delegate list.
    /// </summary>
    public event Action<bool, string> mOnMomentPublishCallback;

    public event Action mOnMomentPublishPageCloseCallback;

    public event Action<bool, string> mOnMomentGetNoticeCallback;

    public event Action mOnMomentOpenCallback;

    public event Action mOnMomentCloseCallback;

    public event Action<bool> mOnMomentAutoCloseCallback;

    public event Action mOnMomentLoggedCallback;

    public event Action<string> mOnMomentSceneEventCallback;

    /// <summary>
    /// Removal matches by delegate equality, so pass the same method group or stored delegate that
    /// was added; a freshly written lambda never matches, and removing a handler that is not
    /// subscribed changes nothing.
    /// </summary>
    public void RemoveOnMomentPublishCallback(Action<bool, string> onMomentPublishCallback)
    {
        mOnMomentPublishCallback -= onMomentPublishCallback;
    }
    
    public void RemoveOnMomentPublishPageCloseCallback(Action onMomentPublishPageCloseCallback)
    {
        mOnMomentPublishPageCloseCallback -= onMomentPublishPageCloseCallback;
    }
    
    public void RemoveOnMomentGetNoticeCallback(Action<bool, string> onMomentGetNoticeCallback)
    {
        mOnMomentGetNoticeCallback -= onMomentGetNoticeCallback;
    }

    public void RemoveOnMomentOpenCallback(Action onMomentOpenCallback)
    {
        mOnMomentOpenCallback -= onMomentOpenCallback;
    }

    public void RemoveOnMomentCloseCallback(Action onMomentCloseCallback)
    {
        mOnMomentCloseCallback -= onMomentCloseCallback;
    }

    public void RemoveOnMomentAutoCloseCallback(Action<bool> onMomentAutoCloseCallback)
    {
        mOnMomentAutoCloseCallback -= onMomentAutoCloseCallback;
    }

    public void RemoveOnMomentLoggedCallback(Action onMomentLoggedCallback)
    {
        mOnMomentLoggedCallback -= onMomentLoggedCallback;
    }

    public void RemoveOnMomentSceneEventCallback(Action<string> onMomentSceneEventCallback)
    {
        mOnMomentSceneEventCallback -= onMomentSceneEventCallback;
    }

    /// <summary>
    /// Adding the same handler twice makes it run twice per raise and needs two removals to clear.
    /// </summary>
    public void AddOnMomentPublishCallback(Action<bool, string> onMomentPublishCallback)
    {
        mOnMomentPublishCallback += onMomentPublishCallback;
    }
    
    public void AddOnMomentPublishPageCloseCallback(Action onMomentPublishPageCloseCallback)
    {
        mOnMomentPublishPageCloseCallback += onMomentPublishPageCloseCallback;
    }
    
    public void AddOnMomentGetNoticeCallback(Action<bool, string> onMomentGetNoticeCallback)
    {
        mOnMomentGetNoticeCallback += onMomentGetNoticeCallback;
    }

    public void AddOnMomentOpenCallback(Action onMomentOpenCallback)
    {
        mOnMomentOpenCallback += onMomentOpenCallback;
    }

    public void AddOnMomentCloseCallback(Action onMomentCloseCallback)
    {
        mOnMomentCloseCallback += onMomentCloseCallback;
    }

    public void AddOnMomentAutoCloseCallback(Action<bool> onMomentAutoCloseCallback)
    {
        mOnMomentAutoCloseCallback += onMomentAutoCloseCallback;
    }

    public void AddOnMomentLoggedCallback(Action onMomentLoggedCallback)
    {
        mOnMomentLoggedCallback += onMomentLoggedCallback;
    }

    public void AddOnMomentSceneEventCallback(Action<string> onMomentSceneEventCallback)
    {
        mOnMomentSceneEventCallback += onMomentSceneEventCallback;
    }

    /// <summary>
    /// The ?. check makes raising with no subscribers a no-op; handlers run in subscription order,
    /// and an exception in one stops the ones after it. Subclasses may override to add work before
    /// or instead of the base raise.
    /// </summary>
    protected virtual void OnMomentPublishCallback(bool success, string msg)
    {
        mOnMomentPublishCallback?.Invoke(success, msg);
    }
    
    protected virtual void OnMomentPublishPageCloseCallback()
    {
        mOnMomentPublishPageCloseCallback?.Invoke();
    }
    
    protected virtual void OnMomentGetNoticeCallback(bool success, string msg)
    {
        mOnMomentGetNoticeCallback?.Invoke(success, msg);
    }

    protected virtual void OnMomentOpenCallback()
    {
        mOnMomentOpenCallback?.Invoke();
    }

    protected virtual void OnMomentCloseCallback()
    {
        mOnMomentCloseCallback?.Invoke();
    }

    protected virtual void OnMomentAutoCloseCallback(bool confirm)
    {
        mOnMomentAutoCloseCallback?.Invoke(confirm);
    }

    protected virtual void OnMomentLoggedCallback()
    {
        mOnMomentLoggedCallback?.Invoke();
    }

    protected virtual void OnMomentSceneEventCallback(string sceneType)
    {
        mOnMomentSceneEventCallback?.Invoke(sceneType);
    }

    #endregion
}

/// <summary>
/// Lists every public member of AbsMomentSDK, so each subclass satisfies it through the base class
/// with no extra code.
/// </summary>
public interface IMomentSDK
{
    bool IsOpen { get; }
    void FetchNotification(object args = null);
    void OpenMoment();
    bool OpenSpecialMomentEntrance(string sceneId);
    void CloseMoment();
    void CloseMomentByTips(string title, string desc);
    void RemoveOnMomentPublishCallback(Action<bool, string> onMomentPublishCallback);
    void RemoveOnMomentPublishPageCloseCallback(Action onMomentPublishPageCloseCallback);
    void RemoveOnMomentGetNoticeCallback(Action<bool, string> onMomentGetNoticeCallback);
    void RemoveOnMomentOpenCallback(Action onMomentOpenCallback);
    void RemoveOnMomentCloseCallback(Action onMomentCloseCallback);
    void RemoveOnMomentAutoCloseCallback(Action<bool> onMomentAutoCloseCallback);
    void RemoveOnMomentLoggedCallback(Action onMomentLoggedCallback);
    void RemoveOnMomentSceneEventCallback(Action<string> onMomentSceneEventCallback);
    void AddOnMomentPublishCallback(Action<bool, string> onMomentPublishCallback);
    void AddOnMomentPublishPageCloseCallback(Action onMomentPublishPageCloseCallback);
    void AddOnMomentGetNoticeCallback(Action<bool, string> onMomentGetNoticeCallback);
    void AddOnMomentOpenCallback(Action onMomentOpenCallback);
    void AddOnMomentCloseCallback(Action onMomentCloseCallback);
    void AddOnMomentAutoCloseCallback(Action<bool> onMomentAutoCloseCallback);
    void AddOnMomentLoggedCallback(Action onMomentLoggedCallback);
    void AddOnMomentSceneEventCallback(Action<string> onMomentSceneEventCallback);

    /// <summary>
    /// Always returns the DefaultMomentSDK singleton, whichever other AbsMomentSDK subclasses
    /// exist, reading ShareSingleTon again on each access.
    /// </summary>
    public static IMomentSDK Instance => SingleTon<DefaultMomentSDK>.ShareSingleTon;
}
