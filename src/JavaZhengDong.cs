/*
 * Returns at once on every platform except Android. On Android it calls the system vibrator
 * through JNI, using the current activity, and each Java proxy is disposed when its using block
 * ends.
 */
using UnityEngine;

/// <summary>
/// 安卓震动：经系统的 Vibrator 按强度震动不同时长
/// </summary>
public static class JavaZhengDong
{
    public static void ZhengDong(ZhengDongType type)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        // High lasts 80 ms and Middle 40 ms; any other type lasts 20 ms.
        long milliseconds = type == ZhengDongType.High ? 80 : type == ZhengDongType.Middle ? 40 : 20;
        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
        using (AndroidJavaObject vibrator = activity.Call<AndroidJavaObject>("getSystemService", "vibrator"))
        {
            vibrator.Call("vibrate", milliseconds);
        }
    }
}
