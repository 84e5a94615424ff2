/*
 * Asks the platform sign-in singleton to authenticate and, on success, builds a third-party id and
 * login type for the caller. Log prints only while isDebug is set.
 */
using System;
using BrireRel;
using BrireRel.GameCenter;
using UnityEngine;
using Random = UnityEngine.Random;

public class JinxBindThirdController : MonoBehaviour
{
    /// <summary>
    /// False by default, so Log prints nothing until some code sets it.
    /// </summary>
    public static bool isDebug = false;

    // 绑定平台账号（iOS Game Center，安卓 Google Play 游戏）：登录平台，把平台账号 id 和登录方式交给 onSuccess；没有登录就提示
    public static void BindThird(Action<string, string> onSuccess)
    {
        MonoSingleton<SGGameCenter>.ShareSingleTon.Authenticate((success, platformId) =>
        {
            if (!success)
            {
                Log("no platform account signed in");
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("平台账号未登录");
                // onSuccess is not called on failure.
                return;
            }
            bool isIOS = Application.platform == RuntimePlatform.IPhonePlayer;
            // Any platform other than iPhone, including the editor, takes the gg branch; the same
            // test picks the login type string.
            PlatformName platformName = isIOS ? PlatformName.gc : PlatformName.gg;
            string thirdId = JinxUser.ReThridId(platformId, AppConstant.GetThirdChannelNameByPlatformName(platformName));
            Log(thirdId);
            onSuccess?.Invoke(thirdId, isIOS ? "gamecenter" : "ggplay");
        });
    }

    public static void Log(object msg)
    {
        // Null messages are dropped even in debug mode.
        if (msg == null || !isDebug)
        {
            return;
        }
        Debug.Log("== disanfang.Bind==" + msg);
    }
}
