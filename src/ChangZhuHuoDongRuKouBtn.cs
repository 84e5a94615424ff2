/*
 * Drives an entry button: stores a click callback, mirrors a bindable flag onto a red-dot object,
 * and slides the button away or back. Flag changes reach the red dot only after InitBtn registers
 * ShowRedPoint; OnShouNa parks the button and OnZhanKai returns it.
 */
using System;
using DG.Tweening;
using BrireRel;
using UnityEngine;

public class ChangZhuHuoDongRuKouBtn : ViewBase
{
    [SerializeField] GameObject gobjRedPoint;
    [SerializeField] Transform gobjBtn;
    [SerializeField] MyButton myButton;

    private Action mOnClickBtn;
    private Tweener mTweener;


    private BindableProperty<bool> needShowRed = new BindableProperty<bool>(true);
    public bool NeedShowRedPoint
    {
        get
        {
            return needShowRed.Value;
        }
    }

    public virtual void InitBtn(Action onClickBtn)
    {
        mOnClickBtn = onClickBtn;

        needShowRed.AddEvent(ShowRedPoint);
    }

    /// <summary>
    /// Refreshs the red point.
    /// </summary>
    public void SetHaveRedPoint(bool haveRedPoint)
    {
        needShowRed.Value = haveRedPoint;
    }

    /// <summary>
    /// 收娜
    /// </summary>
    public void OnShouNa(float movePosY)
    {
        gobjBtn.SetLocalPosition(new Vector3(-1000, movePosY, 0));
    }

    public void OnZhanKai(bool isInit, float Time)
    {
        if (isInit)
        {
            gobjBtn.SetLocalPosition(Vector3.zero);
            return;
        }

        // Kill(true) completes the running slide, so its OnComplete re-enables the button before
        // the next line disables it again.
        KillTween();
        myButton.EnableButton(false);
        // X snaps to 0 and only Y animates: a button parked at (-1000, 120) jumps to (0, 120),
        // then moves to (0, 0) over Time seconds.
        gobjBtn.SetLocalVector3_X(0);
        mTweener = gobjBtn.DOLocalMoveY(0, Time).OnComplete(() =>
        {
            myButton.EnableButton(true);
        });
    }

    public void KillTween()
    {
        if (mTweener != null)
        {
            mTweener.Kill(true);
            mTweener = null;
        }
    }

    void ShowRedPoint(bool show)
    {
        gobjRedPoint.SetActiveEx(show);
    }

    void OnClickBtn()
    {
        mOnClickBtn?.Invoke();
    }
}
