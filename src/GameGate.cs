/*
 * Runs the game's startup handshake with one gate URL and then opens the home scene. Entrance
 * stores a success and a fail callback and can fetch a notice. StartRequ then either posts a full
 * signed user request (cmd 2) or, for a user with a stored id, a server-info-only request (cmd
 * 13); that second path falls back to an offline start when it fails. Replies set the game server
 * host and port, the server time and the shared _svdata and _svCfg, which later feed the ad and
 * config getters. Replies flagged by CheckISZuoBiBao or a blacklist code lead to ShowYouCHEATme,
 * which clears saved data and logs out. The class also sorts the screen into a resolution type and
 * returns atlases by type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

using Bridge;
using Core.Kernel;


using Google.Play.Common;



using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using PreviewLabs;

using BrireRel;

using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

using TrackedBundleVersion = FenvoVan.TrackedBundleVersion;

public class GameGate : ViewBase
{

    /// <summary>
    /// Every base member is a distinct power of two, so each composite member is a bitwise OR of
    /// its bases. To test one part, mask it out, for example (value &amp; PhoneNumber) != 0 finds
    /// the phone-number login on either platform.
    /// </summary>
    [Flags]
    public enum Account_SDK
    {
        Unknow = 0,                                             // 未知
        Android_Platform = 1,                                   // android平台
        IOS_Platform = 2,                                       // IOS 平台
        alnenor = 4,                                              // alnenor sdk
        BYTEDANCE = 8,                                          // BYTEDANCE
        BrireRel = 16,                                         // BrireRel
        PhoneNumber = 32,                                       // 账号方式(手机号)
        DouYin = 64,                                            // 账号方式(抖音)
        JinRiTouTiao = 128,                                     // 账号方式(今日头条)
        FACEBOOK = 256,                                         // 账号方式(Facebook)
        AppleID = 512,                                          // 账号方式(Apple ID)
        Google_Game_Play = 1024,                                // 账号方式(Google Play)

        alnenor_Android = alnenor | Android_Platform,                                       // alnenor sdk Android平台                    5
        alnenor_Android_Facebook = alnenor | Android_Platform | FACEBOOK,                 // alnenor sdk Android平台 -- Facebook Login  261

        alnenor_IOS = alnenor | IOS_Platform,                                               // alnenor sdk IOS平台                        6
        alnenor_IOS_Facebook = alnenor | IOS_Platform | FACEBOOK,                         // alnenor sdk IOS平台 -- Facebook Login      262
        alnenor_IOS_AppleID = alnenor | IOS_Platform | AppleID,                           // alnenor sdk IOS平台 -- Apple ID Login      518

        ByteDance_Android = BYTEDANCE | Android_Platform,                             // BYTEDANCE sdk Android平台    9
        ByteDance_Android_DouYin = BYTEDANCE | Android_Platform | DouYin,             // BYTEDANCE Android平台 -- DouYin          73
        ByteDance_Android_JinRiTouTiao = BYTEDANCE | Android_Platform | JinRiTouTiao, // BYTEDANCE Android平台 -- JinRiTouTiao     137
        ByteDance_Android_PhoneNumber = BYTEDANCE | Android_Platform | PhoneNumber,   // BYTEDANCE Android平台 -- PhoneNumber      41

        ByteDance_IOS = BYTEDANCE | IOS_Platform,                                     // BYTEDANCE sdk IOS平台        10
        ByteDance_IOS_DouYin = BYTEDANCE | IOS_Platform | DouYin,                     // BYTEDANCE IOS平台 -- DouYin              74
        ByteDance_IOS_JinRiTouTiao = BYTEDANCE | IOS_Platform | JinRiTouTiao,         // BYTEDANCE IOS平台 -- JinRiTouTiao         138
        ByteDance_IOS_AppleID = BYTEDANCE | IOS_Platform | AppleID,                   // BYTEDANCE IOS平台 -- Apple ID             522
        ByteDance_IOS_PhoneNumber = BYTEDANCE | IOS_Platform | PhoneNumber,           // BYTEDANCE IOS平台 -- PhoneNumber          42
    }


    /// <summary>
    /// Preferences key under which _ParseByStr stores the SvInfo JSON when called with isSave true.
    /// </summary>
    private string Key_Loc_Val = GMKeys.K_GG_SVI;
    /// <summary>
    /// Backing field for sharedInstance; it stays null until the first access.
    /// </summary>
    private static GameGate _shareInstance;
    /// <summary>
    /// Platform segment inserted into strChnid; nothing in this class assigns it again.
    /// </summary>
    private string _platform = "and";
    private string _chnid = "";
    /// <summary>
    /// Fallback game server host that _ParseByStr uses when SvInfo.host is empty; InitData replaces
    /// it with the GameLanguageIP value.
    /// </summary>
    private string _urlDefHost = "127.0.0.1";

    public static bool _NOTFistLanch = false;
    public static bool CancelLightMode = true;
    public static bool CloseLastDayFreeCoin = true;

    public static GameGate sharedInstance
    {
        get
        {
            if (_shareInstance == null)
            {
                // The first access reuses a GameGate already on gobjMgr, or adds one if none is
                // there, and then runs InitData once. The _isInited guard makes any later InitData
                // call do nothing.
                _shareInstance = gobjMgr.GetComponent<GameGate>();
                if (_shareInstance == null)
                {
                    _shareInstance = gobjMgr.AddComponent<GameGate>();
                }
                _shareInstance.InitData();
            }
            return _shareInstance;
        }
    }
    


    public string strChnid
    {
        get
        {
            if (string.IsNullOrEmpty(_chnid))
            {
                // Built once and cached. For example, a channel id of 10 on an English system
                // gives "10_and_English". A system language change later in the same run is not
                // picked up.
                _chnid = string.Format("{0}_{1}_{2}", AppConstant.AppChnID, _platform, Application.systemLanguage);
            }
            return _chnid;
        }
        private set { _chnid = value; }
    }

    /// <summary>
    ///  New ： 2020-11-29
    /// </summary>
    public Account_SDK current_Account_SDK
    {
        get
        {
            // Returns the same member whatever the device or login method.
            return Account_SDK.alnenor_Android;
        }
    }

    /// <summary>
    /// AlneNor SDK 平台
    /// </summary>
    public static string ThidID
    {
        get
        {
            // Read on each access, with nothing cached here; ClearThidID clears the same store.
            return AlnenorAccountManger.GetUserOpenID();
        }
    }

    public static bool LockByPower
    {
        get
        {
            return false;
        }
    }

    public string urlGate
    {
        get
        {
            return GameLanguageIP.urlGate;
        }
    }

    JinxServiceFactory _mFac
    {
        get
        {
            // Fetches the factory on each access, and this class keeps no reference to it.
            return JinxServiceFactory.SharedJinxServiceFactory();
        }
    }
    private JinxUserInfoService _mUInfo
    {
        get
        {
            return _mFac.GetJinxUserInfoService();
        }
    }

    public string urlStatisticsSelf
    {
        get
        {
            return GameLanguageIP.urlStatisticsSelf;
        }
    }

    //-----------旅静的开关---------
    public bool _OpenLvjing()
    {
        // Returns true unconditionally.
        return true;
    }

    public bool IsOpenBloom()
    {
        // On first use no bloom value is stored yet, so false is written first. Bloom therefore
        // defaults to off, and later calls return whatever is stored.
        if (!_mFac.GetGameDataLocal().IsSetBloom())
        {
            bool isOpen = false;
            _mFac.GetGameDataLocal().SetIsOpenBloom(isOpen);
        }
        return _mFac.GetGameDataLocal().GetIsOpenBloom();
    }

    /// <summary>
    /// When true, _GameAllInfo goes straight to the full user request. _DelayGotoHome resets it to
    /// false after each trip home.
    /// </summary>
    [HideInInspector]
    public bool _ISLogInoldAccount;//老账号登陆

    /// <summary>
    /// Set once a SvInfo payload parses. GetSvInfo then reports success without a request, and the
    /// reply handlers keep the previous value when a reply has no sv_info.
    /// </summary>
    bool _isInitSuccess = false;
    /// <summary>
    /// _ISLogOut is set by CFLogOut. On the next successful start, the newbie guide index is set to
    /// -1 and guide 1 is banned.
    /// </summary>
    [HideInInspector]
    public bool _ISLogOut;
    /// <summary>
    /// isgettime turns true once the server time, or the local offline time, has been applied.
    /// </summary>
    [HideInInspector]
    public bool isgettime = false;
    [HideInInspector]
    public bool isGameCenter = false;
    [HideInInspector]
    public bool isOpeniOSYS;
    /// <summary>
    /// Last parsed server info. _ParseByStr sets it to null before parsing, so it stays null after
    /// an empty or failed parse. The ad getters read it.
    /// </summary>
    SvInfo _svdata;

    /// <summary>
    /// Stored by Entrance and consumed by _ExcCallFunc, which clears only the delegate it invoked.
    /// The other one stays until it fires, until RestCallBack runs or until Entrance replaces it.
    /// </summary>
    System.Action m_callSuccess;
    System.Action m_callFails;

    System.Action BindThirdSUCCallBack;
    System.Action BindThirdFailCallBack;

    /// <summary>
    ///  配置
    /// </summary>
    public JObject _svCfg;

    public void InitData()
    {
        // Runs only once per component. It resets _isInitSuccess, sorts the screen, starts the
        // package queries and copies the host and https flag from GameLanguageIP.
        if (_isInited)
        {
            return;
        }
        _isInited = true;
        _isInitSuccess = false;

        SetResolution();

        _InitPkgInstalled();

        _urlDefHost = GameLanguageIP._urlDefHost;
        isUserHttps = GameLanguageIP.isUserHttps;

        // Removing the handler before adding it keeps a single HandleLog subscription even if this
        // line runs again.
        Application.logMessageReceived -= HandleLog;
        Application.logMessageReceived += HandleLog;

    }

    /// <summary>
    /// Only Exception-level log entries are forwarded to Guide_Log under "exception"; the message
    /// and stack trace are joined into one string.
    /// </summary>
    void HandleLog(string logString, string stackTrace, LogType type)
    {
        if (type == LogType.Exception)
        {
            var exceptionMessage = string.Format("=== [{0}] = [{1}]", logString, stackTrace);
            FlurryStatisticsGame.Guide_Log("exception", 0, 0, exceptionMessage);
        }
    }

    /// <summary>
    /// Expects a reply like
    /// {"code":"success","data":{"cmd":"isInApk","isInApk":"true","pkgName":...}}, and the "true"
    /// test ignores case. A missing key or malformed text throws into the catch, which only logs.
    /// EU_Bridge.Init runs in finally, so it runs after every reply, whether the parse worked or
    /// not.
    /// </summary>
    void _CallJson(string strJson)//bool isInInstagram
    {
        try
        {
            JObject json = JObject.Parse(strJson);
            var data = json["data"] as JObject;
            if ("success".Equals(json["code"].ToObject<string>()))
            {//返回数据
                var cmd = data["cmd"].ToObject<string>();
                if ("isInApk".Equals(cmd))
                {//
                    var val = data["isInApk"].ToObject<string>();
                    var isInInstagram = "true".Equals(val, StringComparison.OrdinalIgnoreCase);
                    var pkgName = data["pkgName"].ToObject<string>();
                    // A reply naming the first queried package is ignored. Only the answer for the
                    // second package sets IOSHelper.isInApkInstagram.
                    if (!"com.facebook.katana".Equals(pkgName))
                    {
                        IOSHelper.isInApkInstagram = isInInstagram;
                    }
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError("==  error == " + e);
        }
        finally
        {
            EU_Bridge.Init();
        }
    }

    void _InitPkgInstalled()
    {
        // The second query is sent only from inside the first reply's callback, so the two replies
        // are handled in a fixed order and the second always comes after the first.
        EU_Bridge.SendAndCall("{\"cmd\":\"isInApk\",\"pkgName\":\"com.facebook.katana\"}", (strJson) =>
        {
            _CallJson(strJson);
            EU_Bridge.SendAndCall("{\"cmd\":\"isInApk\",\"pkgName\":\"com.instagram.android\"}", _CallJson);
        });
    }

    bool _isInited = false;
    private bool isUserHttps = false;

    /// <summary>
    /// The callbacks are stored before _checkNotice runs, so every path that ends in _ExcCallFunc
    /// sees them. With a null callNotice, success fires at once and no request is made.
    /// </summary>
    public void Entrance(System.Action callSuccess = null, System.Action callFails = null, System.Action<string> callNotice = null)
    {
        m_callFails = callFails;
        m_callSuccess = callSuccess;
        _checkNotice(callNotice);
    }

    private void _checkNotice(System.Action<string> callNotice)
    {
        // No notice handler means no notice request; the start continues as a success.
        if (callNotice == null)
        {
            _ExcCallFunc();
            return;
        }
        try
        {
            // When offline, the fail callback fires. A network error or an exception below still
            // reports success instead, so the game only starts without the notice.
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                // UTC ticks taken before the request, so each Guide_Log call can report how long
                // it took. One tick is 100 ns, so a 2-second reply logs 20,000,000.
                var _now = DateTime.UtcNow.Ticks;

                // The system region is reduced to one of the listed codes or to "other" before it
                // is sent.
                var CountryFromSystem = GetSevShowCountryName(GetCountryFromSystem());
                WWWForm form = new WWWForm();
                form.AddField("cmd", "0");
                form.AddField("isEditor", GameLanguageIP.isEditor.ToString() ?? "");
                form.AddField("unique", SingtonBasics<SDKGameCenter>.sharedInstance.uuid);
                form.AddField("localCountry", CountryFromSystem);
                form.AddField("country", AlneNorADManager.GetIPCountryFormAlneNorSDK());

                // Success handler. An empty body counts as success. A flagged body starts the
                // cheat flow and fires no callback. Any other body goes to callNotice, and this
                // path does not fire the success callback itself.
                WWWMgr.instance.StartUWRPost(urlGate, form, (www, pars) =>
                {
                    FlurryStatisticsGame.Guide_Log("notice", 1, DateTime.UtcNow.Ticks - _now, null);
                    string strJson = www.downloadHandler.text;
                    if ("".Equals(strJson))
                    {
                        _ExcCallFunc();
                        return;
                    }

                    ///---- ZuobiCheck ----///
                    if (CheckISZuoBiBao(strJson))
                    {
                        ShowYouCHEATme("ZuoBiBao");
                        return;
                    }
                    ///---------

                    callNotice(strJson);
                },
                (www, pars) =>
                {
                    var exceptionMessage = string.Format("=== [{0}] = [{1}]", www.url, www.error);
                    Debug.Log("_error====" + exceptionMessage);
                    FlurryStatisticsGame.Guide_Log("notice", 0, DateTime.UtcNow.Ticks - _now, exceptionMessage);
                    // The default argument is true, so a failed notice request still ends in the
                    // success callback.
                    _ExcCallFunc();
                },
                null, 30);
            }
            else
            {
                Debug.Log("NetworkReachability.NotReachable===");
                _ExcCallFunc(false);
            }
        }
        catch (Exception e)
        {
            Debug.Log("_checkNotice.erro====="+e);
            _ExcCallFunc();
        }
    }

    /// <summary>
    /// 拿到各种服务器数据
    /// </summary>
    private void GetSvInfo()
    {
        // Once server info has parsed, this reports success again without posting a second
        // request.
        if (_isInitSuccess)
        {
            _ExcCallFunc(true);
            return;
        }
        // Each field goes into both the form and the canshu list, so the sign is computed over
        // exactly the pairs that are sent. The sign itself is left out of the list.
        WWWForm form = new WWWForm();
        List<CanShuData> canshu = new List<CanShuData>();
        form.AddField("cmd", "1");
        canshu.Add(new CanShuData("cmd", "1"));
        form.AddField("chnid", strChnid);
        canshu.Add(new CanShuData("chnid", strChnid));
        // A fresh nonce per request is part of the signed list, so two otherwise equal requests
        // carry different signs.
        string nonceStr = SVJiaMiTool.GetRandon32string();
        form.AddField("nonceStr", nonceStr);
        canshu.Add(new CanShuData("nonceStr", nonceStr));
        string sign = SVJiaMiTool.GetMiYao20Mi(canshu);
        form.AddField("sign", sign);

        WWWMgr.instance.StartUWRPost(urlGate, form, (www, pars) =>
        {
            string strJson = www.downloadHandler.text;

            ///---- ZuobiCheck ----///
            if (CheckISZuoBiBao(strJson))
            {
                ShowYouCHEATme("ZuoBiBao");
                return;
            }
            ///---------
            _isInitSuccess = _ParseByStr(strJson, true);

            // Success or failure follows only the parse result; a network error also reports
            // failure.
            if (_isInitSuccess)
            {
                _ExcCallFunc();
            }
            else
            {
                _ExcCallFunc(false);
            }
        },
        (www, pars) =>
        {
            _ExcCallFunc(false);
        },
        null, 30);
    }

    /// <summary>
    /// Invokes the chosen callback and then clears it, so repeated calls with the same outcome do
    /// nothing. For example, after success has fired, a later failure call still fires m_callFails
    /// if it is set.
    /// </summary>
    private void _ExcCallFunc(bool isSuccess = true)
    {
        if (isSuccess)
        {
            if (m_callSuccess != null)
            {
                m_callSuccess();
                m_callSuccess = null;
            }
        }
        else
        {
            if (m_callFails != null)
            {
                m_callFails();
                m_callFails = null;
            }
        }
    }

    /// <summary>
    /// Returns false only for null or empty text. A payload that does not match SvInfo throws to
    /// the caller, and every caller in this class wraps the call in a try that reports failure.
    /// </summary>
    public bool _ParseByStr(string strJson, bool isSave = false)
    {
        _svdata = null;
        if (string.IsNullOrEmpty(strJson))
        {
            return false;
        }
        //v1.8.7 --使用 Newtonsoft.Json 工具--解析 json
        _svdata = JsonConvert.DeserializeObject<SvInfo>(strJson);
        // An empty datatime is filled with the current unbiased time, formatted with the shared
        // server culture.
        if (string.IsNullOrEmpty(_svdata.datatime))
        {
            _svdata.datatime = UnbiasedTime.Instance.Now().ToString(JinxServerTimeServiceImpl.cultureInfo);
        }

        if (isSave)
        {
            // The stored copy is written with Unity's JsonUtility, while reading here uses
            // Newtonsoft, so only the fields that JsonUtility serializes are kept.
            SunnyPlayerPrefs.SetString(Key_Loc_Val, JsonUtility.ToJson(_svdata), true);
        }

        // The game server endpoint used elsewhere comes from here. An empty host falls back to the
        // default from InitData.
        EncryptServiceImpl.mGameServer = string.IsNullOrEmpty(_svdata.host) ? _urlDefHost : _svdata.host;
        // With https on, the port is always "443" and the server value is ignored. With it off, a
        // server port of "8080" is used as given.
        EncryptServiceImpl.mPort = isUserHttps ? "443" : _svdata.port;
        return true;
    }

    /// <summary>
    /// Used below as the error callback for the visitor client calls: it hides the loading spinner
    /// and shows the message.
    /// </summary>
    internal static void HideLoadingAndShowPop(string msg)
    {
        DownLoadAssetUiManager.JuhuaHide();
        DownLoadAssetUiManager.ShowSimplePop(msg);
    }

    /// <summary>
    /// Opens the sign-up and login window. In the sign-up handler, the account check's first
    /// callback reports a taken name. The second copies the credentials into user, marks it signed,
    /// and sends the full request with isSignIn true. The window closes only when _GameSvInfoJson
    /// passes the bind check and invokes signUpSuccess.
    /// </summary>
    void BrireRelNewbie(JinxUser user)
    {
        DownLoadAssetUiManager.ShowSignUpAndLogInWindow(false, true, (JinxUser jinxUser)=>
        {
            DownLoadAssetUiManager.JuhuaShow();

            JinxVisitorHttpClien.SharedInstance().VisitorCheckUserAccount(jinxUser, _ =>
            {
                DownLoadAssetUiManager.JuhuaHide();
                DownLoadAssetUiManager.ShowSimplePop(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Signup_USERNAMEOCCUPIED_Tips"));
            }, () =>
            {
                // 注册成功
                FlurryStatisticsGame.NewbieStartGame("Sign Success");

                user.userName = jinxUser.userName;
                user.passWord = jinxUser.passWord;
                user.third_id = jinxUser.third_id;
                user.third_id_01 = jinxUser.third_id_01;
                user.isSign = "true";
                // signUpSuccess is passed on rather than called here, so the window stays open if
                // the server rejects the binding.
                StartRequestUserInfo(user, true, () =>
                {
                    // 绑定账户成功
                    // 关闭账号绑定UI界面
                    DownLoadAssetUiManager.HideSignUpAndLogInWindow();
                    DownLoadAssetUiManager.JuhuaHide();
                });
            }, HideLoadingAndShowPop);
        }, (JinxUser jinxUser)=>
        {
            DownLoadAssetUiManager.JuhuaShow();
            // Login handler. After a visitor login it loads the game save and sends the full
            // request for the stored user as a returning user, with isSignIn false.
            JinxVisitorHttpClien.SharedInstance().VisitorLoginData(jinxUser, () =>
            {
                // 登录成功
                DownLoadAssetUiManager.HideSignUpAndLogInWindow();
                DownLoadAssetUiManager.JuhuaHide();

                JinxHttpClien.SharedJinxHttpClien().LoadGameSave(false);

                // 加载用户信息
                StartRequestUserInfo(JinxHttpClien.SharedJinxHttpClien().GetUserPartInfo(), false, null);
            }, HideLoadingAndShowPop);
        });
    }


    public void StartRequ()
    {
        _GameAllInfo();
    }

    /// <summary>
    /// v1.9.1
    /// 根据 是否 达到 解锁 其他的分服界面 条件
    /// </summary>
    bool _isUnlockEvent;

    /// <summary>
    /// Offline, it reports failure. With the old-account flag or isLoadingLogin set, it sends the
    /// full request without sign-in. If the stored id is neither empty nor "-1", it sends the
    /// lighter cmd 13 request. Otherwise it treats the user as a first login and signs in.
    /// </summary>
    void _GameAllInfo(bool isLoadingLogin = false)
    {
        //判断是否是老用户
        JinxUser user = JinxHttpClien.SharedJinxHttpClien().GetUserPartInfo();

        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            // A non-short-circuit | on two bools gives the same result as ||.
            if (_ISLogInoldAccount | isLoadingLogin)
            {
                //重新登陆第二次 /重新登陆
                StartRequestUserInfo(user, false, null);
            }
            else 
            {
                // An id of "-1" is treated like an empty one, meaning the user has not registered
                // yet.
                if (!string.IsNullOrEmpty(user.id) && !"-1".Equals(user.id))
                {
                    _GetSvIn(user);
                }
                else
                {
                    //第一次登陆
                    StartRequestUserInfo(user, true, null);
                }
            }
        }
        else
        {
            Debug.Log("StartRequ==_GameAllInfo====NotReachable====");
            _ExcCallFunc(false);
        }
    }

    /// <summary>
    /// Posts cmd 2. The user is serialized with Newtonsoft and DES-encoded. The sign covers cmd,
    /// chnid, isUnlockEvent, user, uuid, country, user_id, language, nonceStr and channel, in that
    /// order. A network error logs Guide_Log status 0 and fires the fail callback.
    /// </summary>
    void StartRequestUserInfo(JinxUser user, bool isSignIn, System.Action signUpSuccess)
    {
        var _now = DateTime.UtcNow.Ticks;

        string UserJson = JsonConvert.SerializeObject(user);
        var sysLanguage = JinxMessageServiceImpl.EmailLanguageCheck(GameLanguageIP.sysLanguage);
        string CountryFromSystem = GetSevShowCountryName(GetCountryFromSystem());
        // Events are requested only when function "s011" is open and GetDownLoadingEventListStatus
        // returns false. The same flag later decides whether event data is decoded from the reply.
        _isUnlockEvent = _mFac.GetFunctionOpenService().GetFunctionIsOpen("s011"); // 小丑-后面修改为运送
        _isUnlockEvent = _isUnlockEvent && !_mFac.GetJinxEventService().GetDownLoadingEventListStatus();

        WWWForm form = new WWWForm();
        List<CanShuData> canshu = new List<CanShuData>();
        form.AddField("cmd", "2");
        canshu.Add(new CanShuData("cmd", "2"));
        form.AddField("chnid", strChnid);
        canshu.Add(new CanShuData("chnid", strChnid)); 
        // bool.ToString with a format provider still gives "True" or "False", so the culture does
        // not change the signed value.
        string unlockevt = _isUnlockEvent.ToString(JinxServerTimeServiceImpl.cultureInfo);
        form.AddField("isUnlockEvent", unlockevt);
        canshu.Add(new CanShuData("isUnlockEvent", unlockevt));
        string deuser = SecretKeyFactory.DESEnCode(UserJson);
        form.AddField("user", deuser);
        canshu.Add(new CanShuData("user", deuser));
        form.AddField("uuid", SingtonBasics<SDKGameCenter>.sharedInstance.uuid);
        canshu.Add(new CanShuData("uuid", SingtonBasics<SDKGameCenter>.sharedInstance.uuid));
        form.AddField("country", CountryFromSystem);
        canshu.Add(new CanShuData("country", CountryFromSystem));
        form.AddField("user_id", user.id);
        canshu.Add(new CanShuData("user_id", user.id));
        form.AddField("language", sysLanguage);
        canshu.Add(new CanShuData("language", sysLanguage));
        string nonceStr = SVJiaMiTool.GetRandon32string();
        form.AddField("nonceStr", nonceStr);
        canshu.Add(new CanShuData("nonceStr", nonceStr));
        form.AddField("channel", AppConstant.AppChnID);
        canshu.Add(new CanShuData("channel", AppConstant.AppChnID));
        string sign = SVJiaMiTool.GetMiYao20Mi(canshu);
        form.AddField("sign", sign);

        WWWMgr.instance.StartUWRPost(urlGate, form, (www, pars) =>
            {
                string strJson = www.downloadHandler.text;
                if (CheckISZuoBiBao(strJson))
                {
                    ShowYouCHEATme("ZuoBiBao");
                    return;
                }
                
                _GameSvInfoJson(strJson,user, _now, isSignIn, signUpSuccess);
            },
            (www, pars) =>
            {
                var exceptionMessage = string.Format("=== [{0}] = [{1}]", www.url, www.error);
                Debug.Log("StartRequ==_GameAllInfo====_error====" + exceptionMessage);
                FlurryStatisticsGame.Guide_Log("GameAllInfo", 0, DateTime.UtcNow.Ticks - _now, exceptionMessage);
                _ExcCallFunc(false);
            },
            null, 30);
    }

    private void _GameSvInfoNoInterNet(JinxUser user, long _now)
    {
        try
        {
            // Offline fallback. It saves the user, uses the local UTC clock as server time with a
            // zone value of 0, sets the rank refresh time to now, and goes home.
            user.Save();//保存玩家的 唯一UID
            // DateTime.ToString() without arguments uses the current culture's format, unlike the
            // culture-fixed strings elsewhere.
            string svTime = DateTime.UtcNow.ToString();
            int svZth = 0;//可以尝试 从 DateTime.UtcNow.ToString() -DateTime.Now.ToString() 的差值 算出来 
            JinxServerTimeServiceImpl.SharedJinxServerTimeService.SetSvTime(svTime, svZth);

            long refreshRankTime = DateTime.UtcNow.Ticks;
            JinxServerTimeServiceImpl.SharedJinxServerTimeService.SetRefreshRankTime(refreshRankTime, true);

            isgettime = true;

            if (_ISLogOut)
            {
                _mFac.GetNewbieGuideService().SetGuideIndex(-1);
                _mFac.GetNewbieGuideService().BanGuideOccurrence(1, true);
            }
            InputManager.InHomeSceneCheckAndSaveShouGanValue();
            _DoGotoHome(1f);

            FlurryStatisticsGame.Guide_Log("GameAllInfo", 1, DateTime.UtcNow.Ticks - _now);
        }
        catch (Exception e)
        {
            Debug.LogError("=_GameSvInfoNoInterNet=  error == " + e);
            FlurryStatisticsGame.Guide_Log("GameAllInfo", 4, DateTime.UtcNow.Ticks - _now, e);
            _ExcCallFunc(false);
        }
    }

    /// <summary>
    /// Steps run in this order: blacklist check, bind check on sign-in, signUpSuccess, sv_info
    /// parse, user reload, server time, rank time, config, id capture, profile merge, save, mail,
    /// events, guide reset and home. Guide_Log statuses here are 1 for success, 2 for blacklisted,
    /// 3 for no usable server info and 4 for an exception, each with the elapsed ticks.
    /// </summary>
    private void _GameSvInfoJson(string strJson, JinxUser user, long _now, bool isSignIn, System.Action signUpSuccess)
    {
        try
        {
            JObject json = JObject.Parse(strJson);

            // 封号接口------------ -------------------!!!!!!!!
            if (strJson.IndexOf("code") != -1)
            {
                // A "code" of "in_black" stops processing here and starts the cheat flow instead
                // of either callback.
                string code = json["code"].ToObject<string>();
                if ("in_black".Equals(code))
                {
                    FlurryStatisticsGame.Guide_Log("GameAllInfo", 2, DateTime.UtcNow.Ticks - _now);
                    ShowYouCHEATme("in_black");
                    return;
                }
            }

            // The bind status is checked only on sign-in. A missing third_bind_status passes, and
            // any other value than 1 shows a popup and fires the fail callback.
            if (isSignIn)
            {
                JToken thirdStatus;
                if (json.TryGetValue("third_bind_status", out thirdStatus))
                {
                    if (thirdStatus.ToObject<int>() != 1)
                    {
                        // 绑定失败
                        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("绑定失败");
                        DownLoadAssetUiManager.JuhuaHide();
                        _ExcCallFunc(false);
                        return;
                    }
                }
            }

            // This runs before sv_info is parsed, so the sign-up window closes even if a later
            // step fails.
            if (signUpSuccess != null)
            {
                signUpSuccess();
            }

            var content = json["sv_info"];
            if (content != null)
            {
                _isInitSuccess = _ParseByStr(content.ToString(), true);
            }

            // If the reply has no sv_info but an earlier parse succeeded, _isInitSuccess is still
            // true and the earlier SvInfo keeps being used.
            if (!_isInitSuccess)
            {// v3.3.3 当获取【sever list】返回服务器未开放时，【reload game】无法正常进入游戏
                FlurryStatisticsGame.Guide_Log("GameAllInfo", 3, DateTime.UtcNow.Ticks - _now);
                _ExcCallFunc(false);
                return;
            }

            // isSync defaults to false when the key is absent and is passed straight to
            // ReloadUser.
            bool isSync = false;
            var sync = json["isSync"];
            if(sync != null)
            {
                isSync = (bool)sync;
            }

            // "user" holds DES-encoded JSON text, so it is decoded before parsing.
            JObject jobj = JObject.Parse(SecretKeyFactory.DESDeCode(json["user"].ToString()));
            JinxHttpClien.SharedJinxHttpClien().ReloadUser(jobj, isSync);

            string svTime = json["sv_time"].ToString();
            int svZth = (int)json["sv_zth"];
            JinxServerTimeServiceImpl.SharedJinxServerTimeService.SetSvTime(svTime, svZth);

            long refreshRankTime;
            // NumberStyles.None accepts digits only. "12345" parses, but "-5" or " 12" fails,
            // leaving 0, and that 0 is still passed on.
            long.TryParse(json["next_normal"].ToString(), NumberStyles.None, JinxServerTimeServiceImpl.cultureInfo, out refreshRankTime);
            JinxServerTimeServiceImpl.SharedJinxServerTimeService.SetRefreshRankTime(refreshRankTime);

            //v1.7.9
            _svCfg = json["config"] as JObject;

            isgettime = true;

            //第一次登陆需要 保存 服务器返回的用户的个人唯一id
            if (string.IsNullOrEmpty(user.id) || "-1".Equals(user.id))
            {
                // On a first login the id comes from the server user object and is stored in both
                // the user and the user info service.
                user.id = jobj["id"].ToString();
                _mFac.GetJinxUserInfoService().SetJinxUserId(user.id);
            }

            // Only non-empty server values overwrite local profile fields; blank ones keep the
            // local value.
            if (jobj["nick_name"] != null && jobj["nick_name"].ToString() != "")
                user.nickName = jobj["nick_name"].ToString();

            if (jobj["third_id"] != null && jobj["third_id"].ToString() != "")
                user.third_id = jobj["third_id"].ToString();

            if (jobj["third_id_01"] != null && jobj["third_id_01"].ToString() != "")
                user.third_id_01 = jobj["third_id_01"].ToString();

            if (jobj["third_auth_type"] != null && jobj["third_auth_type"].ToString() != "")
                user.third_auth_type = jobj["third_auth_type"].ToString();

            FlurryStatisticsGame.FlurryNewbieLogin(1);

            user.Save();

            //v1.9.4 改成 加密 获取
            jobj = JObject.Parse(SecretKeyFactory.DESDeCode(json["emails"].ToString()));
            _mFac.GetJinxMessageService().ResetAllMsg(jobj);

            // Event payloads are decoded only when this request told the server isUnlockEvent was
            // true, matching what was asked for.
            if (_isUnlockEvent)
            {
                jobj = JObject.Parse(SecretKeyFactory.DESDeCode(json["allEvt"].ToString()));
                _mFac.GetJinxEventService().SetAllEventList(jobj);

                jobj = JObject.Parse(SecretKeyFactory.DESDeCode(json["joinedEvt"].ToString()));
                _mFac.GetJinxEventService().SetUserJoinedEvtResults(jobj);
            }

            if (_ISLogOut)
            {
                _mFac.GetNewbieGuideService().SetGuideIndex(-1);
                _mFac.GetNewbieGuideService().BanGuideOccurrence(1, true);
            }
            InputManager.InHomeSceneCheckAndSaveShouGanValue();
            //upload role info
            RoportSDKRoleInfo(user);

            _DoGotoHome(1f);

            FlurryStatisticsGame.Guide_Log("GameAllInfo", 1, DateTime.UtcNow.Ticks - _now);
        }
        catch (Exception e)
        {
            Debug.Log("==_GameSvInfoJson===error == " + e);
            FlurryStatisticsGame.Guide_Log("GameAllInfo", 4, DateTime.UtcNow.Ticks - _now, e);
            _ExcCallFunc(false);
        }
    }

    private void RoportSDKRoleInfo(JinxUser user)
    {
    }

    public void syncUInfo(System.Action FailCallBack)
    {
        // Passes true as ReloadUser's second argument, the same slot that receives isSync in the
        // full login reply.
        DownLoadUserInfo(FailCallBack, true);
    }
    public void DownLoadUserInfo(System.Action FailCallBack, bool isZuoBi)
    {
        // Posts cmd 4 signed over cmd, user_id and nonceStr.
        WWWForm form = new WWWForm();
        List<CanShuData> canshu = new List<CanShuData>();
        string _user_id = _mUInfo.GetJinxUserId();
        form.AddField("cmd", "4");
        canshu.Add(new CanShuData("cmd", "4"));
        form.AddField("user_id", _user_id);
        canshu.Add(new CanShuData("user_id", _user_id));
        string nonceStr = SVJiaMiTool.GetRandon32string();
        form.AddField("nonceStr", nonceStr);
        canshu.Add(new CanShuData("nonceStr", nonceStr));
        string sign = SVJiaMiTool.GetMiYao20Mi(canshu);
        form.AddField("sign", sign);

        WWWMgr.instance.StartUWRPost(urlGate, form, (www, pars) =>
        {
            string strJson = www.downloadHandler.text;
            // An empty reply ends here without calling FailCallBack or reloading anything.
            if (string.IsNullOrEmpty(strJson))
            {
                return;
            }
            ///---- ZuobiCheck ----///
            if (CheckISZuoBiBao(strJson))
            {
                ShowYouCHEATme("ZuoBiBao");
                return;
            }

            JObject json = JObject.Parse(strJson);
           
            // Unlike the cmd 2 reply, this body is used as-is, with no DES decoding, and then the
            // load scene is reopened.
            JinxHttpClien.SharedJinxHttpClien().ReloadUser(json, isZuoBi);

            MgrLoadScene.instance.GoLoadScene();
        },
        (www, pars) =>
        {
            // FailCallBack must not be null, because the error handler invokes it directly.
            FailCallBack.Invoke();
        },
        null, 30);
    }

    void StartCheckDarkLightMode(System.Action<UIColorType, bool> onFinishCheck)
    {
        UIColorType color;
        // Priority order: a mode already stored by the statistics service, then Dark once the
        // NieLian newbie step is complete, then the "DarkOrLightMode" config value. Every branch
        // passes false for needSaveData and calls back synchronously.
        if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().TryGetDarkOrLightMode(out color))
        {
            if(onFinishCheck != null)
            {
                onFinishCheck(color, false);
            }
        }
        else if(JinxServiceFactory.SharedJinxServiceFactory().GetNewbieNieLianDataManager().GetIsCompleteNewbieNieLian())
        {
            // onFinishCheck may be null; every branch checks it before calling.
            if(onFinishCheck != null)
            {
                onFinishCheck(UIColorType.Dark, false);
            }
        }
        else
        {
            var isDarkStr = getCfgValStr("DarkOrLightMode");
            bool isDarkMode;
            // "true" maps to Dark and "false" to Color, ignoring case. Any other text, including a
            // missing key, goes to EnumGetter as a UIColorType name.
            if (bool.TryParse(isDarkStr, out isDarkMode))
            {
                color = isDarkMode ? UIColorType.Dark : UIColorType.Color;
            }
            else
            {
                color = BrireRel.EnumGetter<UIColorType>.GetEnum(isDarkStr);
            }

            if(onFinishCheck != null)
            {
                onFinishCheck(color, false);
            }
        }
    }

    private void _DoGotoHome(float sec)
    {
        // Whatever delay is passed in, 0.3 seconds is used.
        sec = 0.3f;
        StartCoroutine(_DelayGotoHome(sec));
    }

    private IEnumerator _DelayGotoHome(float sec)
    {
        // The service is requested before the wait and its result is discarded.
        JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService();
        if (sec > 0)
        {
            yield return new WaitForSeconds(sec);
        }
        else
        {
            yield return null;
        }

        // After the wait the loading UIs are completed and the resolution is measured again, since
        // the screen may have changed since InitData.
        DownLoadAssetUiManager.LoadCompelte();
        LoadingTipsUIManager.LoadCompelte();

       

        SetResolution();
        // Clearing the flag here means the next _GameAllInfo takes the normal route unless the
        // flag is set again.
        _ISLogInoldAccount = false;
        FlurryStatisticsGame.FlurryNewbieLogin(2);

        // The home scene loads only after the colour mode has been applied.
        StartCheckDarkLightMode((isDark, needSaveData) =>
        {
            FlurryStatisticsGame.FlurryNewbieLogin(3);
            DarkLightTool.SetDarkOrLight(isDark, needSaveData);

            MgrLoadScene.instance.GoHomeScene(null);
        });
    }

    public void CFLogOut(bool isLogOut = true)//登出
    {
        // Every preference is wiped first, and the flag is written only after that, so
        // FIRST_DELETE_ALL_KEY is the one value left behind.
        SunnyPlayerPrefs.DeleteAll();
        _mFac.GetJinxUserService().DeleteUserPlayerprefsOpenKey();

        JinxEventServiceImpl.ClearsharedInstance();
        

        SunnyPlayerPrefs.SetBool("FIRST_DELETE_ALL_KEY", true, true);

        // Unity's Destroy takes effect at the end of the frame, so _mFac is still reachable for
        // DestoryServiceFactory a few lines below.
        GameObject.Destroy(_mFac.gameObject);
        GameObject.Destroy(TaskService.SharedTaskService.GetObj());
        JinxGuideComService.RestGuideStep();
        _ISLogOut = isLogOut;
        SingtonBasics<SDKGameCenter>.sharedInstance.SignOut(null);

        _mFac.DestoryServiceFactory();
        DataBinderFactory.SharedDataBinderFactory().DestoryDataBinderFactory();
        EventAdWingChecker.DestroyObj();
        // Returning to the load scene restarts the startup flow, and the _ISLogOut set above makes
        // it reset the newbie guide.
        MgrLoadScene.instance.GoLoadScene();
    }


    /// 玩家登录状态统计
    /// <summary>
    /// LogStatistics
    /// </summary>
    /// <param name="status">0：进入游戏 1：退出游戏</param>
    public void LogStatistics(int status)
    {
        // Fire-and-forget cmd 3 with no sign and no callbacks; status 0 means entering the game
        // and 1 means exiting it.
        string _user_id = _mUInfo.GetJinxUserId();

        string CountryFromSystem = GetSevShowCountryName(GetCountryFromSystem());
        WWWForm form = new WWWForm();
        form.AddField("cmd", "3");
        form.AddField("user_id", _user_id);
        form.AddField("status", status);
        form.AddField("country", CountryFromSystem);
        form.AddField("channel", AppConstant.AppChnID);
        WWWMgr.instance.StartUWRPost(urlGate, form, null, null, null, 30);

    }

    static string GetSevShowCountryName(string CountryFromSystem)
    {
        // Codes outside the list collapse to "other". For example, "US" is sent as "US" but "CA"
        // is sent as "other".
        string curCountry = "other";
        switch (CountryFromSystem)
        {
            case "US":
            case "JP":
            case "KR":
            case "GB":
            case "DE":
            case "FR":
            case "PT":
            case "ES":
            case "SA":
                curCountry = CountryFromSystem;
                break;
        }
        return curCountry;
    }


    /// 广告统计
    /// <summary>
    /// LogAds
    /// </summary>
    /// <param name="eType">0游戏开启 1进入商店 2进入探索 3每日登陆 4初始化 5强制插入广告 6可激励视频 7结束游戏</param>
    public void LogAds(AdsType eType)
    {
        // Fire-and-forget cmd 5, sending the ad type as its integer value, with no sign and no
        // callbacks.
        string _user_id = _mUInfo.GetJinxUserId();
        WWWForm form = new WWWForm();
        form.AddField("cmd", "5");
        form.AddField("user_id", _user_id);
        form.AddField("ads", (int)eType);
        WWWMgr.instance.StartUWRPost(urlGate, form, null, null, null, 30);
    }

    //v0.8.5  关闭人民币充值
    public bool CanPay()//是否开启了充值功能
    {
        // Returns true unconditionally.
        return true;
    }

    /// <summary>
    /// -1是关闭      
    /// 0是打开  
    /// 1美国
    /// 2日本
    /// 3中国 
    /// 4美国
    /// 5台湾
    /// </summary>
    /// <returns>0 1美国 2日本 3中国 4美国 5台湾 6韩国</returns>
    /// 
    public int GetADsInstl()
    {
        // Values up to 3, including -1 and 0, all give 3. Higher values are shifted down by 4, so
        // 4 gives 0 and 6 gives 2. This getter reads _svdata without a null check, so server info
        // must be parsed first.
        if (_svdata.adsinstl <= 3)
            return 3;
        return _svdata.adsinstl - 4;
    }

    /// <summary>
    ///  -1关闭
    ///  0 是打开  3 全拉    
    /// 1 关闭美国    
    /// 2 关闭日本    
    /// 3 关闭中国
    /// </summary>
    /// <returns></returns>
    public bool CanShowADsInstl()//是否开启广告 --请修改gameStart.cs中Gbu开启方法CheckADSInit  v1.6.0
    {
        // False until server info is parsed. After that, 1 is off, 2 is on outside CN, 3 is on
        // only in CN, and every other value, including -1 and 0, is on.
        bool isOpen = false;
        if (_svdata != null)
        {
            switch (_svdata.adsinstl)
            {
                case 1:
                    isOpen = false;//美国
                    break;
                case 2:
                    isOpen = !GameLanguageIP.isCN;//日本
                    break;
                case 3:
                    isOpen = GameLanguageIP.isCN;//中国
                    break;
                default:
                    isOpen = true;
                    break;
            }
        }
        return isOpen;
    }

    private ResolutionType _CurResolution;
    bool isSetFenBianLv;
    public void SetResolution()
    {
        // Ratios below are height divided by width, so a portrait 1080x1920 screen gives 1.78.
        float width = Screen.width;
        float height = Screen.height;

        // A ratio of 1 or less means a landscape or square screen, classified at once as
        // PadProHeng; the iPad override below is skipped.
        if (height / Screen.width <= 1)
        {//如果是横屏平板 --11寸平板 在个别情况下，是2560*1600的  平板 长宽比===1.6
            _CurResolution = ResolutionType.PadProHeng;
            return;
        }


        // Two listed model strings or a ratio above 2.02 enter the tall bands: up to 2.07 is
        // Samsun, up to 2.25 is iPX (1080x2400 gives 2.22), up to 2.35 is SonyXperia1 and up to
        // 2.45 is SBSamsun. Above 2.45 no band matches and the previous value stays. A listed
        // model with an ordinary 1.78 ratio lands in Samsun.
        if (SystemInfo.deviceModel == "iPhone10,3" || SystemInfo.deviceModel == "iPhone10,6" || height / width > 2.02)//2.165   >=2.165
        {
            if(height / width <= 2.07f)//1440*3010
            {
                _CurResolution = ResolutionType.Samsun;//v1.9.4 1440*3040  非瀑布屏  2.111  >2.02
            }else if(height / width <= 2.25f)//1080*2560
            {
                _CurResolution = ResolutionType.iPX;
            }else if(height / width <= 2.35f)//索尼xperia1//1080*2521
            {
                _CurResolution = ResolutionType.SonyXperia1;
            }
            else if(height / width <= 2.45f)//s8+s9+//1080*2556
            {
                _CurResolution = ResolutionType.SBSamsun;
            }
        }
        else if ((height / width) <= 2.02f && (height / width) >= 1.98f)
        {
            // Ratios from 1.98 to 2.02 inclusive.
            _CurResolution = ResolutionType.HuaWei;//华为 9.5 9.7
        }
        else if (height / width < 1.7f)
        {
            // Below 1.7 the bands are: under 1.65 is Gpad, under 1.664 is Other1, and the rest is
            // Other2. Ratios from 1.7 to just under 1.98 fall to iphone below.
            if (height / width < 1.65f )//华为 平板    1.654  10
            {
                _CurResolution = ResolutionType.Gpad;//v2.0.1 3也设置 为适配平板分辨率(平板太多分辨率不一样)如OppoF5-Ginote2s或者MuMu模拟器 1920×1080
            }else if(height / width < 1.664f)
            {
                _CurResolution = ResolutionType.Other1;
            }
            else
            {
                _CurResolution = ResolutionType.Other2;
            }
        }
        else
        {
            _CurResolution = ResolutionType.iphone;
        }

        //------借鉴失控项目----
        {
            // Overrides the result above for iPad models or ratios of 1.45 or less. For example,
            // 1536x2048 gives 1.333, which is iPad, while 1668x2388 gives 1.43, which is above 1.4
            // and therefore iPadPro, as is any "iPad8" model.
            string deviceModel = SystemInfo.deviceModel;
            bool isIPad = deviceModel.StartsWith("iPad");

            if ((height / width) <= 1.45f || isIPad)//_PADASPECT 1.333 后
            {
                if (deviceModel.StartsWith("iPad8") || (height / width) > 1.4f)
                {
                    _CurResolution = ResolutionType.iPadPro;
                }
                else
                {
                    _CurResolution = ResolutionType.iPad;
                }
            }
        }
    }

    public ResolutionType GetResolutionType
    {
        get
        {
            // isSetFenBianLv only ever turns true; the getter returns the stored result and never
            // measures again.
            if (!isSetFenBianLv)
            {
                isSetFenBianLv = true;
            }
            return _CurResolution;
        }
    }

    /// <summary>
    /// Always added to both name sets, so neither set is ever empty.
    /// </summary>
    public const string defaultAdName = "Max";
    HashSet<string> InitalADNames;
    HashSet<string> RewardADNames;

    void InitInitalADNames()
    {
        InitalADNames = new HashSet<string>();
        // Built once from the ';'-separated order, skipping empty entries, with duplicates
        // collapsing in the set. For example, "A;;B;A" gives {A, B, Max}. A later SvInfo change is
        // not reflected, and _svdata must be set on first use.
        string[] names = _svdata.adsinstlorder.Split(';');
        for (int i = 0; i < names.Length; i++)
        {
            if (!string.IsNullOrEmpty(names[i]))
            {
                InitalADNames.Add(names[i]);
            }
        }
        InitalADNames.Add(defaultAdName);
    }

    public HashSet<string> GetInitalADNames()
    {
        if (InitalADNames == null)
        {
            InitInitalADNames();
        }
        return InitalADNames;
    }

    /// <summary>
    /// Returns the very same set instance as GetInitalADNames.
    /// </summary>
    public HashSet<string> GetBannerADNames()
    {
        if (InitalADNames == null)
        {
            InitInitalADNames();
        }
        return InitalADNames;
    }

    void InitRewardADNames()
    {
        RewardADNames = new HashSet<string>();
        // Same splitting rule as the initial names, applied to the reward order string.
        string[] names = _svdata.adsrwdorder.Split(';');
        for (int i = 0; i < names.Length; i++)
        {
            if (!string.IsNullOrEmpty(names[i]))
            {
                RewardADNames.Add(names[i]);
            }
        }
        RewardADNames.Add(defaultAdName);
    }

    public HashSet<string> GetRewardADNames()
    {
        if (RewardADNames == null)
        {
            InitRewardADNames();
        }
        return RewardADNames;
    }
    //----new SvInfo----
    public bool getCfgValBool(string key)
    {
        // A missing config, missing key or text that is not a bool gives false; the parse ignores
        // case.
        bool val = false;
        if (_svCfg != null && _svCfg[key] != null)
        {
            bool.TryParse(_svCfg[key].ToString(), out val);
        }
        return val;
    }
    public string getCfgValStr(string key)
    {
        // Returns null when the config or the key is missing.
        if (_svCfg != null && _svCfg[key] != null)
        {
            return _svCfg[key].ToString();
        }
        return null;
    }
    public int getCfgValInt(string key)
    {
        int val = 0;
        if (_svCfg != null && _svCfg[key] != null)
        {
            // NumberStyles.None rejects signs and whitespace. For example, "25" gives 25, while
            // "-1" or " 25" gives 0.
            int.TryParse(_svCfg[key].ToString(), NumberStyles.None, JinxServerTimeServiceImpl.cultureInfo, out val);
        }
        return val;
    }
    public long getCfgValLong(string key)
    {
        long val = 0;
        if (_svCfg != null && _svCfg[key] != null)
        {
            long.TryParse(_svCfg[key].ToString(), NumberStyles.None, JinxServerTimeServiceImpl.cultureInfo, out val);
        }
        return val;
    }
    public DateTime getCfgValDT(string key)
    {
        // The default is the current server time converted by TimeZoneTool. If the key is present
        // but cannot be parsed, TryParse sets val to DateTime.MinValue instead of that default.
        DateTime val = new DateTime(TimeZoneTool.GetTimeZonesTime(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
        if (_svCfg != null && _svCfg[key] != null)
        {
            DateTime.TryParse(_svCfg[key].ToString(), JinxServerTimeServiceImpl.cultureInfo, System.Globalization.DateTimeStyles.None, out val);
        }
        return val;
    }

    public DateTime YRStartTime
    {
        get
        {
            // These properties read the config again on every access, so they follow the latest
            // reply.
            return getCfgValDT("startYuRenTime");
        }
    }

    public DateTime YREndTime
    {
        get
        {
            return getCfgValDT("endYuRenTime");
        }
    }
    public DateTime endNurseGailvUpTime
    {
        get
        {
            return getCfgValDT("endNurseGailvUpTime");
        }
    }
    public DateTime StartNurseGailvUpTime
    {
        get
        {
            return getCfgValDT("StartNurseGailvUpTime");
        }
    }
    public int UnlockXiaoChouHuodongTravel
    {
        get
        {
            // Read through getCfgValInt, so a missing key gives 0.
            return getCfgValInt("jorkerTravel");
        }
    }
    public int NurseUpGaiLv
    {
        get
        {
            return getCfgValInt("NurseUpGailv");
        }
    }

    //2.1.0 牙田小店 自动弹出
    public bool isYuRenShanChangShowTime()
    {
        // True only while the shop event is unlocked and more than 60 seconds remain before
        // YREndTime. For example, 30 seconds left gives false. A missing end key defaults to now,
        // which leaves 0 seconds and gives false. testEventPartical forces true.
        if (ElmeTiaDSer.isUnlockYRShopHuodong())
        {
            DateTime yrendtime = YREndTime;
            DateTime curTime = new DateTime(TimeZoneTool.GetTimeZonesTime(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
            TimeSpan ts = yrendtime - curTime;
            if(ts.TotalSeconds > 60 || JinxServiceFactory.SharedJinxServiceFactory().testEventPartical)
            {//---活动截止时间结束 1分钟后提示 牙田小店--------
                return true;
            }
        }
        return false;
    }

    //2.4.3 保持常显
    public bool isSpecialEventTime()
    {
        {
            // With the test flag on, an unlocked shop event counts at once. Otherwise the newest
            // started event must be in progress and have id 902 before the time check applies.
            if (JinxServiceFactory.SharedJinxServiceFactory().testEventPartical && ElmeTiaDSer.isUnlockYRShopHuodong())
            {
                return true;
            }
            if (JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().GetNewStartEventInfo() != null)
            {
                if (JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().GetEventModeStatus())//是进行中的 【10-27 v2.4.3】
                {
                    if (JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().GetNewStartEventInfo().id == 902)//牙呗商店-是否牙呗商店
                    {
                        return isYuRenShanChangShowTime();
                    }
                }
            }
        }
        return false;
    }

    public bool isNewApp
    {
        get
        {
            //判断有没有最新版本
            string newVersion = getCfgValStr("app_ver");
            // A missing "app_ver" means no newer version. Otherwise it is true only when the
            // installed bundle version compares lower than the configured one.
            if (string.IsNullOrEmpty(newVersion))
            {
                return false;
            }
            else
            {
                return DownAssetManager.CompareVersionText((new TrackedBundleVersion()).current.version, newVersion) < 0;
            }
        }
    }

    /// <summary>
    /// -------登出---------- -----
    /// </summary>
    public void ClearThidID()
    {
        // Clears the same store that ThidID reads.
        AlnenorAccountManger.ClearnUserOpenID();
    }

    private void _GetSvIn(JinxUser user)
    {
        // Unlike the cmd 2 request, every failure here falls back to the offline start instead of
        // the fail callback: a network error, no reachability, or an exception while building the
        // request.
        var _now = DateTime.UtcNow.Ticks;
        try
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                WWWForm form = new WWWForm();
                List<CanShuData> canshu = new List<CanShuData>();
                form.AddField("cmd", "13");
                canshu.Add(new CanShuData("cmd", "13"));
                form.AddField("chnid", strChnid);
                canshu.Add(new CanShuData("chnid", strChnid));
                string nonceStr = SVJiaMiTool.GetRandon32string();
                form.AddField("nonceStr", nonceStr);
                canshu.Add(new CanShuData("nonceStr", nonceStr));
                string sign = SVJiaMiTool.GetMiYao20Mi(canshu);
                form.AddField("sign", sign);

                // Posts cmd 13, signed over cmd, chnid and nonceStr, with no user payload.
                WWWMgr.instance.StartUWRPost(urlGate, form, (www, pars) =>
                {
                    string strJson = www.downloadHandler.text;

                    ///---- ZuobiCheck ----///
                    if (CheckISZuoBiBao(strJson))
                    {
                        ShowYouCHEATme("ZuoBiBao");
                        return;
                    }
                    ///---------

                    GetSvInfoNoUserinfo(user, strJson);

                   // The mail list is requested after the reply is handled, even when that
                   // handling ended in the fail callback.
                   _mFac.GetJinxMessageService().GetAllMsgInfoList(false);//获取邮箱信息
                },
                (www, pars) =>
                {
                    var exceptionMessage = string.Format("=== [{0}] = [{1}]", www.url, www.error);
                    Debug.Log("_GetSvIn_error====" + exceptionMessage);
                    FlurryStatisticsGame.Guide_Log("GameAllInfo", 0, DateTime.UtcNow.Ticks - _now, exceptionMessage);
                    // Guide_Log status 0 is logged for the network error before the offline start.
                    _GameSvInfoNoInterNet(user, _now);
                },
                null, 30);
            }
            else
            {
                Debug.Log("_GetSvIn===NotReachable==");
                _GameSvInfoNoInterNet(user, _now);
            }
        }
        catch (Exception e)
        {
            Debug.LogError("==  error == " + e);
            _GameSvInfoNoInterNet(user, _now);
        }

    }

    private void GetSvInfoNoUserinfo(JinxUser user, string strJson)
    {
        // The user is saved before the reply is parsed, so it is stored even when parsing fails.
        user.Save();
        var _now = DateTime.UtcNow.Ticks;
        try
        {
            JObject json = JObject.Parse(strJson);

            // 封号接口------------ -------------------!!!!!!!!
            if (strJson.IndexOf("code") != -1)
            {
                string code = json["code"].ToObject<string>();
                if ("in_black".Equals(code))
                {
                    FlurryStatisticsGame.Guide_Log("GameAllInfo", 2, DateTime.UtcNow.Ticks - _now);
                    ShowYouCHEATme("in_black");
                    return;
                }
            }

            // Same handling as _GameSvInfoJson minus the user reload, id capture, profile merge,
            // mail and events, with the same Guide_Log statuses.
            if(json["sv_info"] != null)
            {
                _isInitSuccess = _ParseByStr(json["sv_info"].ToString(), true);
            }
            if (!_isInitSuccess)
            {// v3.3.3 当获取【sever list】返回服务器未开放时，【reload game】无法正常进入游戏
                FlurryStatisticsGame.Guide_Log("GameAllInfo", 3, DateTime.UtcNow.Ticks - _now);
                _ExcCallFunc(false);
                return;
            }

            // sv_time and next_normal are read with ToObject<string> here, while the full login
            // reply uses ToString.
            string svTime = json["sv_time"].ToObject<string>();
            int svZth = (int)json["sv_zth"];
            JinxServerTimeServiceImpl.SharedJinxServerTimeService.SetSvTime(svTime, svZth);

            long refreshRankTime;
            long.TryParse(json["next_normal"].ToObject<string>(), NumberStyles.None, JinxServerTimeServiceImpl.cultureInfo, out refreshRankTime);
            JinxServerTimeServiceImpl.SharedJinxServerTimeService.SetRefreshRankTime(refreshRankTime);

            //v1.7.9
            _svCfg = json["config"] as JObject;

            // Set only after the server time and config have been applied.
            isgettime = true;

            if (json["isSync"] != null)
            {
                bool isSync = json["isSync"].ToObject<bool>();
            }


            // Same guide reset as the full login path after a logout.
            if (_ISLogOut)
            {
                _mFac.GetNewbieGuideService().SetGuideIndex(-1);
                _mFac.GetNewbieGuideService().BanGuideOccurrence(1, true);
            }
            InputManager.InHomeSceneCheckAndSaveShouGanValue();
            _DoGotoHome(1f);

            FlurryStatisticsGame.Guide_Log("GameAllInfo", 1, DateTime.UtcNow.Ticks - _now);
        }
        catch (Exception e)
        {
            Debug.LogError("GetSvInfoNoUserinfo==  error == " + e);
            FlurryStatisticsGame.Guide_Log("GameAllInfo", 4, DateTime.UtcNow.Ticks - _now, e);
            _ExcCallFunc(false);
        }
    }



    #region Zuobibao_NewClean
    public void ShowYouCHEATme(string Reson)
    {
        // Stopping all coroutines also cancels a pending _DelayGotoHome on this component, so a
        // home load already started does not go ahead. A second call restarts the countdown.
        StopAllCoroutines();
        StartCoroutine(DelayClearnData(Reson));
    }

    private IEnumerator DelayClearnData(string Reson)
    {
        // About 6.5 seconds pass in total: 0.5 seconds before reporting the reason, then 6 seconds
        // after the save is cleared, before logout.
        yield return new WaitForSeconds(0.5f);
        FlurryStatisticsGame.ChatMe(Reson);
        //      //---- 点到为止一下就关闭，后台增加统计----
        if (SceneManager.GetActiveScene().name == "SC_Home")
        {
            // The window is chosen by the active scene name. Only the four listed scenes show one,
            // and the two popup scenes also require the popup instance to exist.
            if (JinxCommonPopup.jinxCommonPopupInstance != null)
                JinxCommonPopup.jinxCommonPopupInstance.ShowZuoBiWindows(Reson);
        }else if(SceneManager.GetActiveScene().name == "SC_Load")
        {
            DownLoadAssetUiManager.ShowZuoBiWindows(Reson);
        }else if(SceneManager.GetActiveScene().name == "Sc_Fakeload")
        {
            LoadingTipsUIManager.ShowZuoBiWindows(Reson);
        }else if(SceneManager.GetActiveScene().name == "SC_Game")
        {
            if (JinxCommonPopup.jinxCommonPopupInstance != null)
                JinxCommonPopup.jinxCommonPopupInstance.ShowZuoBiWindows(Reson);
        }
        //   //---- 点到为止一下就关闭，后台增加统计-----
        JinxHttpClien.SharedJinxHttpClien().CleanGAMESAVE();
        yield return new WaitForSeconds(6);
        // Logging out wipes the preferences and returns to the load scene, which restarts the
        // startup flow.
        CFLogOut();
    }

    public bool CheckISZuoBiBao(string Vaule)
    {
        // True only for JSON whose "status" reads as "0" and which also has a "message" key. For
        // example, {"status":0,"message":"x"} gives true, while {"status":"1"} or non-JSON text
        // gives false.
        try
        {
            //检查服务器是否返回 
            if (!string.IsNullOrEmpty(Vaule))
            {
                JObject json = JObject.Parse(Vaule);
                //检查下是否返回 为0
                if (json["status"] != null)
                {
                    if (json["status"].ToObject<string>().Equals("0"))
                    {
                        if (json["message"] != null)
                        {
                            return true;
                        }

                    }
                }
            }
            return false;
        }
        catch
        {
            // Any parse or conversion error is treated as not flagged.
            return false;
        }

    }
    #endregion
    public UIAtlas GetUIAtlas(AtlasTypes temp)
    {
        // Maps each type to a field on ObjectHolder.Holder. An unknown type is logged and gives
        // null, so callers must handle null.
        UIAtlas Temp = null;
        switch (temp)
        {
            case AtlasTypes.Holiday:
                Temp = ObjectHolder.Holder.HolidayAtlas;
                break;
            case AtlasTypes.LeaderBroadicon:
                Temp = ObjectHolder.Holder.headIconAtlas;
                break;
            case AtlasTypes.LeaderBroadicon2:
                Temp = ObjectHolder.Holder.headIconAtlas2;
                break;
            case AtlasTypes.Other:
                Temp = ObjectHolder.Holder.goodsAtlas;
                break;
            case AtlasTypes.Shop:
                Temp = ObjectHolder.Holder.ShopAtlas;
                break;
            case AtlasTypes.Xiaolan:
                Temp = ObjectHolder.Holder.XiaoLan;
                break;
            case AtlasTypes.Jinx_UI_Player0824:
                Temp = ObjectHolder.Holder.Player0824;
                break;
            case AtlasTypes.BossJoker:
                Temp = ObjectHolder.Holder.BossJoker;
                break;
            case AtlasTypes.PaiZhao:
                Temp = ObjectHolder.Holder.PaiZhao;
                break;
            case AtlasTypes.Makeupicon:
                Temp = ObjectHolder.Holder.MakeUpAtlas;
                break;

            default:
                Debug.Log("图集并不存在，AtlasTypes===" + temp.ToString());
                break;
        }
        return Temp;
    }

    public void RestCallBack()
    {
        // Dropping both callbacks means a late reply fires neither of them.
        m_callFails = null;
        m_callSuccess = null;
    }

    /// <summary>
    /// Created once, when the class is first used, and read by IsReviewVersion.
    /// </summary>
    private static TrackedBundleVersion mVersion = new TrackedBundleVersion();
    public static bool IsReviewVersion
    {
        get
        {
            // This reads through sharedInstance, so it can create and initialise the component. A
            // missing key gives true. Otherwise it is true only when the installed version
            // compares higher than the configured one, so an equal version gives false.
            string OpenCDKeyVersion = sharedInstance.getCfgValStr("OpenCDKeyVersion");
            if (string.IsNullOrEmpty(OpenCDKeyVersion))
            {
                return true;
            }
            return DownAssetManager.CompareVersionText(mVersion.current.version, OpenCDKeyVersion) > 0;
        }
    }

    public static string GetCountryInPlayerSelfSet()
    {
        // Used when neither a player setting nor a region mapping supplies a name.
        string result = "America";
        // The player's saved server name wins. Otherwise the system region code is looked up in
        // the region-server table.
        if (JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().GetServerNameFromPlayerSelfSet() != null)
        { 
            result = JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().GetServerNameFromPlayerSelfSet();  
        }
        else
        {
            var countryCode = GetCountryFromSystem();
            var mRegionServerDataDic = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetDicRegionServerDataFromCountryCode();
            RegionServerData mRegionServerData;
            // A null code or one missing from the table keeps "America".
            if (countryCode != null && mRegionServerDataDic.TryGetValue(countryCode, out mRegionServerData))
            {
                result = mRegionServerData.ServerName;
            }
        }
        return result;
    }

    public static string GetCountryFromSystem()
    {
        // The region comes from the operating system's region settings, not from the network.
        return System.Globalization.RegionInfo.CurrentRegion.ToString();
    }
}
