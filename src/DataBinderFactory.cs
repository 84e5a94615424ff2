/// <summary>
/// 数据绑定的工厂：进主页时把存档里的设置（音量、操作习惯、摇杆）灌进 SettingDataBinder 一次；登出或换号时销毁，下次进主页重新灌
/// </summary>
public class DataBinderFactory
{
    private static DataBinderFactory _sharedDataBinderFactory;

    /// <summary>
    /// Kept per instance, so after DestoryDataBinderFactory the next shared instance loads the
    /// settings again.
    /// </summary>
    private bool isInited = false;

    public static DataBinderFactory SharedDataBinderFactory()
    {
        if (_sharedDataBinderFactory == null)
        {
            _sharedDataBinderFactory = new DataBinderFactory();
        }
        return _sharedDataBinderFactory;
    }

    public void InitDataBinder()
    {
        // Later calls return without touching SettingDataBinder.
        if (isInited)
        {
            return;
        }
        isInited = true;
        SettingDataBinder.InitDataBinder();
    }

    public void DestoryDataBinderFactory()
    {
        // Clears the shared reference only when it points to this instance; a call on a stale
        // instance leaves the current one alone.
        if (_sharedDataBinderFactory == this)
        {
            _sharedDataBinderFactory = null;
        }
    }
}
