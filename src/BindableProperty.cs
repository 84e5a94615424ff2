/*
 * Holds one value and a list of change callbacks, each wrapped in a
 * BindablePropertyValueChangeDelegate. SetValue stores the value and can run every wrapper. The
 * result of each wrapper's Execute decides whether it leaves the list, so callbacks with a limited
 * invoke count drop out by themselves. All AddEvent overloads go through one private method, and
 * RemoveEvent finds entries through the wrapper's Equals.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 响应式变量-单变量
/// <para>使用正常AddListener回调,本类变化时无法自动注销回调,需手动注销delegate.例如OnDestroy中处理</para>
/// </summary>
public sealed class BindableProperty<T> : BindablePropertyBase<T>
{
    private List<BindablePropertyValueChangeDelegate<T>> mValueChangedCallBacks = new List<BindablePropertyValueChangeDelegate<T>>();
    public BindableProperty(bool skipSameValue = true, T defult = default(T)) : base(skipSameValue, defult)
    {
    }
    public override void SetValue(T value, bool invokeChangeCallBack = true)
    {
        _value = value;
        if (invokeChangeCallBack)
        {
            ValueChanged(_value);
        }
    }
    private void ValueChanged(T newValue)
    {
        // Walks from the end so RemoveAt(i) only shifts entries already visited; a forward loop
        // would skip the wrapper after each removed one.
        for (int i = mValueChangedCallBacks.Count - 1; i >= 0; --i)
        {
            // Execute returns true when the wrapper is used up or has nothing to call, e.g. a
            // wrapper added with invokeTimes 1 runs once and is removed here.
            if (mValueChangedCallBacks[i].Execute(newValue))
            {
                mValueChangedCallBacks.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// 添加回调,必须需要[改变回调]和[是否立即调用一次回调]两个参数
    /// </summary>
    public BindableProperty<T> AddEvent(BindablePropertyValueChangeDelegate<T>.CallBack method, int invokeTimes = -1, bool invokeOnAdded = false)
    {
        // An invokeTimes below zero means the callback runs on every change with no limit.
        BindablePropertyValueChangeDelegate<T> onChangeDelegate = new BindablePropertyValueChangeDelegate<T>(method, invokeTimes);
        return AddEvent(onChangeDelegate, invokeOnAdded);
    }
    public BindableProperty<T> AddEvent(BindablePropertyValueChangeDelegate<T>.CallBack method, bool invokeOnAdded)
    {
        return AddEvent(method, -1, invokeOnAdded);
    }
    /// <summary>
    /// <para>添加回调到gameobject上面,必须需要[回调所在的本地localScript],[回调方法名],[是否立即调用一次回调]三个参数</para>
    /// <para>目前不支持c#层的委托以字符串方式调用</para>
    /// </summary>
    public BindableProperty<T> AddEvent(MonoBehaviour target, string methodName, int invokeTimes = -1, bool invokeOnAdded = false)
    {
        BindablePropertyValueChangeDelegate<T> onChangeDelegate = new BindablePropertyValueChangeDelegate<T>(target, methodName, invokeTimes);
        return AddEvent(onChangeDelegate, invokeOnAdded);
    }
    private BindableProperty<T> AddEvent(BindablePropertyValueChangeDelegate<T> onChangeDelegate, bool invokeOnAdded = false)
    {
        mValueChangedCallBacks.Add(onChangeDelegate);
        if (invokeOnAdded)
        {
            // The result of Execute is not checked here, so a wrapper exhausted by this first call
            // stays listed until the next change, where it finds nothing to call and is removed.
            onChangeDelegate?.Execute(Value);
        }
        return this;
    }
    /// <summary>
    /// 移除回调
    /// </summary>
    public bool RemoveEvent(BindablePropertyValueChangeDelegate<T>.CallBack method)
    {
        for (int i = 0, count = mValueChangedCallBacks.Count; i < count; i++)
        {
            // The wrapper's Equals matches the same delegate, or the same MonoBehaviour target and
            // method name; only the first match is removed.
            if (mValueChangedCallBacks[i].Equals(method))
            {
                mValueChangedCallBacks.RemoveAt(i);
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 移除gameobject上的回调
    /// </summary>
    public bool RemoveEvent(MonoBehaviour target, string methodName)
    {
        // A temporary wrapper carries just target and name, which is all Equals compares for
        // wrappers that are not raw delegates.
        return RemoveEvent(new BindablePropertyValueChangeDelegate<T>(target, methodName));
    }
    /// <summary>
    /// 移除gameobject上的回调
    /// </summary>
    public bool RemoveEvent(BindablePropertyValueChangeDelegate<T> onChangeDelegate)
    {
        for (int i = 0, count = mValueChangedCallBacks.Count; i < count; i++)
        {
            if (mValueChangedCallBacks[i].Equals(onChangeDelegate))
            {
                mValueChangedCallBacks.RemoveAt(i);
                return true;
            }
        }
        return false;
    }
}
