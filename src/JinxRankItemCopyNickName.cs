/*
 * Shows a copy button on a rank row once press time has built up past a threshold, and copies the
 * stored value to the system clipboard. A static field tracks the row whose button is visible, so
 * showing a new button closes the previous one.
 */
using UnityEngine;

public class JinxRankItemCopyNickName : MonoBehaviour
{
    /// <summary>
    /// 临时记录最后点击展示copy框的排行item，以便关闭上一次展示的copy框
    /// </summary>
    private static JinxRankItemCopyNickName mLastShowCopyItem;

    [SerializeField] private GameObject gobjCopyBtn; //点击copy的按钮
    [SerializeField] private float ShowCopyBtnTime; //设置多久时间长按显示copy按钮
    private float mTempClickTime;
    private string mTempCopyValue; //需要copy的值
    private bool mIsShowing; //是否当前正在展示copy按钮

    private void Awake()
    {
        CloseBtn();
    }

    /// <summary>
    /// time adds up across calls: with a threshold of 1 and 0.3 per call, the button appears on the
    /// fourth call. While the button is shown, calls are ignored.
    /// </summary>
    public void OnChangAnNickName(float time, string copyValue)
    {
        if (mIsShowing)
        {
            return;
        }
        mTempCopyValue = copyValue;
        mTempClickTime += time;
        Debug.Log("mTempClickTime===" + mTempClickTime);
        if (mTempClickTime >= ShowCopyBtnTime)
        {
            if (mLastShowCopyItem != null)
            {
                mLastShowCopyItem.CloseBtn();
            }
            mLastShowCopyItem = this;
            ShowBtn(true);
        }
    }

    private void CloseBtn()
    {
        mTempClickTime = 0;
        ShowBtn(false);
    }

    private void ShowBtn(bool show)
    {
        mIsShowing = show;
        gobjCopyBtn.SetActive(show);
    }

    private void ClickCopyBtn()
    {
        GUIUtility.systemCopyBuffer = mTempCopyValue;
    }

    /// <summary>
    /// Only the row that owns the visible button closes it and clears the static reference.
    /// </summary>
    public void CheckNeedCloseCopyBtnOnRefreshBarItem()
    {
        //刷新时销毁自己时，关闭自己创建的copy按钮
        if (mIsShowing && Equals(mLastShowCopyItem))
        {
            CloseBtn();
            mLastShowCopyItem = null;
        }
    }
}
