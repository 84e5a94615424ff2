/*
 * Saves PNG bytes to the device album: it checks or requests write-storage permission, then calls
 * a static Java method and reports the outcome through the callback with an AppConstant code.
 */
using System;
using UnityEngine;
using UnityEngine.Android;

/// <summary>
/// 把图片存进手机相册：先要写存储权限，再经安卓层写入系统相册
/// 回调 errCode：0 成功，-999 没有权限，-1 保存失败
/// </summary>
public static class SaveImageToPhotoAlbum
{
    private const string clazz = "com.zalrofen.jinx.photo.PhotoAlbum";

    public static void SaveToPhotoAlbum(string picName, byte[] pngData, Action<int, string> callback)
    {
        // Permission already granted: saves at once with no dialog.
        if (Permission.HasUserAuthorizedPermission(Permission.ExternalStorageWrite))
        {
            Save(picName, pngData, callback);
            return;
        }
        PermissionCallbacks callbacks = new PermissionCallbacks();
        callbacks.PermissionGranted += permission => Save(picName, pngData, callback);
        // A single denial and a permanent denial report the same code, so callers cannot tell them
        // apart.
        callbacks.PermissionDenied += permission => callback?.Invoke(AppConstant.SAVE_IMAGE_FAILED_PERSISSIONDENIED, "permission denied");
        callbacks.PermissionDeniedAndDontAskAgain += permission => callback?.Invoke(AppConstant.SAVE_IMAGE_FAILED_PERSISSIONDENIED, "permission denied");
        Permission.RequestUserPermission(Permission.ExternalStorageWrite, callbacks);
    }

    private static void Save(string picName, byte[] pngData, Action<int, string> callback)
    {
        bool saved;
        // The using block releases the Java class reference once the call returns.
        using (AndroidJavaClass album = new AndroidJavaClass(clazz))
        {
            // Success is decided only by the Java side's boolean result.
            saved = album.CallStatic<bool>("saveImage", picName, pngData);
        }
        if (saved)
        {
            callback?.Invoke(AppConstant.SAVE_IMAGE_SUCCESS, "");
        }
        else
        {
            callback?.Invoke(AppConstant.SAVE_IMAGE_FAILED_ERROR, "save failed");
        }
    }
}
