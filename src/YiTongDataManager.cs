/*
 * Persists two flags, active and open, through SunnyPlayerPrefs and mirrors each into a bindable
 * property that callers register callbacks on. InitDataManager copies stored values into both
 * properties, which start as true until then; each setter writes prefs before updating its
 * property.
 */
using PreviewLabs;

public class YiTongDataManager
{
    private string Key_IsActive = "K_YTIA";
    private string Key_IsOpen = "K_YTIO";

    private BindableProperty<bool> isActiveYiTong = new BindableProperty<bool>(true);
    /// <summary>
    /// Holds the raw stored open flag, not the active-and-open result IsOpenYiTong returns.
    /// </summary>
    private BindableProperty<bool> isOpenYiTong = new BindableProperty<bool>(true);

    public void InitDataManager()
    {
        isActiveYiTong.Value = IsActive();
        isOpenYiTong.Value = IsOpen();
    }
    
    private bool IsActive()
    {
        return SunnyPlayerPrefs.GetBool(Key_IsActive);
    }
    public bool IsActiveYiTong()
    {
        return IsActive();
    }
    public void SetActiveStatus(bool status)
    {
        SunnyPlayerPrefs.SetBool(Key_IsActive, status);
        isActiveYiTong.Value = status;
    }

    private bool IsOpen()
    {
        return SunnyPlayerPrefs.GetBool(Key_IsOpen);
    }
    /// <summary>
    /// Open only counts while active: stored open true with active false returns false.
    /// </summary>
    public bool IsOpenYiTong()
    {
        return IsActive() && IsOpen();
    }
    /// <summary>
    /// Toggles from the stored value rather than the property, so it flips correctly even before
    /// InitDataManager runs.
    /// </summary>
    public void ChangeOpenStatus()
    {
        var resultStatus = !IsOpen();
        SunnyPlayerPrefs.SetBool(Key_IsOpen, resultStatus);
        isOpenYiTong.Value = resultStatus;
    }

    public static bool CONTROL_LEFT = true;

    public void RegisterIsActiveEvent(BindablePropertyValueChangeDelegate<bool>.CallBack callBack, int invokeTimes = -1, bool invokeOnAdded = true)
    {
        isActiveYiTong.AddEvent(callBack, invokeTimes, invokeOnAdded);
    }
    public void UnregisterIsActiveEvent(BindablePropertyValueChangeDelegate<bool>.CallBack callBack)
    {
        isActiveYiTong.RemoveEvent(callBack);
    }

    public void RegisterIsOpenEvent(BindablePropertyValueChangeDelegate<bool>.CallBack callBack, int invokeTimes = -1, bool invokeOnAdded = true)
    {
        isOpenYiTong.AddEvent(callBack, invokeTimes, invokeOnAdded);
    }
    public void UnregisterIsOpenEvent(BindablePropertyValueChangeDelegate<bool>.CallBack callBack)
    {
        isOpenYiTong.RemoveEvent(callBack);
    }
}
