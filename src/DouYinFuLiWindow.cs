/*
 * Abstract base for one reward panel. InitWindow stores two callbacks and then runs the subclass
 * DoInit. ShowWindow toggles the GameObject, and Unity's OnDestroy runs DoDestroy. Subclasses
 * drive the visuals through the two state methods. They call OnStartGetReward before a claim and
 * OnGetRewardSuccess after it, which fires the stored callbacks in that order.
 */
using BrireRel;
using System;
using UnityEngine;

public abstract class DouYinFuLiWindow : MonoBehaviour
{
    [SerializeField]
    private GameObject gobjJumpBtn;
    [SerializeField]
    private GameObject gobjGetBtn;

    [SerializeField]
    private GameObject gobjGet;
    [SerializeField]
    private GameObject gobjGot;

    private bool isInit;

    private Action mOnGetRewardSuccess;
    private Action mOnStartGetReward;

    protected abstract void DoInit();
    protected abstract void DoDestroy();
    protected abstract void DoShowWindow();

    protected abstract void ClickJumpBtn();
    protected abstract void ClickGetBtn();

    /// <summary>
    /// 领取奖励成功回调
    /// </summary>
    /// <param name="onGetRewardSuccess"></param>
    /// <param name="onStartGetReward"></param>
    public void InitWindow(Action onGetRewardSuccess, Action onStartGetReward)
    {
        mOnGetRewardSuccess = onGetRewardSuccess;
        mOnStartGetReward = onStartGetReward;
        DoInit();
    }

    /// <summary>
    /// The object is activated before DoShowWindow runs, and a false argument only deactivates it
    /// and skips the hook.
    /// </summary>
    public void ShowWindow(bool show)
    {
        this.gameObject.SetActive(show);
        if (show)
        {
            DoShowWindow();
        }
    }

    private void OnDestroy()
    {
        DoDestroy();
    }

    /// <summary>
    /// Exactly one of gobjGet and gobjGot is active at a time, and isGot true shows gobjGot.
    /// </summary>
    protected void OnChangeGetRewardState(bool isGot)
    {
        gobjGet.SetActive(!isGot);
        gobjGot.SetActive(isGot);
    }

    /// <summary>
    /// The bool signature lets subclasses register this directly as a data-manager listener. A true
    /// value swaps the jump button for the get button.
    /// </summary>
    protected void OnChangeCanGetRewardState(bool canGet)
    {
        gobjJumpBtn.SetActive(!canGet);
        gobjGetBtn.SetActive(canGet);
    }

    protected virtual void OnGetRewardSuccess()
    {
        mOnGetRewardSuccess?.Invoke();
    }

    protected virtual void OnStartGetReward()
    {
        mOnStartGetReward?.Invoke();
    }

}
