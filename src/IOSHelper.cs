using System;
using UnityEngine;

public class IOSHelper : MonoBehaviour
{
    public IOSHelper()
    {
    }

    private static IOSHelper _shareInstance;
    private static bool isInit = false;
    public static string startwithClientKey = "YOUR_CLIENT_KEY";
    public static string clientKeyDouyin = "YOUR_DOUYIN_CLIENT_KEY";
    public static string clientKeyAD = "YOUR_AD_APP_ID";
    /// <summary>
    /// Holds the single pending result callback; each share or save entry point replaces it, and a
    /// callback that was still pending is dropped without being called. It is set to null right
    /// after it is invoked, so one request's callback fires at most once.
    /// </summary>
    private System.Action<bool> _cbFuncSaveImg;
    /// <summary>
    /// Starts at -1. The share entry points and the native success or fail callbacks overwrite it,
    /// and ShareSuccessCallBack branches on its value.
    /// </summary>
    private int NowShareType = -1;
    public static bool isInApkInstagram = false;
    private bool _isRecodrding = false;
    private bool _isPauseing = false;
    public static bool isInApkTwitter = false;

    /// <summary>
    /// Lazily creates one persistent GameObject carrying this component and keeps it across scene
    /// loads. Creating it does not call Init. Init runs on the next active-scene change or through
    /// an explicit call.
    /// </summary>
    public static IOSHelper shareInstance
    {
        get
        {
            if (_shareInstance == null)
            {
                GameObject go = new GameObject("IOSHelper");
                _shareInstance = go.AddComponent<IOSHelper>();
                GameObject.DontDestroyOnLoad(go);

                // The handler is subscribed only when the instance is created, and it fires on
                // every scene change. Only the first call does anything, because Init checks the
                // static isInit flag.
                UnityEngine.SceneManagement.SceneManager.activeSceneChanged += (arg0, arg1) => {
                    _shareInstance.Init();
                };
            }
            return _shareInstance;
        }
    }

    public bool isRecing { get; private set; }

    /// <summary>
    /// 是否可以预览
    /// </summary>
    /// <value><c>true</c> if this instance is can preview; otherwise, <c>false</c>.</value>
    public bool isCanPreview { get; private set; }

    public bool isCanStart
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// 分享到FB时保存失败回调的方法
    /// </summary>
    void ShareFBFailcallBack()
    {
        //提示弹窗
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(true);
        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("AR_FailSave_Tips");
    }

    /// <summary>
    /// 抖音分享成功回调
    /// </summary>
    private void ShareDouyinSuccessCallBack()
    {
        // The Douyin type is assigned before forwarding, so ShareSuccessCallBack branches on
        // Douyin and not on whatever type the original request stored.
        NowShareType = (int)ArShareType.DouYinShare;
        ShareSuccessCallBack(true);
    }
    /// <summary>
    /// 抖音分享失败回调
    /// </summary>
    private void ShareDouyinFailcallBack()
    {
        NowShareType = (int)ArShareType.DouYinShare;
        ShareSuccessCallBack(false);
    }

    /// <summary>
    /// 保存图片成功回调
    /// </summary>
    private void SaveImgSuccess()
    {
        // Forces the album type so the result is routed as an album save, whatever type was set
        // earlier.
        NowShareType = (int)ArShareType.SaveToAlbum;
        ShareSuccessCallBack(true);
    }

    //私有回掉
    void DouYinAutoEditorFailCallBack()
    {
        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("AUTOEDITOR_NOVIDEO_TIP");
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
    }
    //私有回掉
    void DouYinStopAutoRECCallBack()
    {
        // Clearing this flag makes isRecodrding() report false, so the next RecStart goes through
        // ReplayKitRec's start branch.
        _isRecodrding = false;
    }

    void DouYinRecSuccessCallBack()
    {
        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("AUTOEDITOR_NOVIDEO_TIP");
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
    }

    void DouYinRecFailCallBack()
    {
        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("NO_SUPPORT_REC");
    }

    void DouYinRecSucessCallBack()
    {
    }

    public string GetLocaleIdentifier()
    {
        return "";
    }

