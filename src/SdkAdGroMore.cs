/// <summary>
/// Ad SDK entry under the name "GroMore". It is a singleton component on BaseSDKads.gobjAD, reused
/// if already attached and added otherwise. Requests for rewarded and interstitial videos show
/// nothing and immediately invoke m_callFuncPlayNext. Log prints only when isDebug is true and msg
/// is not null.
/// </summary>
public class SdkAdGroMore : BaseSDKads
{

    #region 单例
    /// <summary>
    /// 单例
    /// </summary>  
    private static SdkAdGroMore _instance;
    public static SdkAdGroMore sharedInstance
    {
        get
        {
            if (_instance == null)
            {
                _instance = BaseSDKads.gobjAD.GetComponent<SdkAdGroMore>();
                if (_instance == null)
                {
                    _instance = BaseSDKads.gobjAD.AddComponent<SdkAdGroMore>();
                }
            }
            return _instance;
        }
    }
    #endregion

    protected override string AdName =>"GroMore";
    private bool isDebug = false;

    public override void PlayRewardedVideoAD()
    {
        m_callFuncPlayNext?.Invoke();
    }

    public override void PlayInterstitialVideoAD()
    {
        m_callFuncPlayNext?.Invoke();
    }

    private void Log(object msg)
    {
        if (msg == null || !isDebug)
        {
            return;
        }
        UnityEngine.Debug.Log($"==={nameof(SdkAdGroMore)}==={msg}");
    }
}
