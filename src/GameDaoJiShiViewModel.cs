/*
 * Adds a final-seconds countdown to the base countdown view model. When the remaining time is 5000
 * ms or less but above zero, a coroutine starts once and calls the stored callback every real-time
 * second with a falling count, waiting while paused. Adding time that goes above 5000 ms, or
 * hiding the view, stops the coroutine and allows it to start again.
 */
using System;
using System.Collections;
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(GameDaoJiShiView))]
public class GameDaoJiShiViewModel : DaoJiShiBaseViewModel<GameDaoJiShiView>
{
    private Action<int> _daoJiShiLast5miaoFun;
    private bool isStart5DaoJiShi = false;

    /// <summary>
    /// Real-time waits ignore the time scale. One instance is reused on every pass of the loop.
    /// </summary>
    WaitForSecondsRealtime DaoShu5Sceonds = new WaitForSecondsRealtime(1);
    #region 实现基类方法

    public void SetLast5miaoFun(Action<int> daoJiShiLast5miaoFun)
    {
        _daoJiShiLast5miaoFun = daoJiShiLast5miaoFun;
    }

    public override void SetDaoJiShiIsPause(bool PisPause)
    {
        base.SetDaoJiShiIsPause(PisPause);
        mUIView.SetDaoJiShiClockAnimationState(PisPause);
    }

    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        if (CurLeftHaoMiaoTimes <= 5000 && isStart5DaoJiShi == false && CurLeftHaoMiaoTimes > 0)
        {
            isStart5DaoJiShi = true;
            // Starting by name lets StopCoroutine by name stop it later.
            StartCoroutine("StartQuanPingDaojishi");
        }
    }

    private IEnumerator StartQuanPingDaojishi()
    {
        // 4300 ms gives 4 + 1 = 5, so the callback gets 5, 4, 3, 2, 1, 0 unless the time reaches
        // zero first.
        int LeftTimes = (int)(CurLeftHaoMiaoTimes / 1000) + 1;
        for (int i = LeftTimes; i >= 0; i--)
        {
            _daoJiShiLast5miaoFun?.Invoke(i);
            // The check comes after the callback, so the current number is still sent before the
            // loop exits.
            if (CurLeftHaoMiaoTimes == 0)
            {
                yield break;
            }
            yield return DaoShu5Sceonds;
            yield return new WaitWhile(() => { return isPause; });
        }
    }

    public override void AddDaoJishi(long TotalTimes)
    {
        //超大版本修改长期道具倒计时
        if (TotalTimes > 999000)
        {
            // Amounts above 999000 ms become 0 before they are added.
            TotalTimes = 0;
        }

        base.AddDaoJishi(TotalTimes);
        // The flag is only cleared when the new total is above 5000 ms. Otherwise the running
        // countdown keeps going.
        if (CurLeftHaoMiaoTimes > 5000)
        {
            isStart5DaoJiShi = false;
            StopCoroutine("StartQuanPingDaojishi");
        }
    }

    protected override void OnReadyHideView()
    {
        base.OnReadyHideView();

        isStart5DaoJiShi = false;
        StopCoroutine("StartQuanPingDaojishi");
    }
    #endregion
}
