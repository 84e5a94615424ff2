/*
 * Connects a Java-side screenshot detector to the game's share flow. InitScreenshotTool hands the
 * current Android activity and a callback proxy to the native manager, once. When a screenshot is
 * taken, the callback forwards its size and file path to the last tool passed to
 * RegistScreenshotTool.
 */
using UnityEngine;

#region ScreenshotTool

public static class ScreenshotListener
{
    static ScreenshotTool mTool;
    static bool isHasScreenShotListener;

    public static void InitScreenshotTool()
    {
        if (!isHasScreenShotListener)
        {
            // The flag is set before the Java calls, so a second call does nothing even if the
            // first one threw.
            isHasScreenShotListener = true;
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                AndroidJavaClass screenshotManager = new AndroidJavaClass("com.brirerel.manager.ScreenshotManager");
                screenshotManager.CallStatic("initScreenshotManager", jo, new ScreenshotCallBack());
            }
        }
    }

    /// <summary>
    /// 只注册最新一个分享用到的截屏
    /// </summary>
    public static void RegistScreenshotTool(ScreenshotTool tool)
    {
        mTool = tool;
    }

    private class ScreenshotCallBack : AndroidJavaProxy
    {
        public ScreenshotCallBack() : base("com.brirerel.handler.ScreenshotCallBack")
        {

        }

        public void screenshotTaken(int width, int height, string bmpPath)
        {
            // This is called from the Java side, so the work is queued with
            // BrireRelThreadController.PostTask; with no registered tool, the screenshot is
            // ignored.
            BrireRelThreadController.PostTask(
                () =>
                {
                    if (mTool != null)
                    {
                        JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().SetLastSeeShareWindowDate();
                        ScreenshotAndShareBtn.SetHaveRedPoint(false);
                        mTool.StartCaptureScreenshot(width, height, bmpPath, false);
                    }
                });
        }

        public void onPermissionDenied(AndroidJavaObject handler)
        {
            BrireRelThreadController.PostTask(
                () =>
                {
                    // Re-checks storage write permission and, when it is granted, sends message 0
                    // to the Java handler passed in.
                    PermissionUtil.CheckExternalStorageWritePermission((authorized) =>
                    {
                        if (authorized)
                        {
                            handler.Call<bool>("sendEmptyMessage", new object[] { 0 });
                        }
                    });
                }
            );
        }
    }
}

#endregion
