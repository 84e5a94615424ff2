/*
 * Static reporting helpers that pass an event name and its arguments to the class's LogEvent or
 * LogEventNoLogSelf. The currency helpers come in Get/Use pairs, and each sends the amount
 * followed by the calling class and method names. A few helpers record only while NeedRecFlurry is
 * true. The ad helpers turn their enum and int arguments into strings before sending them.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using PreviewLabs;
using BrireRel;
using DG.Tweening;
using Core.Kernel;
using UnityEngine.Networking;
using Newtonsoft.Json;

public partial class FlurryStatisticsGame
{
    #region 算法统计数据

    public static void Diamond_Mail_Get(int SUM, string ClassName, string FunName)
    {
        // This is the only helper here that uses LogEventNoLogSelf. Like the two YR helpers, it
        // records only when NeedRecFlurry is true.
        if (NeedRecFlurry)
        {
            LogEventNoLogSelf("Diamond_Mail_Get",
           SUM, ClassName, FunName);
        }
    }

    /// <summary>
    /// Sends the amount first, then the caller's class name and method name. The other Get/Use
    /// pairs follow the same argument order.
    /// </summary>
    public static void Supercoin_Totle_Get(int AddCoin, string ClassName, string FunName)
    {
        LogEvent("Supercoin_Totle_Get", AddCoin, ClassName, FunName);
    }

    public static void Supercoin_Totle_Use(int AddCoin, string ClassName, string FunName)
    {
        LogEvent("Supercoin_Totle_Use", AddCoin, ClassName, FunName);
    }

    public static void FishCoin_Totle_Get(int fishCointCount, string ClassName, string FunName)
    {
        LogEvent("FishCoin_Totle_Get", fishCointCount, ClassName, FunName);
    }

    public static void FishCoin_Totle_Use(int fishCointCount, string ClassName, string FunName)
    {
        LogEvent("FishCoin_Totle_Use", fishCointCount, ClassName, FunName);
    }

    public static void BlinkBox_PinJie_Totle_Get(string boxLevel, int AddBlindBox, string ClassName, string FunName)
    {
        // The blind-box pair puts the box level ahead of the amount. Otherwise it follows the same
        // order as the other currency events.
        LogEvent("BlinkBox_PinJie_Totle_Get", boxLevel, AddBlindBox, ClassName, FunName);
    }

    public static void BlinkBox_PinJie_Totle_Use(string boxLevel, int AddBlindBox, string ClassName, string FunName)
    {
        LogEvent("BlinkBox_PinJie_Totle_Use", boxLevel, AddBlindBox, ClassName, FunName);
    }

    public static void HuoWenBi_Totle_Get(int AddCoin, string ClassName, string FunName)
    {
        LogEvent("HuoWenBi_Totle_Get", AddCoin, ClassName, FunName);
    }

    public static void HuoWenBi_Totle_Use(int AddCoin, string ClassName, string FunName)
    {
        LogEvent("HuoWenBi_Totle_Use", AddCoin, ClassName, FunName);
    }

    /// <summary>
    /// 获得愿力币总数
    /// </summary>
    /// <param name="SUM"></param>
    public static void YR_Total_Get(int SUM, string ClassName, string FunName)
    {
        // Gated on NeedRecFlurry, unlike the ungated Supercoin, FishCoin, BlinkBox and HuoWenBi
        // pairs above.
        if (NeedRecFlurry)
        {
            LogEvent("YR_Total_Get",
           SUM, ClassName, FunName);
        }
    }
    //消耗愿力币总数
    public static void YR_Total_USE(int SUM, string ClassName, string FunName)
    {
        if (NeedRecFlurry)
        {
            LogEvent("YR_Total_USE",
           SUM, ClassName, FunName);
        }
    }

    public static void PopupHaoPing(string way, string popupTarget, int state)
    {
        // The state is passed as an int, whereas the ad events below convert theirs to strings.
        LogEvent("PopupHaoPing", way, popupTarget, state);
    }

    public static void FlurryClickWathAD(ADWeiZhi way, int state, CountryLevel curLevel, int Canshu = 0)
    {
        // way, state and curLevel are each sent as their ToString text, in that order.
        LogEvent("ClickWathAD", way.ToString(), state.ToString(), curLevel.ToString());
    }
    public static void FlurryShowChaPing(int state, CountryLevel curLevel)
    {
        // The state and the country level are both sent as strings.
        LogEvent("ShowChaPing", state.ToString(), curLevel.ToString());
    }
    public static void FlurryShowBannerAd(CountryLevel curLevel)
    {
        LogEvent("FlurryShowBannerAd", curLevel.ToString());
    }

    public static void FlurryLoadGameTime(long totalTick)
    {
    }

    public static void FlurryFengMoSign(int days, JinxReward reward)
    {
    }

    public static void FlurryCdkey(string no, List<JinxReward> rewards)
    {
    }

    public static void FlurryGetRewardFromMail(DateTime time, Dictionary<string, int> rewards)
    {
    }

    public static void FlurryWatchAd(int step, string adPosition, bool ifAdCoin, bool ifNoAdPack = false)
    {
    }
    #endregion
}
