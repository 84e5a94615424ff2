/*
 * Ad SDKs register under a name. Each request builds an ordered list from the names configured in
 * GameGate and walks it through a continuation: an SDK without an ad calls the next-step lambda,
 * which retries with the following index. Rewarded and interstitial requests wrap the caller's
 * callbacks so a statistics event with 1 or 0 is recorded first. Only rewarded exhaustion shows
 * the not-enough-ads popup; interstitial exhaustion just fails, and banners simply stop.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 广告总管理：各家广告 SDK 在 BaseSDKads.Init 时按 AdName 登记到这里；
/// 播放时按服务器给的顺序（GameGate 的 adsrwdorder / adsinstlorder，默认 Max）一家家试，
/// 一家没有广告（m_callFuncPlayNext）就交给下一家，都没有就提示并走调用方的失败回调。
/// </summary>
public class SDKADTotalManager
{
    // 点击看广告后转菊花等待的秒数
    public const float ADwaitTime = 1f;

    // 开一局后置为 true，结算时播过插屏后置回 false
    public static bool NeedShowInterAdAtPoint = false;

    /// <summary>
    /// Static registry shared by every instance; names the server lists but that were never
    /// registered are skipped.
    /// </summary>
    private static readonly Dictionary<string, BaseSDKads> m_adSdks = new Dictionary<string, BaseSDKads>();

    private static SDKADTotalManager _sharedInstance;
    public static SDKADTotalManager sharedInstance
    {
        get
        {
            if (_sharedInstance == null)
            {
                _sharedInstance = new SDKADTotalManager();
            }
            return _sharedInstance;
        }
    }

    public static void AddAdSdk(string adName, BaseSDKads adSdk)
    {
        // Registering the same name again replaces the earlier SDK.
        m_adSdks[adName] = adSdk;
    }

    public void Init()
    {
        SdkAdMax.sharedInstance.Init();
        SdkAdGroMore.sharedInstance.Init();
        SdkAdMinigame.sharedInstance.Init();
    }

    // 激励视频
    public void ShowAd(Action callFuncSuccess, Action<string> callFuncFail, ADWeiZhi weiZhi, int canShu = 0, Action onStartPlayAd = null)
    {
        List<BaseSDKads> adSdks = GetAdSdks(GameGate.sharedInstance.GetRewardADNames());
        PlayRewardedVideo(adSdks, 0, () =>
        {
            FlurryStatisticsGame.FlurryClickWathAD(weiZhi, 1, UserLocation.CountryLevel, canShu);
            callFuncSuccess?.Invoke();
        }, msg =>
        {
            FlurryStatisticsGame.FlurryClickWathAD(weiZhi, 0, UserLocation.CountryLevel, canShu);
            callFuncFail?.Invoke(msg);
        }, onStartPlayAd);
    }

    private void PlayRewardedVideo(List<BaseSDKads> adSdks, int index, Action callFuncSuccess, Action<string> callFuncFail, Action onStartPlayAd)
    {
        if (index >= adSdks.Count)
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupADNotEnough();
            callFuncFail?.Invoke("no rewarded ad");
            return;
        }
        // Example: with order [Max, GroMore], if Max has nothing it calls the lambda with index 1
        // and GroMore tries. If GroMore also has nothing, index 2 equals Count and the popup plus
        // failure follow. If an SDK invokes the failure callback itself, that failure goes
        // straight to the caller.
        adSdks[index].StartShowRewardedVedioAd(callFuncSuccess, callFuncFail,
            () => PlayRewardedVideo(adSdks, index + 1, callFuncSuccess, callFuncFail, onStartPlayAd), onStartPlayAd);
    }

    // 插屏
    public void ShowInstl(Action callFuncSuccess, Action<string> callFuncFail)
    {
        List<BaseSDKads> adSdks = GetAdSdks(GameGate.sharedInstance.GetInitalADNames());
        PlayInterstitialVideo(adSdks, 0, () =>
        {
            FlurryStatisticsGame.FlurryShowChaPing(1, UserLocation.CountryLevel);
            callFuncSuccess?.Invoke();
        }, msg =>
        {
            FlurryStatisticsGame.FlurryShowChaPing(0, UserLocation.CountryLevel);
            callFuncFail?.Invoke(msg);
        });
    }

    private void PlayInterstitialVideo(List<BaseSDKads> adSdks, int index, Action callFuncSuccess, Action<string> callFuncFail)
    {
        if (index >= adSdks.Count)
        {
            // Unlike rewarded video, running out of interstitial SDKs shows no popup.
            callFuncFail?.Invoke("no interstitial ad");
            return;
        }
        adSdks[index].StartShowInterstitialVedioAd(callFuncSuccess, callFuncFail,
            () => PlayInterstitialVideo(adSdks, index + 1, callFuncSuccess, callFuncFail));
    }

    // 横幅
    public void ShowBanner()
    {
        // Counted before any SDK is tried, so it is logged even when no banner appears.
        FlurryStatisticsGame.FlurryShowBannerAd(UserLocation.CountryLevel);
        PlayBanner(GetAdSdks(GameGate.sharedInstance.GetBannerADNames()), 0);
    }

    private void PlayBanner(List<BaseSDKads> adSdks, int index)
    {
        // There is no failure path: when every SDK passes, no banner shows and nobody is told.
        if (index < adSdks.Count)
        {
            adSdks[index].StartShowBannerViewAd(() => PlayBanner(adSdks, index + 1));
        }
    }

    public void CloseBannerViewAD()
    {
        // Closes the banner on every registered SDK, not only those in the banner order.
        foreach (BaseSDKads adSdk in m_adSdks.Values)
        {
            adSdk.CloseBannerViewAD();
        }
    }

    // 按顺序取出已登记的广告 SDK
    private static List<BaseSDKads> GetAdSdks(IEnumerable<string> adNames)
    {
        List<BaseSDKads> result = new List<BaseSDKads>();
        foreach (string adName in adNames)
        {
            // Keeps the configured order; a name listed twice yields the SDK twice.
            if (m_adSdks.TryGetValue(adName, out BaseSDKads adSdk) && adSdk != null)
            {
                result.Add(adSdk);
            }
        }
        return result;
    }
}
