/*
 * Looks up the player's location in two chained web requests. First it fetches the public IP as
 * plain text, then it requests country info for that IP and parses it into a JObject. Run
 * GetUserIP as a coroutine. On success the JObject goes to callSuccess; on a failure a message
 * goes to callFail.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Networking;
using Debug = UnityEngine.Debug;

public static class UserLocationUtil
{
    /// <summary>
    /// These are expression-bodied, so the setting is read again on every access and a changed
    /// value applies to the next request.
    /// </summary>
    private static string ipAddressApi => GameLanguageIP.Setting("JINX_CHECKIP_URL", "http://127.0.0.1:8080/checkip/");
    private static string countryApi => GameLanguageIP.Setting("JINX_IPINFO_URL", "http://127.0.0.1:8080/ipinfo/");

    public static IEnumerator GetUserIP(Action<JObject> callSuccess, Action<string> callFail)
    {
        UnityWebRequest request = UnityWebRequest.Get(ipAddressApi);
        request.timeout = 30;
        request.useHttpContinue = false;

        yield return request.SendWebRequest();

        // A request counts as failed if its result flags a connection or protocol error, or if any
        // error text is set.
        if (request.result == UnityWebRequest.Result.ConnectionError ||
            request.result == UnityWebRequest.Result.ProtocolError ||
            !String.IsNullOrEmpty(request.error))
        {
            Debug.LogError("获取用户IP地址时出错: " + request.error);
            callFail?.Invoke(request.error);
        }
        else
        {
            var errCode = -1;
            string ipAddress;
            try
            {
                ipAddress = request.downloadHandler.text;
                // Line breaks are stripped because the IP is put straight into the next request's
                // URL path.
                ipAddress = Regex.Replace(ipAddress, @"[\r\n]", "");
                errCode = 0;
            }
            catch (Exception ex)
            {
                Debug.LogError("err_msg === [" + ex.Message + "]");
                ipAddress = ex.Message;
                errCode = -1;
            }

            if (errCode == 0)
            {
                // Yielding the nested enumerator makes GetUserIP finish only after the country
                // lookup has completed and called its callback.
                yield return GetCountryInfo(ipAddress, callSuccess, callFail);
            }
            else
            {
                callFail?.Invoke(ipAddress);
            }
        }
    }

    private static IEnumerator GetCountryInfo(string ipAddress, Action<JObject> callSuccess, Action<string> callFail)
    {
        // The URL is the base URL, then the IP, then "/json".
        var api = $"{countryApi}{ipAddress}/json";
        UnityWebRequest countryRequest = UnityWebRequest.Get(api);
        // Unlike the IP request, no timeout is set here, so the default applies.
        yield return countryRequest.SendWebRequest();

        if (countryRequest.result == UnityWebRequest.Result.ConnectionError ||
            countryRequest.result == UnityWebRequest.Result.ProtocolError ||
            !String.IsNullOrEmpty(countryRequest.error))
        {
            callFail?.Invoke(countryRequest.error);
            Debug.LogError("获取用户国家信息时出错: " + countryRequest.error);
        }
        else
        {
            // callSuccess runs inside the try, so an exception thrown by it is also reported
            // through callFail.
            try
            {
                var jObject = JObject.Parse(countryRequest.downloadHandler.text);
                callSuccess?.Invoke(jObject);
            }
            catch (Exception ex)
            {
                Debug.LogError("err_msg === [" + ex.Message + "]");
                callFail?.Invoke(ex.Message);
            }
        }
    }
}
