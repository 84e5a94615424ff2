/*
 * Runs the visitor (anonymous) account flows against the game server: logging in to an existing
 * account, and signing up by checking a name, updating the user record and then uploading the
 * local save. Each public entry point first makes sure a real user id and server info are present,
 * then hands off to a private method that builds a form and posts it with WWWMgr. The form carries
 * a DES-encoded payload, the server time in milliseconds, a nonce and a sign computed over those
 * fields. Results come back only through the success and failure callbacks, and failure text is
 * looked up through the language service.
 */
using UnityEngine.Networking;
using LitJson;
using UnityEngine;
using System.Collections;
using Core.Kernel;
using System;
using BrireRel;

/* 用于匿名登录的检测玩家账号的http请求类 */
public class JinxVisitorHttpClien : ViewBase
{
    //单例
    private static JinxVisitorHttpClien _shareInstance;
    /// <summary>
    /// Lazy singleton: the first call looks for the component on gobjMgr, adds one if none is
    /// found, and caches it in the static field for every later call.
    /// </summary>
    public static JinxVisitorHttpClien SharedInstance()
    {
        if (_shareInstance == null)
        {
            _shareInstance = gobjMgr.GetComponent<JinxVisitorHttpClien>();
            if (_shareInstance == null)
            {
                _shareInstance = gobjMgr.AddComponent<JinxVisitorHttpClien>();
            }
        }
        return _shareInstance;
    }

    private string times_ms
    {
        get
        {
            return JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvTimebyms().ToString();
        }
    }

