// Stand-in for AppLovin MAX (MaxSdkBase, MaxSdkAndroid, MaxSdkCallbacks; global namespace): ads are not rebuilt, so this
// answers as a device with no ad account would. The SDK itself initialises (its callback comes at the end of a later
// frame), but no ad is ever loaded or ready: each load ends in OnAdLoadFailedEvent (NoFill) and a show in
// OnAdDisplayFailedEvent, at the end of a later frame, as the SDK calls back asynchronously.

using System;
using UnityEngine;

public class MaxSdkBase
{
    /// <summary>
    /// This stub's ErrorCode lists only NoFill, while the SDK's enum has more codes.
    /// </summary>
    public enum ErrorCode { NoFill = 204 }

    public class SdkConfiguration
    {
        public bool IsSuccessfullyInitialized { get; internal set; }
    }

    public class AdInfo
    {
        public double Revenue { get; internal set; } = -1;
        public string RevenuePrecision { get; internal set; } = "";
    }

    public class ErrorInfo
    {
        public ErrorCode Code { get; internal set; }
        public string Message { get; internal set; }
        public override string ToString() => "[ErrorInfo code: " + Code + ", message: " + Message + "]";
    }

    /// <summary>
    /// Empty in this stub, while the SDK's Reward carries a label and an amount for the granted
    /// reward.
    /// </summary>
    public class Reward { }

    internal const string NoAd = "No ad to show: no ad account on this device";

    internal static ErrorInfo NoFill() => new ErrorInfo { Code = ErrorCode.NoFill, Message = NoAd };
}

public class MaxSdkAndroid : MaxSdkBase
{
    /// <summary>
    /// These three calls are ignored in this stub, while the SDK passes the test device ids,
    /// consent and do-not-sell flags to its native layer.
    /// </summary>
    public static void SetTestDeviceAdvertisingIdentifiers(string[] advertisingIdentifiers) { }
    public static void SetHasUserConsent(bool hasUserConsent) { }
    public static void SetDoNotSell(bool doNotSell) { }

    public static void InitializeSdk() =>
        DeviceAnswer.Later(() => MaxSdkCallbacks.RaiseInitialized(new SdkConfiguration { IsSuccessfullyInitialized = true }));

    public static void LoadRewardedAd(string adUnitIdentifier) =>
        DeviceAnswer.Later(() => MaxSdkCallbacks.Rewarded.RaiseLoadFailed(adUnitIdentifier, NoFill()));

    public static bool IsRewardedAdReady(string adUnitIdentifier) => false;

    public static void ShowRewardedAd(string adUnitIdentifier) =>
        DeviceAnswer.Later(() => MaxSdkCallbacks.Rewarded.RaiseDisplayFailed(adUnitIdentifier, NoFill(), new AdInfo()));

    public static void LoadInterstitial(string adUnitIdentifier) =>
        DeviceAnswer.Later(() => MaxSdkCallbacks.Interstitial.RaiseLoadFailed(adUnitIdentifier, NoFill()));

    public static bool IsInterstitialReady(string adUnitIdentifier) => false;

    public static void ShowInterstitial(string adUnitIdentifier) =>
        DeviceAnswer.Later(() => MaxSdkCallbacks.Interstitial.RaiseDisplayFailed(adUnitIdentifier, NoFill(), new AdInfo()));
}

public static class MaxSdkCallbacks
{
    public static event Action<MaxSdkBase.SdkConfiguration> OnSdkInitializedEvent;

    // A new launch of the player (the frame loop's Reset) starts with no listeners, as a new process would.
    static MaxSdkCallbacks() => UnityEngine.EngineLoop.Restarted += () =>
    {
        OnSdkInitializedEvent = null;
        Rewarded.Clear();
        Interstitial.Clear();
    };

    internal static void RaiseInitialized(MaxSdkBase.SdkConfiguration configuration) => OnSdkInitializedEvent?.Invoke(configuration);

    public static class Rewarded
    {
        public static event Action<string, MaxSdkBase.AdInfo> OnAdLoadedEvent;
        public static event Action<string, MaxSdkBase.ErrorInfo> OnAdLoadFailedEvent;
        public static event Action<string, MaxSdkBase.AdInfo> OnAdDisplayedEvent;
        public static event Action<string, MaxSdkBase.AdInfo> OnAdClickedEvent;
        public static event Action<string, MaxSdkBase.AdInfo> OnAdRevenuePaidEvent;
        public static event Action<string, MaxSdkBase.AdInfo> OnAdHiddenEvent;
        public static event Action<string, MaxSdkBase.ErrorInfo, MaxSdkBase.AdInfo> OnAdDisplayFailedEvent;
        public static event Action<string, MaxSdkBase.Reward, MaxSdkBase.AdInfo> OnAdReceivedRewardEvent;

        internal static void RaiseLoadFailed(string adUnitIdentifier, MaxSdkBase.ErrorInfo error) => OnAdLoadFailedEvent?.Invoke(adUnitIdentifier, error);
        internal static void RaiseDisplayFailed(string adUnitIdentifier, MaxSdkBase.ErrorInfo error, MaxSdkBase.AdInfo info) => OnAdDisplayFailedEvent?.Invoke(adUnitIdentifier, error, info);
        internal static void Clear()
        {
            OnAdLoadedEvent = OnAdDisplayedEvent = OnAdClickedEvent = OnAdRevenuePaidEvent = OnAdHiddenEvent = null;
            OnAdLoadFailedEvent = null;
            OnAdDisplayFailedEvent = null;
            OnAdReceivedRewardEvent = null;
        }
    }

    public static class Interstitial
    {
        public static event Action<string, MaxSdkBase.AdInfo> OnAdLoadedEvent;
        public static event Action<string, MaxSdkBase.ErrorInfo> OnAdLoadFailedEvent;
        public static event Action<string, MaxSdkBase.AdInfo> OnAdDisplayedEvent;
        public static event Action<string, MaxSdkBase.AdInfo> OnAdClickedEvent;
        public static event Action<string, MaxSdkBase.AdInfo> OnAdHiddenEvent;
        public static event Action<string, MaxSdkBase.ErrorInfo, MaxSdkBase.AdInfo> OnAdDisplayFailedEvent;

        internal static void RaiseLoadFailed(string adUnitIdentifier, MaxSdkBase.ErrorInfo error) => OnAdLoadFailedEvent?.Invoke(adUnitIdentifier, error);
        internal static void RaiseDisplayFailed(string adUnitIdentifier, MaxSdkBase.ErrorInfo error, MaxSdkBase.AdInfo info) => OnAdDisplayFailedEvent?.Invoke(adUnitIdentifier, error, info);
        internal static void Clear()
        {
            OnAdLoadedEvent = OnAdDisplayedEvent = OnAdClickedEvent = OnAdHiddenEvent = null;
            OnAdLoadFailedEvent = null;
            OnAdDisplayFailedEvent = null;
        }
    }
}
