/*
 * Holds one static color mode shared by every component derived from DarkLightTool, and lets code
 * switch, set and listen to it. Each component registers its abstract OnDarkLightModeChange
 * handler in Awake and removes it in OnDestroy, so subclasses only decide how a mode is shown. The
 * generic subclass adds one serialized value per mode for those handlers to pick from.
 */
using BrireRel;
using UnityEngine;

/// <summary>
/// 亮暗模式切换
/// </summary>
public abstract class DarkLightTool : MonoBehaviour
{
    [SerializeField, CustomLabel("color模式使用lightMode")]
    protected bool useLightModeForColor = true;

    /// <summary>
    /// Static, so one value and one callback list serve all instances; it starts as Dark.
    /// </summary>
    public static BindableProperty<UIColorType> mColorType = new(true, UIColorType.Dark);

    protected abstract void OnDarkLightModeChange(UIColorType isDark);

    public static void ChangeDarkOrLight()
    {
        // Falls back to Dark whenever TryGetNext reports no next value.
        var _colorType = mColorType.Value.TryGetNext(out var _result) ? _result : UIColorType.Dark;
        SetDarkOrLight(_colorType);
    }
    
    public static void SetDarkOrLight(UIColorType colorType, bool needSaveData = true)
    {
        mColorType.Value = colorType;
        if(needSaveData)
            JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().SetDarkOrLightMode(colorType);
    }

    public static void RegisterDarkOrLightEvent(BindablePropertyValueChangeDelegate<UIColorType>.CallBack callback,
        int invokeTimes = -1,
        bool invokeOnAdded = false)
    {
        mColorType.AddEvent(callback, invokeTimes, invokeOnAdded);
    }

    public static void UnregisterDarkOrLightEvent(BindablePropertyValueChangeDelegate<UIColorType>.CallBack callback)
    {
        mColorType.RemoveEvent(callback);
    }

    private void Awake()
    {
        RegisterDarkOrLightEvent(OnDarkLightModeChange, invokeOnAdded: true);
    }

    private void OnDestroy()
    {
        UnregisterDarkOrLightEvent(OnDarkLightModeChange);
    }
}

/// <summary>
/// 亮暗模式切换
/// </summary>
public abstract class DarkLightTool<T> : DarkLightTool
{
    [SerializeField, CustomLabel("dark模式")]
    protected T darkMode;

    [SerializeField, CustomLabel("light模式")]
    protected T lightMode;

    [SerializeField, CustomLabel("color模式")]
    protected T colorMode;
}
