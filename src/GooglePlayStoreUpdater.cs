using UnityEngine;

/// <summary>
/// 安卓更新新版本：打开 Google Play 上本应用的页面（没有应用内更新插件，直接转到商店网页）
/// </summary>
public static class GooglePlayStoreUpdater
{
    public static void UpdateGameAndFailToWebInGooglePlayStore()
    {
        Application.OpenURL(AppConstant.GetReviewUrl(SunnyChannel.Google));
    }
}
