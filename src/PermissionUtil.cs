/*
 * Wraps Unity's Android permission API so each check ends in a bool callback. A permission that is
 * already granted reports true at once. One that was asked for before reports false without
 * prompting. Otherwise the system dialog is shown, and its outcome is recorded in local game data
 * and handed back through BrireRelThreadController.PostTask. The storage helpers read the device
 * SDK level through JNI and pick the media-images permission from API 33 up, or the legacy
 * external-storage permission below it. OpenPermissionSetting opens this app's page in system
 * settings.
 */
using System;
using UnityEngine;
using UnityEngine.Android;
using BrireRel;
using DG.Tweening;

public static class PermissionUtil
{
    /// <summary>
    /// 读取媒体图片权限
    /// Build.VERSION.SDK_INT >= Build.VERSION_CODES.TIRAMISU
    /// </summary>
    public static string READ_MEDIA_IMAGES = "android.permission.READ_MEDIA_IMAGES";
    /// <summary>
    /// 读取媒体视频权限
    /// Build.VERSION.SDK_INT >= Build.VERSION_CODES.TIRAMISU
    /// </summary>
    public static string READ_MEDIA_VIDEO = "android.permission.READ_MEDIA_VIDEO";
    /// <summary>
    /// 读取媒体音频权限
    /// Build.VERSION.SDK_INT >= Build.VERSION_CODES.TIRAMISU
    /// </summary>
    public static string READ_MEDIA_AUDIO = "android.permission.READ_MEDIA_AUDIO";

    /// <summary>
    /// The result comes synchronously when the permission is granted or was asked before, and later
    /// otherwise. Any dialog outcome sets the requested flag, so the system dialog is shown at most
    /// once per permission through this method. After that, a permission that is not granted
    /// reports false until the user grants it elsewhere. finishCheck may be null.
    /// </summary>
    public static void CheckPermission(string permissionName, Action<bool> finishCheck)
    {
        if (Permission.HasUserAuthorizedPermission(permissionName))
        {
            Debug.Log($"{permissionName}===HasUserAuthorizedPermission");
            finishCheck?.Invoke(true);
        }
        else
        {
            // Reached only when the permission is not granted now. A recorded earlier request
            // returns false here without asking again.
            if (JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().GetPermissionRequested(permissionName))
            {
                finishCheck?.Invoke(false);
                return;
            }
            PermissionCallbacks myCallBack = new PermissionCallbacks();
            // Each handler defers its work through PostTask rather than running it inside the
            // permission callback. Only then does it write the flag and call finishCheck.
            myCallBack.PermissionGranted += (x) => BrireRelThreadController.PostTask(() => {
                JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().SetPermissionRequested(permissionName);
                Debug.Log($"{x}===PermissionGranted");
                finishCheck?.Invoke(true);
            });
            myCallBack.PermissionDenied += (x) => BrireRelThreadController.PostTask(() => {
                JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().SetPermissionRequested(permissionName);
                Debug.Log($"{x}===PermissionDenied");
                finishCheck?.Invoke(false);
            });
            // A "don't ask again" answer is treated like a plain denial: it is recorded and
            // reported as false.
            myCallBack.PermissionDeniedAndDontAskAgain += (x) => BrireRelThreadController.PostTask(() => {
                JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().SetPermissionRequested(permissionName);
                Debug.Log($"{x}===PermissionDeniedAndDontAskAgain");
                finishCheck?.Invoke(false);
            });

            Debug.Log($"{permissionName}===RequestUserPermission");
            // Returns before the user answers; the result arrives later through one of the three
            // handlers above.
            Permission.RequestUserPermission(permissionName, myCallBack);
        }

    }

    /// <summary>
    /// API level 33 is Android 13 (TIRAMISU). Below it the legacy external-storage write permission
    /// is checked. From 33 on, READ_MEDIA_IMAGES is checked instead, so SDK_INT 34 goes to
    /// READ_MEDIA_IMAGES.
    /// </summary>
    public static void CheckExternalStorageWritePermission(Action<bool> finishCheck)
    {
        AndroidJavaClass version = new AndroidJavaClass("android.os.Build$VERSION");
        int version_SDK_INT = version.GetStatic<int>("SDK_INT");
        if (version_SDK_INT < 33)
        {
            CheckPermission(Permission.ExternalStorageWrite, finishCheck);
        }
        else
        {
            CheckPermission(READ_MEDIA_IMAGES, finishCheck);
        }
    }

    /// <summary>
    /// Uses the same version split as the write check, with the external-storage read permission
    /// below API 33. On newer devices both helpers ask for READ_MEDIA_IMAGES and so share one
    /// requested flag.
    /// </summary>
    public static void CheckExternalStorageReadPermission(Action<bool> finishCheck)
    {
        AndroidJavaClass version = new AndroidJavaClass("android.os.Build$VERSION");
        int version_SDK_INT = version.GetStatic<int>("SDK_INT");
        if (version_SDK_INT < 33)
        {
            CheckPermission(Permission.ExternalStorageRead, finishCheck);
        }
        else
        {
            CheckPermission(READ_MEDIA_IMAGES, finishCheck);
        }
    }

    public static void CheckCameraPermission(Action<bool> finishCheck)
    {
        CheckPermission(Permission.Camera, finishCheck);
    }

    /// <summary>
    /// Builds an ACTION_APPLICATION_DETAILS_SETTINGS intent whose data is a "package:" URI for the
    /// running activity's package. It starts the intent from the current Unity activity, and
    /// neither waits nor reports back.
    /// </summary>
    public static void OpenPermissionSetting()
    {
        AndroidJavaObject currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        // 创建一个Intent对象，并设置目标地址为应用设置界面
        AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent");
        AndroidJavaClass Class = new AndroidJavaClass("android.provider.Settings");
        intent.Call<AndroidJavaObject>("setAction", Class.GetStatic<string>("ACTION_APPLICATION_DETAILS_SETTINGS"));
        // 设置Intent的包名
        AndroidJavaObject uri = new AndroidJavaClass("android.net.Uri").CallStatic<AndroidJavaObject>("parse", "package:" + currentActivity.Call<string>("getPackageName"));
        intent.Call<AndroidJavaObject>("setData", uri);
        // 启动设置界面
        currentActivity.Call("startActivity", intent);
    }
}
