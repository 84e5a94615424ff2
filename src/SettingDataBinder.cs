/// <summary>
/// Central store for five setting values: the bgm, sound and yuYin ratios and the
/// isLeftXiGuanControl and isOpenJoystick flags, each held in a static BindableProperty.
/// InitDataBinder copies the current values from the user info, local data and statistics services
/// into them. Each Change method assigns a property's Value. Each Register/Unregister pair adds or
/// removes listeners on that same property.
/// </summary>
public static class SettingDataBinder
{
    /// <summary>
    /// Each property starts at 0 or false until InitDataBinder runs.
    /// </summary>
    private static BindableProperty<float> bgmRatio = new BindableProperty<float>(true, 0);

    private static BindableProperty<float> soundRatio = new BindableProperty<float>(true, 0);
    
    private static BindableProperty<float> yuYinRatio = new BindableProperty<float>(true, 0);
    
    private static BindableProperty<bool> isLeftXiGuanControl = new BindableProperty<bool>(true, false);
    
    private static BindableProperty<bool> isOpenJoystick = new BindableProperty<bool>(true, false);
    
    /// <summary>
    /// The bgm and sound ratios come from the user info service, the yuYin ratio and joystick state
    /// from local game data, and the control flag from the statistics service.
    /// </summary>
    public static void InitDataBinder()
    {
        ChangeBgmRatio(JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetBgmRatioValue());

        ChangeSoundRatio(JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService()
                .GetAudioEffectRatioValue());
        ChangeYuYinRatio(JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().GetYuYinRatioValue());
        
        ChangeGameControlXiGuanState(JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetGameControlXiGuan());
        
        ChangeJoystickOpenState(JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().IsOpenGameController());
    }   
    
    public static void ChangeBgmRatio(float ratio)
    {
        bgmRatio.Value = ratio;
    }

    /// <summary>
    /// invokeTimes and invokeOnAdded are passed straight to AddEvent, with defaults of -1 and
    /// false.
    /// </summary>
    public static void RegisterChangeBgmRatioEvent(BindablePropertyValueChangeDelegate<float>.CallBack bindEvent,
        int invokeTimes = -1,
        bool invokeOnAdded = false)
    {
        bgmRatio.AddEvent(bindEvent, invokeTimes, invokeOnAdded);
    }

    /// <summary>
    /// Pass the same callback that was given to RegisterChangeBgmRatioEvent.
    /// </summary>
    public static void UnregisterChangeBgmRatioEvent(BindablePropertyValueChangeDelegate<float>.CallBack bindEvent)
    {
        bgmRatio.RemoveEvent(bindEvent);
    }

    public static void ChangeSoundRatio(float ratio)
    {
        soundRatio.Value = ratio;
    }

    public static void RegisterChangeSoundRatioEvent(BindablePropertyValueChangeDelegate<float>.CallBack bindEvent,
        int invokeTimes = -1,
        bool invokeOnAdded = false)
    {
        soundRatio.AddEvent(bindEvent, invokeTimes, invokeOnAdded);
    }

    public static void UnregisterChangeSoundRatioEvent(BindablePropertyValueChangeDelegate<float>.CallBack bindEvent)
    {
        soundRatio.RemoveEvent(bindEvent);
    }

    /// <summary>
    /// Seeded in InitDataBinder from local game data, unlike the bgm and sound ratios.
    /// </summary>
    public static void ChangeYuYinRatio(float ratio)
    {
        yuYinRatio.Value = ratio;
    }

    public static void RegisterChangeYuYinRatioEvent(BindablePropertyValueChangeDelegate<float>.CallBack bindEvent,
        int invokeTimes = -1,
        bool invokeOnAdded = false)
    {
        yuYinRatio.AddEvent(bindEvent, invokeTimes, invokeOnAdded);
    }

    public static void UnregisterChangeYuYinRatioEvent(BindablePropertyValueChangeDelegate<float>.CallBack bindEvent)
    {
        yuYinRatio.RemoveEvent(bindEvent);
    }

    public static void ChangeGameControlXiGuanState(bool isLeft)
    {
        isLeftXiGuanControl.Value = isLeft;
    }

    /// <summary>
    /// Listeners watch the value assigned by ChangeGameControlXiGuanState.
    /// </summary>
    public static void RegisterLeftXiGuanControlEvent(BindablePropertyValueChangeDelegate<bool>.CallBack bindEvent,
        int invokeTimes = -1,
        bool invokeOnAdded = false)
    {
        isLeftXiGuanControl.AddEvent(bindEvent, invokeTimes, invokeOnAdded);
    }

    public static void UnregisterLeftXiGuanControlEvent(BindablePropertyValueChangeDelegate<bool>.CallBack bindEvent)
    {
        isLeftXiGuanControl.RemoveEvent(bindEvent);
    }

    /// <summary>
    /// Seeded in InitDataBinder from IsOpenGameController.
    /// </summary>
    public static void ChangeJoystickOpenState(bool open)
    {
        isOpenJoystick.Value = open;
    }

    public static void RegisterJoystickOpenStateEvent(BindablePropertyValueChangeDelegate<bool>.CallBack bindEvent,
        int invokeTimes = -1,
        bool invokeOnAdded = false)
    {
        isOpenJoystick.AddEvent(bindEvent, invokeTimes, invokeOnAdded);
    }

    public static void UnregisterJoystickOpenStateEvent(BindablePropertyValueChangeDelegate<bool>.CallBack bindEvent)
    {
        isOpenJoystick.RemoveEvent(bindEvent);
    }
}
