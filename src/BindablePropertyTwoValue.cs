/*
 * Holds two values and notifies a list of change callbacks whenever either one is set, always
 * passing both current values. The Value1 and Value2 setters drop equal assignments when skipping
 * is on, then go through SetValue1 or SetValue2, which store the value and run ValueChanged.
 * Callbacks come in as plain methods or as a MonoBehaviour plus method name and are wrapped in
 * BindablePropertyValueChangeDelegate. An entry leaves the list when its Execute returns true or
 * when RemoveEvent finds it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 响应式变量-双变量
/// <para>使用正常AddListener回调,本类变化时无法自动注销回调,需手动注销delegate.例如OnDestroy中处理</para>
/// </summary>
public class BindablePropertyTwoValue<T1, T2>
{
    /// <summary>
    /// Registered callbacks are kept in add order, and ValueChanged walks the list backwards.
    /// </summary>
    private List<BindablePropertyValueChangeDelegate<T1, T2>> mValueChangedCallBacks = new List<BindablePropertyValueChangeDelegate<T1, T2>>();
    protected T1 _value1;
    protected T2 _value2;
    private bool SkipSameValue;
    public BindablePropertyTwoValue(bool skipSameValue = true, T1 defult1 = default(T1), T2 defult2 = default(T2))
    {
        SkipSameValue = skipSameValue;
        _value1 = defult1;
        _value2 = defult2;
    }

    public T1 Value1
    {
        get { return _value1; }
        set
        {
            if (SkipSameValue && Equals(_value1, value))
            {
                return;
            }
            SetValue1(value, true);
        }
    }
    public T2 Value2
    {
        get { return _value2; }
        set
        {
            if (SkipSameValue && Equals(_value2, value))
            {
                return;
            }
            SetValue2(value, true);
        }
    }
    public void SetValue1(T1 value, bool invokeChangeCallBack = true)
    {
        _value1 = value;
        if (invokeChangeCallBack)
        {
            // Both values are passed, so a listener that only cares about Value1 still receives
            // the unchanged Value2.
            ValueChanged(_value1, _value2);
        }
    }

    public void SetValue2(T2 value, bool invokeChangeCallBack = true)
    {
        _value2 = value;
        if (invokeChangeCallBack)
        {
            ValueChanged(_value1, _value2);
        }
    }

    private void ValueChanged(T1 newValue1, T2 newValue2)
    {
        // Walking from the end lets RemoveAt drop an entry without shifting any index not yet
        // visited, so callbacks run newest first.
        for (int i = mValueChangedCallBacks.Count - 1; i >= 0; --i)
        {
            // A true result from Execute means this entry is finished, and it is taken out of the
            // list.
            if (mValueChangedCallBacks[i].Execute(newValue1, newValue2))
            {
                mValueChangedCallBacks.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// 添加回调,必须需要[改变回调]和[是否立即调用一次回调]两个参数
    /// </summary>
    public BindablePropertyTwoValue<T1, T2> AddEvent(BindablePropertyValueChangeDelegate<T1, T2>.CallBack method, int invokeTimes = -1, bool invokeOnAdded = false)
    {
        BindablePropertyValueChangeDelegate<T1, T2> onChangeDelegate = new BindablePropertyValueChangeDelegate<T1, T2>(method, invokeTimes);
        return AddEvent(onChangeDelegate, invokeOnAdded);
    }
    /// <summary>
    /// <para>添加回调到gameobject上面,必须需要[回调所在的本地localScript],[回调方法名],[是否立即调用一次回调]三个参数</para>
    /// <para>目前不支持c#层的委托以字符串方式调用</para>
    /// </summary>
    public BindablePropertyTwoValue<T1, T2> AddEvent(MonoBehaviour target, string methodName, int invokeTimes = -1, bool invokeOnAdded = false)
    {
        BindablePropertyValueChangeDelegate<T1, T2> onChangeDelegate = new BindablePropertyValueChangeDelegate<T1, T2>(target, methodName, invokeTimes);
        return AddEvent(onChangeDelegate, invokeOnAdded);
    }
    private BindablePropertyTwoValue<T1, T2> AddEvent(BindablePropertyValueChangeDelegate<T1, T2> onChangeDelegate, bool invokeOnAdded = false)
    {
        // The entry is added before the optional immediate call, and that call's result is not
        // checked, so the entry stays registered either way.
        mValueChangedCallBacks.Add(onChangeDelegate);
        if (invokeOnAdded)
        {
            onChangeDelegate?.Execute(Value1, Value2);
        }
        return this;
    }

    /// <summary>
    /// 移除回调
    /// </summary>
    public bool RemoveEvent(BindablePropertyValueChangeDelegate<T1, T2>.CallBack method)
    {
        // Only the first matching entry is removed, so a callback added twice stays registered
        // once; matching uses the stored entry's Equals against the bare callback.
        for (int i = 0, count = mValueChangedCallBacks.Count; i < count; i++)
        {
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
        // A new wrapper with the same target and name is built only to be compared with the stored
        // entries.
        return RemoveEvent(new BindablePropertyValueChangeDelegate<T1, T2>(target, methodName));
    }

    /// <summary>
    /// 移除gameobject上的回调
    /// </summary>
    public bool RemoveEvent(BindablePropertyValueChangeDelegate<T1, T2> onChangeDelegate)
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
