/*
 * Shows AppLovin MAX rewarded and interstitial ads on Android behind the BaseSDKads interface.
 * InitAbsCallback starts the SDK and hands control to the base class once initialization succeeds.
 * The two InitAbsCallback4 methods attach the SDK event handlers, and the rewarded one also
 * requests the first ad. The Play methods show an ad that is already loaded, or else request one
 * and run a five-second wait coroutine before a last attempt. When an ad closes or fails to
 * display, its outcome flag goes to _CBackMsg and is then reset; load-state booleans carry what
 * the events report between calls.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using DG.Tweening;

public class SdkAdMax : BaseSDKads {
    private static SdkAdMax _instance;
    /// <summary>
    /// Set by LoadRewardAd and cleared by a load failure, a close, a display failure or a failed
    /// delayed attempt; PlayRewardedVideoAD reads it to decide whether a new load request is needed
    /// first.
    /// </summary>
    private bool isLoadRewardAd = false;
    private bool rewardAdIsReady = false;
    private bool isLoadFullScreenAd = false;
    private bool fullScreenAdIsReady = false;
    /// <summary>
    /// Set by the rewarded display-failure handler so the hide handler skips its callback; only
    /// PlayRewardedVideoAD clears it again.
    /// </summary>
    private bool isInvokeCallBack = false;
    
    /// <summary>
    /// Finds the component on gobjAD and adds it only if none exists, so repeated access returns
    /// the same instance.
    /// </summary>
    public static SdkAdMax sharedInstance {
        get {
            if (_instance == null) {
                _instance = gobjAD.GetComponent<SdkAdMax>();
                if (_instance == null) {
                    _instance = gobjAD.AddComponent<SdkAdMax>();
                }
            }
            return _instance;
        }
    }


    protected override string AdName
    {
        get
        {
            return "Max";
        }

    }

    public sealed override void InitAbsCallback()
    {
        // The handler is subscribed before InitializeSdk is called so it is already attached when
        // initialization reports back; the base setup runs only on success.
        MaxSdkCallbacks.OnSdkInitializedEvent += (MaxSdkBase.SdkConfiguration sdkConfiguration) => {
            Log("AppLovin SDK initialized === " + sdkConfiguration.IsSuccessfullyInitialized);
            if(sdkConfiguration.IsSuccessfullyInitialized) {
                base.InitAbsCallback();
            }
        };

        MaxSdkAndroid.SetTestDeviceAdvertisingIdentifiers(new string[]{"TEST_DEVICE_ID_1", "TEST_DEVICE_ID_2", "TEST_DEVICE_ID_3"});
        MaxSdkAndroid.SetHasUserConsent(true);
        MaxSdkAndroid.SetDoNotSell(false);
        MaxSdkAndroid.InitializeSdk();
    }


    private bool isDebug = true;
    /// <summary>
    /// Count of consecutive rewarded load failures, reset to zero by a successful load and used to
    /// compute the retry delay.
    /// </summary>
    private int retryAttempt;
    private const string rewardAdUnitId = "YOUR_MAX_REWARDED_AD_UNIT_ID"; // Retrieve the id from your account
    public sealed override void InitAbsCallback4RwdVideo()
    {
        Log("InitAbsCallback4RwdVideo");
        // Each call to this method attaches another set of handlers, so the same events would then
        // run them more than once.
        MaxSdkCallbacks.Rewarded.OnAdLoadedEvent += (string  adUnitId, MaxSdkBase.AdInfo  adInfo) => {
            Log("激励广告加载成功 : 广告单元ID === " + adUnitId);
            rewardAdIsReady = true;
            retryAttempt = 0;
        };
        MaxSdkCallbacks.Rewarded.OnAdLoadFailedEvent += (string  adUnitId, MaxSdkBase.ErrorInfo  errorInfo) => {
            Log($"激励广告请求失败 : 错误码 === {errorInfo.Code}, 错误信息 === {errorInfo}");
            isLoadRewardAd = false;
            rewardAdIsReady = false;
            retryAttempt++;
            // The delay doubles per failure and is capped at 2^6 seconds: attempt 1 waits 2 s,
            // attempt 3 waits 8 s, and attempt 6 or later waits 64 s.
            double retryDelay = Math.Pow(2, Math.Min(6, retryAttempt));
            // MonoBehaviour.Invoke calls LoadRewardAd by name after the delay, which sets
            // isLoadRewardAd again.
            Invoke(nameof(LoadRewardAd), (float)retryDelay);
        };
        MaxSdkCallbacks.Rewarded.OnAdDisplayedEvent += (string  adUnitId, MaxSdkBase.AdInfo  adInfo) => {
            Log("激励广告的视频开始播放===");
            OnOpenedAD();
        };
        MaxSdkCallbacks.Rewarded.OnAdClickedEvent += (string  adUnitId, MaxSdkBase.AdInfo  adInfo) => {
            Log("激励广告的视频被点击了===");
        };
        MaxSdkCallbacks.Rewarded.OnAdRevenuePaidEvent += (string  adUnitId, MaxSdkBase.AdInfo  adInfo) => {
            Log("激励广告的视频赚钱了==="+adUnitId+"==="+adInfo.Revenue+"==="+adInfo.RevenuePrecision);
        };
        MaxSdkCallbacks.Rewarded.OnAdHiddenEvent += (string  adUnitId, MaxSdkBase.AdInfo  adInfo) => {
            if (!isInvokeCallBack) {
                Log("激励广告的视频被关闭了===是否可以领奖 : " + (FaLaoHuHang.JieFaLaoZheng(isSuccessed4Reward) == 824428));
                isLoadRewardAd = false;

                // Pre-load the next reward ad
                LoadRewardAd();

                // The callback runs before the flag is reset, so it receives this ad's outcome,
                // set by the reward handler only if a reward was granted.
                _CBackMsg(isSuccessed4Reward, AdsModeType.RewardedVideoAD);

                // The flag is reset to a different constant after the callback, so the next ad
                // starts without the reward value left over from this one.
                isSuccessed4Reward = FaLaoHuHang.JiaFaLao(857);
                OnClosedAD();
            }
        };

        MaxSdkCallbacks.Rewarded.OnAdDisplayFailedEvent += (string  adUnitId, MaxSdkBase.ErrorInfo  errorInfo, MaxSdkBase.AdInfo  adInfo) => {
            Log($"激励广告的视频播放失败 : 错误码 === {errorInfo.Code}, 错误信息 === {errorInfo}");
            // The flag is set before the callback, so a display failure never reports the value
            // the reward handler stores.
            isSuccessed4Reward = FaLaoHuHang.JiaFaLao(555);
            isInvokeCallBack = true;

            isLoadRewardAd = false;

            // Pre-load the next reward ad
            LoadRewardAd();
            _CBackMsg(isSuccessed4Reward, AdsModeType.RewardedVideoAD);

            OnClosedAD();
        };
        MaxSdkCallbacks.Rewarded.OnAdReceivedRewardEvent += (string  adUnitId, MaxSdkBase.Reward  reward, MaxSdkBase.AdInfo  adInfo) => {
            Log("激励广告的视频验证奖励===");
            isSuccessed4Reward = FaLaoHuHang.JiaFaLao(824428);
        };
        // The first rewarded ad is requested as soon as the handlers are attached, so one may be
        // ready before the first play request.
        LoadRewardAd();
    }

    /// <summary>
    /// Marks a load as pending and not yet ready; readiness becomes true only when the loaded event
    /// fires.
    /// </summary>
    private void LoadRewardAd() {
        MaxSdkAndroid.LoadRewardedAd(rewardAdUnitId);
        isLoadRewardAd = true;
        rewardAdIsReady = false;
    }
    
    ////全屏///////////////////////////////////////////////////////////////////////////
    private const string InterstitialAdUnitId = "YOUR_MAX_INTERSTITIAL_AD_UNIT_ID"; // Retrieve the id from your account
    public sealed override void InitAbsCallback4Instl()
    {
        Log("InitAbsCallback4Instl");
        MaxSdkCallbacks.Interstitial.OnAdLoadedEvent += (string  adUnitId, MaxSdkBase.AdInfo  adInfo) => {
            Log("全屏视频广告请求成功===");
            fullScreenAdIsReady = true;
        };
        // Unlike the rewarded path there is no retry here; the next PlayInterstitialVideoAD call
        // issues a new load because the flag is now false.
        MaxSdkCallbacks.Interstitial.OnAdLoadFailedEvent += (string  adUnitId, MaxSdkBase.ErrorInfo  errorInfo) => {
            Log($"全屏视频广告请求失败 : 错误码 === {errorInfo.Code}, 错误信息 === {errorInfo}");
            isLoadFullScreenAd = false;
            fullScreenAdIsReady = false;
        };

        MaxSdkCallbacks.Interstitial.OnAdDisplayedEvent += (string  adUnitId, MaxSdkBase.AdInfo  adInfo) => {
            Log("全屏视频广告视频开始播放===");
            // The interstitial outcome is set when the ad starts showing, so any displayed
            // interstitial reports this value when it closes.
            isSuccessed4Instl = FaLaoHuHang.JiaFaLao(824428);
            OnOpenedAD();
        };
        MaxSdkCallbacks.Interstitial.OnAdClickedEvent += (string  adUnitId, MaxSdkBase.AdInfo  adInfo) => {
            Log("全屏视频广告视频被点击===");
        };
        // This handler does not check isInvokeCallBack and requests no new ad; loading happens
        // again only through PlayInterstitialVideoAD.
        MaxSdkCallbacks.Interstitial.OnAdHiddenEvent += (string  adUnitId, MaxSdkBase.AdInfo  adInfo) => {
            Log("全屏视频广告视频被关闭=== 是否可以领奖 : " + (FaLaoHuHang.JieFaLaoZheng(isSuccessed4Instl) == 824428));
            isLoadFullScreenAd = false;
            _CBackMsg(isSuccessed4Instl, AdsModeType.InterstitialVideoAD);

            // Reset after the callback so the next interstitial is not reported as displayed
            // before it shows.
            isSuccessed4Instl = FaLaoHuHang.JiaFaLao(587);
            OnClosedAD();
        };
        MaxSdkCallbacks.Interstitial.OnAdDisplayFailedEvent += (string  adUnitId, MaxSdkBase.ErrorInfo  errorInfo, MaxSdkBase.AdInfo  adInfo) => {
            Log($"全屏视频广告视频播放失败 : 错误码 === {errorInfo.Code}, 错误信息 === {errorInfo}");
            isSuccessed4Instl = FaLaoHuHang.JiaFaLao(897);
            isLoadFullScreenAd = false;
            _CBackMsg(isSuccessed4Instl, AdsModeType.InterstitialVideoAD);
            OnClosedAD();
        };
    }

    public override void LoadInterAd() {
        MaxSdkAndroid.LoadInterstitial(InterstitialAdUnitId);
        isLoadFullScreenAd = true;
        fullScreenAdIsReady = false;
    }

    public sealed override void PlayRewardedVideoAD()
    {
        // Cleared on every play request so that a hide event for this ad runs its callback unless
        // this ad's display fails.
        isInvokeCallBack = false;
        Log("PlayRewardedVideoAD.isLoadRewardAd==="+isLoadRewardAd);
        // When a load is pending but not finished, the coroutine gives it time instead of showing
        // an ad right away.
        if (isLoadRewardAd)
        {
            if (MaxSdkAndroid.IsRewardedAdReady(rewardAdUnitId))
            {
                MaxSdkAndroid.ShowRewardedAd(rewardAdUnitId);
            }
            else
            {
                // Stopping by name first keeps only one delayed attempt running when play is
                // requested again during the wait.
                StopCoroutine("DelayPlayRewardedVideoAD");
                StartCoroutine("DelayPlayRewardedVideoAD");
            }
        } else {
            LoadRewardAd();

            StopCoroutine("DelayPlayRewardedVideoAD");
            StartCoroutine("DelayPlayRewardedVideoAD");
        }
    }

    IEnumerator DelayPlayRewardedVideoAD()
    {
        // Buttons stay frozen and JuhuaShow is active for the whole wait, so no other play request
        // can be made from the UI.
        MyButton.isFreeze = true;
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow(false);
        // WaitForSeconds counts scaled time, so multiplying by Time.timeScale keeps the wait at
        // about five real seconds; at a scale of 2 it waits 10 scaled seconds.
        yield return new WaitForSeconds(5 * Time.timeScale);
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
        MyButton.isFreeze = false;
        Log("DelayPlayRewardedVideoAD.IsReady==="+rewardAdIsReady);
        if (MaxSdkAndroid.IsRewardedAdReady(rewardAdUnitId))
        {
            MaxSdkAndroid.ShowRewardedAd(rewardAdUnitId);
        }
        else
        {
            // Clearing the flag makes the next play request issue a fresh load; m_callFuncPlayNext
            // is invoked only if it has been set.
            isLoadRewardAd = false;
            m_callFuncPlayNext?.Invoke();
        }
    }

    public sealed override void PlayInterstitialVideoAD()
    {
        Log("PlayRewardedVideoAD.isLoadFullScreenAd==="+isLoadFullScreenAd);
        if (isLoadFullScreenAd)
        {
            if (MaxSdkAndroid.IsInterstitialReady(InterstitialAdUnitId))
            {
                MaxSdkAndroid.ShowInterstitial(InterstitialAdUnitId);
            }
            else
            {
                StopCoroutine("DelayPlayInterstitialVideoAD");
                StartCoroutine("DelayPlayInterstitialVideoAD");
            }
        } else {
            LoadInterAd();

            StopCoroutine("DelayPlayInterstitialVideoAD");
            StartCoroutine("DelayPlayInterstitialVideoAD");
        }
    }

    IEnumerator DelayPlayInterstitialVideoAD()
    {
        MyButton.isFreeze = true;
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow(false);
        yield return new WaitForSeconds(5 * Time.timeScale);
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
        MyButton.isFreeze = false;
        Log("DelayPlayInterstitialVideoAD.IsReady==="+fullScreenAdIsReady);
        if (MaxSdkAndroid.IsInterstitialReady(InterstitialAdUnitId))
        {
            MaxSdkAndroid.ShowInterstitial(InterstitialAdUnitId);
        }
        else
        {
            // Same fallback as the rewarded path: the optional continuation runs, and the cleared
            // flag forces a new load on the next request.
            m_callFuncPlayNext?.Invoke();
            isLoadFullScreenAd = false;
        }
    }


    /// <summary>
    /// Messages are printed only while isDebug is true, and null messages are dropped; every line
    /// is prefixed with the class tag.
    /// </summary>
    private void Log(object msg) {
        if (null == msg || !isDebug)
            return;
        Debug.Log("===SdkAdMax==="+msg);
    }
}
