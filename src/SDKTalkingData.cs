/*
 * Statistics uploader that formats each event with the base class's user id and writes it to the
 * Unity log. A lazily created, scene-persistent GameObject holds the single instance.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// TalkingData 统计。工程里没有接入 TalkingData SDK，打点写到控制台
/// </summary>
public class SDKTalkingData : BaseStatisticsUploadService
{
    public static SDKTalkingData SharedInstance
    {
        get
        {
            if (_sharedInstance == null)
            {
                GameObject go = new GameObject("SDKTalkingData");
                DontDestroyOnLoad(go);
                _sharedInstance = go.AddComponent<SDKTalkingData>();
                // InitFunction runs once, right after the component is added.
                _sharedInstance.InitFunction();
            }
            return _sharedInstance;
        }
    }
    private static SDKTalkingData _sharedInstance = null;

    public override StatisticsUploadService InitFunction()
    {
        return this;
    }

    public override void OnEvent(string eventId, IList<string> parameter)
    {
        // A null parameter list is logged as empty instead of making string.Join throw.
        Debug.Log("SDKTalkingData===" + eventId + " uid=" + userServiceID + " " + string.Join(",", parameter ?? new string[0]));
    }

    public override void OnIndependentEvent(string eventId, string event1, string event2,
        string coinChange = "0", string diamondChange = "0", string rimeChange = "0")
    {
        // The change amounts default to "0", so events without currency changes still log all
        // three fields.
        Debug.Log(string.Format("SDKTalkingData==={0} uid={1} {2} {3} coin={4} diamond={5} rime={6}",
            eventId, userServiceID, event1, event2, coinChange, diamondChange, rimeChange));
    }
}
