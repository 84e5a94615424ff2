/*
 * Holds a value and notifies callbacks that are registered per listener object whenever the value
 * is set. Callbacks are stored grouped by their target object, so one listener's callbacks can be
 * dropped together through RemoveEvent(target), which the notifier base class calls during
 * cleanup. SetValue stores the value and, unless told not to, runs every callback; a callback
 * whose Execute returns true is removed afterwards.
 */
using System.Collections.Generic;

/// <summary>
/// 数据类型
/// </summary>
public class BaseData<T>:BindablePropertyBase<T>,IBindDataBase
{
    //存储对象，方便删除监听
    //存储监听的所有方法
    private Dictionary<object, List<BindablePropertyValueChangeDelegate<T>>> mValueChangedCallBacks = new Dictionary<object, List<BindablePropertyValueChangeDelegate<T>>>();

    public BaseData(bool skipSameValue = true, T defult = default) : base(skipSameValue, defult)
    {
    }

    public override void SetValue(T value,bool invokeChangeCallBack = true)
    {
        _value = value;
        // Passing false updates the value silently, so no callback runs and none is removed.
        if (invokeChangeCallBack == true)
            ValueChanged(_value);
    }

    private void ValueChanged(T newValue)
    {
        // Both the dictionary and each list are copied before iterating, so a callback may add or
        // remove listeners while notification runs without breaking the enumeration.
        foreach (var Delegates in new List<KeyValuePair<object, List<BindablePropertyValueChangeDelegate<T>>>>(mValueChangedCallBacks)) //每一个监听者
        {
            List<BindablePropertyValueChangeDelegate<T>> mValueChangedCallBacksList = new List<BindablePropertyValueChangeDelegate<T>>(Delegates.Value);
            //存储需要移除的监听方法
            for (int i = mValueChangedCallBacksList.Count - 1; i >= 0; i--)
            {
                //为true时需要移除的监听方法
                if (mValueChangedCallBacksList[i].Execute(newValue))
                {
                    Delegates.Value.Remove(mValueChangedCallBacksList[i]);
                }
            }
        }
    }

    /// <summary>
    /// 添加监听
    /// </summary>
    /// <param name="target">监听对象Object</param>
    /// <param name="CallBack">委托</param>
    public void AddEvent(object target, BindablePropertyValueChangeDelegate<T>.CallBack CallBack, bool invokeOnAdded = false)
    {
        var delegates = new BindablePropertyValueChangeDelegate<T>(CallBack, -1);
        // A second AddEvent with the same target appends to that target's list instead of
        // replacing it.
        if (mValueChangedCallBacks.TryGetValue(target, out var currentDelegateList))
        {
            currentDelegateList.Add(delegates);
            mValueChangedCallBacks[target] = currentDelegateList;
        }
        else
        {
            List<BindablePropertyValueChangeDelegate<T>> iBindableProperties = new List<BindablePropertyValueChangeDelegate<T>>();
            iBindableProperties.Add(delegates);
            mValueChangedCallBacks.Add(target, iBindableProperties);
        }

        // The result of this immediate call is ignored, so a callback that returns true here stays
        // registered.
        if (invokeOnAdded)
            delegates?.Execute(Value);
    }

    /// <summary>
    /// 移除监听
    /// </summary>
    /// <param name="target">监听对象Object</param>
    /// <param name="onChangeDelegate">委托</param>
    /// <returns>是否传入的是正确的委托方法</returns>
    public bool RemoveEvent(object target, BindablePropertyValueChangeDelegate<T> onChangeDelegate)
    {
        bool isRight = false;
        // An unknown target returns false, and a target whose list becomes empty keeps its key.
        if (mValueChangedCallBacks.TryGetValue(target, out var currentDelegateList))
        {
            var delegateCount = currentDelegateList.Count;
            // Scanning backwards keeps RemoveAt from shifting entries not yet checked; every equal
            // entry is removed, and the result is true if any matched.
            for (int i = delegateCount - 1; i >= 0; i--)
            {
                if (currentDelegateList[i].Equals(onChangeDelegate))
                {
                    isRight = true;
                    currentDelegateList.RemoveAt(i);
                }
            }

            mValueChangedCallBacks[target] = currentDelegateList;
        }

        return isRight;
    }

    /// <summary>
    /// 移除监听
    /// </summary>
    /// <param name="target">监听对象Object</param>
    public void RemoveEvent(object target)
    {
        // Removing a target that was never added does nothing.
        mValueChangedCallBacks.Remove(target);
    }

    /// <summary>
    /// 移除全部监听
    /// </summary>
    public void RemoveALLEvent()
    {
        mValueChangedCallBacks.Clear();
    }
}
