/*
 * Keeps the signed-in player's save data in step with the game server and moves accounts between
 * devices over signed HTTP form posts. The methods that change data first make sure a real user id
 * exists. If none is stored, GetTheRealUserID asks the gate for one. If the game server URL still
 * points at the loopback host, GetSvInfo fetches server info first. Each request DES-encodes its
 * JSON payload, adds a server-time stamp and a random nonce, and signs the fields with
 * SVJiaMiTool. Replies are first checked by CheckISZuoBiBao, then for a plain JSON "code" field,
 * and only then decrypted. A login stages the server save in GAMESAVE, ID and the credential
 * properties; LoadGameSave or ReloadUser later applies them to SunnyPlayerPrefs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Core.Kernel;
using Core.Kernel.Cipher;
using UnityEngine.Networking;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Globalization;
using PreviewLabs;
using System.Threading.Tasks;
using BrireRel;

public class JinxHttpClien : ViewBase
{

    #region  static var declare

    /// <summary>
    /// Cached component instance, filled the first time SharedJinxHttpClien runs.
    /// </summary>
    private static JinxHttpClien _shareInstance;

    /// <summary>
    /// Looks up the component on gobjMgr and adds it there if it is missing, so every caller shares
    /// one MonoBehaviour. That shared component is the one that runs this class's coroutines.
    /// </summary>
    public static JinxHttpClien SharedJinxHttpClien()
    {
        if (_shareInstance == null)
        {
            _shareInstance = gobjMgr.GetComponent<JinxHttpClien>();
            if (_shareInstance == null)
                _shareInstance = gobjMgr.AddComponent<JinxHttpClien>();
        }
        return _shareInstance;
    }
    #endregion

    #region var 
    /// <summary>
    /// Key/value table filled by Deserialize_old from an old-format save string and read back
    /// through GetLong. It is static and gets replaced on each parse.
    /// </summary>
    private static Hashtable tbPlayer = new Hashtable();

    /// <summary>
    /// Raw user_data text from the last successful login or ReloadUser. FirstLoadGameSave feeds it
    /// into SunnyPlayerPrefs, and CleanGAMESAVE sets it to an empty string.
    /// </summary>
    public string GAMESAVE { get; set; }
    public string ID { get; set; }
    public string User_Name { get; set; }
    public string Pass_Word { get; set; }
    public string thirdID { get; set; }

    public string thirdID1 { get; set; }
    public string thirdAuthType { get; set; }

    /// <summary>
    /// Resolved through the service factory on every access rather than cached. After
    /// FirstLoadGameSave destroys the factory, later accesses go to whatever instance the factory
    /// then returns.
    /// </summary>
    JinxUserInfoServiceImpl m_mgrUserInfo
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService() as JinxUserInfoServiceImpl;
        }
    }

    HuoBiDataService HuoBiDataService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService();
        }
    }

    /// <summary>
    /// Sent to the server as userLanguage, but its value is read from
    /// GameGate.sharedInstance.strChnid.
    /// </summary>
    string userLanguage
    {
        get
        {
            return GameGate.sharedInstance.strChnid;
        }
    }

    #endregion

    #region  public event

    /// <summary>
    /// Uploads the whole local save as a new server record. If no real user id is stored yet (null,
    /// empty or "-1"), GetTheRealUserID is called first and the upload runs in its success
    /// callback. If the game server URL points at the loopback host, server info is fetched first
    /// so the real URL is known.
    /// </summary>
    public void InsertUserData(Action onSuccess = null)
    {
        var id = m_mgrUserInfo.GetJinxUserId();
        // "-1" is treated like a missing id everywhere in this class; both mean that the server
        // has not yet assigned an id.
        if (string.IsNullOrEmpty(id) || "-1".Equals(id))
        {
            GetTheRealUserID(true, () =>
            {
                StartCoroutine(SendInsertUserDataPost(onSuccess));
            },
            () =>
            {
                //显示错误
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
            });
        }
        else
        {
            // A substring test on the URL. Only after GetSvInfo succeeds is the post sent, so it
            // never goes to the loopback host.
            if (EncryptServiceImpl.sharedInstance.UrlGameServer.Contains("127.0.0.1"))
            {
                GetSvInfo(true,()=> { StartCoroutine(SendInsertUserDataPost(onSuccess)); },()=> {
                    //显示错误
                    JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                });
            }
            else
            {
                StartCoroutine(SendInsertUserDataPost(onSuccess));
            }
        }
    }
    /// <summary>
    /// Coroutine that builds and sends the insert request. It yields nothing before posting, so the
    /// request starts in the same frame that StartCoroutine runs.
    /// </summary>
    IEnumerator SendInsertUserDataPost(Action onSuccess = null)
    {


        JinxUser user = new JinxUser();
        string id = m_mgrUserInfo.GetJinxUserId();
        // Checked again here because the coroutine can be started from a callback after the id was
        // cleared. With no valid id it stops silently and shows no popup.
        if (string.IsNullOrEmpty(id) || "-1".Equals(id))
        {
            yield break;
        }
        // The whole SunnyPlayerPrefs store is taken as one serialized string and wrapped with the
        // id and userLanguage into a JinxUser, then sent as JSON.
        string userData = PreviewLabs.SunnyPlayerPrefs.GetSerializedOutput();
        user.userId = id;
        user.userData = userData;
        user.userLanguage = userLanguage;
        string userJsonString = JsonConvert.SerializeObject(user);

        // Each field is added both to the form and to lisAll. The signature is computed only over
        // lisAll, so a field added to the form alone would go unsigned.
        WWWForm post = new WWWForm();
        List<CanShuData> lisAll = new List<CanShuData>();


        // The JSON is DES-encoded before sending. The timestamp uses server time in milliseconds
        // from the time service, not the device clock.
        string realUserData = SecretKeyFactory.DESEnCode(userJsonString);
        string time_ms = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvTimebyms().ToString();

        post.AddField("userData", realUserData);
        lisAll.Add(new CanShuData("userData", realUserData));
        post.AddField("time_ms", time_ms);
        lisAll.Add(new CanShuData("time_ms", time_ms));

        // A fresh 32-character random nonce for each request, included in the signed list.
        string noncestr = SVJiaMiTool.GetRandon32string();
        post.AddField("nonceStr", noncestr);
        lisAll.Add(new CanShuData("nonceStr", noncestr));

        // The signature has to be computed after every other field is added, and the sign field
        // itself is left out of lisAll.
        var sign = SVJiaMiTool.GetMiYao20Mi(lisAll);
        post.AddField("sign", sign);

        // Replies are handled in this order: cheat check, then a plain JSON "code" error, then DES
        // decryption of the body. A decoded value that is non-empty and not "-1" counts as success
        // and is the only path that calls onSuccess.
        WWWMgr.instance.StartUWRPost(EncryptServiceImpl.sharedInstance.UrlGameServer + "/Jinx/servlet/InsertUserDataServlet", post, (www, pars) =>
        {
            var _value = www.downloadHandler.text;
            try
            {
                // When the reply matches the cheat check, ShowYouCHEATme takes over and no spinner
                // or network popup is handled here.
                if (GameGate.sharedInstance.CheckISZuoBiBao(_value))
                {
                    GameGate.sharedInstance.ShowYouCHEATme("ZuoBiBao");
                    return;
                }

                // A substring test. Any reply containing "code" is parsed as JSON, and a body that
                // does not parse throws into the catch below, which shows the network popup.
                if (_value.IndexOf("code") != -1)
                {
                    var _code = JObject.Parse(_value)["code"].ToObject<string>();
                    if ("false".Equals(_code))
                    {
                        JinxCommonPopup.JuhuaHide();
                        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                        return;
                    }
                }

                // The encrypted reply decodes to a status string. An empty result or "-1" hides
                // the spinner and shows the network popup.
                var reslutjson = SecretKeyFactory.DESDeCode(_value);
                if (!string.IsNullOrEmpty(reslutjson) && "-1" != reslutjson)
                {
                    JinxCommonPopup.JuhuaHide();
                    if (onSuccess != null)
                    {
                        onSuccess();
                    }
                }
                else
                {
                    JinxCommonPopup.JuhuaHide();
                    JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                }
            }
            catch (Exception ex)
            {
                Debug.Log("ex====" + ex);
                JinxCommonPopup.JuhuaHide();
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
            }
        }
        , (www, pars) =>
        {
            JinxCommonPopup.JuhuaHide();
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
        });
    }
    /// <summary>
    /// Uploads the local save over the server record, optionally as part of a logout. isShowTip
    /// controls the spinner and error popups. logout runs only on the logout paths inside
    /// CheckSaveUserDataNeedDownLoadFirst and SendSaveUserDataPost. fNoMerge is not read.
    /// </summary>
    public void SaveUserData(bool islogOut = false, bool isShowTip = false, System.Action logout = null, bool fNoMerge = false)
    {
        var userId = m_mgrUserInfo.GetJinxUserId();
        var userInfoJson = m_mgrUserInfo.GetJinxUserInfo();
        // The id and the user info are read before DeletJinxUserDataId runs, and the rest of the
        // method uses those earlier values.
        m_mgrUserInfo.DeletJinxUserDataId();
        JinxServerTimeServiceImpl.SharedJinxServerTimeService.SetBattleTimes(false);

        // When no real id exists yet, a new account is created and the upload runs straight away.
        // This path skips the server-timestamp comparison in CheckSaveUserDataNeedDownLoadFirst.
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            GetTheRealUserID(isShowTip, () =>
            {
                StartCoroutine(SendSaveUserDataPost(islogOut, isShowTip, logout));
            },
            () =>
            {
                if (isShowTip)
                {
                    //显示错误
                    JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                }
            });
        }
        else
        {
            // With a loopback server URL, server info is fetched first, and then the usual
            // timestamp check runs.
            if (EncryptServiceImpl.sharedInstance.UrlGameServer.Contains("127.0.0.1"))
            {
                GetSvInfo(isShowTip, () => {
                    CheckSaveUserDataNeedDownLoadFirst(islogOut, isShowTip, logout);
                }, () => {
                    if (isShowTip)
                    {
                        //显示错误
                        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                    }
                });
            }
            else
            {
                // Every condition must hold to proceed: a valid id, network reachable,
                // GameGate.isgettime set and stored user info present. Otherwise nothing is sent,
                // and a popup appears only when isShowTip is true.
                if (!string.IsNullOrEmpty(userId) && "-1" != userId && Application.internetReachability!=NetworkReachability.NotReachable && GameGate.sharedInstance.isgettime && userInfoJson!=null)
                {
                    CheckSaveUserDataNeedDownLoadFirst(islogOut, isShowTip, logout);
                }
                else
                {
                    if (isShowTip)
                    {
                        //显示错误
                        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                    }
                }
            }           
        }

    }

    /// <summary>
    /// Country code reported by the system, reduced to the fixed set in GetSevShowCountryName.
    /// </summary>
    private string LocalCountry()
    {
        string CountryLocal = GetSevShowCountryName(GameGate.GetCountryFromSystem());
        return CountryLocal;
    }

    /// <summary>
    /// Country code returned by AlneNorADManager, passed through unchanged.
    /// </summary>
    private string AlnenorCountry()
    {
        string CountryAlneNor = AlneNorADManager.GetIPCountryFormAlneNorSDK();
        return CountryAlneNor;
    }

    /// <summary>
    /// Keeps nine country codes as they are and maps everything else, including null, to "other".
    /// For example, "JP" stays "JP" and "CN" becomes "other".
    /// </summary>
    public string GetSevShowCountryName( string CountryFromSystem )
    {
        string country = "other";
        //固定的国家地区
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
                {
                    country = CountryFromSystem;
                    break;
                }
            default:
                {
                    country = "other";
                    break;
                }
        }
        return country;
    }

    /// <summary>
    /// Asks the gate (cmd "4") for the save stored on the server and compares its save timestamp
    /// with the local one. The local save is uploaded only when the server copy is not newer. Two
    /// local checks on other data services can divert to ShowYouCHEATme before any request is made.
    /// </summary>
    private void CheckSaveUserDataNeedDownLoadFirst(bool islogOut, bool isShowTip, System.Action logout)
    {
        // Both checks run before any network work. If either fires, the save is abandoned and no
        // callback or popup from this method follows.
        if (JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetisTuFei())
        {
            GameGate.sharedInstance.ShowYouCHEATme("Weapon99999");
            return;
        }

        if (JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().isShaBi())
        {
            GameGate.sharedInstance.ShowYouCHEATme("Equip99999");
            return;
        }
        // The spinner is shown only when tips are on. Each reply path hides it again under the
        // same condition.
        if (isShowTip)
        {
            JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow(false);
        }
        // Only cmd, user_id and nonceStr are signed. This request goes to GameLanguageIP.urlGate,
        // not to the game server URL.
        WWWForm post = new WWWForm();

        List<CanShuData> lisAll = new List<CanShuData>();


        var user_id = m_mgrUserInfo.GetJinxUserId();
        post.AddField("cmd", "4");
        lisAll.Add(new CanShuData("cmd", "4"));

        post.AddField("user_id", user_id);
        lisAll.Add(new CanShuData("user_id", user_id));

        string noncestr = SVJiaMiTool.GetRandon32string();
        post.AddField("nonceStr", noncestr);
        lisAll.Add(new CanShuData("nonceStr", noncestr));

        var sign = SVJiaMiTool.GetMiYao20Mi(lisAll);
        post.AddField("sign", sign);

        // The reply is expected to be JSON with a user_data string. That string can hold a JSON
        // save or the older separator-based format.
        WWWMgr.instance.StartUWRPost(GameLanguageIP.urlGate, post, (www, pars) =>
        {
            if (isShowTip)
            {
                JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
            }

            var _value = www.downloadHandler.text;

            // When isShowTip is false, an empty reply falls through. Unless the cheat check
            // matches, parsing then throws inside the try below, _local_time stays empty and the
            // upload goes ahead.
            if (string.IsNullOrEmpty(_value))
            {
                if (isShowTip)
                {
                    JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("NotZuixinDataPopoutWindow");
                    return;
                }
            }

            if (GameGate.sharedInstance.CheckISZuoBiBao(_value))
            {
                GameGate.sharedInstance.ShowYouCHEATme("ZuoBiBao");
                return;
            }

            // Stays empty when parsing fails or the key is missing. An empty value means the
            // server copy is treated as having no timestamp.
            string _local_time = "";
            try
            {
                string _userdata = JObject.Parse(_value)["user_data"].ToObject<string>();

                // A "{" at position 0 or 1 marks the JSON format, which allows one leading
                // character. Any other position is parsed with Deserialize_old.
                int _indexof = _userdata.IndexOf("{");
                if (_indexof == 0 || _indexof == 1)
                {

                    _local_time = JObject.Parse(_userdata)[GameStatisticsServiceImpl.SAVEDATA_TIME_KEY_NEW].ToObject<string>();
                }
                else
                {
                    // Fills the static tbPlayer table. GetLong then reads the timestamp, returning
                    // 0 if the key is absent, and 0 becomes "0" rather than an empty string.
                    Deserialize_old(_userdata);

                    _local_time = GetLong(GameStatisticsServiceImpl.SAVEDATA_TIME_KEY_NEW).ToString();
                }

            }
            catch (Exception e)
            {

            }

            // With no server timestamp, the local save time is refreshed and the upload starts at
            // once.
            if (string.IsNullOrEmpty(_local_time))
            {
                JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().SetSaveDataTimes();
                StartCoroutine(SendSaveUserDataPost(islogOut, isShowTip, logout));
            }
            else
            {
                try
                {
                    long curtime = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetSaveDataTimesTicks();
                    long temptime = long.Parse(_local_time);
                    // Both values are tick counts. For example, a server value of
                    // 638000000000000000 against a local value of 637900000000000000 means the
                    // server copy is newer. Then nothing is uploaded: a logout simply runs logout,
                    // and a normal save shows the not-latest popup. An equal or older server value
                    // refreshes the local save time and uploads.
                    if (temptime > curtime)
                    {
                        if (islogOut)
                        {
                            if (logout != null)
                                logout();
                        }
                        else
                        {
                            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("NotZuixinDataPopoutWindow");
                        }
                    }
                    else
                    {
                        JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().SetSaveDataTimes();
                        StartCoroutine(SendSaveUserDataPost(islogOut, isShowTip, logout));
                    }
                }
                catch (Exception e)
                {
                    if (isShowTip)
                    {
                        Debug.Log("catch====" + _local_time);
                        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("NotZuixinDataPopoutWindow");
                    }
                }
            }

        }, (www, pars) =>
        {
            if (isShowTip)
            {
                JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
            }
        });
    }
    /// <summary>
    /// Sends the local save to UpdateUserDataServlet. It shows the spinner and yields one frame
    /// before building the request.
    /// </summary>
    IEnumerator SendSaveUserDataPost(bool islogOut, bool isShowTip, System.Action logout)
    {
        JinxUser user = new JinxUser();
        string id = m_mgrUserInfo.GetJinxUserId();


        if (isShowTip)
        {
            JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow(false);
        }

        // Waits one frame after JuhuaShow before the form is built.
        yield return null;

        // With no valid id, nothing is posted, and a network popup appears when tips are on. The
        // spinner shown above is not hidden on this path.
        if (!string.IsNullOrEmpty(id) && "-1" != id)
        {
            string userData = PreviewLabs.SunnyPlayerPrefs.GetSerializedOutput();
            user.userId = id;
            user.userData = userData;
            user.userLanguage = userLanguage;
            string userJsonString = JsonConvert.SerializeObject(user);


            WWWForm post = new WWWForm();
            List<CanShuData> lisAll = new List<CanShuData>();



            post.AddField("userId", id);
            lisAll.Add(new CanShuData("userId", id));


            // The device uuid from SDKGameCenter is sent and signed next to the user id.
            post.AddField("uuid", SingtonBasics<SDKGameCenter>.sharedInstance.uuid);
            lisAll.Add(new CanShuData("uuid", SingtonBasics<SDKGameCenter>.sharedInstance.uuid));

            string time_ms = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvTimebyms().ToString();
            post.AddField("time_ms", time_ms);
            lisAll.Add(new CanShuData("time_ms", time_ms));

            var _dataESEnCode = SecretKeyFactory.DESEnCode(userJsonString);
            post.AddField("userData", _dataESEnCode);
            lisAll.Add(new CanShuData("userData", _dataESEnCode));

            // Two country fields are sent: localCountry from the system, reduced to the fixed
            // list, and country from the AlneNor SDK, unchanged.
            post.AddField("localCountry", LocalCountry());
            lisAll.Add(new CanShuData("localCountry", LocalCountry()));

            post.AddField("country", AlnenorCountry());
            lisAll.Add(new CanShuData("country", AlnenorCountry()));

            string noncestr = SVJiaMiTool.GetRandon32string();
            post.AddField("nonceStr", noncestr);
            lisAll.Add(new CanShuData("nonceStr", noncestr));

            var sign = SVJiaMiTool.GetMiYao20Mi(lisAll);
            post.AddField("sign", sign);

            // Replies are handled in order: cheat check, then the codes "in_black", "sync_uinfo"
            // and "fails", then the decrypted status. A decoded "0" is failure and anything else
            // is success.
            WWWMgr.instance.StartUWRPost(EncryptServiceImpl.sharedInstance.UrlGameServer + "/Jinx/servlet/UpdateUserDataServlet", post,
            (www, pars) =>
            {
                if (isShowTip)
                {
                    JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
                }
                string _value = www.downloadHandler.text;
                try
                {

                    if (GameGate.sharedInstance.CheckISZuoBiBao(_value))
                    {
                        GameGate.sharedInstance.ShowYouCHEATme("ZuoBiBao");
                        return;
                    }


                    // "in_black" and "sync_uinfo" both go to ShowYouCHEATme, the latter with the
                    // current battle-times count in its message. "fails" only shows a network
                    // popup when tips are on.
                    if (_value.IndexOf("code") != -1)
                    {
                        var _code = JObject.Parse(_value)["code"].ToObject<string>();
                        if ("in_black".Equals(_code))
                        {
                            GameGate.sharedInstance.ShowYouCHEATme("in_black");
                            return;
                        }
                        else if ("sync_uinfo".Equals(_code))
                        {
                            GameGate.sharedInstance.ShowYouCHEATme(string.Format("sync_uinfo==times=={0}", JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetBattleTimes()));
                            return;
                        }
                        else if ("fails".Equals(_code))
                        {
                            if (isShowTip)
                            {
                                //显示错误                                
                                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                            }
                            return;
                        }
                    }

                    // Any decoded value other than "0" counts as saved.
                    var reslutjson = SecretKeyFactory.DESDeCode(_value);
                    // On success during a logout, logout runs only if isShowTip is true. On
                    // failure during a logout, logout runs regardless of isShowTip.
                    if ("0" != reslutjson)
                    {
                        if (islogOut)
                        {
                            if (isShowTip)
                            {
                                if (logout != null) logout();
                            }

                        }
                        else
                        {
                            if (isShowTip)
                            {
                                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Setting_SavedataSuccess_Tips"));
                            }

                        }
                    }
                    else
                    {
                        if (islogOut)
                        {
                            if (logout != null) logout();
                        }
                        else
                        {
                            if (isShowTip)
                            {
                                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                            }

                        }

                    }
                }
                catch (Exception e)
                {
                    Debug.LogError("ex==" + e);
                    if (isShowTip)
                    {
                        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                    }
                }
            }, (www, pars) =>
            {
                if (isShowTip)
                {
                    JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
                    JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                }
            });
        }
        else
        {
            if (isShowTip)
            {
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
            }

        }
    }

    /// <summary>
    /// Logs in with the given credentials. It awaits GetSvInfoAsync first when the server URL is
    /// the loopback host, and shows a network popup if that fails. As an async void method, it
    /// returns to the caller before the request finishes.
    /// </summary>
    public async void LoginData(JinxUser user, Action onSuccess, Action<string> onFailed = null)
    {
        if (EncryptServiceImpl.sharedInstance.UrlGameServer.Contains("127.0.0.1"))
        {
            if (!await GetSvInfoAsync())
            {
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                return;
            }
        }
        SendLoginDataPost(user, onSuccess, onFailed);
    }
    /// <summary>
    /// Asks SelectUserIdServlet whether the given user maps to a server account, and calls exactly
    /// one of hasAccount or haveNotAccount per reply. It also stores the returned id in ID.
    /// </summary>
    public async void CheckUserAccount(JinxUser user, Action hasAccount, Action haveNotAccount)
    {
        if (EncryptServiceImpl.sharedInstance.UrlGameServer.Contains("127.0.0.1"))
        {
            if (!await GetSvInfoAsync())
            {
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                return;
            }
        }



        string userJsonString = JsonConvert.SerializeObject(user);

        string realUserData = SecretKeyFactory.DESEnCode(userJsonString);

        WWWForm post = new WWWForm();

        List<CanShuData> lisAll = new List<CanShuData>();

        post.AddField("user", realUserData);
        lisAll.Add(new CanShuData("user", realUserData));

        string time_ms = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvTimebyms().ToString();
        post.AddField("time_ms", time_ms);
        lisAll.Add(new CanShuData("time_ms", time_ms));

        string noncestr = SVJiaMiTool.GetRandon32string();
        post.AddField("nonceStr", noncestr);
        lisAll.Add(new CanShuData("nonceStr", noncestr));

        var sign = SVJiaMiTool.GetMiYao20Mi(lisAll);
        post.AddField("sign", sign);


        WWWMgr.instance.StartUWRPost(EncryptServiceImpl.sharedInstance.UrlGameServer + "/Jinx/servlet/SelectUserIdServlet", post,
        (www, pars) =>
        {
            var _value = www.downloadHandler.text;
            try
            {
                if (GameGate.sharedInstance.CheckISZuoBiBao(_value))
                {
                    GameGate.sharedInstance.ShowYouCHEATme("ZuoBiBao");
                    return;
                }

                // The first try only detects a plain "fails" code. A reply that is not JSON throws
                // here, the empty catch swallows it, and the reply is then treated as encrypted
                // below.
                if (_value.IndexOf("code") != -1)
                {
                    var _code = JObject.Parse(_value)["code"];
                    if (_code != null)
                    {
                        if ("fails".Equals(_code.ToObject<string>()))
                        {
                            if (haveNotAccount != null) haveNotAccount();
                            return;
                        }
                    }

                }
            }
            catch (Exception e)
            {
            }

            // The decrypted reply must hold a user.id. Any parse or key failure is treated as no
            // account.
            try
            {
                string reslutjson = SecretKeyFactory.DESDeCode(_value);
                var data = JObject.Parse(reslutjson)["user"];
                ID = data["id"].ToObject<string>();

                // An id that is empty or "-1" is reported as no account.
                if (string.IsNullOrEmpty(ID) || "-1".Equals(ID))
                {
                    if (haveNotAccount != null) haveNotAccount();
                }
                else
                {


                    if (hasAccount != null) hasAccount();
                }
            }
            catch (Exception e)
            {
                Debug.Log("Byte.ex====" + e);
                if (haveNotAccount != null) haveNotAccount();
            }
        }
        , (www, pars) =>
        {
            Debug.Log("Why?????=======" + www.url);
            Debug.Log("Why?????=======" + www.error);
            if (haveNotAccount != null) haveNotAccount();
        });
    }

    /// <summary>
    /// Sends the login request and, on success, stages the returned save and credentials on this
    /// object. It does not load them; LoadGameSave or FirstLoadGameSave applies GAMESAVE later.
    /// </summary>
    void SendLoginDataPost(JinxUser user, Action onSuccess, Action<string> onFailed)
    {
        string userJsonString = JsonConvert.SerializeObject(user);

        string realUserData = SecretKeyFactory.DESEnCode(userJsonString);

        WWWForm post = new WWWForm();

        List<CanShuData> lisAll = new List<CanShuData>();

        post.AddField("user", realUserData);
        lisAll.Add(new CanShuData("user", realUserData));

        string time_ms = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvTimebyms().ToString();
        post.AddField("time_ms", time_ms);
        lisAll.Add(new CanShuData("time_ms", time_ms));

        string noncestr = SVJiaMiTool.GetRandon32string();
        post.AddField("nonceStr", noncestr);
        lisAll.Add(new CanShuData("nonceStr", noncestr));

        var sign = SVJiaMiTool.GetMiYao20Mi(lisAll);
        post.AddField("sign", sign);



        // The static spinner is shown here, and both reply callbacks hide it first.
        JinxCommonPopup.JuhuaShow();
        WWWMgr.instance.StartUWRPost(EncryptServiceImpl.sharedInstance.UrlGameServer + "/Jinx/servlet/SelectUserIdServlet", post,
        (www, pars) =>
        {
            JinxCommonPopup.JuhuaHide();

            var _value = www.downloadHandler.text;
            try
            {
                if (GameGate.sharedInstance.CheckISZuoBiBao(_value))
                {
                    GameGate.sharedInstance.ShowYouCHEATme("ZuoBiBao");
                    return;
                }


                // A JSON "fails" code means the user name was not found. Parse failures are
                // swallowed so that encrypted replies continue to the next block.
                if (_value.IndexOf("code") != -1)
                {
                    var _code = JObject.Parse(_value)["code"];
                    if (_code != null)
                    {
                        if ("fails".Equals(_code.ToObject<string>()))
                        {
                            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("USERNAME_DOES_NOT_EXIST"));
                            return;
                        }
                    }

                }

            }
            catch (Exception e)
            {
            }

            //read response data
            try
            {

                string responsejson = SecretKeyFactory.DESDeCode(_value);
                var data = JObject.Parse(responsejson)["user"];

                // An account with apply_deleted equal to 1 or status equal to 0 is rejected with
                // the same "does not exist" message, and no state is stored. Each field is checked
                // only when present.
                if (data["apply_deleted"] != null)
                {
                    if (data["apply_deleted"].ToObject<int>() == 1)
                    {
                        //删除账号
                        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("USERNAME_DOES_NOT_EXIST");
                        return;
                    }
                }
                if (data["status"] != null)
                {
                    if (data["status"].ToObject<int>() == 0)
                    {
                        //封禁的账户
                        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("USERNAME_DOES_NOT_EXIST");
                        return;
                    }
                }


                // Possible results: an id that is empty or "-1" gives the password prompt, an id
                // equal to the current user gives the same-account message, and any other id is
                // accepted.
                ID = data["id"].ToObject<string>();

                if (string.IsNullOrEmpty(ID) || "-1".Equals(ID))
                {
                    JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("JinxCommonPopup_SimplePopup_CheckPassWord");
                }
                else if (ID == m_mgrUserInfo.GetJinxUserId())
                {
                    JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("LOGIN_FAILED_SAMEACCOUNT");
                }
                else
                {
                    // The server save is kept as raw JSON text. User name, password and non-empty
                    // third-party fields are copied from the request, not from the reply.
                    GAMESAVE = data["user_data"].ToString();

                    User_Name = user.userName;
                    Pass_Word = user.passWord;

                    if (!string.IsNullOrEmpty(user.third_id))
                    {
                        thirdID = user.third_id;
                    }

                    if (!string.IsNullOrEmpty(user.third_id_01))
                    {
                        thirdID1 = user.third_id_01;
                    }

                    if (!string.IsNullOrEmpty(user.third_auth_type))
                    {
                        thirdAuthType = user.third_auth_type;
                    }


                    // Uploads the current local save silently before onSuccess. Its id and user
                    // info are read synchronously at the start of SaveUserData, before any later
                    // change to the stored id.
                    SaveUserData(false, false);
                    if (onSuccess != null)
                    {
                        onSuccess();
                    }
                }
            }
            catch (Exception e)
            {
                Debug.Log("ex===" + e);
                if (!string.IsNullOrEmpty(user.third_id) || !string.IsNullOrEmpty(user.third_id_01))
                {
                    JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("USERNAME_DOES_NOT_EXIST");
                }
                else
                {
                    JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("JinxCommonPopup_SimplePopup_CheckPassWord");

                }
            }
        }
        , (www, pars) =>
        {
            // Only the exact error text "Request timeout" gets the network popup. Every other
            // transport error is shown as "user name does not exist".
            JinxCommonPopup.JuhuaHide();
            if (www.error == "Request timeout")
            {
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
            }
            else
            {
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("USERNAME_DOES_NOT_EXIST"));
            }

        });
    }

    /// <summary>
    /// Clears staged login data. GAMESAVE becomes an empty string, not null, and ID is left
    /// unchanged.
    /// </summary>
    public void CleanGAMESAVE()
    {
        GAMESAVE = "";
        User_Name = null;
        Pass_Word = null;
        thirdID1 = null;
        thirdID = null;
        thirdAuthType = null;
    }
    /// <summary>
    /// Wipes local prefs and applies the staged server save, then optionally enters the load scene.
    /// GAMESAVE and ID should be set before calling.
    /// </summary>
    public void LoadGameSave(bool goLoadScene = true)
    {
        _ClearData();

        FirstLoadGameSave();

        if (goLoadScene)
        {
            //进入游戏
            MgrLoadScene.instance.GoLoadScene();
        }
    }
    /// <summary>
    /// 加载游戏存档数据
    /// </summary>
    public void LoadGameSaveNotGoLoadScene()
    {
        _ClearData();
        FirstLoadGameSave();
    }
    /// <summary>
    /// 刚登录的时候初始化数据
    /// </summary>
    public void FirstLoadGameSave()
    {
        // Order matters: the staged save has to be in SunnyPlayerPrefs before GetJinxUserByJson
        // reads the user record from it. Otherwise the third-party fields would be written onto
        // the old user.
        PreviewLabs.SunnyPlayerPrefs.SetSerializedInput(GAMESAVE);

        // A null ID keeps whatever user id is already stored; CleanGAMESAVE leaves ID in place.
        if (ID != null) m_mgrUserInfo.SetJinxUserId(ID);

        // thirdID and thirdID1 are both passed to SetThirdId, in that order, each only when
        // non-empty.
        JinxUser user = JinxUser.GetJinxUserByJson(true);

        if (!string.IsNullOrEmpty(User_Name) && !string.IsNullOrEmpty(Pass_Word))
        {
            JinxUser.SaveJinxUserPassWord(User_Name, Pass_Word);
        }

        if (!string.IsNullOrEmpty(thirdID))
        {
            user.SetThirdId(thirdID);
        }

        if (!string.IsNullOrEmpty(thirdID1))
        {
            user.SetThirdId(thirdID1);
        }

        if (!string.IsNullOrEmpty(thirdAuthType))
        {
            user.SetThirdAuthType(thirdAuthType);
        }

        // Marks the user as signed in when a third-party id can be built from GameGate.ThidID for
        // the configured channel.
        if (!string.IsNullOrEmpty(JinxUser.ReThridId(GameGate.ThidID, AppConstant.ThirdChannelName)))
        {
            user.isSign = "true";
        }


        // The service factory, data binder, event checker object and task service object are torn
        // down only after the user record is updated from the new save.
        JinxServiceFactory.SharedJinxServiceFactory().DestoryServiceFactory();

        DataBinderFactory.SharedDataBinderFactory().DestoryDataBinderFactory();

        EventAdWingChecker.DestroyObj();
        UnityEngine.Object.Destroy(TaskService.SharedTaskService.GetObj());

        // Goes through the factory again, because m_mgrUserInfo is re-resolved on each access.
        m_mgrUserInfo.CheckAndResetData();//数据修改的时候加载此方法
    }

    /// <summary>
    /// 旧存档
    /// </summary>
    private static void Deserialize_old(string Old)
    {
        // Old format: entries separated by " ; ", each entry holding key, value and type name
        // separated by " : ". For example, "coins : 120 : System.Int32" stores key "coins" with
        // the Int32 value 120.
        tbPlayer = new Hashtable();
        // RemoveEmptyEntries drops empty segments. Each entry still needs three " : " parts, or
        // indexing strItem[2] throws.
        string[] strPlayer = Old.Split(new string[] { " ; " }, System.StringSplitOptions.RemoveEmptyEntries);
        string[] cStr = { ";", ":" };
        for (int i = 0; i < strPlayer.Length; i++)
        {
            // Keys and values are unescaped with ";" and ":" as the separator characters.
            // Hashtable.Add throws ArgumentException on a duplicate key.
            string[] strItem = strPlayer[i].Split(new string[] { " : " }, System.StringSplitOptions.None);
            tbPlayer.Add(SunnyPlayerPrefs.DeEscapeNonSeperators(strItem[0], cStr), GetTypeValue(strItem[2],
SunnyPlayerPrefs.DeEscapeNonSeperators(strItem[1], cStr)));

        }
    }
    /// <summary>
    /// Converts the text for the five listed .NET type names and returns null for any other type
    /// name. Conversions use Convert, so badly formatted text throws FormatException.
    /// </summary>
    private static object GetTypeValue(string typeName, string value)
    {
        if (typeName == "System.String")
        {
            return value.ToString();
        }
        else if (typeName == "System.Int32")
        {
            return System.Convert.ToInt32(value);
        }
        else if (typeName == "System.Boolean")
        {
            return System.Convert.ToBoolean(value);
        }
        else if (typeName == "System.Single")
        {
            return System.Convert.ToSingle(value);
        }
        else if (typeName == "System.Int64")
        {
            return System.Convert.ToInt64(value);
        }
        return null;
    }

    /// <summary>
    /// Returns 0 when the key is absent.
    /// </summary>
    public static long GetLong(string key)
    {
        if (tbPlayer.ContainsKey(key))
        {
            // An unboxing cast: it succeeds only when the stored object is a long, meaning the
            // entry was typed System.Int64. A value stored as Int32 throws InvalidCastException
            // here.
            return (long)tbPlayer[key];
        }
        else
        {
            return 0;
        }
    }


    /// <summary>
    /// Resets local state before a different save is loaded. Guide and event singletons are reset
    /// along with the prefs.
    /// </summary>
    private void _ClearData()
    {
        // DeleteAll runs first so that the FIRST_DELETE_ALL_KEY flag written below survives the
        // wipe.
        SunnyPlayerPrefs.DeleteAll();

        JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserService().DeleteUserPlayerprefsOpenKey();
        JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().SetGuideIndex(-1);

        // Written right after the wipe, so this key is present in the otherwise empty store.
        SunnyPlayerPrefs.SetBool("FIRST_DELETE_ALL_KEY", true, true);

        JinxEventServiceImpl.ClearsharedInstance();
        JinxGuideComService.RestGuideStep();

    }

    /// <summary>
    /// 创建账号/修改账号
    /// </summary>
    /// <param name="user"></param>
    /// <param name="onSuccess"></param>
    /// <param name="onFailed"></param>
    public async void CheckUser(JinxUser user, Action onSuccess, Action<string> onFailed = null)
    {
        // Both branches make sure a real id exists before SendCheckUserPost runs, which needs it.
        // On the loopback-host branch, if an id already exists, server info is fetched first. A
        // new id from GetTheRealUserID is also written into user.id.
        if (EncryptServiceImpl.sharedInstance.UrlGameServer.Contains("127.0.0.1"))

        {
            string userId = m_mgrUserInfo.GetJinxUserId();
            if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
            {
                // After account creation the new id is copied into user.id so that the serialized
                // user sent by SendCheckUserPost carries it.
                GetTheRealUserID(true, () =>
                {
                    user.id = m_mgrUserInfo.GetJinxUserId();
                    SendCheckUserPost(user, onSuccess, onFailed);
                },
                () =>
                {
                    //显示错误
                    JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                });
            }
            else if (!await GetSvInfoAsync())
            {
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
            }
            else
            {
                SendCheckUserPost(user, onSuccess, onFailed);
            }
        }
        else
        {
            string userId = m_mgrUserInfo.GetJinxUserId();
            if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
            {
                GetTheRealUserID(true, () =>
                {
                    user.id = m_mgrUserInfo.GetJinxUserId();
                    SendCheckUserPost(user, onSuccess, onFailed);
                },
                () =>
                {
                    //显示错误
                    JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                });
            }
            else
            {
                SendCheckUserPost(user, onSuccess, onFailed);
            }
        }
    }

    /// <summary>
    /// Asks CheckUserServlet whether the requested user name is free. A decoded "0" means free, and
    /// the same JSON then goes to UpdateUserNameAndPwd.
    /// </summary>
    void SendCheckUserPost(JinxUser user, Action onSuccess, Action<string> onFailed)
    {
        // Returns silently with no valid id, before the spinner is shown.
        string userId = m_mgrUserInfo.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            return;
        }

        WWWForm post = new WWWForm();
        List<CanShuData> lisAll = new List<CanShuData>();

        var userJsonString = JsonConvert.SerializeObject(user);
        string realUserData = SecretKeyFactory.DESEnCode(userJsonString);

        post.AddField("user", realUserData);
        lisAll.Add(new CanShuData("user", realUserData));


        string time_ms = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvTimebyms().ToString();
        post.AddField("time_ms", time_ms);
        lisAll.Add(new CanShuData("time_ms", time_ms));

        string noncestr = SVJiaMiTool.GetRandon32string();
        post.AddField("nonceStr", noncestr);
        lisAll.Add(new CanShuData("nonceStr", noncestr));

        var sign = SVJiaMiTool.GetMiYao20Mi(lisAll);
        post.AddField("sign", sign);


        // On the success path the spinner stays on through UpdateUserNameAndPwd and the following
        // InsertUserData, whose reply hides it.
        JinxCommonPopup.JuhuaShow();
        WWWMgr.instance.StartUWRPost(EncryptServiceImpl.sharedInstance.UrlGameServer + "/Jinx/servlet/CheckUserServlet",
            post,
            (www, pars) =>
            {
                string _value = www.downloadHandler.text;
                try
                {

                    if (GameGate.sharedInstance.CheckISZuoBiBao(_value))
                    {
                        GameGate.sharedInstance.ShowYouCHEATme("ZuoBiBao");
                        return;
                    }


                    if (_value.IndexOf("code") != -1)
                    {
                        var _code = JObject.Parse(_value)["code"].ToObject<string>();
                        if ("fails".Equals(_code))
                        {
                            JinxCommonPopup.JuhuaHide();
                            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                            return;
                        }
                    }

                    // Any decoded value other than "0" means the name is taken.
                    var reslutjson = SecretKeyFactory.DESDeCode(_value);
                    if ("0" != reslutjson)
                    {
                        JinxCommonPopup.JuhuaHide();
                        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Signup_USERNAMEOCCUPIED_Tips"));
                    }
                    else
                    {
                        // Passes the JSON serialized before sending, so the update request carries
                        // the same user data that was checked.
                        UpdateUserNameAndPwd(userJsonString, onSuccess, onFailed);
                    }
                }
                catch (Exception ex)
                {
                    Debug.Log("ex===" + ex);
                    JinxCommonPopup.JuhuaHide();
                    JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                }
            }, (www, pars) =>
            {
                JinxCommonPopup.JuhuaHide();
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
            });
    }

    /// <summary>
    /// Updates profile fields such as nickName and picString. The callbacks report the new name and
    /// picture on success or signal failure. When an id is obtained or server info is fetched
    /// first, the current id is written into the JSON's "id" field.
    /// </summary>
    public void UpdateUserInfo(string userJson, Action<string, string> _ChageNameSuccessCallBack = null, Action _ChageNameFailCallBack = null)
    {
        string id = m_mgrUserInfo.GetJinxUserId();

        if (string.IsNullOrEmpty(id) || "-1".Equals(id))
        {
            // The user JSON is re-parsed inside the callback so that the id assigned by
            // GetTheRealUserID goes into it.
            GetTheRealUserID(true, () =>
            {
                JObject joUserInfo = JObject.Parse(userJson);
                joUserInfo["id"] = m_mgrUserInfo.GetJinxUserId(); ;
                StartCoroutine(SendUpdateUserInfoPost(joUserInfo.ToString(),_ChageNameSuccessCallBack,_ChageNameFailCallBack));
            },
            () =>
            {
                //显示错误
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
            });
        }
        else
        {
            if (EncryptServiceImpl.sharedInstance.UrlGameServer.Contains("127.0.0.1"))
            {
                GetSvInfo(true,
                    () => {
                        JObject joUserInfo = JObject.Parse(userJson);
                        joUserInfo["id"] = m_mgrUserInfo.GetJinxUserId();
                        StartCoroutine(SendUpdateUserInfoPost(joUserInfo.ToString(), _ChageNameSuccessCallBack, _ChageNameFailCallBack)); },
                    () => {
                        //显示错误
                        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                    });
            }
            else
            {
                // On this path the JSON is sent without replacing its "id" field.
                StartCoroutine(SendUpdateUserInfoPost(userJson, _ChageNameSuccessCallBack, _ChageNameFailCallBack));
            }
        }
    }
    /// <summary>
    /// Sends the profile JSON to UpdateUserPicServlet. It reads nickName and picString from the
    /// JSON so they can be passed to onSuccess.
    /// </summary>
    IEnumerator SendUpdateUserInfoPost(string userJson, Action<string, string> onSuccess, Action onFailed)
    {
        JObject joUserInfo = JObject.Parse(userJson);

        // Defaults used when the JSON lacks these keys: picture entry 0 from the icon service and
        // the name "GUEST".
        string picString = JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetMoRenICON(0);
        string playerName = "GUEST";

        var id = m_mgrUserInfo.GetJinxUserId();
        if (string.IsNullOrEmpty(id) || "-1".Equals(id))
        {
            yield break;
        }

        if (joUserInfo != null)
        {
            if (joUserInfo["picString"] != null)
            {
                picString = joUserInfo["picString"].ToObject<string>();
            }

            if (joUserInfo["nickName"] != null)
            {
                playerName = joUserInfo["nickName"].ToObject<string>();
            }
        }

        string userJsonString = userJson;

        WWWForm post = new WWWForm();


        List<CanShuData> lisAll = new List<CanShuData>();
        var realUserData = SecretKeyFactory.DESEnCode(userJsonString);
        string time_ms = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvTimebyms().ToString();
        post.AddField("user", realUserData);
        lisAll.Add(new CanShuData("user", realUserData));

        post.AddField("time_ms", time_ms);
        lisAll.Add(new CanShuData("time_ms", time_ms));

        string noncestr = SVJiaMiTool.GetRandon32string();
        post.AddField("nonceStr", noncestr);
        lisAll.Add(new CanShuData("nonceStr", noncestr));

        var sign = SVJiaMiTool.GetMiYao20Mi(lisAll);
        post.AddField("sign", sign);

        WWWMgr.instance.StartUWRPost(EncryptServiceImpl.sharedInstance.UrlGameServer + "/Jinx/servlet/UpdateUserPicServlet", post,
        (www, pars) =>
        {
            string _value = www.downloadHandler.text;
            try
            {
                if (GameGate.sharedInstance.CheckISZuoBiBao(_value))
                {
                    GameGate.sharedInstance.ShowYouCHEATme("ZuoBiBao");
                    return;
                }


                if (_value.IndexOf("code") != -1)
                {
                    var _code = JObject.Parse(_value)["code"].ToObject<string>();
                    if ("fails".Equals(_code))
                    {
                        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                        if (onFailed != null) onFailed();
                        return;
                    }
                }

                // The decrypted reply is an integer status: 1 stores the JSON as user info and
                // calls onSuccess, 2 shows the ChongmingTips text, 4 or 5 show the sensitive-word
                // tip, and anything else shows the network popup. Every non-success path calls
                // onFailed.
                int reslut = IntTool.Parse(SecretKeyFactory.DESDeCode(_value));
                switch (reslut)
                {
                    case 1:
                        m_mgrUserInfo.SetJinxUserInfo(userJson);
                        
                        if (onSuccess != null) onSuccess(playerName, picString);
                        break;
                    case 2:
                        string tsChongming = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("ChongmingTips");
                        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(tsChongming);
                        if (onFailed != null) onFailed();
                        break;
                    case 4:
                    case 5:
                        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("JinxCommonPopup_Simptips_HavaSenstiveWord");
                        if (onFailed != null) onFailed();
                        break;
                    default:
                        if (onFailed != null) onFailed();
                        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                        break;
                }
            }
            catch (Exception e)
            {
                Debug.Log("ex===" + e);
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                if (onFailed != null) onFailed();
            }
        }, (www, pars) =>
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
            if (onFailed != null) onFailed();
        });
    }
    /// <summary>
    /// Builds the JinxUser to send for account creation or update from the stored user record.
    /// Without a real id it makes a new guest user. With an id it fills missing fields and attaches
    /// the device's third-party id.
    /// </summary>
    public JinxUser GetUserPartInfo()
    {
        JinxUser user = JinxUser.GetJinxUserByJson(true);

        string playerName = "";
        string picString = "";

        string uniqueIdentifier = AppConstant.ThirdChannelName;

        // An id that is empty or "-1" chooses the guest path, and user.id is then sent as an empty
        // string.
        var id = m_mgrUserInfo.GetJinxUserId();
        if (string.IsNullOrEmpty(id) || "-1".Equals(id))
        {
            // playerName is always empty at this point, so a name is always generated: "Guest"
            // plus seven digits from 0 to 9, such as "Guest0384712".
            if (string.IsNullOrEmpty(playerName))
            {
                var rand0 = UnityEngine.Random.Range(0, 10);
                var rand1 = UnityEngine.Random.Range(0, 10);
                var rand2 = UnityEngine.Random.Range(0, 10);
                var rand3 = UnityEngine.Random.Range(0, 10);
                var rand4 = UnityEngine.Random.Range(0, 10);
                var rand5 = UnityEngine.Random.Range(0, 10);
                var rand6 = UnityEngine.Random.Range(0, 10);
                playerName = string.Format("Guest{0}{1}{2}{3}{4}{5}{6}", rand0, rand1, rand2, rand3, rand4, rand5, rand6);
            }

            if (string.IsNullOrEmpty(picString))
                picString = playerName;

            id = "";

            user = NewUser(Base64Ex.Encode(playerName), picString, user);
            // picString equals the generated name, which always contains "Guest". A third_id is
            // therefore set only when AppConstant.ThirdChannelName is null or empty.
            if (!picString.Contains("Guest") || string.IsNullOrEmpty(uniqueIdentifier))
            {
                user.third_id = JinxUser.ReThridId(picString, uniqueIdentifier);
            }



            user.id = id;
        }
        else//user not empty   account's icon
        {
            // A missing picture is replaced with a random entry from the default icon list.
            if (user.picString == null)
            {
                
                var morenIconList = BrireRel.SingleTon<UserIconConfigService>.ShareSingleTon.GetMorenUserIconList();
                var currSelectIcon = morenIconList[UnityEngine.Random.Range(0, morenIconList.Count - 1)];
                user.picString = currSelectIcon;
            }

            // playerName is still empty in this branch, so these fallbacks set userName and
            // passWord to empty strings.
            if (string.IsNullOrEmpty(user.userName))
            {
                user.userName = playerName;
            }

            if (string.IsNullOrEmpty(user.passWord))
            {
                user.passWord = playerName;
            }

            if (user.isSign == null)
            {
                user.isSign = "false";
            }

            if (!string.IsNullOrEmpty(user.third_id))
            {
                user.isSign = "true";
            }

            user.id = id;


            // Adds the device's third-party id for this channel only when the user is not already
            // bound to it.
            if (!user.IsBindThirdIdBy(uniqueIdentifier)) user.SetThirdId(JinxUser.ReThridId(GameGate.ThidID, uniqueIdentifier));

        }

        return user;
    }

    /// <summary>
    /// Replaces local data with the server user in joUser when isSync is true or when the server
    /// save is longer. Length is measured in characters. For example, a server user_data of 5000
    /// characters against a local save of 3000 forces the sync.
    /// </summary>
    public void ReloadUser(JObject joUser, bool isSync = false)
    {
        string userId = joUser["id"].ToString();

        var curLocalId = m_mgrUserInfo.GetJinxUserId();

        // Lengths are compared only when the server user has a non-empty id.
        bool userDataIsBigger = false;
        if (!string.IsNullOrEmpty(userId))
        {
            string localUserData = SunnyPlayerPrefs.GetSerializedOutput();
            var _userIntData = joUser["user_data"].ToString();
            var _lencenter = _userIntData.Length;//center
            var lenlocal = localUserData.Length;

            if (_lencenter > lenlocal)
            {
                userDataIsBigger = true;
            }
        }

            // The length test can only turn syncing on; it never cancels a requested sync.
            isSync |= userDataIsBigger;

        if (isSync)
        {
            _ClearData();
            // A server user with an empty user_name is not loaded. The local data has already been
            // cleared, and control passes to GameGate.StartRequ.
            if (string.IsNullOrEmpty(joUser["user_name"].ToString()))//del guest user
            {
                //逻辑是由于不同平台登录情景不同，所以进行不同的逻辑操作  
                GameGate.sharedInstance.StartRequ();
                return;
            }
            // Stages the server save and id, then applies them the same way a login does, and
            // flushes the prefs so the replacement persists.
            GAMESAVE = joUser["user_data"].ToString();
            ID = userId;

            FirstLoadGameSave();
            FlurryStatisticsGame.SetTalkingDataAccount();
            SunnyPlayerPrefs.Flush();
        }
    }


    /// <summary>
    /// （账号，三方）
    /// </summary>        
    public void UpdateUserNameAndPwd(string userJsonString, Action onSuccess, Action<string> onFailed)
    {
        // Sends a name and password or third-party binding change. It follows the same id and
        // server-info steps as UpdateUserInfo, injecting the id into the JSON only on those paths.
        string id = m_mgrUserInfo.GetJinxUserId();
        if (string.IsNullOrEmpty(id) || "-1".Equals(id))
        {
            GetTheRealUserID(true, () =>
            {
                JObject joUser = JObject.Parse(userJsonString);
                joUser["id"] = m_mgrUserInfo.GetJinxUserId(); ;
                StartCoroutine(SendUpdateUserNameAndPwdoPost(joUser.ToString(), onSuccess, onFailed));
            },
            () =>
            {
                //显示错误
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
            });
        }
        else
        {
            if (EncryptServiceImpl.sharedInstance.UrlGameServer.Contains("127.0.0.1"))
            {
                GetSvInfo(true,
                    () =>
                    {
                        JObject joUser = JObject.Parse(userJsonString);
                        joUser["id"] = m_mgrUserInfo.GetJinxUserId();
                        StartCoroutine(SendUpdateUserNameAndPwdoPost(joUser.ToString(), onSuccess, onFailed));
                    },
                    () => {
                        //显示错误
                        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                    });
            }
            else
            {
                // With an existing id and a real server URL, the JSON is forwarded unchanged.
                StartCoroutine(SendUpdateUserNameAndPwdoPost(userJsonString, onSuccess, onFailed));
            }
        }
    }
    /// <summary>
    /// Posts the change to UpdateUserInfoServlet. On success it stores the JSON as user info and
    /// starts InsertUserData, which uploads the save and then calls onSuccess.
    /// </summary>
    IEnumerator SendUpdateUserNameAndPwdoPost(string userJsonString, Action onSuccess, Action<string> onFailed)
    {
        var id = m_mgrUserInfo.GetJinxUserId();
        if (string.IsNullOrEmpty(id) || "-1".Equals(id))
        {
            yield break;
        }

        WWWForm post = new WWWForm();
        List<CanShuData> lisAll = new List<CanShuData>();
        var realUserData = SecretKeyFactory.DESEnCode(userJsonString);
        post.AddField("user", realUserData);
        lisAll.Add(new CanShuData("user", realUserData));

        string time_ms = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvTimebyms().ToString();
        post.AddField("time_ms", time_ms);
        lisAll.Add(new CanShuData("time_ms", time_ms));

        string noncestr = SVJiaMiTool.GetRandon32string();
        post.AddField("nonceStr", noncestr);
        lisAll.Add(new CanShuData("nonceStr", noncestr));

        var sign = SVJiaMiTool.GetMiYao20Mi(lisAll);
        post.AddField("sign", sign);


        WWWMgr.instance.StartUWRPost(EncryptServiceImpl.sharedInstance.UrlGameServer + "/Jinx/servlet/UpdateUserInfoServlet",
            post,
            (www, pars) =>
            {

                string _value = www.downloadHandler.text;
                try
                {
                    if (GameGate.sharedInstance.CheckISZuoBiBao(_value))
                    {
                        GameGate.sharedInstance.ShowYouCHEATme("ZuoBiBao");
                        return;
                    }


                    if (_value.IndexOf("code") != -1)
                    {
                        var _code = JObject.Parse(_value)["code"].ToObject<string>();
                        if ("fails".Equals(_code))
                        {
                            JinxCommonPopup.JuhuaHide();
                            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                            return;
                        }
                    }

                    // Any decoded value other than "0" is success. Only a "fails" code, "0", an
                    // exception or a transport error hide the spinner on this path.
                    var reslutjson = SecretKeyFactory.DESDeCode(_value);
                    if ("0" != reslutjson)
                    {
                        m_mgrUserInfo.SetJinxUserInfo(userJsonString);
                        FlurryStatisticsGame.SetTalkingDataAccount();
                        // onSuccess is passed through, so it runs only after the save insert also
                        // succeeds.
                        InsertUserData(onSuccess);
                    }
                    else
                    {
                        JinxCommonPopup.JuhuaHide();
                        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                    }
                }
                catch (Exception e)
                {
                    Debug.Log("ex===" + e);
                    JinxCommonPopup.JuhuaHide();
                    JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                }
            }
        , (www, pars) =>
        {
            JinxCommonPopup.JuhuaHide();
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
        },null,30);
    }


    /// <summary>
    /// Fills a fresh guest user: a random default icon, the given nickname (already Base64-encoded
    /// by the caller), and _unique as both user name and password. The user name and password are
    /// cleared when SDKGameCenter does not report a third-party login.
    /// </summary>
    private JinxUser NewUser(string _nickName, string _unique, JinxUser user)
    {
        var morenIconList = BrireRel.SingleTon<UserIconConfigService>.ShareSingleTon.GetMorenUserIconList();
        var currSelectIcon = morenIconList[UnityEngine.Random.Range(0, morenIconList.Count - 1)];

        user.picString = currSelectIcon;
        user.nickName = _nickName;
        user.userName = _unique;
        user.passWord = _unique;
        // isSign ends up "false" on both branches; they differ only in whether userName and
        // passWord are cleared.
        if (SingtonBasics<SDKGameCenter>.sharedInstance.m_isThird)
        {
            user.isSign = "false";
        }
        else
        {
            user.isSign = "false";
            user.userName = "";
            user.passWord = "";
        }

        user.userData = "";

        user.userLanguage = userLanguage;

        // Sets the battle-times flag for a newly created user. SaveUserData clears it with false.
        JinxServerTimeServiceImpl.SharedJinxServerTimeService.SetBattleTimes(true);

        user.third_id = "";
        user.third_id_01 = "";
        this.HuoBiDataService.GetCoinCount();
        this.HuoBiDataService.GetDiamondCount();

        return user;
    }

    /// <summary>
    /// True only while the "s011" function is open and the event list is not downloading. The value
    /// is read separately when the request is built and when the reply is parsed, so the two reads
    /// can differ.
    /// </summary>
    private bool _isUnlockEvent
    {
        get
        {
            if (JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().GetFunctionIsOpen("s011") && !JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().GetDownLoadingEventListStatus())
            {
                return true;
            }
            return false;
        }
    }
    /// <summary>
    /// 创建新账号，当没有成功创建的时候再调用
    /// </summary>
    public void GetTheRealUserID(bool isShowTip, Action _Successcallback, Action _Failcallback)
    {
        // Registers with the gate (cmd "2") using the stored user record and receives the real id
        // along with server config, time, mail and events. _GameSvInfoJson applies them before
        // _Successcallback runs.
        if (isShowTip)
        {
            JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow(false);
        }
        var strapp = GameGate.sharedInstance.strChnid;

        // The stored record is serialized as is. Its id may be empty or "-1", which tells
        // _GameSvInfoJson to adopt the id returned by the server.
        JinxUser user = JinxUser.GetJinxUserByJson(true);

        string userJsonString = JsonConvert.SerializeObject(user);

        var emailLanguage = JinxMessageServiceImpl.EmailLanguageCheck(GameLanguageIP.sysLanguage);

        var country = GetSevShowCountryName(GameGate.GetCountryFromSystem());


        WWWForm post = new WWWForm();
        List<CanShuData> lisAll = new List<CanShuData>();

        // cmd, chnid, the unlock flag, the encoded user, uuid, country, user_id, language, nonce
        // and channel are all signed, in that order.
        post.AddField("cmd", "2");
        lisAll.Add(new CanShuData("cmd", "2"));

        post.AddField("chnid", strapp);
        lisAll.Add(new CanShuData("chnid", strapp));

        // The boolean is formatted with the time service's culture so the signed text matches what
        // is sent.
        post.AddField("isUnlockEvent", _isUnlockEvent.ToString(JinxServerTimeServiceImpl.cultureInfo));
        lisAll.Add(new CanShuData("isUnlockEvent", _isUnlockEvent.ToString(JinxServerTimeServiceImpl.cultureInfo)));

        var userData = SecretKeyFactory.DESEnCode(userJsonString);
        post.AddField("user", userData);
        lisAll.Add(new CanShuData("user", userData));

        post.AddField("uuid", SingtonBasics<SDKGameCenter>.sharedInstance.uuid);
        lisAll.Add(new CanShuData("uuid", SingtonBasics<SDKGameCenter>.sharedInstance.uuid));

        post.AddField("country", country);
        lisAll.Add(new CanShuData("country", country));

        // The raw stored id is sent here, even when it is empty or "-1".
        post.AddField("user_id", user.id);
        lisAll.Add(new CanShuData("user_id", user.id));

        post.AddField("language", emailLanguage);
        lisAll.Add(new CanShuData("language", emailLanguage));

        long _now = System.DateTime.UtcNow.Ticks;

        string noncestr = SVJiaMiTool.GetRandon32string();
        post.AddField("nonceStr", noncestr);
        lisAll.Add(new CanShuData("nonceStr", noncestr));

        post.AddField("channel", AppConstant.AppChnID);
        lisAll.Add(new CanShuData("channel", AppConstant.AppChnID));

        var sign = SVJiaMiTool.GetMiYao20Mi(lisAll);
        post.AddField("sign", sign);

        // The reply goes to GameGate.sharedInstance.urlGate, not to the game server URL.
        WWWMgr.instance.StartUWRPost(GameGate.sharedInstance.urlGate, post, (www, pars) =>
        {
            string _value = www.downloadHandler.text;
            if (isShowTip)
            {
                JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);

            }

            if (GameGate.sharedInstance.CheckISZuoBiBao(_value))
            {
                GameGate.sharedInstance.ShowYouCHEATme("ZuoBiBao");
                return;
            }

            // Every success-path outcome except the cheat match ends in exactly one of the two
            // callbacks through _GameSvInfoJson.
            _GameSvInfoJson(_value, user, _now, _Successcallback, _Failcallback);
        }, (www, pars) =>
        {
            if (isShowTip)
            {
                JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
            }

            if (isShowTip)
            {
                //显示错误
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
            }
        });
    }

    /// <summary>
    /// Applies a gate reply: server info, server time, rank refresh time, config, the user id and
    /// profile fields, mail and, when unlocked, event lists. Any missing required key or failed
    /// decryption throws, and the catch then calls _Failcallback instead of _Successcallback.
    /// </summary>
    private void _GameSvInfoJson(string strJson, JinxUser user, long _now, System.Action _Successcallback, System.Action _Failcallback)
    {
        try
        {
            var _svInf = JObject.Parse(strJson);
            // sv_info is optional; sv_time, sv_zth, user and emails must be present.
            if (_svInf["sv_info"] != null)
                GameGate.sharedInstance._ParseByStr(_svInf["sv_info"].ToString());
            // The server time and the sv_zth value are passed together to the time service.
            string time = _svInf["sv_time"].ToObject<string>();
            int zth = (int)_svInf["sv_zth"];

            JinxServerTimeServiceImpl.SharedJinxServerTimeService.SetSvTime(time, zth);

            // next_normal uses TryParse, so a bad or missing numeric text leaves 0. A missing key
            // still throws on ToObject.
            long _nNorm = 0;
            long.TryParse(_svInf["next_normal"].ToObject<string>(), NumberStyles.Number, JinxServerTimeServiceImpl.cultureInfo, out _nNorm);
            JinxServerTimeServiceImpl.SharedJinxServerTimeService.SetRefreshRankTime(_nNorm, false);

            GameGate.sharedInstance._svCfg = _svInf["config"] as JObject;

            //decrypt user
            var data2 = JObject.Parse(SecretKeyFactory.DESDeCode(_svInf["user"].ToObject<string>()));

            // The server id is adopted only when the local user has none. An existing local id is
            // never overwritten here.
            if (string.IsNullOrEmpty(user.id) || "-1".Equals(user.id))
            {
                user.id = data2["id"].ToObject<string>();
                m_mgrUserInfo.SetJinxUserId(user.id);
                user.Save();//实际的Id生成
            }
            // Each profile field is copied only when the server sends a non-empty value, so empty
            // server fields never clear local ones.
            if (data2["nick_name"] != null && data2["nick_name"].ToObject<string>() != "")
            {
                user.nickName = data2["nick_name"].ToObject<string>();
            }

            if (data2["third_id"] != null && data2["third_id"].ToObject<string>() != "")
            {
                user.third_id = data2["third_id"].ToObject<string>();
            }

            if (data2["third_id_01"] != null && data2["third_id_01"].ToObject<string>() != "")
            {
                user.third_id_01 = data2["third_id_01"].ToObject<string>();
            }

            user.Save();//实际的Id生成


            // data2 is reused for the decrypted mail list; all messages are replaced with it.
            data2 = JObject.Parse(SecretKeyFactory.DESDeCode(_svInf["emails"].ToObject<string>()));
            JinxServiceFactory.SharedJinxServiceFactory().GetJinxMessageService().ResetAllMsg(data2);

            // Event lists are decrypted and applied only while events are unlocked, so the allEvt
            // and joinedEvt keys are needed only in that case.
            if (_isUnlockEvent)
            {
                data2 = JObject.Parse(SecretKeyFactory.DESDeCode(_svInf["allEvt"].ToObject<string>()));
                JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().SetAllEventList(data2);


                data2 = JObject.Parse(SecretKeyFactory.DESDeCode(_svInf["joinedEvt"].ToObject<string>()));
                JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().SetUserJoinedEvtResults(data2);
            }

            InputManager.InHomeSceneCheckAndSaveShouGanValue();
            _Successcallback();
        }
        catch (Exception error)
        {
            Debug.LogError("==  error == " + error);
            _Failcallback();
        }
    }
    /// <summary>
    /// Fetches server info from the gate (cmd "1") and passes the raw reply to
    /// GameGate._ParseByStr. The result is true on a handled reply and false on a transport error.
    /// </summary>
    public Task<bool> GetSvInfoAsync()
    {
        List<CanShuData> lisAll = new List<CanShuData>();
        WWWForm post = new WWWForm();
        post.AddField("cmd", "1");
        lisAll.Add(new CanShuData("cmd", "1"));

        post.AddField("chnid", GameGate.sharedInstance.strChnid);
        lisAll.Add(new CanShuData("chnid", GameGate.sharedInstance.strChnid));

        string noncestr = SVJiaMiTool.GetRandon32string();
        post.AddField("nonceStr", noncestr);
        lisAll.Add(new CanShuData("nonceStr", noncestr));

        var sign = SVJiaMiTool.GetMiYao20Mi(lisAll);
        post.AddField("sign", sign);
        // Completed from the request callbacks. This turns the callback-based post into an
        // awaitable result.
        TaskCompletionSource<bool> task = new TaskCompletionSource<bool>();

        WWWMgr.instance.StartUWRPost(GameGate.sharedInstance.urlGate, post, (www, pars) =>
        {
            string _value = www.downloadHandler.text;

            // On a cheat match the method returns before SetResult, so the task is not completed
            // on this path.
            if (GameGate.sharedInstance.CheckISZuoBiBao(_value))
            {
                GameGate.sharedInstance.ShowYouCHEATme("ZuoBiBao");
                return;
            }

            GameGate.sharedInstance._ParseByStr(_value, true);

            // Set after _ParseByStr, so awaiting callers see the updated server info.
            task.SetResult(true);
        }, (www, pars) =>
        {
            task.SetResult(false);
        });

        return task.Task;
    }
    /// <summary>
    /// Callback wrapper around GetSvInfoAsync with an optional spinner. Either callback may be
    /// null.
    /// </summary>
    public async void GetSvInfo(bool isShowTips, Action _Successcallback, Action _Failcallback)
    {
        if (isShowTips)
        {
            JinxCommonPopup.JuhuaShow();
        }

        // The spinner is hidden only after the await returns, so it is not hidden on a path where
        // the task never completes.
        bool isFinish = await GetSvInfoAsync();

        if (isShowTips)
        {
            JinxCommonPopup.JuhuaHide();
        }

        if (isFinish)
        {
            _Successcallback?.Invoke();
        }
        else
        {
            _Failcallback?.Invoke();
        }
    }
    #endregion

    #region  回传击杀数

    /// <summary>
    /// Sends cmd "10008" to the QuaviRia servlet. OnFinishPost gets true only when the reply's code
    /// field equals "true", and false for an empty reply, another code, a parse failure or a
    /// transport error.
    /// </summary>
    public void PostKillBossCount(Action<bool> OnFinishPost)
    {
        List<CanShuData> lisAll = new List<CanShuData>();
        WWWForm post = new WWWForm();

        post.AddField("cmd", "10008");
        lisAll.Add(new CanShuData("cmd", "10008"));

        string noncestr = SVJiaMiTool.GetRandon32string();
        post.AddField("nonceStr", noncestr);
        lisAll.Add(new CanShuData("nonceStr", noncestr));

        var sign = SVJiaMiTool.GetMiYao20Mi(lisAll);
        post.AddField("sign", sign);

        WWWMgr.instance.StartUWRPost(EncryptServiceImpl.sharedInstance.UrlGameServer + "/Jinx/servlet/QuaviRia", post,
            (www, pars) =>
            {
                string _value = www.downloadHandler.text;
                // An empty reply is reported as false before the cheat check runs.
                if (string.IsNullOrEmpty(_value))
                {
                    Debug.LogError("回传的数据为空");
                    OnFinishPost?.Invoke(false);
                    return;
                }
                try
                {
                    if (GameGate.sharedInstance.CheckISZuoBiBao(_value))
                    {
                        GameGate.sharedInstance.ShowYouCHEATme("ZuoBiBao");
                        return;
                    }

                    // A reply without a code key throws on ToObject, and the catch reports false.
                    var _code = JObject.Parse(_value)["code"].ToObject<string>();
                    if (_code.Equals("true"))
                    {
                        OnFinishPost?.Invoke(true);
                    }
                    else
                    {
                        OnFinishPost?.Invoke(false);
                    }
                }
                catch (Exception e)
                {
                    Debug.LogError("Exception===" + e.Message);
                    OnFinishPost?.Invoke(false);
                }
            }, (www, pars) =>
            {
                Debug.Log("_error=======" + " [" + www.url + "] = [" + www.error + "]");
                OnFinishPost?.Invoke(false);
            });
    }
    #endregion

    #region  获取击杀数
    /// <summary>
    /// Requests the count with cmd "10009". OnFinishPost gets -1 on an empty reply, an exception or
    /// a transport error, and 0 when the JSON has no val field.
    /// </summary>
    public void GetKillBossCount(Action<int> OnFinishPost)
    {
        List<CanShuData> lisAll = new List<CanShuData>();
        WWWForm post = new WWWForm();

        post.AddField("cmd", "10009");
        lisAll.Add(new CanShuData("cmd", "10009"));

        string noncestr = SVJiaMiTool.GetRandon32string();
        post.AddField("nonceStr", noncestr);
        lisAll.Add(new CanShuData("nonceStr", noncestr));

        var sign = SVJiaMiTool.GetMiYao20Mi(lisAll);
        post.AddField("sign", sign);

        WWWMgr.instance.StartUWRPost(EncryptServiceImpl.sharedInstance.UrlGameServer + "/Jinx/servlet/QuaviRia", post,
           (www, pars) =>
           {
               string _value = www.downloadHandler.text;
               if (string.IsNullOrEmpty(_value))
               {
                   Debug.LogError("回传的数据为空");
                   OnFinishPost?.Invoke(-1);
                   return;
               }
               try
               {
                   if (GameGate.sharedInstance.CheckISZuoBiBao(_value))
                   {
                       GameGate.sharedInstance.ShowYouCHEATme("ZuoBiBao");
                       return;
                   }

                   // A null val leaves count at 0. For example, {"val": 12} gives 12 and {} gives
                   // 0.
                   int count = 0;
                   var _code = JObject.Parse(_value);
                   if (_code != null)
                   {
                       if (_code["val"] != null)
                       {
                           count = _code["val"].ToObject<int>();
                       }
                   }
                   OnFinishPost?.Invoke(count);
               }
               catch (Exception e)
               {
                   Debug.LogError("Exception===" + e.Message);
                   OnFinishPost?.Invoke(-1);
               }
           }, (www, pars) =>
           {
               Debug.Log("_error=======" + " [" + www.url + "] = [" + www.error + "]");
               OnFinishPost?.Invoke(-1);
           });
    }
    #endregion
}
