/*
 * A static bridge to an Android Java class that changes the app's launcher icon. Each call opens
 * the Java class, calls one static method on it and disposes the handle. ChangeLaunch passes a
 * proxy whose onResult is called from Java; it forwards the result code and message to the C#
 * callback on the main thread through BrireRelThreadController.
 */
using System;
using UnityEngine;

/// <summary>
/// 切换应用图标（安卓：切换启用的启动 Activity 别名），经安卓层的 ChangeLaunchTool 完成
/// errCode：0 成功，-1 已是当前图标，-2 系统不允许，其他未知错误
/// </summary>
public static class ChangeLaunchTool
{
    private const string clazz = "com.zalrofen.jinx.launch.ChangeLaunchTool";

    public static bool CanChangeLaunch()
    {
        // On every other platform this returns false without touching Java. Only this method
        // checks the platform.
        if (Application.platform != RuntimePlatform.Android)
        {
            return false;
        }
        using (AndroidJavaClass tool = new AndroidJavaClass(clazz))
        {
            return tool.CallStatic<bool>("canChangeLaunch");
        }
    }

    // 当前启用的图标（安卓层的枚举，toString 即 AppIconType 的名字）
    public static AndroidJavaObject GetCurLaunchType()
    {
        using (AndroidJavaClass tool = new AndroidJavaClass(clazz))
        {
            return tool.CallStatic<AndroidJavaObject>("getCurLaunchType");
        }
    }

    public static void ChangeLaunch(string launchType, Action<int, string> callback)
    {
        using (AndroidJavaClass tool = new AndroidJavaClass(clazz))
        {
            tool.CallStatic("changeLaunch", launchType, new ChangeLaunchCallback(callback));
        }
    }

    // 安卓层切换完成后回调（在安卓线程上），转回主线程
    private class ChangeLaunchCallback : AndroidJavaProxy
    {
        private readonly Action<int, string> callback;

        public ChangeLaunchCallback(Action<int, string> callback) : base("com.zalrofen.jinx.launch.ChangeLaunchCallback")
        {
            this.callback = callback;
        }

        public void onResult(int errCode, string errMsg)
        {
            BrireRelThreadController.PostTask(() => callback?.Invoke(errCode, errMsg));
        }
    }
}
