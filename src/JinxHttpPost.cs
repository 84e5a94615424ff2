/*
 * Posts one form to the game server, hands the outcome to the caller's callback, then removes
 * itself, so each component serves a single request. When the server URL contains the loopback
 * address, StartPostData first fetches server info through JinxHttpClien and posts only if that
 * succeeds. Each outcome handled here ends in _ExecuteCall. A reply coded "sync_uinfo" or "fails",
 * one that is not a JSON object, or a failed request gives ("-1", false); any other body comes
 * back unchanged with true.
 */
using System;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class JinxHttpPost : MonoBehaviour
{
    public delegate void HttpPostCallBack(string result, bool status);

    public static string HTTP_Folder_Name = "image/";

    /// <summary>
    /// These are kept in fields because on the loopback path StartPost runs later from a callback,
    /// after StartPostData has returned.
    /// </summary>
    private HttpPostCallBack _callFunc;
    private string uilSuffixLocal;
    private WWWForm postFormLocal;

    public void StartPostData(string uilSuffix, WWWForm postForm, HttpPostCallBack callBack = null)
    {
        _callFunc = callBack;
        uilSuffixLocal = uilSuffix;
        postFormLocal = postForm;

        if (EncryptServiceImpl.sharedInstance.UrlGameServer.Contains("127.0.0.1"))
        {
            Debug.Log(".UrlGameServer == http://127.0.0.1:80");
            JinxHttpClien.SharedJinxHttpClien().GetSvInfo(false, () =>
            {
                StartPost();
            }, () =>
            {
                Debug.Log("Fail");
                if (SceneManager.GetActiveScene().name != "SC_Game" && SceneManager.GetActiveScene().name != "SC_Load")
                {
                    JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                }
                _ExecuteCall("-1", false);
            });
            return;
        }

        StartPost();
    }

    /// <summary>
    /// Clearing _callFunc means a second call on the same instance invokes nothing, and
    /// Destroy(this) removes only this component, not its GameObject.
    /// </summary>
    private void _ExecuteCall(string result, bool status)
    {
        if (_callFunc != null)
        {
            _callFunc(result, status);
        }

        _callFunc = null;
        Destroy(this);
    }

    private void StartPost()
    {
        string strTmp = EncryptServiceImpl.sharedInstance.UrlGameServer + uilSuffixLocal;
        string timeMs = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvTimebyms().ToString();
        // The field goes into the caller's own form at send time, so on the loopback path the time
        // is read after server info has come back.
        postFormLocal.AddField("time_ms", timeMs);

        Core.Kernel.WWWMgr.instance.StartUWRPost(strTmp, postFormLocal, (UnityWebRequest www, object pars) =>
        {
            string text = www.downloadHandler.text;
            try
            {
                JObject json = JObject.Parse(text);
                if (json != null && json["code"] != null)
                {
                    string code = json["code"].ToObject<string>();
                    // Unity defers Destroy to the end of the frame, so ShowYouCHEATme below still
                    // runs after the callback has received ("-1", false).
                    if ("sync_uinfo".Equals(code))
                    {
                        Debug.Log("strTmp===" + strTmp);
                        Debug.Log("times===" + JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetBattleTimes().ToString());
                        Debug.Log("SendSaveUserDataPost_code===" + code);
                        _ExecuteCall("-1", false);
                        GameGate.sharedInstance.ShowYouCHEATme(string.Format("sync_uinfo==times=={0}", JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetBattleTimes()));
                    }
                    else if ("fails".Equals(code))
                    {
                        _ExecuteCall("-1", false);
                    }
                    else
                    {
                        _ExecuteCall(text, true);
                    }
                }
                else
                {
                    _ExecuteCall(text, true);
                }
            }
            catch (Exception e)
            {
                Debug.Log("ex====" + e);
                _ExecuteCall("-1", false);
            }
        }, (UnityWebRequest www, object pars) =>
        {
            _ExecuteCall("-1", false);
        }, null, 30);
    }
}
