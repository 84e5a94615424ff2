/*
 * Base for ad-network wrappers: subclasses supply AdName and override the Play and
 * InitAbsCallback4 hooks, while this class handles registration, callbacks and result reporting.
 * Init registers the instance with SDKADTotalManager and runs the setup hooks. A StartShow call
 * stores the caller's callbacks, raises the static start event and plays only when the device has
 * network. Each outcome is reported through _CBackMsg, which waits one frame, calls the success or
 * failure callback and raises the finish event, while OnOpenedAD and OnClosedAD mute and restore
 * the master volume around the ad.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// this only is the abstructure
///      AdName
///      
///      InitAbsCallback()   
///               
///      LoadInterAd()
///      PlayRewardedVideoAD()
///      PlayInterstitialVideoAD()
/// </summary>
public abstract class BaseSDKads : MonoBehaviour
{
    /// <summary>
    /// Set before setup runs, so a second Init call returns early even if the delayed setup has not
    /// run yet.
    /// </summary>
    public bool isInited;
    public bool isReady4Instl;

    /// <summary>
    /// Status token strings set at the start of each show request; their values come from
    /// FaLaoHuHang.
    /// </summary>
    public string isSuccessed4Reward = "";
    public string isSuccessed4Instl = "";

    /// <summary>
    /// Callbacks for the current request; each StartShow call overwrites them, so only the latest
    /// request on an instance is answered.
    /// </summary>
    public Action<string> m_callFuncFail;    
    public Action       m_callFuncSuccess;
    public Action       m_callFuncPlayNext;

    /// <summary>
    /// These events are static and shared by every ad wrapper, so listeners hear start, success and
    /// finish from all networks.
    /// </summary>
    public static event Action StartPlayADCommondCBEvent;
    public static event Action FinishPlayADCommondCBEvent;
    public static event Action<AdsModeType> SuccessPlayADCommondCBEvent;

    public static string AD_GOBJ_NAME = "SDKADManager";
    private static GameObject m_gobjAD;
    private Action onOpenAd;

    public static GameObject gobjAD
    {
        get
        {
            if (m_gobjAD == null)
            {
                m_gobjAD = GameObject.Find(AD_GOBJ_NAME);
                if (m_gobjAD == null)
                {
                    m_gobjAD = new GameObject(AD_GOBJ_NAME);
                }
                DontDestroyOnLoad(m_gobjAD);
            }
            return m_gobjAD;
        }
    }

    protected abstract string AdName { get; }
    public void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }

    /// <summary>
    /// A delay above 0.001 seconds cancels every pending Invoke on this behaviour and schedules
    /// InitAbsCallback by name; smaller values run it at once. Registration with SDKADTotalManager
    /// happens immediately either way.
    /// </summary>
    public void Init(float second = 0.1f)
    {
        if (isInited)
            return;

        isInited = true;
        if (second > 0.001f)
        {
            CancelInvoke();
            Invoke("InitAbsCallback", second);
        }
        else
        {
            InitAbsCallback();
        }

        SDKADTotalManager.AddAdSdk(AdName, this);
    }
    public virtual void InitAbsCallback()
    {
        InitAbsCallback4RwdVideo();
        InitAbsCallback4Instl();
        InitAbsCallback4Banner();
    }

    public virtual void InitAbsCallback4RwdVideo()
    {      
    }
    public virtual void InitAbsCallback4Instl()
    {
    }
    public virtual void InitAbsCallback4Banner()
    {
    }

    public virtual void LoadInterAd()
    {
    }
    /// <summary>
    /// The base versions just invoke the play-next callback, so a wrapper that does not override
    /// one moves straight on to the next step.
    /// </summary>
    public virtual void PlayRewardedVideoAD()
    {
        if(m_callFuncPlayNext != null)
        {
            m_callFuncPlayNext(); 
        }
    }
    public virtual void PlayInterstitialVideoAD()
    {
        if (m_callFuncPlayNext != null)
        {
            m_callFuncPlayNext();
        }
    }    
    public virtual void PlayBannerViewAD()
    {
        if (m_callFuncPlayNext != null)
        {
            m_callFuncPlayNext();
        }
    }

    public void StartShowRewardedVedioAd(Action callFuncSuccess, Action<string> callFuncFail, Action callFuncPlayNext, Action onStartPlayAd)
    {
        onOpenAd = onStartPlayAd;
        m_callFuncSuccess = callFuncSuccess;
        m_callFuncFail    = callFuncFail;
        m_callFuncPlayNext = callFuncPlayNext;
        this.isSuccessed4Reward = FaLaoHuHang.JiaFaLao(857);

        this.StartPlayADPlayADCommondCBEvent();

        // Offline, the rewarded request shows a network popup and reports failure without calling
        // the SDK.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            this.PlayRewardedVideoAD();
        }
        else
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
            _CBackMsg(FaLaoHuHang.JiaFaLao(888), AdsModeType.RewardedVideoAD, "没网络==");
        }
    }
    public void StartShowInterstitialVedioAd(Action callFuncSuccess, Action<string> callFuncFail, Action callFuncPlayNext)
    {
        m_callFuncSuccess = callFuncSuccess;
        m_callFuncFail    = callFuncFail;
        m_callFuncPlayNext = callFuncPlayNext;
        this.isSuccessed4Instl = FaLaoHuHang.JiaFaLao(587);

        this.StartPlayADPlayADCommondCBEvent();

        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            this.PlayInterstitialVideoAD();
        }
        else
        {
            // Unlike the rewarded path, an offline interstitial request gets no popup, only the
            // failure report.
            _CBackMsg(FaLaoHuHang.JiaFaLao(222), AdsModeType.InterstitialVideoAD, "没网络==");
        }
    }
    public void StartShowBannerViewAd(Action callFuncPlayNext)
    {
        m_callFuncPlayNext = callFuncPlayNext;

        // An offline banner request does nothing and calls no callback.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            this.PlayBannerViewAD();
        }
    }

    public virtual void CloseBannerViewAD()
    {
    }

    public void _CBackMsg(string isSuccess, AdsModeType playMode, string msg = "")
    {
        // Runs as a coroutine on this behaviour, so reporting needs its GameObject to be active.
        base.StartCoroutine(this._DelayCBackMsg(isSuccess, playMode, msg));
    }
    private IEnumerator _DelayCBackMsg(string isSuccess, AdsModeType playMode, string msg = "")
    {
        // Waits one frame so the callbacks run from the coroutine rather than inside the caller's
        // stack.
        yield return null;
        // Only a token that decodes to this fixed value counts as success; any other string takes
        // the failure branch.
        if (FaLaoHuHang.JieFaLaoZheng(isSuccess) == 824428)
        {
            if (this.m_callFuncSuccess != null)
            {
                this.m_callFuncSuccess();
            }
            if (SuccessPlayADCommondCBEvent != null)
            {
                SuccessPlayADCommondCBEvent(playMode);
            }
        }
        else
        {
            if (msg == null)
            {
                msg = "";
            }
            if (this.m_callFuncFail != null)
                m_callFuncFail(msg);
        }
        // Raised after both success and failure.
        if (FinishPlayADCommondCBEvent != null)
        {
            FinishPlayADCommondCBEvent();
        }
    }
    public bool isMustInite()
    {
        return true;
    }
    public void StartPlayADPlayADCommondCBEvent()
    {
        if (StartPlayADCommondCBEvent !=null)
        {
            StartPlayADCommondCBEvent();
        }
    }
    /// <summary>
    /// onOpenAd is set only by StartShowRewardedVedioAd.
    /// </summary>
    protected virtual void OnOpenedAD()
    {
        if(onOpenAd!=null)
        {
            onOpenAd.Invoke();
        }

        AudioMixerManager.ShareSingleTon.MuteMasterVolume(true);
    }
    protected virtual void OnClosedAD()
    {
        AudioMixerManager.ShareSingleTon.MuteMasterVolume(false);
        AlneNorADManager.isShowMultiplier = false;
    }
}
