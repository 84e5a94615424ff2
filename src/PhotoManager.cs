/*
 * Lets the game pick one image from the phone's gallery on Android and hands it back as a
 * Texture2D. OpenXiangChe asks for storage read permission only when it is not already granted.
 * PickImage calls the Java picker with a proxy callback, and that callback posts the path through
 * BrireRelThreadController before LoadTexture reads the file.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Android;

/// <summary>
/// 从手机相册选一张图：先要读存储权限，再经安卓层打开相册，选好后读成贴图；
/// 没权限、取消或读不到时回调 null
/// </summary>
public class PhotoManager
{
    private const string clazz = "com.zalrofen.jinx.photo.PhotoPicker";

    private static PhotoManager _shareInstance;
    public static PhotoManager shareInstance
    {
        get
        {
            if (_shareInstance == null)
            {
                _shareInstance = new PhotoManager();
            }
            return _shareInstance;
        }
    }

    public void OpenXiangChe(Action<Texture2D> onPicked)
    {
        if (Permission.HasUserAuthorizedPermission(Permission.ExternalStorageRead))
        {
            PickImage(onPicked);
            return;
        }
        PermissionCallbacks callbacks = new PermissionCallbacks();
        callbacks.PermissionGranted += permission => PickImage(onPicked);
        // Both denial paths report null, so callers handle one failure value for denial, cancel
        // and unreadable files alike.
        callbacks.PermissionDenied += permission => onPicked?.Invoke(null);
        callbacks.PermissionDeniedAndDontAskAgain += permission => onPicked?.Invoke(null);
        Permission.RequestUserPermission(Permission.ExternalStorageRead, callbacks);
    }

    private void PickImage(Action<Texture2D> onPicked)
    {
        using (AndroidJavaClass picker = new AndroidJavaClass(clazz))
        {
            picker.CallStatic("pickImage", new PickImageCallback(path => onPicked?.Invoke(LoadTexture(path))));
        }
    }

    private static Texture2D LoadTexture(string path)
    {
        if (string.IsNullOrEmpty(path) || !File.Exists(path))
        {
            return null;
        }
        // LoadImage replaces the 2x2 size with the decoded image's size and returns false on bytes
        // it cannot decode, which yields null.
        Texture2D tex2D = new Texture2D(2, 2);
        return tex2D.LoadImage(File.ReadAllBytes(path)) ? tex2D : null;
    }

    // 安卓层选完图后回调图片路径（取消为空），转回主线程
    private class PickImageCallback : AndroidJavaProxy
    {
        private readonly Action<string> onResult;

        public PickImageCallback(Action<string> onResult) : base("com.zalrofen.jinx.photo.PickImageCallback")
        {
            this.onResult = onResult;
        }

        public void onPicked(string path)
        {
            BrireRelThreadController.PostTask(() => onResult(path));
        }
    }
}
