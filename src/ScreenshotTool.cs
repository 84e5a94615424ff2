/*
 * Takes a screenshot, either by reading the current frame or by loading an image file, into an
 * RGB24 texture and passes it with a close callback to whoever subscribes to AutoPopupShareWindow.
 * Two static flags set by outside callers decide whether capture is allowed, and
 * InGameScreenshotTool also checks the player's state. Awake stores the latest instance and
 * registers it with ScreenshotListener. While the app is out of focus, and for 0.5 real-time
 * seconds after it returns, file-based capture is blocked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class InGameScreenshotTool : ScreenshotTool
{
    private Player curPlayer => Player.sharedPlayer();
    
    protected override bool CanScreenshot()
    {
        if (!base.CanScreenshot()) return false;
        if (curPlayer == null) return false;
        // The result screen returns true here, before the checks below that could otherwise block
        // it.
        if (curPlayer.isInResult) return true;
        if (!curPlayer.isStarted || !curPlayer.isControl || curPlayer.rebirthManager.isRebirthing || curPlayer.fallDie || curPlayer.crashDie || curPlayer.feverModeManager.isInoutCmeraAnimation || curPlayer.feverModeManager.isPlayInCameraAnimation || curPlayer.isInPreGameToolPage)
        {
            return false;
        }
        return true;
    }
}

public class ScreenshotTool : MonoBehaviour
{
    public static ScreenshotTool instance;
    
    /// <summary>
    /// Arguments are the image path (empty for frame captures), the texture, the save-button flag
    /// and the close callback.
    /// </summary>
    public static event Action<string, Texture2D, bool, Action> AutoPopupShareWindow;
    public static event Action ShowPermissionDeniedWindow;
    public static event Action OnTackScreentshotCallback;

    private void Awake()
    {
        instance = this;
        ScreenshotListener.RegistScreenshotTool(this);
    }

    private static bool canAutoPopupShareWindow;
    
    // true表示截屏后需要展示，但是一定要在canAutoPopupShareWindow为true的时候，才会展示截屏分享窗口
    public static void SetCanAutoPopupShareWindow(bool can)
    {
        canAutoPopupShareWindow = can;
    }

    /// <summary>
    /// When true, every capture is refused through the base CanScreenshot.
    /// </summary>
    private static bool isInGuideFreeze;
    public static void SetIsInGuideFreeze(bool isInGuide)
    {
        isInGuideFreeze = isInGuide;
    }

    /// <summary>
    /// Both static flags must allow capture; the override calls this first, so these flags always
    /// apply.
    /// </summary>
    protected virtual bool CanScreenshot()
    {
        return canAutoPopupShareWindow && !isInGuideFreeze;
    }

    /// <summary>
    /// 截屏
    /// </summary>
    /// <param name="needShowSaveBtn"></param>
    /// <param name="onScreenshot">截图时做的事情</param>
    /// <param name="onFinish">截图完成后做的事情</param>
    /// <param name="onShowShareWindow">分享窗口弹出来时候做的事情</param>
    /// <param name="onCloseShareWindow">分享窗口关闭时做的事情</param>
    public void StartCaptureScreenshot(bool needShowSaveBtn, Action onScreenshot = null, Action onFinish = null, Action onShowShareWindow = null, Action onCloseShareWindow = null)
    {
        if (CanScreenshot())
        {
            onScreenshot?.Invoke();
            StartCoroutine(CaptureScreenshot(needShowSaveBtn, onFinish, onShowShareWindow, onCloseShareWindow));
        }
    }

    private IEnumerator CaptureScreenshot(bool needShowSaveBtn, Action onFinish, Action onShowShareWindow, Action onCloseShareWindow)
    {
        // Screen size is rounded to whole pixels, for example 1079.6 becomes 1080.
        int width = Mathf.RoundToInt(NGUITools.screenSize.x);
        int height = Mathf.RoundToInt(NGUITools.screenSize.y);
        Texture2D texture2D = new Texture2D(width, height, TextureFormat.RGB24, false);

        // ReadPixels must wait until rendering of the frame has finished, or it would read an
        // unfinished frame buffer.
        yield return new WaitForEndOfFrame();

        texture2D.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        texture2D.Apply();
        // An empty path marks a texture captured in memory rather than loaded from a file.
        StartCaptureScreenshot("", texture2D, needShowSaveBtn, onShowShareWindow, onCloseShareWindow);
        onFinish?.Invoke();
    }
    
    /// <summary>
    /// 截屏
    /// </summary>
    /// <param name="needShowSaveBtn"></param>
    /// <param name="onScreenshot">截图时做的事情</param>
    /// <param name="onFinish">截图完成后做的事情</param>
    /// <param name="onShowShareWindow">分享窗口弹出来时候做的事情</param>
    /// <param name="onCloseShareWindow">分享窗口关闭时做的事情</param>
    public void StartCaptureScreenshot(int width, int height, string bmpPath, bool needShowSaveBtn, Action onScreenshot = null, Action onFinish = null, Action onShowShareWindow = null, Action onCloseShareWindow = null)
    {
        // Set while focus is lost and cleared 0.5 s after focus returns, so captures in that
        // window are ignored.
        if (mNeedStopListener)
        {
            return;
        }
        
        if (CanScreenshot())
        {
            onScreenshot?.Invoke();
            // If the file is missing or LoadImage fails, nothing is shown and onFinish is not
            // called; LoadImage resizes the texture to the image, so width and height are only
            // initial values.
            if (FileSystem.Exists(bmpPath))
            {
                FileSystem.ReadAllBytesAsync(bmpPath, (bmpData) =>
                {
                    Texture2D texture2D = new Texture2D(width, height, TextureFormat.RGB24, false);
                    bool suc = texture2D.LoadImage(bmpData);
                    if (suc)
                    {
                        StartCaptureScreenshot(bmpPath, texture2D, needShowSaveBtn, onShowShareWindow, onCloseShareWindow);
                        onFinish?.Invoke();
                    }
                });
            }
        }
    }

    private void StartCaptureScreenshot(string imagePath, Texture2D texture2D, bool needShowSaveBtn, Action onShowShareWindow, Action onCloseShareWindow)
    {
        // Order is fixed: caller's show callback, then subscribers of the share event, then the
        // taken-screenshot listeners.
        onShowShareWindow?.Invoke();
        AutoPopupShareWindow?.Invoke(imagePath, texture2D, needShowSaveBtn, onCloseShareWindow);
        OnTackScreentshotCallback?.Invoke();
    }

    public void OnPermissionDenied()
    {
        // The stored flag is set to false before the window is shown, so the denied window appears
        // only while the stored value is still true.
        if (JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().GetScreenshotCanAskPermission())
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().SetScreenshotCanAskPermission(false);
            OnTackScreentshotCallback?.Invoke();
            ShowPermissionDeniedWindow?.Invoke();
        }
    }
    
    private bool mNeedStopListener = false;
    private void OnApplicationFocus(bool hasFocus)
    {
        if (!hasFocus)
        {
            mNeedStopListener = true;
        }
        else
        {
            // Stopping by name and restarting means each new focus gain restarts the 0.5 s delay
            // instead of running two timers.
            string strFunName = "DelayStartListener";
            StopCoroutine(strFunName);
            StartCoroutine(strFunName);
        }
    }
    
    IEnumerator DelayStartListener()
    {
        // Real-time wait, so a changed timeScale does not stretch the delay.
        yield return new WaitForSecondsRealtime(0.5f);
        mNeedStopListener = false;
    }
}
