/*
 * Sends signed form POSTs to the game server for a third-party authorization code exchange,
 * binding and unbinding a third-party id, and deleting an account. Each request builds a WWWForm
 * alongside a CanShuData list holding the same name/value pairs. It passes the list to
 * SVJiaMiTool.GetMiYao20Mi and adds the result to the form as "sign", then posts through
 * WWWMgr.instance.StartUWRPost. Each success callback first runs
 * GameGate.sharedInstance.CheckISZuoBiBao on the response text and stops there if it returns true.
 * Bind and unbind results are written into the locally saved JinxUser before the caller's callback
 * runs.
 */
using System;
using System.Collections.Generic;
using Core.Kernel;
using BrireRel;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Named status values; the bind and unbind groups reuse 0 and 1 with different meanings, so a code
/// is only meaningful together with the request that returned it.
/// </summary>
public class HttpRCode
{
    public const int ERROR = 0;
    /// <summary>
    /// Status 1 is the success value that WxAuthAccessToken and DeleteAccount test for in their
    /// JSON responses.
    /// </summary>
    public const int SUCCESS = 1;
    
    // 绑定
    public const int BIND_STATUS_ALREADY_BIND = 0; // 已经绑定了
    public const int BIND_STATUS_SUCCESS = 1; //绑定成功
    public const int BIND_STATUS_USER_EMPTY = 2;
    /// <summary>
    /// BindThirdID handles 3 and 4 the same way, with a single popup.
    /// </summary>
    public const int BIND_STATUS_ID_USED = 3; //该微信id已被使用
    public const int BIND_STATUS_ID_USED_1 = 4; //该微信id已被使用
    public const int BIND_STATUS_USER_BIND = 5; //用户已经绑定
    // 解绑
    public const int UNBIND_STATUS_USER_EMPTY = 0; // 用户id不存在
    public const int UNBIND_STATUS_SUCCESS = 1; // 解绑成功
    
}


public class HttpClient : MonoSingleton<HttpClient>
{
    protected override void OnInitService()
    {
    }
    
    /// <summary>
    /// Exchanges an authorization code for an openid. It signs only "code" and adds no cmd or
    /// nonce. It posts to UrlGameServer plus a fixed path instead of urlGate. On status 1, onAuth
    /// receives (status, openid); otherwise it receives (status, message).
    /// </summary>
    public void WxAuthAccessToken(string code, Action<int, string> onAuth)
    {
        var canshuliebiao = new List<CanShuData>();
        WWWForm form1 = new WWWForm();
        form1.AddField("code", code);
        // The sign is computed from this list, not from the form, so a field added to the form
        // without a matching list entry is not covered by the sign.
        canshuliebiao.Add(new CanShuData("code", code));
        var jiamistring = SVJiaMiTool.GetMiYao20Mi(canshuliebiao);
        form1.AddField("sign", jiamistring);
        Action<UnityWebRequest, object> handle1 = (www, pars) =>
        {
            // The loading indicator is hidden first so that it closes even when the cheat check
            // returns early or parsing throws.
            JinxCommonPopup.JuhuaHide();
            string text = www.downloadHandler.text;
            // Deserialization errors and a null payload on status 1 both end in the catch, which
            // shows the network popup and never calls onAuth.
            try
            {
                if (GameGate.sharedInstance.CheckISZuoBiBao(text))
                {
                    GameGate.sharedInstance.ShowYouCHEATme("ZuoBiBao");
                    return;
                }
                var response = Newtonsoft.Json.JsonConvert.DeserializeObject<HttpResponse<WxAuthPayload>>(text);
                if (response.status == 1)
                {
                    onAuth?.Invoke(response.status, response.payload.openid);
                }
                else
                {
                    onAuth?.Invoke(response.status, response.message);
                }
            }
            catch (Exception ex)
            {
                Debug.Log("ex==="+ex);
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
            }
        };
        // On a transport error, only the indicator is hidden and the network popup shown; onAuth
        // is not called.
        Action<UnityWebRequest, object> handleErr1 = (www, pars) =>
        {
            JinxCommonPopup.JuhuaHide();
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
        };
        
        // Shown just before posting; both callbacks above hide it.
        JinxCommonPopup.JuhuaShow();
        WWWMgr.instance.StartUWRPost(EncryptServiceImpl.sharedInstance.UrlGameServer + "/Jinx/servlet/wxAuthAccessToken", form1,
            handle1, handleErr1);
    }

