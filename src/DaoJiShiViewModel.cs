/*
 * Drives the countdown shown by DaoJiShiView. StartDaoJiShi stores the total and remaining time,
 * initialises the bindings and shows the view. For the SS_000 type, Update subtracts unscaled
 * frame time; other non-None types tick one whole second per real-time second in a coroutine. Each
 * tick writes the remaining time and the remaining fraction into bindable properties that call the
 * view's setters, and reaching zero runs the finish action and closes the countdown. A static
 * pause flag, set by application pause and by the shared game-pause listener, halts both paths.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BrireRel;
using DG.Tweening;

[RequireComponent(typeof(DaoJiShiView))]
public class DaoJiShiViewModel : ViewModeBase<DaoJiShiView>
{
    /// <summary>
    /// 倒计时文字
    /// </summary>
    BindableProperty<float> DaoJiShiText = new BindableProperty<float>();

    /// <summary>
    /// 倒计时值
    /// </summary>
    BindableProperty<float> DaoJiShiValue = new BindableProperty<float>();
    //倒计时当前剩余时间
    float CurLeftSecondTimes=0;

    //倒计时总时间
    float StartLeftSecondTimes = 0;

    //wait for one second
    WaitForSecondsRealtime SecondWait = new WaitForSecondsRealtime(1.0f);
    //暂停
    private static bool isPause = false;

    private bool isStartDaoJiShi = false;

    private Action DaoJishiOverFun = null;

    private void OnApplicationPause(bool pause)
    {
        isPause = pause;
    }

    public override void AutoRefreshData()
    {
        // The fraction of time left feeds the slider; for example, 30 of 60 seconds gives 0.5.
        DaoJiShiValue.Value = CurLeftSecondTimes/ StartLeftSecondTimes;

        DaoJiShiText.Value = CurLeftSecondTimes;
    }

    private void Update()
    {
        if(mUIView.GetDaoJiShiType() == DaoJiShiShowType.SS_000)
        {
            if(isStartDaoJiShi == false)
            {
                return;
            }
            if (isPause)
            {
                return;
            }

            // Zero is checked before subtracting, so the finish action runs on the frame after the
            // clamp to 0.
            if (CurLeftSecondTimes == 0)
            {
                DaoJishiOverFun?.Invoke();
                CloseDaoJiShi();
            }
            else
            {
                CurLeftSecondTimes -= Time.unscaledDeltaTime;
                if (CurLeftSecondTimes < 0)
                {
                    CurLeftSecondTimes = 0;
                }
                AutoRefreshData();
            }
        }
    }

    /// <summary>
    /// 开启倒计时
    /// </summary>
    /// <param name="TotalTimes">倒计时总时间</param>
    /// <param name="PDaoJishiOverFun">倒计时结束执行方法</param>
    public void StartDaoJiShi(float TotalTimes, Action PDaoJishiOverFun)
    {
        StartLeftSecondTimes = TotalTimes;
        DaoJishiOverFun = PDaoJishiOverFun;

        CurLeftSecondTimes = TotalTimes;
        isStartDaoJiShi = true;
        Inite();
        mUIView.DoShow();
        if (mUIView.GetDaoJiShiType()!= DaoJiShiShowType.None&& mUIView.GetDaoJiShiType() != DaoJiShiShowType.SS_000)
        {
            // Starting the coroutine by name lets a restart stop an earlier running instance
            // first, and CloseDaoJiShi stops it the same way.
            StopCoroutine("RefreshEventPanelTimeInfo");
            StartCoroutine("RefreshEventPanelTimeInfo");
        }
    }

    private IEnumerator RefreshEventPanelTimeInfo()
    {
        while (isStartDaoJiShi)
        {
            if (CurLeftSecondTimes == 0)
            {
                DaoJishiOverFun?.Invoke();
                CloseDaoJiShi();
            }
            else
            {
                // From a total of 3, the display goes 2, 1, 0 one second apart, and the finish
                // action fires on the following tick.
                CurLeftSecondTimes--;
                if (CurLeftSecondTimes < 0)
                {
                    CurLeftSecondTimes = 0;
                }
                AutoRefreshData();
            }
            yield return SecondWait;
            //判断游戏是否暂停，暂停则暂停协程
            yield return new WaitWhile(() => { return isPause; }); ;
        }
    }

    /// <summary>
    /// 关闭倒计时
    /// </summary>
    public void CloseDaoJiShi()
    {
        CurLeftSecondTimes = 0;
        StartLeftSecondTimes = 0;
        isStartDaoJiShi = false;
        StopCoroutine("RefreshEventPanelTimeInfo");
        HideView();
    }

    protected override void OnInite()
    {
        DaoJiShiText.AddEvent(mUIView.SetDaoJishiText);
        DaoJiShiValue.AddEvent(mUIView.SetDaoJishiSlider);

        // The lambda is tied to this object so that OnDestroy can remove it through
        // RemoveAllListeningByObject.
        SingleTon<UIListenerData>.ShareSingleTon.GameisPause.AddEvent(this, (bool Pause) => {
            isPause = Pause;
        }, true);


    }

    protected override void OnRest()
    {

    }

    private void OnDestroy()
    {
        CloseDaoJiShi();
        SingleTon<UIListenerData>.ShareSingleTon.RemoveAllListeningByObject(this);
    }
}
