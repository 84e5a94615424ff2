/// <summary>
/// 响应式变量基类
/// </summary>
public abstract class BindablePropertyBase<T>
{
    /// <summary>
    /// When true, the Value setter ignores assignments equal to the current value, so no callbacks
    /// fire.
    /// </summary>
    private bool SkipSameValue;
    protected T _value;
    public abstract void SetValue(T value, bool invokeChangeCallBack = true);

    protected BindablePropertyBase(bool skipSameValue = true, T defult = default(T))
    {
        SkipSameValue = skipSameValue;
        _value = defult;
    }
    public T Value
    {
        get { return _value; }
        set
        {
            // Static Equals handles null on either side, and calling SetValue directly skips this
            // check.
            if (SkipSameValue && Equals(_value, value))
            {
                return;
            }
            SetValue(value, true);
        }
    }
    public override string ToString()
    {
        return Value == null ? "null" : Value.ToString();
    }
}