    /// <summary>
    /// Binds third_id of the given type to the current user with cmd 9. No error callback is
    /// supplied, so only the success path is handled here, and onBind runs only on status 1.
    /// </summary>
    public void BindThirdID(string third_id, string thirdAuthType, Action onBind)
    {
        string uid = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        WWWForm form1 = new WWWForm();
        var canshuliebiao = new List<CanShuData>();
        form1.AddField("cmd", "9");
        canshuliebiao.Add(new CanShuData("cmd", "9"));
        form1.AddField("user_id", uid);
        canshuliebiao.Add(new CanShuData("user_id", uid));
        form1.AddField("third_id", third_id);
        canshuliebiao.Add(new CanShuData("third_id", third_id));
        form1.AddField("third_auth_type", thirdAuthType);
        canshuliebiao.Add(new CanShuData("third_auth_type", thirdAuthType));
        // A new value is generated on every call and goes into both the form and the signed list,
        // so no two requests carry the same sign input.
        string rs = SVJiaMiTool.GetRandon32string();
        form1.AddField("nonceStr", rs);
        canshuliebiao.Add(new CanShuData("nonceStr", rs));
        string jiamistring = SVJiaMiTool.GetMiYao20Mi(canshuliebiao);
        form1.AddField("sign", jiamistring);
        
        Action<UnityWebRequest, object> handle1 = (www, pars) =>
        {
            string text = www.downloadHandler.text;
            if (GameGate.sharedInstance.CheckISZuoBiBao(text))
            {
                GameGate.sharedInstance.ShowYouCHEATme("ZuoBiBao");
                return;
            }
            // The server replies with a bare integer here, not JSON; non-numeric text makes
            // Int32.Parse throw inside the callback, with no catch.
            int status = Int32.Parse(text);
            if (status == 0) // 已经绑定过第三方了
            {
                // Even when already bound, the local user is overwritten with these ids and saved,
                // but onBind is not invoked.
                var _user = JinxUser.GetJinxUserByJson(true);
                _user.third_id = third_id;
                _user.third_auth_type = thirdAuthType;
                _user.Save();
                
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("已经绑定过第三方id了");
            }
            else if (status == 1) // 绑定成功
            {
                // GetJinxUserByJson(true) loads the stored user; Save persists the new id and
                // type.
                var _user = JinxUser.GetJinxUserByJson(true);
                _user.third_id = third_id;
                _user.third_auth_type = thirdAuthType;
                _user.Save();
                onBind?.Invoke();
            }
            else if (status == 2)
            {
                // 服务器找不到参数里的用户id
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("QxDuiHuanMaTips4");
            }
            else if (status == 3 || status == 4) // 该第三方id被占用
            {
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("该第三方id已被其他用户绑定");
            }
            else if (status == 5) // 用户已被绑定
            {
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("用户已经绑定了第三方id");
            }
            else // 没有绑定第三方
            {
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("没有绑定该第三方");
            }
        };
        WWWMgr.instance.StartUWRPost(GameGate.sharedInstance.urlGate, form1, handle1, null);
    }

