/*
 * Fetches one server config value by key through a form POST to GameGate's URL. The caller can use
 * callbacks or a Task. A JSON reply with status 1 yields payload.cval. HTTP connection errors are
 * retried every 2 seconds up to five times. One retry counter is shared across all requests.
 */
using System;
using System.Collections;
using System.Threading.Tasks;
using Core.Kernel;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;


public class MainSvService : MonoBehaviour
{
    private static MainSvService _instance;
    public const string MainSvUrl = "http://test-server.example:8080";
    private int retryGetSvConfigTime;


    /// <summary>
    /// Lazily creates a GameObject holding this component and keeps it alive across scene loads.
    /// </summary>
    public static MainSvService Instance
    {
        get
        {
            if (!_instance)
            {
                _instance = new GameObject(nameof(MainSvService)).AddComponent<MainSvService>();
                DontDestroyOnLoad(_instance);
            }

            return _instance;
        }
    }


    /// <summary>
    /// The reply's JSON shape; only status and payload.cval are read.
    /// </summary>
    private struct UploadSvConfigData
    {
        public string message;
        public SvConfigContent payload;
        public int status;
    }


    private struct SvConfigContent
    {
        public string ckey;
        public string ctype;
        public string cval;
    }


    public void GetSvConfigContent(string ckey, Action<string> GetSuccessCallBack, Action GetFailedCallBack)
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            StartGetSvConfigContent(ckey, GetSuccessCallBack, GetFailedCallBack);
        }
        else
        {
            // With no network the request is never sent, so failure is reported immediately.
            GetFailedCallBack?.Invoke();
            retryGetSvConfigTime = 0;
        }
    }

    /// <summary>
    /// The task always completes with a value and never faults: the config string on success, and
    /// null on failure or with no network.
    /// </summary>
    public Task<string> GetSvConfigContentAsync(string ckey)
    {
        TaskCompletionSource<string> task = new TaskCompletionSource<string>();
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            StartGetSvConfigContent(ckey, (string val) =>
            {
                task.SetResult(val);
            },()=>
            {
                task.SetResult(null);
            });
        }
        else
        {
            task.SetResult(null);
        }

        return task.Task;
    }

    private void StartGetSvConfigContent(string ckey, Action<string> GetSuccessCallBack, Action GetFailedCallBack)
    {
        WWWForm wwwform = new WWWForm();
        wwwform.AddField("cmd", "17");
        wwwform.AddField("ckey", ckey);
        WWWMgr.instance.StartUWRPost(GameGate.sharedInstance.urlGate, wwwform, (www, obj) =>
        {
            string text = www.downloadHandler.text;
            // Any response that reaches this callback ends the retry sequence, even an empty or
            // unparsable one.
            retryGetSvConfigTime = 0;
            if (!string.IsNullOrEmpty(text))
            {
                try
                {
                    var sdt = JsonMapper.ToObject<UploadSvConfigData>(text);
                    if (sdt.status == 1)
                    {
                        GetSuccessCallBack?.Invoke(sdt.payload.cval);
                    }
                    else
                    {
                        GetFailedCallBack?.Invoke();
                    }
                }
                catch (Exception)
                {
                    GetFailedCallBack?.Invoke();
                }
            }
            else
            {
                GetFailedCallBack?.Invoke();
            }
        }, (www, obj) =>
        {
            //http connect error.
            if (retryGetSvConfigTime < 5)
            {
                // Trace: a first failure with counter 0 schedules a retry, and each delay raises
                // the counter, so after the fifth retry (counter 5) the next failure reports
                // failure and resets the counter to 0.
                StartCoroutine(DelayGetSvConfigContent(ckey, GetSuccessCallBack, GetFailedCallBack));
            }
            else
            {
                GetFailedCallBack?.Invoke();
                retryGetSvConfigTime = 0;
            }
        }, null, 30);
    }

    private IEnumerator DelayGetSvConfigContent(string ckey, Action<string> cb, Action onErr)
    {
        // The 2-second wait happens before the counter is raised and the request is resent.
        yield return new WaitForSeconds(2);
        retryGetSvConfigTime++;
        StartGetSvConfigContent(ckey, cb, onErr);
    }
}
