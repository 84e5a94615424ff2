/*
 * Review prompt window. ShowWindow records the open way, resets the jump flag, logs code 0 and
 * routes the back button to CloseWindow. A jump click logs code 1, sets the user's grade-jumped
 * flag and opens the review page. The next resume closes the window, which logs code 2 and
 * destroys it.
 */
using BrireRel;
using System;
using UnityEngine;
using UnityEngine.UI;

public class GoogleHaoPingWindow : MonoBehaviour
{ 
    private Action mOnCloseWindowCallback;
    protected bool mIsClickedJumpReview;
    private string mOpenWay;
    protected virtual string mTarget => "TapTap";

    #region 展示
    public void ShowWindow(string openWay, Action closeWindowCallback)
    {
        this.mOpenWay = openWay; 
        mIsClickedJumpReview = false;
        mOnCloseWindowCallback = closeWindowCallback;
        FlurryStatisticsGame.PopupHaoPing(openWay, mTarget, 0);
        AlneNorADManager.SetonClickAndBackBth(CloseWindow);
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 关闭页面
    /// </summary>
    protected void CloseWindow()
    {
        // The caller's callback runs before the object is destroyed.
        mOnCloseWindowCallback?.Invoke();
        FlurryStatisticsGame.PopupHaoPing(mOpenWay, mTarget, 2);
        GameObject.Destroy(gameObject);
    }

    /// <summary>
    /// 点击去好评按钮
    /// </summary>
    private void OnClickJumpPingJia()
    {
        mIsClickedJumpReview = true;
        JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserService().SetGradeIsJumped(true);
        FlurryStatisticsGame.PopupHaoPing(mOpenWay, mTarget, 1);
        JumpToPingJia();
    }

    protected virtual void JumpToPingJia()
    {
        ContactUsUtil.JumpToChannelReview(AppConstant.SunnyChannel);
    }

    /// <summary>
    /// Only a resume (pauseStatus false) after the jump click closes the window. Pauses, and any
    /// pause or resume before the click, are ignored.
    /// </summary>
    protected virtual void OnApplicationPause(bool pauseStatus)
    {
        if (!mIsClickedJumpReview)
        {
            return;
        }
        if (!pauseStatus)
        {
            CloseWindow();
        }
    }
}
#endregion