    /// <summary>
    /// 解绑
    /// </summary>
    /// <param name="thirdAuthType"></param>
    /// <param name="onBind"></param>
    public void UnbindThirdID(string thirdAuthType, Action onBind)
    {
        // Unbinds with cmd 10, sending only the auth type, not the id. It handles status 0 and 1;
        // for any other value the callback does nothing and shows no popup.
        string uid = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        WWWForm form1 = new WWWForm();
        var canshuliebiao = new List<CanShuData>();
        form1.AddField("cmd", "10");
        canshuliebiao.Add(new CanShuData("cmd", "10"));
        form1.AddField("user_id", uid);
        canshuliebiao.Add(new CanShuData("user_id", uid));
        form1.AddField("third_auth_type", thirdAuthType);
        canshuliebiao.Add(new CanShuData("third_auth_type", thirdAuthType));
        string rs = SVJiaMiTool.GetRandon32string();
        form1.AddField("nonceStr", rs);
        canshuliebiao.Add(new CanShuData("nonceStr", rs));
        string jiamistring = SVJiaMiTool.GetMiYao20Mi(canshuliebiao);
        form1.AddField("sign", jiamistring);

        Action<UnityWebRequest, object> handle1 = (www, pars) =>
        {
            string text = www.downloadHandler.text;
            if (GameGate.sharedInstance.CheckISZuoBiBao(text))
            {
                GameGate.sharedInstance.ShowYouCHEATme("ZuoBiBao");
                return;
            }
            // As in BindThirdID, the body is parsed as a plain integer, with no catch.
            int status = Int32.Parse(text);
            if (status == 0)// 不存在当前用户
            {
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("QxDuiHuanMaTips4");
                return;
            }
            if (status == 1)// 解绑成功
            {
                // On success, all three third-party fields are cleared to empty strings, including
                // third_id_01, which BindThirdID never sets.
                var _user = JinxUser.GetJinxUserByJson(true);
                _user.third_id = "";
                _user.third_id_01 = "";
                
                _user.third_auth_type = "";
                
                _user.Save();
                onBind?.Invoke();
                return;
            }
        };
        WWWMgr.instance.StartUWRPost(GameGate.sharedInstance.urlGate, form1, handle1, null);
    }

    /// <summary>
    /// 注销账号
    /// </summary>
    /// <param name="onSuccess"></param>
    public void DeleteAccount(Action<int> onSuccess)
    {
        // Requests account deletion with cmd 18, signing only user_id and the nonce. On status 1,
        // onSuccess receives 1; on status 0, a popup is shown; any other status is silently
        // ignored. Local user data is not touched here.
        string uid = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        WWWForm form1 = new WWWForm();
        var canshuliebiao = new List<CanShuData>();
        form1.AddField("cmd", "18");
        canshuliebiao.Add(new CanShuData("cmd", "18"));
        form1.AddField("user_id", uid);
        canshuliebiao.Add(new CanShuData("user_id", uid));
        string rs = SVJiaMiTool.GetRandon32string();
        form1.AddField("nonceStr", rs);
        canshuliebiao.Add(new CanShuData("nonceStr", rs));
        string jiamistring = SVJiaMiTool.GetMiYao20Mi(canshuliebiao);
        form1.AddField("sign", jiamistring);

        Action<UnityWebRequest, object> handle1 = (www, pars) =>
        {
            string text = www.downloadHandler.text;
            if (GameGate.sharedInstance.CheckISZuoBiBao(text))
            {
                GameGate.sharedInstance.ShowYouCHEATme("ZuoBiBao");
                return;
            }
            // This reply is JSON, unlike the bind and unbind replies; invalid text throws here,
            // with no catch.
            var response = Newtonsoft.Json.JsonConvert.DeserializeObject<HttpResponse<string>>(text);
            if (response.status == 1)
            {
                onSuccess?.Invoke(1);
            }
            else
            {
                if (response.status == 0)
                {
                    JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("QxDuiHuanMaTips4");
                }
            }
        };

        WWWMgr.instance.StartUWRPost(GameGate.sharedInstance.urlGate, form1, handle1, null);
    }
}