    /// <summary>
    /// Resolved on every access rather than cached, and cast with as, so it is null whenever the
    /// factory returns a user-info service of another type.
    /// </summary>
    private JinxUserInfoServiceImpl m_mgrUserInfo
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService() as JinxUserInfoServiceImpl;
        }
    }

    /// <summary>
    /// 匿名登录
    /// </summary>
    public void VisitorLoginData(JinxUser user, Action SuccessCallBack, Action<string> FildCallBack)
    {
        // When the configured server URL contains the loopback address, GetSvInfo runs first and
        // the login is posted only from its success callback. Its failure reports the
        // check-network message instead.
        if (EncryptServiceImpl.sharedInstance.UrlGameServer.Contains("127.0.0.1"))
        {
            JinxHttpClien.SharedJinxHttpClien().GetSvInfo(true, () =>
                {
                    VisitorSendLoginDataPost(user, SuccessCallBack, FildCallBack);
                }, () =>
                {
                    FildCallBack?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("JinxCommonPopup_SimplePopup_CheckNetWork"));
                });
            return;
        }
        VisitorSendLoginDataPost(user, SuccessCallBack, FildCallBack);
    }

    /// <summary>
    /// Maps the three outcomes of VisitorCheckUserAccount. A found account goes through the status
    /// checks below, and an account the server does not return gives the check-password message.
    /// Transport or parse failures pass through unchanged to FildCallBack, as raw error text.
    /// </summary>
    void VisitorSendLoginDataPost(JinxUser user, Action SuccessCallBack, Action<string> FildCallBack)
    {
        VisitorCheckUserAccount(user, (string newPostData) =>
        {
            // newPostData is the decrypted server reply, which holds a user object. Only its
            // apply_deleted, status and user_data fields are read here.
            var json = JsonMapper.ToObject(newPostData)["user"];
            // An apply_deleted value of "1" shows a localized popup directly and invokes neither
            // callback, so the caller is not told the login ended.
            if (json["apply_deleted"] != null && json["apply_deleted"].ToString() == "1")
            {
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("USERNAME_DOES_NOT_EXIST");
            }
            else if (json["status"] != null && json["status"].ToString() == "0")
            {
                // A status of "0" is reported through FildCallBack with the same localized key
                // that the popup above uses.
                FildCallBack?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("USERNAME_DOES_NOT_EXIST"));
            }
            else
            {
                // On success the server's user_data becomes the shared client's GAMESAVE, and the
                // credentials the caller passed in are copied onto that shared client.
                FlurryStatisticsGame.NewbieStartGame("Login Old Account");
                JinxHttpClien.SharedJinxHttpClien().GAMESAVE = json["user_data"].ToString();
                JinxHttpClien.SharedJinxHttpClien().User_Name = user.userName;
                JinxHttpClien.SharedJinxHttpClien().Pass_Word = user.passWord;
                // Each third-party field is copied only when non-empty, so an empty value leaves
                // whatever the shared client already held.
                if (string.IsNullOrEmpty(user.third_id) == false)
                {
                    JinxHttpClien.SharedJinxHttpClien().thirdID = user.third_id;
                }

                if (string.IsNullOrEmpty(user.third_id_01) == false)
                {
                    JinxHttpClien.SharedJinxHttpClien().thirdID1 = user.third_id_01;
                }

                if (string.IsNullOrEmpty(user.third_auth_type) == false)
                {
                    JinxHttpClien.SharedJinxHttpClien().thirdAuthType = user.third_auth_type;
                }

                SuccessCallBack?.Invoke();
            }
        }, () =>
        {
            FildCallBack?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("JinxCommonPopup_SimplePopup_CheckPassWord"));
        }, FildCallBack);
    }


    /// <summary>
	/// Check whether user exist on cloud-server.
	/// </summary>
	public void VisitorSignUp(string userJsonString, Action SuccessCallBack, Action<string> FildCallBack)
    {
        // No id, or the sentinel "-1", means no server user id yet. GetTheRealUserID is asked for
        // one, and the id it leaves in the user-info service is written into the JSON's "id"
        // field. That branch posts without the loopback check below.
        var userId = m_mgrUserInfo.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            JinxHttpClien.SharedJinxHttpClien().GetTheRealUserID(true, () =>
            {

                var json = JsonMapper.ToObject(userJsonString);
                json["id"] = m_mgrUserInfo.GetJinxUserId();
                VisitorSendCheckUserPost(json.ToJson(), SuccessCallBack, FildCallBack);
            }, () =>
            {
                FildCallBack?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("JinxCommonPopup_SimplePopup_CheckNetWork"));
            });
            return;
        }
        // Loopback URL: server info is fetched first and the id is again injected into the JSON
        // before posting.
        if (EncryptServiceImpl.sharedInstance.UrlGameServer.Contains("127.0.0.1"))
        {
            JinxHttpClien.SharedJinxHttpClien().GetSvInfo(true, () =>
                {

                    var json = JsonMapper.ToObject(userJsonString);
                    json["id"] = m_mgrUserInfo.GetJinxUserId();
                    VisitorSendCheckUserPost(json.ToJson(), SuccessCallBack, FildCallBack);
                }, () =>
                {
                    FildCallBack?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("JinxCommonPopup_SimplePopup_CheckNetWork"));
                });
            return;
        }
        // Known id and a normal URL: the JSON is posted exactly as the caller gave it, without any
        // id injection.
        VisitorSendCheckUserPost(userJsonString, SuccessCallBack, FildCallBack);
    }

    private void VisitorSendCheckUserPost(string userJsonString, Action SuccessCallBack, Action<string> FildCallBack)
    {
        // If the id is still missing or "-1" here, the method returns silently and neither
        // callback fires.
        var userId = m_mgrUserInfo.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
            return;
        var newParams = new System.Collections.Generic.List<CanShuData>();
        WWWForm form = new WWWForm();
        // Every signed post in this class follows the same pattern. Each field goes into both the
        // form and newParams, and the sign is computed from newParams only, so the sign field
        // itself is not part of what it signs.
        var newPostData = SecretKeyFactory.DESEnCode(userJsonString);
        form.AddField("user", newPostData);
        newParams.Add(new CanShuData("user", newPostData));
        var time_ms = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvTimebyms().ToString();
        form.AddField("time_ms", time_ms);
        newParams.Add(new CanShuData("time_ms", time_ms));
        var nonceStr = SVJiaMiTool.GetRandon32string();
        form.AddField("nonceStr", nonceStr);
        newParams.Add(new CanShuData("nonceStr", nonceStr));
        var sign = SVJiaMiTool.GetMiYao20Mi(newParams);
        form.AddField("sign", sign);
        // Posts to CheckUserServlet. The second lambda handles transport failure and reports the
        // check-network message.
        WWWMgr.instance.StartUWRPost(EncryptServiceImpl.sharedInstance.UrlGameServer + "/Jinx/servlet/CheckUserServlet", form, (www, pars) =>
        {

            var receivedData = www.downloadHandler.text;
            try
            {
                // If GameGate's CheckISZuoBiBao returns true for the raw reply, ShowYouCHEATme is
                // called and the flow stops without any callback.
                if (GameGate.sharedInstance.CheckISZuoBiBao(receivedData))
                {
                    GameGate.sharedInstance.ShowYouCHEATme("ZuoBiBao");
                    return;
                }
                // A plain substring test: any reply containing "code" is parsed as JSON, and a
                // code of "fails" ends with the check-network message. An exception from parsing
                // lands in the catch below.
                if (receivedData.IndexOf("code") != -1)
                {
                    var code = JsonMapper.ToObject(receivedData)["code"].ToString();
                    if ("fails".Equals(code))
                    {
                        FildCallBack?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("JinxCommonPopup_SimplePopup_CheckNetWork"));
                        return;
                    }
                }
                var dataStr = SecretKeyFactory.DESDeCode(receivedData);
                // Here a decoded "0" means the name is free, and the flow continues to the update
                // step. Any other value reports the name-occupied message.
                if (dataStr != "0")
                {
                    FildCallBack?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Signup_USERNAMEOCCUPIED_Tips"));
                }
                else
                {
                    //更新玩家信息
                    VisitorUpdateUserNameAndPwd(userJsonString, SuccessCallBack, FildCallBack);
                }
            }
            catch (System.Exception ex)
            {
                Debug.Log("ex===" + ex);
                FildCallBack?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("JinxCommonPopup_SimplePopup_CheckNetWork"));
            }
        }, (www, pars) =>
        {
            FildCallBack?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("JinxCommonPopup_SimplePopup_CheckNetWork"));
        }, null, 30);
    }

    /// <summary>
    /// async void, so callers cannot await it, and exceptions thrown before the post escape to the
    /// synchronization context. Exactly one of the three callbacks runs per normal reply:
    /// hasAccount, haveNotAccount or FailedCallBack.
    /// </summary>
    public async void VisitorCheckUserAccount(JinxUser user, Action<string> hasAccount, Action haveNotAccount, Action<string> FailedCallBack)
    {
        // Uses the awaitable GetSvInfoAsync instead of the callback form, and reports the
        // check-network message if it returns false.
        if (EncryptServiceImpl.sharedInstance.UrlGameServer.Contains("127.0.0.1"))
        {
            var ret = await JinxHttpClien.SharedJinxHttpClien().GetSvInfoAsync();
            if (!ret)
            {
                FailedCallBack?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("JinxCommonPopup_SimplePopup_CheckNetWork"));
                return;
            }
        }

        // The whole JinxUser object is serialized, DES-encoded and sent as the "user" field to
        // SelectUserIdServlet.
        var userJson = SecretKeyFactory.DESEnCode(JsonMapper.ToJson(user));
        WWWForm form = new WWWForm();
        var newParams = new System.Collections.Generic.List<CanShuData>();
        form.AddField("user", userJson);
        newParams.Add(new CanShuData("user", userJson));
        var time_ms = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvTimebyms().ToString();
        form.AddField("time_ms", time_ms);
        newParams.Add(new CanShuData("time_ms", time_ms));
        var nonceStr = SVJiaMiTool.GetRandon32string();
        form.AddField("nonceStr", nonceStr);
        newParams.Add(new CanShuData("nonceStr", nonceStr));
        var sign = SVJiaMiTool.GetMiYao20Mi(newParams);
        form.AddField("sign", sign);
        WWWMgr.instance.StartUWRPost(EncryptServiceImpl.sharedInstance.UrlGameServer + "/Jinx/servlet/SelectUserIdServlet", form, (www, pars) =>
        {
            var receivedData = www.downloadHandler.text;
            try
            {
                if (GameGate.sharedInstance.CheckISZuoBiBao(receivedData))
                {
                    GameGate.sharedInstance.ShowYouCHEATme("ZuoBiBao");
                    return;
                }
                // Exceptions in this first block are swallowed. For example, a reply that contains
                // "code" but is not JSON falls through to the DES decode below instead of failing
                // here.
                if (receivedData.IndexOf("code") != -1)
                {
                    var code = JsonMapper.ToObject(receivedData)["code"].ToString();
                    if ("fails".Equals(code))
                    {
                        haveNotAccount?.Invoke();
                        return;
                    }
                }
            }
            catch (System.Exception)
            {

            }
            try
            {
                var dataStr = SecretKeyFactory.DESDeCode(receivedData);
                var json = JsonMapper.ToObject(dataStr);
                // A null id node yields "". An empty id or "-1" both count as no account.
                var resultStr = json["user"]["id"] == null ? "" : json["user"]["id"].ToString();
                if (string.IsNullOrEmpty(resultStr) || "-1".Equals(resultStr))
                {
                    haveNotAccount?.Invoke();
                }
                else
                {
                    // hasAccount receives the full decrypted JSON string, not just the id, so
                    // VisitorSendLoginDataPost can read the user fields from it.
                    hasAccount?.Invoke(dataStr);
                }
            }
            catch (System.Exception ex)
            {
                Debug.Log("Byte.ex===="+ex);
                // Unlike the other posts here, decode or parse failures pass the raw exception
                // message, not localized text.
                FailedCallBack?.Invoke(ex.Message);
            }
          

        }, (www, pars) =>
        {
            Debug.Log("Why?????======="+ www.url);
            Debug.Log("Why?????=======" + www.error);
            // On transport failure the UnityWebRequest error string is passed on as it is.
            FailedCallBack?.Invoke(www.error);
        }, null, 30);
    }

    /// <summary>
    /// Update the user information from cloud-server. 
    /// </summary>
    private void VisitorUpdateUserNameAndPwd(string userJsonString, Action SuccessCallBack, Action<string> FildCallBack)
    {
        // Same id and loopback preconditions as VisitorSignUp. Both fetch paths inject the fetched
        // id into the JSON before starting the update coroutine.
        var userId = m_mgrUserInfo.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            JinxHttpClien.SharedJinxHttpClien().GetTheRealUserID(true, () =>
            {
                var json = JsonMapper.ToObject(userJsonString);
                json["id"] = m_mgrUserInfo.GetJinxUserId();
                StartCoroutine(VisitorSendUpdateUserNameAndPwdoPost(json.ToJson(), SuccessCallBack, FildCallBack));
            }, () =>
            {
                FildCallBack?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("JinxCommonPopup_SimplePopup_CheckNetWork"));
            });
        }
        else
        {
            if (EncryptServiceImpl.sharedInstance.UrlGameServer.Contains("127.0.0.1"))
            {
                JinxHttpClien.SharedJinxHttpClien().GetSvInfo(true, () =>
                    {
                        var json = JsonMapper.ToObject(userJsonString);
                        json["id"] = m_mgrUserInfo.GetJinxUserId();
                        StartCoroutine(VisitorSendUpdateUserNameAndPwdoPost(json.ToJson(), SuccessCallBack, FildCallBack));
                    }, () =>
                    {
                        FildCallBack?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("JinxCommonPopup_SimplePopup_CheckNetWork"));
                    });
                return;
            }
            // Known id and a normal URL: the JSON is posted unchanged.
            StartCoroutine(VisitorSendUpdateUserNameAndPwdoPost(userJsonString, SuccessCallBack, FildCallBack));
        }
    }

    private IEnumerator VisitorSendUpdateUserNameAndPwdoPost(string userJsonString, Action SuccessCallBack, Action<string> FildCallBack)
    {
        // A missing or "-1" id ends the coroutine without calling either callback.
        var userId = m_mgrUserInfo.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
            yield break;
        var newParams = new System.Collections.Generic.List<CanShuData>();
        WWWForm form = new WWWForm();
        var newPostData = SecretKeyFactory.DESEnCode(userJsonString);
        form.AddField("user", newPostData);
        newParams.Add(new CanShuData("user", newPostData));
        var time_ms = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvTimebyms().ToString();
        form.AddField("time_ms", time_ms);
        newParams.Add(new CanShuData("time_ms", time_ms));
        var nonceStr = SVJiaMiTool.GetRandon32string();
        form.AddField("nonceStr", nonceStr);
        newParams.Add(new CanShuData("nonceStr", nonceStr));
        var sign = SVJiaMiTool.GetMiYao20Mi(newParams);
        form.AddField("sign", sign);
        // Posts to UpdateUserInfoServlet with the same signed-form layout as the check request.
        WWWMgr.instance.StartUWRPost(EncryptServiceImpl.sharedInstance.UrlGameServer + "/Jinx/servlet/UpdateUserInfoServlet", form, (www, pars) =>
        {
            var receivedData = www.downloadHandler.text;
            try
            {
                if (GameGate.sharedInstance.CheckISZuoBiBao(receivedData))
                {
                    GameGate.sharedInstance.ShowYouCHEATme("ZuoBiBao");
                    return;
                }
                if (receivedData.IndexOf("code") != -1)
                {
                    var code = JsonMapper.ToObject(receivedData)["code"].ToString();
                    if ("fails".Equals(code))
                    {
                        FildCallBack?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("JinxCommonPopup_SimplePopup_CheckNetWork"));
                        return;
                    }
                }
                var dataStr = SecretKeyFactory.DESDeCode(receivedData);
                // The test is the reverse of the check step: a decoded reply other than "0" counts
                // as success here, and "0" reports the check-network message.
                if (dataStr != "0")
                {
                    // The JSON that was sent is stored as the local user info before the save data
                    // is inserted. It stays stored even if the insert step then fails.
                    m_mgrUserInfo.SetJinxUserInfo(userJsonString);
                    VisitotInsertUserData(SuccessCallBack, FildCallBack);
                }
                else
                {
                    FildCallBack?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("JinxCommonPopup_SimplePopup_CheckNetWork"));
                }
            }
            catch (System.Exception ex)
            {
                Debug.Log("ex===" + ex);
                FildCallBack?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("JinxCommonPopup_SimplePopup_CheckNetWork"));
            }
        }, (www, pars) =>
        {
            FildCallBack?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("JinxCommonPopup_SimplePopup_CheckNetWork"));
        }, null, 30);
    }

    /// <summary>
    /// Insert the user information to cloud-server.
    /// </summary>
    public void VisitotInsertUserData(Action SuccessCallBack, Action<string> FildCallBack)
    {
        // Entry point for uploading the local save. It resolves the user id, or fetches server
        // info on a loopback URL, before starting the insert coroutine.
        var userId = m_mgrUserInfo.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || userId == "-1")
        {
            JinxHttpClien.SharedJinxHttpClien().GetTheRealUserID(true, () =>
            {
                StartCoroutine(VisitorSendInsertUserDataPost(SuccessCallBack, FildCallBack));
            }, () =>
            {
                FildCallBack?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("JinxCommonPopup_SimplePopup_CheckNetWork"));
            });
        }
        else
        {
            if (EncryptServiceImpl.sharedInstance.UrlGameServer.Contains("127.0.0.1"))
            {
                JinxHttpClien.SharedJinxHttpClien().GetSvInfo(true, () =>
                    {
                        StartCoroutine(VisitorSendInsertUserDataPost(SuccessCallBack, FildCallBack));
                    }, () =>
                    {
                        FildCallBack?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("JinxCommonPopup_SimplePopup_CheckNetWork"));
                    });
                return;
            }
            StartCoroutine(VisitorSendInsertUserDataPost(SuccessCallBack, FildCallBack));
        }
    }

    /// <summary>
    /// Builds the JinxUser to send here rather than taking one from the caller. The same object is
    /// read again in the reply handler to update the shared client.
    /// </summary>
    private IEnumerator VisitorSendInsertUserDataPost(Action SuccessCallBack, Action<string> FildCallBack)
    {
        var user = new JinxUser();
        var userId = m_mgrUserInfo.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
            yield break;
        // The payload is the serialized output of SunnyPlayerPrefs, which becomes both the
        // uploaded userData and, on success, the shared GAMESAVE.
        var userData = PreviewLabs.SunnyPlayerPrefs.GetSerializedOutput();
        user.userId = userId;
        user.userData = userData;
        // The user's language is taken from GameGate's strChnid.
        user.userLanguage = GameGate.sharedInstance.strChnid;
        var postData = JsonMapper.ToJson(user);
        var newParams = new System.Collections.Generic.List<CanShuData>();
        WWWForm form = new WWWForm();
        var newPostData = SecretKeyFactory.DESEnCode(postData);
        form.AddField("userData", newPostData);
        newParams.Add(new CanShuData("userData", newPostData));
        var time_ms = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvTimebyms().ToString();
        form.AddField("time_ms", time_ms);
        newParams.Add(new CanShuData("time_ms", time_ms));
        var nonceStr = SVJiaMiTool.GetRandon32string();
        form.AddField("nonceStr", nonceStr);
        newParams.Add(new CanShuData("nonceStr", nonceStr));
        var sign = SVJiaMiTool.GetMiYao20Mi(newParams);
        form.AddField("sign", sign);
        // Posts to InsertUserDataServlet. The encoded payload goes in a field named "userData",
        // not "user".
        WWWMgr.instance.StartUWRPost(EncryptServiceImpl.sharedInstance.UrlGameServer + "/Jinx/servlet/InsertUserDataServlet", form, (www, pars) =>
        {
            var receivedData = www.downloadHandler.text;
            try
            {
                if (GameGate.sharedInstance.CheckISZuoBiBao(receivedData))
                {
                    GameGate.sharedInstance.ShowYouCHEATme("ZuoBiBao");
                    return;
                }
                if (receivedData.IndexOf("code") != -1)
                {
                    var code = JsonMapper.ToObject(receivedData)["code"].ToString();
                    // This endpoint's error code is tested against "false", not the "fails" that
                    // the other three handlers use.
                    if ("false".Equals(code))
                    {
                        FildCallBack?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("JinxCommonPopup_SimplePopup_CheckNetWork"));
                        return;
                    }
                }
                var dataStr = SecretKeyFactory.DESDeCode(receivedData);
                // Success needs a decoded reply that is non-empty and not "-1". For example, a
                // reply decoding to "-1" reports the check-network message.
                if (string.IsNullOrEmpty(dataStr) == false && "-1".Equals(dataStr) == false)
                {
                    // On success the shared client's ID and GAMESAVE are set from the values that
                    // were just uploaded, before SuccessCallBack runs.
                    JinxHttpClien.SharedJinxHttpClien().ID = user.userId;
                    JinxHttpClien.SharedJinxHttpClien().GAMESAVE = user.userData;
                    SuccessCallBack?.Invoke();
                }
                else
                {
                    FildCallBack?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("JinxCommonPopup_SimplePopup_CheckNetWork"));
                }
            }
            catch (System.Exception ex)
            {
                Debug.Log("ex====" + ex);
                FildCallBack?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("JinxCommonPopup_SimplePopup_CheckNetWork"));
            }
        }, (www, pars) =>
        {
            FildCallBack?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("JinxCommonPopup_SimplePopup_CheckNetWork"));
        }, null, 30);
    }

}
