/*
 * Sends HTTP form POSTs through UnityWebRequest from a coroutine on a lazily created GameObject
 * that persists across scenes. When the request finishes, the success or error callback receives
 * the request and the caller's pars object.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

namespace Core.Kernel
{
    /// <summary>HTTP 请求：在常驻的隐藏对象上以协程发 UnityWebRequest，完成后回调成功或失败</summary>
    public class WWWMgr : MonoBehaviour
    {
        private static WWWMgr _instance;

        public static WWWMgr instance
        {
            get
            {
                // Unity's null check also catches a destroyed instance, so a new host object is
                // created.
                if (_instance == null)
                {
                    GameObject go = new GameObject("WWWMgr");
                    DontDestroyOnLoad(go);
                    _instance = go.AddComponent<WWWMgr>();
                }
                return _instance;
            }
        }

        /// <summary>POST 表单；timeout 为秒，0 表示不限</summary>
        public void StartUWRPost(string url, WWWForm form, Action<UnityWebRequest, object> onSuccess,
            Action<UnityWebRequest, object> onError = null, object pars = null, int timeout = 0)
        {
            StartCoroutine(UWRPost(url, form, onSuccess, onError, pars, timeout));
        }

        private IEnumerator UWRPost(string url, WWWForm form, Action<UnityWebRequest, object> onSuccess,
            Action<UnityWebRequest, object> onError, object pars, int timeout)
        {
            UnityWebRequest www = UnityWebRequest.Post(url, form);
            // UnityWebRequest treats 0 as no timeout; a larger value aborts the request after that
            // many seconds.
            www.timeout = timeout;
            yield return www.SendWebRequest();
            // Any result other than Success, whether a network, HTTP-status or data-processing
            // failure, takes the error branch and is logged with the URL.
            if (www.result == UnityWebRequest.Result.Success)
            {
                onSuccess?.Invoke(www, pars);
            }
            else
            {
                Debug.Log("WWWMgr: " + url + " " + www.error);
                onError?.Invoke(www, pars);
            }
        }
    }
}