    /// <summary>
    /// For a positive share type, a successful share is checked against the time service's stored
    /// last-reward time for the share-gift key. If that time has passed, the event gold ticket
    /// count goes up by one (for example 3 becomes 4), a popup is shown, a footer refresh
    /// notification is posted, the new time is stored and the analytics event is sent. The pending
    /// callback then gets the result whether the share succeeded or failed.
    /// </summary>
    public void ShareSuccessCallBack(bool _isSuccess)
    {
        //当分享类型大于0(绿幕录屏q)
        if (NowShareType > 0)
        {
            var timeService = gmTime;
            //当记录时间超过24小时
            if (_isSuccess && timeService.IsAfterLastTime(JinxSavePhotoShare.JINX_SHARE_GET_GIFT_DATETIME_KEY))
            {

                //获取签到的次数增加1
                int eventGiftCount = JinxServiceFactory.SharedJinxServiceFactory()
                    .GetJinxUserInfoService().GetEventGoldTicksCount();
                JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService()
                    .SetEventGoldTicksCount(eventGiftCount + 1);
                //提示获取金券
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("SHARE_GET_TITCKS");
                NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.REFRESH_EVENT_FOOTER_PAGE_ASSET);
                //记录最后时间
                timeService.SetLastDateTime(JinxSavePhotoShare.JINX_SHARE_GET_GIFT_DATETIME_KEY, true);

                FlurryStatisticsGame.Share_Get_GoldTicks();

            }
            // The callback runs after the reward logic, so the receiver sees the updated ticket
            // count. It is cleared so that a repeated native callback cannot invoke it again.
            if (_cbFuncSaveImg != null)
            {
                _cbFuncSaveImg(_isSuccess);
                _cbFuncSaveImg = null;
            }
        }
        else if (NowShareType == (int)ArShareType.SaveToAlbum)
        {
            //当分享类型为0(直接保存相册和直接提供抖音路径)
            if (_cbFuncSaveImg != null)
            {
                _cbFuncSaveImg(_isSuccess);
                _cbFuncSaveImg = null;
            }
        }
    }

    private TimeService gmTime
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetTimeService() as TimeService;
        }
    }

    /// <summary>
    /// isInit is static, so _ReParms runs only once per app session, even across scene changes.
    /// </summary>
    public void Init()
    {
        if (!isInit)
        {
            isInit = true;
            _ReParms();
        }
    }

    /// <summary>
    /// Resets both recording flags to their idle state. RecDiscard and the first Init both rely on
    /// this.
    /// </summary>
    private void _ReParms()
    {
        isCanPreview = false;
        isRecing = false;
    }

    /// <summary>
    /// 开始录制
    /// </summary>
    public void RecStart()
    {
        ReplayKitRec(true);
    }

    /// <summary>
    /// 结束录制
    /// </summary>
    public void RecStop()
    {
        ReplayKitRec(false);
    }

    /// <summary>
    /// 预览视频
    /// </summary>
    public void RecPreview()
    {
    }

    /// <summary>
    /// 废弃视频
    /// </summary>
    public void RecDiscard()
    {
        // Recording is stopped first, so that a discard never leaves a recorder running. Preview
        // data is discarded only when a finished recording exists. Both flags are reset either
        // way.
        if (isRecodrding())//正在录制，
        {
            RecorderStop();
        }
        if (isCanPreview)//可预览状态我才可以废弃视频
        {
            DiscardVideo();//废弃视频
        }
        _ReParms();
    }

    void LateUpdate()
    {
    }

    /// <summary>
    /// 暂停录制
    /// </summary>
    public void RecPause()
    {
    }

    /// <summary>
    /// 继续录制
    /// </summary>
    public void ContinueRec()
    {
    }

    /// <summary>
    /// 使用ReplayKit录制视频
    /// </summary>
    /// <param name="isStart">If set to <c>true</c> is start.</param>
    void ReplayKitRec(bool isStart = true)
    {
        // Acts only on two combinations. If it is recording and asked to stop, it stops and
        // enables preview. If it is idle and asked to start, it starts and disables preview. A
        // start while recording or a stop while idle changes nothing.
        bool isRedCoding = isRecodrding();
        try
        {
            if (isRedCoding)
            {
                if (!isStart)
                {
                    RecorderStop();
                    isCanPreview = true;
                    isRecing = false;
                }
            }
            else
            {
                if (isStart)
                {
                        startRecording();
                    isCanPreview = false;
                    isRecing = true;
                }
            }
        }
        catch (Exception ex)
        {
            // Any exception from the recorder calls puts both flags back to idle, so callers do
            // not see a recording state that is half changed.
            Debug.Log("ex====" + ex);
            //复位
            isCanPreview = false;
            isRecing = false;
        }
    }

    /// <summary>
    /// Native callback with a JSON body. A parse error, a missing "code" key or any value other
    /// than "success" counts as failure.
    /// </summary>
    void OnCBSavePhotoState(string json)
    {
        //	{"payload":null,"code":"success","message":"保存成功"}
        bool isSuccess = false;
        try
        {
            string code = LitJson.JsonMapper.ToObject(json)["code"].ToString();
            if (code.Equals("success") == true)
            {
                isSuccess = true;
            }
        }
        catch
        { }

        // Success goes through ShareSuccessCallBack, so the callback fires only for a positive
        // type or the album type. Failure invokes the pending callback directly, whatever
        // NowShareType is. For example, {"code":"fail"} leads to callback(false).
        if (isSuccess)
        {
            ShareSuccessCallBack(isSuccess);
        }
        else if (_cbFuncSaveImg != null)
        {
            _cbFuncSaveImg(isSuccess);
            _cbFuncSaveImg = null;
        }
    }

    void OnCallShareWX(string json)
    {
        //	{"payload":null,"code":"success","message":"保存成功"}
        bool isSuccess = false;
        try
        {
            string code = LitJson.JsonMapper.ToObject(json)["code"].ToString();
            if (code.Equals("success") == true)
            {
                isSuccess = true;
            }
        }
        catch
        { }
    }

    public static void DiscardVideo()
    {
    }

    /// <summary>
    /// Only records the callback and the type. The result arrives later through OnCBSavePhotoState
    /// or the other native callbacks, which read these two fields.
    /// </summary>
    public void SavePhoto4Share(string imgPath, int shareType, Action<bool> cbFun = null)
    {
        _cbFuncSaveImg = cbFun;
        NowShareType = shareType;
    }

    public static void ZhengDong()
    {
    }

    void shareSingleVideo()
    {
	}

    void shareSingleVideoWithAutoEditor()
    {
    }

    public bool SupportREC()
    {
        return false;
    }

    private bool isRecodrding() { return _isRecodrding; }

    private bool isPauseing() { return _isPauseing; }

    public void continueRecodrding()
    {
    }

    public void startRecording()
    {
    }

    public void RecorderStop()
    {
    }

    public void pauseRecording()
    {
        _isPauseing = true;
    }

    public void ShowPreview()
    {
    }

    /// <summary>
    /// Stores the callback and type before triggering the share, so a result callback that arrives
    /// straight away still finds them.
    /// </summary>
    public void SaveVideo4ShareDouyin(int shareType, Action<bool> cbFun = null)
    {
        _cbFuncSaveImg = cbFun;
        NowShareType = shareType;
        shareSingleVideo();
    }

    public void SaveAutoEditorVideo4ShareDouyin(int shareType, Action<bool> cbFun = null)
    {
        _cbFuncSaveImg = cbFun;
        NowShareType = shareType;
        shareSingleVideoWithAutoEditor();
    }

    public bool canShareDouyin()
    {
        return false;
    }

    public void ShowIOSAppraise()
    {
    }

    /// <summary>
    /// Returns a static flag that is assigned outside this class's shown methods. Its default is
    /// false.
    /// </summary>
    public bool IsInstalledInstagram()
    {
        return isInApkInstagram;
    }

    public static bool IsInstalledTwitter()
    {
        return isInApkTwitter;
    }

    public static bool IsInstalledFaceBook()
    {
        return false;
    }

    public void CheckPayStatus()
    {

    }

    public string getCountryCode()
    {
        return "CN";
    }

    public static void GoSettingInIOS()
    {
    }
    /// <summary>
    /// 打开设置界面
    /// </summary>
    /// <param name="temp">临时</param>
    public void ShowGoSettingWindows(string temp)
    {
    }
    /// <summary>
    /// Records that the consent prompt succeeded on the GameGate singleton, then passes the raw
    /// status string on for one-time analytics.
    /// </summary>
    public void GetIOSYSSucessCallBack(string temp)
    {
        Debug.Log("IOSHelp.GetIOSYSSucessCallBack====");
        GameGate.sharedInstance.isOpeniOSYS = true;
        Tongji(temp);
    }

    public static void GetIOSYSFailCallBack(string temp)
    {
        Debug.Log("IOSHelp.GetIOSYSFailCallBack====");
        GameGate.sharedInstance.isOpeniOSYS = false;
        Tongji(temp);
    }

    /// <summary>
    /// Reports the tracking-consent choice to analytics only while the locally stored ATT state is
    /// false. "0" means agree, "1" means refuse and "2" means unknown. Any status, even an
    /// unrecognised one, sets the state to true afterwards. So if "1" arrives first and "0" arrives
    /// later, only the refuse event is ever sent.
    /// </summary>
    public static void Tongji(string zhuangtai)
    {
        bool state = JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().GetAttState();

        if (!state)
        {
            if (zhuangtai == "0")//用户同意打开Att
            {
                FlurryStatisticsGame.FlurryAgreeAttYsWindow();//弹出系统默认窗口后点击Oke按钮
            }
            else if (zhuangtai == "1")//用户拒绝打开Att
            {
                FlurryStatisticsGame.FlurryRefuseAttYsWindow();//弹出系统默认窗口后点击Cancel按钮
            }
            else if (zhuangtai == "2")//未知状态,没有做任何选择
            {
                FlurryStatisticsGame.FlurryUnkonwAttYsWindow();//点击选择语言窗口按钮打开Att
            }

            JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().SetAttState(true);
        }
    }
    /// <summary>
    /// 获取新隐私政策状态
    /// </summary>
    public void GetIOSYSState()
    {
    }
}
