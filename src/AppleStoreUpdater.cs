using UnityEngine;

/// <summary>
/// iOS 更新新版本：打开 App Store 上本应用的页面
/// </summary>
public static class AppleStoreUpdater
{
    public static void UpdateGameAndFailToWebInAppStore()
    {
        Application.OpenURL(AppConstant.GetReviewUrl(AppConstant.SunnyChannel));
    }
}
