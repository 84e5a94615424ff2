/*
 * Reads the hash code of the Android app's first signing certificate through JNI, once, and stores
 * it together with its MD5 digest. A static property hands it out, recomputing the digest on each
 * read and throwing if it no longer matches the stored one. Init runs lazily on the first property
 * read or from the constructor, guarded by a static flag.
 */
using Core.Kernel.Cipher;
using System;
using UnityEngine;

public class ShiBuShiWoDe
{
    public static readonly bool showDebug = false;
    private static bool hasInit = false;

    private static string BaoQianMingID = null;
    private static string MD5BaoQianMingID = "";

    public ShiBuShiWoDe() { Init(); }

    public static void Log(object _message, UnityEngine.Object _context = null)
    {
        if (showDebug)
        {
            Debug.LogFormat(_context, "<color=yellow>{0}</color>", _message);
        }
    }

    public static void LogWarning(object _message, UnityEngine.Object _context = null)
    {
        if (showDebug)
        {
            Debug.LogErrorFormat(_context, "<color=red>{0}</color>", _message);
        }
    }

    /// <summary>
    /// 防止被二次签名重打包，校验失败时抛出异常
    /// </summary>
    public static string BaoQianMing
    {
        get
        {
            if (!hasInit)
            {
                Init();
            }
            // The MD5 saved by the setter is compared with a fresh MD5 of the stored ID, so a
            // change to the ID field after it was set makes every later read throw.
            if (MD5BaoQianMingID != MD5Ex.encrypt(BaoQianMingID))
            {
                throw new Exception("== 包体被搞了 ==");
            }
            return BaoQianMingID;
        }
        protected set
        {
            BaoQianMingID = value;
            MD5BaoQianMingID = MD5Ex.encrypt(value);
        }
    }

    private static void Init()
    {
        if (hasInit) return;
        // The flag is set before the JNI calls, so if any of them throws, Init is not retried on
        // later reads.
        hasInit = true;

        AndroidJavaObject curActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject packageManager = curActivity.Call<AndroidJavaObject>("getPackageManager");
        string packageName = curActivity.Call<string>("getPackageName");
        int signatures = packageManager.GetStatic<int>("GET_SIGNATURES");
        var signaturesArray = packageManager.Call<AndroidJavaObject>("getPackageInfo", packageName, signatures).Get<AndroidJavaObject[]>("signatures");
        int testCode;
        if (signaturesArray != null && signaturesArray.Length > 0)
        {
            testCode = signaturesArray[0].Call<int>("hashCode");
            // Only this branch calls the setter; with no signatures the ID stays null and the
            // digest keeps its initial value.
            BaoQianMing = testCode.ToString();
        }
        else
        {
            testCode = -1;
        }
        Log("防止被二次签名重打包，签名组GET_SIGNATURES：" + signatures + " 哈希值:" + testCode);
    }
}
