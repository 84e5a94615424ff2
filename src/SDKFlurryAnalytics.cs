/*
 * A singleton analytics uploader whose logging methods all gate on checkLog, which needs isInit
 * true and a userServiceID that is neither empty nor "-1". RecordLogEvent joins string values with
 * commas and forwards them as a single "vals" parameter. The key/value overloads build their
 * dictionary through ToDicParms, which reuses one shared instance.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class SDKFlurryAnalytics : BaseStatisticsUploadService
{
    public static SDKFlurryAnalytics SharedInstance
    {
        get
        {
            // The host object survives scene loads, and InitFunction runs once here, on creation.
            if (_sharedInstance == null)
            {
                GameObject go = new GameObject("SDKFlurryAnalytics");
                DontDestroyOnLoad(go);
                _sharedInstance = go.AddComponent<SDKFlurryAnalytics>();
                _sharedInstance.InitFunction();
            }
            return _sharedInstance;
        }
    }
    private static SDKFlurryAnalytics _sharedInstance = null;

    private bool isInit = false;
    private string logUserId = "";

    public override StatisticsUploadService InitFunction()
    {
        return this;
    }

    public override void OnEvent(string eventName, IList<string> parameter)
    {   
    }

    public override void OnIndependentEvent(string eventId, string event1, string event2,
        string coinChange = "0", string diamondChange = "0", string rimeChange = "0")
    {
    }
    
    /// <summary>
    /// 记录普通的自定义事件
    /// </summary>
    /// <param name="eventName"></param>
    /// <param name="vals"></param>
    public void RecordLogEvent(string eventName, params string[] vals)
    {
        string exVals = null;
        // Example: ("a","b") becomes "a,b" and reaches LogEvent(eventName, "vals", "a,b"), the
        // params overload, which gives {"vals": "a,b"}. Null or empty vals, or values that join to
        // "", call the parameterless LogEvent instead.
        if (vals != null && vals.Length > 0)
        {
            exVals = string.Join(",", vals);
        }
        if (string.IsNullOrEmpty(exVals))
        {
            LogEvent(eventName);
        }
        else
        {
            LogEvent(eventName, "vals", exVals);
        }
    }

    /// <summary>
    /// 记录普通的自定义事件(超过两个参数,有的参数以非字符串传入)
    /// </summary>
    /// <param name="eventName"></param>
    /// <param name="list"></param>
    public void RecordLogEvent(string eventName, List<string> list)
    {
        if (list != null)
        {
            RecordLogEvent(eventName, list.ToArray());
        }
        else
        {
            // A null list becomes one null element, which string.Join turns into "", so the event
            // goes out with no parameters.
            RecordLogEvent(eventName, new string[1]);
        }
    }

    /// <summary>
    /// 限制打点范围
    /// </summary>
    /// <param name="uid"></param>
    /// <returns></returns>
    bool CheckLimitUserId(int uid)
    {
        // The range is inclusive. With the defaults 0 and int.MaxValue, uid 5 passes and -1 fails.
        return uid >= m_limitMin && uid <= m_limitMax;
    }

    int m_limitMax = int.MaxValue;
    int m_limitMin;

    bool checkLog
    {
        get
        {
            if (!isInit)
            {
                return false;
            }
            string _uid = userServiceID;
            if (string.IsNullOrEmpty(_uid) || "-1".Equals(_uid))
            {
                return false;
            }
            // Keeps the latest accepted id, so a change of user is reflected in logUserId.
            if (!logUserId.Equals(_uid))
            {
                logUserId = _uid;
            }
            return true;
        }
    }

    protected Dictionary<string, string> _m_dicParms = new Dictionary<string, string>();
    /// <summary>
    /// Items alternate key and value: ("a", 1, "b") gives {"a": "1"}, and an unpaired trailing key
    /// is dropped. Fewer than two items yield an empty dictionary. A repeated key makes
    /// Dictionary.Add throw, and a null item makes ToString throw.
    /// </summary>
    Dictionary<string, string> ToDicParms(params object[] keyVal)
	{
		// The same dictionary is cleared and returned on every call, so each result is overwritten
		// by the next call and must not be kept.
		_m_dicParms.Clear ();
		if (keyVal == null || keyVal.Length <= 1) {
			return _m_dicParms;
		}
		int len = keyVal.Length;
		for (int i = 0;  i + 1 < len; i+=2) {
			_m_dicParms.Add(keyVal[i].ToString(), keyVal[i+1].ToString());
		}
		return _m_dicParms;
	}

    protected void LogEvent(string eventName)
    {
        if (!checkLog)
        {
            return;
        }
    }

    protected void LogEvent(string eventName, bool timed)
    {
        if (!checkLog)
        {
            return;
        }
    }

    protected void LogEvent(string eventName, Dictionary<string, string> parameters)
    {
        if (!checkLog)
        {
            return;
        }
    }

    protected void LogEvent(string eventName, params object[] keyVal)
    {
        LogEvent(eventName, ToDicParms(keyVal));
    }

    protected void BeginLogEvent(string eventName)
    {
        if (!checkLog)
        {
            return;
        }
    }

    protected void BeginLogEvent(string eventName, Dictionary<string, string> parameters)
    {
        if (!checkLog)
        {
            return;
        }
    }

    protected void BeginLogEvent(string eventName, params object[] keyVal)
    {
        BeginLogEvent(eventName, ToDicParms(keyVal));
    }

    protected void EndLogEvent(string eventName)
    {
        if (!checkLog)
        {
            return;
        }
    }

    protected void EndLogEvent(string eventName, Dictionary<string, string> parameters)
    {
        if (!checkLog)
        {
            return;
        }
    }

    protected void EndLogEvent(string eventName, params object[] keyVal)
    {
        EndLogEvent(eventName, ToDicParms(keyVal));
    }
}
