/*
 * Shows a screenshot-and-share button only once the default character reaches level 10, plus a red
 * point marking that at least one day has passed since the share window was last seen. Clicking
 * records that date, clears the red point on every live instance through the static event, and
 * starts a ScreenshotTool capture, passing callbacks that hide and re-show the button along with
 * the show/close callbacks registered by SetShareBtnCallback. Awake sets the initial red point and
 * unlock state and subscribes to the static event; OnDestroy removes both that and any level-up
 * subscription.
 */
using System;
using DG.Tweening;
using Newtonsoft.Json;
using BrireRel;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ScreenshotAndShareBtn : MonoBehaviour
{
    /// <summary>
    /// Compared with &gt;=, so a character at level 9 keeps the button hidden and level 10 shows
    /// it.
    /// </summary>
    private const int unlockLevel = 10;

    [SerializeField]
    private GameObject gobjBtn;
    [SerializeField]
    private GameObject redPoint;
    
    [SerializeField]
    private DaoJishiToolNoLabel daoJiShi;
    
    private Action mOnShowShareWindowCallback;
    private Action mOnCloseShareWindowCallback;
    
    private bool canUseScreenshotBtn = true;

    /// <summary>
    /// Static, so SetHaveRedPoint reaches every instance currently subscribed, not only the one
    /// that triggered it.
    /// </summary>
    public static event Action<bool> mSetHaveRedPointCallback;
    
    /// <summary>
    /// 设置是否有红点
    /// </summary>
    public static void SetHaveRedPoint(bool have)
    {
        mSetHaveRedPointCallback?.Invoke(have);
    }
    
    private void Awake()
    {
        RefreshRedPoint();
        CheckUnlock();
        // Subscribed after RefreshRedPoint, so the first state comes from the stored dates and
        // later changes come from SetHaveRedPoint.
        mSetHaveRedPointCallback += ShowRedPoint;
    }

    private void OnDestroy()
    {
        mSetHaveRedPointCallback -= ShowRedPoint;
        // Removing a handler that was never added does nothing in C#, so this also runs cleanly
        // when the button was already unlocked in Awake.
        JinxRoleServiceImpl.onUpgradeLevel -= OnLevelUp;
    }

    public void SetCanUseBtn(bool canUse)
    {
        canUseScreenshotBtn = canUse;
    }

    public void SetShareBtnCallback(Action onShowShareWindowCallback, Action onCloseShareWindowCallback)
    {
        mOnShowShareWindowCallback = onShowShareWindowCallback;
        mOnCloseShareWindowCallback = onCloseShareWindowCallback;
    }
    
    private void OnShowShareWindow()
    {
        mOnShowShareWindowCallback?.Invoke();
    }

    private void OnCloseShareWindow()
    {
        mOnCloseShareWindowCallback?.Invoke();
    }
    
    #region btnClick

    /// <summary>
    /// 点击截屏分享
    /// </summary>
    void OnClickScreenshotAndShare()
    {
        // After SetCanUseBtn(false), clicks return here without recording anything or capturing.
        if (!canUseScreenshotBtn) 
            return;

        if (ScreenshotTool.instance != null)
        {
            // The Enable_CAber_HIDE notification is posted only while the active scene is named
            // SC_Game.
            if (SceneManager.GetActiveScene().name == "SC_Game")
            {
                NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.Enable_CAber_HIDE);
            }
            // The date is stored before the red point is cleared, so the next RefreshRedPoint
            // measures its one-day wait from this click.
            JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().SetLastSeeShareWindowDate();
            SetHaveRedPoint(false);
            
            // 截图
            ScreenshotTool.instance.StartCaptureScreenshot(true, ()=>
            {
                ShowBtn(false);
            }, ()=>
            {
                ShowBtn(true);
            }, OnShowShareWindow, OnCloseShareWindow);
        }
        else
        {
            Debug.LogError("截屏工具没有被激活");
        }
    }    
    #endregion

    private void SetDaoJiShi()
    {
        if (daoJiShi != null)
        {
            daoJiShi.enabled = true;
            daoJiShi.StartRefreshDaoJiShi(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetNextDate(), RefreshRedPoint);
            daoJiShi.gameObject.SetActiveEx(true);
        }
    }
    
    /// <summary>
    /// 刷新红点
    /// </summary>
    private void RefreshRedPoint()
    {
        string lastSeeShareWindowDateMs = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetLastSeeShareWindowDate();
        // The stored string goes through FaLaoHuHang.JieFaLaoChang and is used as DateTime ticks;
        // the red point returns one full day later, not at midnight, e.g. seen at 10:00 on day 1,
        // shown again from 10:00 on day 2 by server time.
        long lastSeeShareWindowDateTicks = FaLaoHuHang.JieFaLaoChang(lastSeeShareWindowDateMs);
        DateTime lastSeeShareWindowDate = new DateTime(lastSeeShareWindowDateTicks);
        long nextSeeShareWindowDateTicks = lastSeeShareWindowDate.AddDays(1).Ticks;
        
        string nowDateMs = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime();
        long nowDateTicks = FaLaoHuHang.JieFaLaoChang(nowDateMs);
        ShowRedPoint(nowDateTicks >= nextSeeShareWindowDateTicks);
    }

    private void ShowRedPoint(bool show)
    {
        redPoint.SetActiveEx(show);
    }
    
    /// <summary>
    /// 检测解锁
    /// </summary>
    private void CheckUnlock()
    {
        // Checked once here; if still locked, the button waits for the level-up event instead of
        // polling.
        bool isUnlock = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().level >= unlockLevel;
        ShowBtn(isUnlock);
        if (!isUnlock)
        {
            JinxRoleServiceImpl.onUpgradeLevel += OnLevelUp;
        }
    }

    private void OnLevelUp(int level)
    {
        // Unsubscribes on the first level event at or above 10, so the button stays shown and
        // later level-ups are ignored.
        bool isUnlock = level >= unlockLevel;
        ShowBtn(isUnlock);
        if (isUnlock)
        {
            JinxRoleServiceImpl.onUpgradeLevel -= OnLevelUp;
        }
    }
    
    private void ShowBtn(bool show)
    {
        gobjBtn.SetActiveEx(show);
    }
}
