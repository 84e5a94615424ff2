/*
 * Looks up the player's country on each CheckLocation call and keeps it in a static field;
 * CountryLevel then maps that country to a tier.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// 按 IP 查玩家所在国家（UserLocationUtil），分档：主要市场（服务器单独统计的那些国家）为 A，其他国家为 B，还没查到为 Unknown
/// </summary>
public class UserLocation : MonoBehaviour
{
    private static readonly string[] mainMarkets = { "US", "JP", "KR", "GB", "DE", "FR", "PT", "ES", "SA" };

    private static UserLocation instance;
    private static string country = "";

    public static CountryLevel CountryLevel
    {
        get
        {
            if (string.IsNullOrEmpty(country))
            {
                return CountryLevel.Unknown;
            }
            // Uses an exact match against the list: "JP" gives A, "CA" gives B, and lowercase "jp"
            // also gives B.
            return System.Array.IndexOf(mainMarkets, country) >= 0 ? CountryLevel.A : CountryLevel.B;
        }
    }

    public static void CheckLocation()
    {
        if (instance == null)
        {
            GameObject gobj = new GameObject("UserLocation");
            DontDestroyOnLoad(gobj);
            instance = gobj.AddComponent<UserLocation>();
        }
        // Stops any earlier lookup so that only the latest request can set the country.
        instance.StopAllCoroutines();
        instance.StartCoroutine(UserLocationUtil.GetUserIP(OnLocated, msg => Debug.Log("UserLocation===" + msg)));
    }

    private static void OnLocated(JObject info)
    {
        // A reply without "country" keeps the earlier value, so the tier can stay Unknown.
        if (info["country"] != null)
        {
            country = info["country"].ToString();
        }
    }
}
