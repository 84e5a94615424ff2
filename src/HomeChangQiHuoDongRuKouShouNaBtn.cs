/*
 * The collapse and expand toggle for the event entry list. It stores the click action, drives its
 * red point through a bindable bool, and moves and rotates itself between Y 0 when expanded and a
 * Y given by the list when collapsed. The red point's parent object is shown only while collapsed.
 */
using System;
using DG.Tweening;
using BrireRel;
using UnityEngine;

public class HomeChangQiHuoDongRuKouShouNaBtn : MonoBehaviour
{
    [SerializeField]
    private Transform TrfShouNaBtn;

    [SerializeField]
    private MyButton ShouNaBtn;

    [SerializeField]
    private Transform ShouNaSpr;

    [SerializeField]
    private GameObject gobjRedPointPa;

    [SerializeField]
    private GameObject gobjRedPoint;

    /// <summary>
    /// Starts true. InitBtn binds ShowRedPoint to it, so SetHaveRedPoint switches the red point
    /// object.
    /// </summary>
    private BindableProperty<bool> needShowRed = new BindableProperty<bool>(true);

    private Tweener mTweener;

    private Action mOnClickBtn;

    public void InitBtn(Action onClickBtn)
    {
        mOnClickBtn = onClickBtn;
        needShowRed.AddEvent(ShowRedPoint);
    }

    public void SetHaveRedPoint(bool haveRedPoint)
    {
        needShowRed.Value = haveRedPoint;
    }

    /// <summary>
    /// Collapsing snaps to the position with no tween and turns the arrow to 135 degrees. Outside
    /// init, any running tween is killed first and the button is disabled around the move.
    /// </summary>
    public void ShouNaBtnOnShouNa(float movePosY, bool isInit, float TweenTime)
    {
        if (isInit)
        {
            TrfShouNaBtn.SetLocalVector3_Y(movePosY);
            ShouNaSpr.localEulerAngles = new Vector3(0, 0, 135);
        }
        else
        {
            KillTween();
            ShouNaBtn.EnableButton(false);
            TrfShouNaBtn.SetLocalVector3_Y(movePosY);
            ShouNaBtn.EnableButton(true);
            ShouNaSpr.localEulerAngles = new Vector3(0, 0, 135);
        }
        gobjRedPointPa.SetActive(true);
    }

    public void ShouNaBtnOnZhanKai(bool isInit, float TweenTime)
    {
        if (isInit)
        {
            TrfShouNaBtn.SetLocalVector3_Y(0);
            ShouNaSpr.localEulerAngles = Vector3.zero;
        }
        else
        {
            KillTween();
            ShouNaBtn.EnableButton(false);
            // The button stays disabled until the move completes. Only the move is kept in
            // mTweener, so KillTween does not stop the rotation.
            mTweener = TrfShouNaBtn.DOLocalMoveY(0, TweenTime).OnComplete(() => { ShouNaBtn.EnableButton(true); });
            ShouNaSpr.DOLocalRotate(Vector3.zero, TweenTime);
        }
        gobjRedPointPa.SetActive(false);
    }

    public void KillTween()
    {
        if (mTweener != null)
        {
            // Kill(true) completes the tween before killing it, so its OnComplete re-enables the
            // button.
            mTweener.Kill(true);
            mTweener = null;
        }
    }

    private void ShowRedPoint(bool show)
    {
        gobjRedPoint.SetActiveEx(show);
    }

    /// <summary>
    /// Invokes the stored action only if InitBtn set one.
    /// </summary>
    private void OnClickBtn()
    {
        mOnClickBtn?.Invoke();
    }
}
