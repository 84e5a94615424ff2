/*
 * Holds a two-argument callback either as a raw delegate or as a MonoBehaviour plus a method name.
 * Set records which form is used. Cache runs once from isValid or Execute; it finds the named
 * method through the target's type hierarchy, checks that it returns void and takes exactly (T1,
 * T2), and binds a delegate. Execute counts down mInvokeTimes, and its result reports when the
 * binding is used up. Equals and GetHashCode go by target and method name, so two bindings of the
 * same handler compare equal.
 */
using System;
using System.Reflection;
using UnityEngine;

public class BindablePropertyValueChangeDelegate<T1, T2>
{
    public delegate void CallBack(T1 value1, T2 value2);
    private CallBack mCallBack;//回调方法
    private MethodInfo mMethod;
    private MonoBehaviour mTarget;
    private string mMethodName;
    private bool mCached = false;
    private bool mRawDelegate = false;
    /// <summary>
    /// A value of -1 means unlimited; a positive count drops by one per call, and the binding
    /// clears itself at 0.
    /// </summary>
    private int mInvokeTimes = -1;

    public BindablePropertyValueChangeDelegate(MonoBehaviour target, string methodName, int invokeTimes = -1)
    {
        Set(target, methodName, invokeTimes);
    }
    public BindablePropertyValueChangeDelegate(CallBack callback, int invokeTimes = -1)
    {
        Set(callback, invokeTimes);
    }

    public bool isValid
    {
        get
        {
            if (!mCached)
            {
                Cache();
            }
            // Cache runs first, so an unresolvable method name throws here rather than returning
            // false.
            return (mRawDelegate && mCallBack != null) || (mTarget != null && !string.IsNullOrEmpty(mMethodName));
        }
    }

    private void Clear()
    {
        mCallBack = null;
        mMethod = null;
        mTarget = null;
        mMethodName = null;
        mCached = false;
        mRawDelegate = false;
        mInvokeTimes = -1;
    }
    private string GetMethodName(CallBack callback)
    {
        return callback.Method.Name;
    }
    private bool IsValid(CallBack callback)
    {
        return callback != null;
    }
    private void Set(MonoBehaviour target, string methodName, int invokeTimes)
    {
        Clear();
        mTarget = target;
        mMethodName = methodName;
        mInvokeTimes = invokeTimes;
    }
    private void Set(CallBack callBack, int invokeTimes)
    {
        Clear();
        if (IsValid(callBack))
        {
            // A delegate on a MonoBehaviour is stored as target plus method name, so it equals a
            // name-based binding of the same method. Other delegates stay raw.
            mTarget = callBack.Target as MonoBehaviour;
            if (mTarget == null)
            {
                mCallBack = callBack;
                mRawDelegate = true;
            }
            else
            {
                mMethodName = GetMethodName(callBack);
            }

            mInvokeTimes = invokeTimes;
        }
    }
    private void Cache()
    {
        mCached = true;
        if (mRawDelegate)
        {
            return;
        }

        // After a target-based Set, mCallBack is null, so this branch does the lookup; it is
        // skipped when an existing delegate already matches the target and name.
        if (mCallBack == null || (mCallBack.Target as MonoBehaviour) != mTarget || GetMethodName(mCallBack) != mMethodName)
        {
            if (mTarget != null && !string.IsNullOrEmpty(mMethodName))
            {
                // Walks up the base types so that private methods declared on a base class are
                // found. If GetMethod throws, for example on an ambiguous overloaded name, the
                // catch moves on to the base type.
                for (Type type = mTarget.GetType(); mMethod == null && type != null; type = type.BaseType)
                {
                    try
                    {
                        mMethod = type.GetMethod(mMethodName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic);

                        if (mMethod != null)
                        {
                            break;
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }

                if (mMethod == null)
                {
                    throw new Exception(mTarget.name + "没有方法:" + mMethodName);
                }

                if (mMethod.ReturnType != typeof(void))
                {
                    throw new Exception(mTarget.name + "的方法:" + mMethodName + "的返回值必须是void");
                }

                // The parameter types must equal T1 and T2 exactly; a base or derived type fails.
                if (mMethod.GetParameters().Length < 2)
                {
                    throw new Exception(mTarget.name + "的方法:" + mMethodName + "传参小于2个");
                }

                if (mMethod.GetParameters().Length > 2)
                {
                    throw new Exception(mTarget.name + "的方法:" + mMethodName + "传参大于2个");
                }

                if (mMethod.GetParameters()[0].ParameterType != typeof(T1))
                {
                    throw new Exception(mTarget.name + "的方法:" + mMethodName + "传参1类型错误");
                }
                if (mMethod.GetParameters()[1].ParameterType != typeof(T2))
                {
                    throw new Exception(mTarget.name + "的方法:" + mMethodName + "传参2类型错误");
                }

                mCallBack = (CallBack)Delegate.CreateDelegate(typeof(CallBack), mTarget, mMethodName);
            }
        }
    }
    /// <summary>
    /// 执行回调
    /// </summary>
    public bool Execute(T1 oldValue, T2 newValue)
    {
        try
        {
            if (!mCached)
            {
                Cache();
            }

            bool hasCalled = false;

            if (mCallBack != null)
            {
                mCallBack(oldValue, newValue);
                hasCalled = true;
            }

            if (mMethod != null && !hasCalled)
            {
                object[] paramaters = new object[] { oldValue, newValue };
                mMethod.Invoke(mTarget, paramaters);
                hasCalled = true;
            }

            // With -1, each call returns false. With 2, the first call leaves 1 and returns false,
            // and the second reaches 0, clears and returns true. True is also returned when
            // nothing was called.
            if (hasCalled)
            {
                if (mInvokeTimes < 0)
                {
                    return false;
                }

                if (mInvokeTimes > 0)
                {
                    --mInvokeTimes;
                }

                if (mInvokeTimes == 0)
                {
                    Clear();
                    return true;
                }

                return false;
            }

            return true;
        }
        catch (Exception ex)
        {
            // Exceptions, including those thrown by Cache's checks, are logged and reported as
            // true instead of propagating.
            Debug.LogException(ex);
            return true;
        }
    }
    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            // Equality with null means the binding is empty: true exactly when isValid is false.
            return !isValid;
        }

        CallBack callback = obj as CallBack;

        if (callback != null)
        {
            if (callback.Equals(mCallBack))
                return true;
            var target = callback.Target as MonoBehaviour;

            return mTarget == target && string.Equals(mMethodName, GetMethodName(callback));
        }

        var del = obj as BindablePropertyValueChangeDelegate<T1, T2>;
        // Raw bindings have no target or name, so only their stored delegates are compared.
        if (del != null && (mRawDelegate || del.mRawDelegate))
        {
            return Equals(mCallBack, del.mCallBack);
        }
        return (del != null) && (mTarget == del.mTarget && string.Equals(mMethodName, del.mMethodName));
    }

    /// <summary>
    /// Used in hash tables
    /// </summary>
    public override int GetHashCode()
    {
        // OR-ing the name and target hashes keeps equal bindings hashing equal; a raw binding with
        // no name or target hashes to 0.
        int hash = mMethodName != null ? mMethodName.GetHashCode() : 0;

        if (mTarget != null)
        {
            hash |= mTarget.GetHashCode();
        }
        return hash;
    }
}
