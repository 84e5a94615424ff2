/*
 * Abstract MonoBehaviour base for statistics SDK adapters. Subclasses implement init and the two
 * event calls, and read the player id through userServiceID.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 第三方统计 SDK 的基类（Flurry、TalkingData）：按当前玩家 id 打点
/// </summary>
public abstract class BaseStatisticsUploadService : MonoBehaviour, StatisticsUploadService
{
    /// <summary>
    /// Read anew through the service factory on every access.
    /// </summary>
    protected string userServiceID
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId(); }
    }

    public abstract StatisticsUploadService InitFunction();

    public abstract void OnEvent(string eventId, IList<string> parameter);

    /// <summary>
    /// The three change amounts default to the string "0".
    /// </summary>
    public abstract void OnIndependentEvent(string eventId, string event1, string event2,
        string coinChange = "0", string diamondChange = "0", string rimeChange = "0");
}
