/*
 * Three view models for the factory production screen, each fetching the current
 * GongChangHDDataService from the service factory on every access.
 * GongChangShengChanBiCountViewModel compares the waiting coin count from GetWaitGetDuiHuanCoin
 * with its previous reading, shows the difference and draws the count against a cached capacity.
 * GongChangShengChanJiaSuButtonViewModel counts down the fever period each Update and reports
 * start, end and state changes through callbacks set by the caller.
 * GongChangShengChanShouJiBthViewModel shows whether the waiting amount is at its maximum.
 */
using BrireRel;
using System;
using UnityEngine;

[RequireComponent(typeof(GongChangShengChanBiCountView))]
/// <summary>
/// 工厂生产模块的修复币界面
/// </summary>
public class GongChangShengChanBiCountViewModel : ViewModeBase<GongChangShengChanBiCountView>
{
    /// <summary>
    /// 当前等待领取的兑换币数量
    /// </summary>
    private int LastWaiGetDHBiCount;
    /// <summary>
    /// 最大容量
    /// </summary>
    private int MaxRongLiang;
    private GongChangHDDataService CurGongChangData
    {
        get { return
                JinxServiceFactory.SharedJinxServiceFactory().GetCurGongChangHuodong();
        }
    }
    protected override void OnInite()
    {
        // Capacity and the baseline are cached here; capacity changes only through
        // LevelUpRefreshMaxRongLiang, which must therefore be called after the Pool building
        // levels up.
        MaxRongLiang = FaLaoHuHang.JieFaLaoZheng(CurGongChangData.GetJianZhuCurLevelData(JianZhuType.Pool).ShengJiDaDaoValue);
        LastWaiGetDHBiCount = FaLaoHuHang.JieFaLaoZheng(CurGongChangData.GetWaitGetDuiHuanCoin());
    }

    protected override void OnRest()
    {
        
    }

    public override void AutoRefreshData()
    {
        base.AutoRefreshData();

        // Clears both labels and refreshes without the gain display, which also moves the baseline
        // to the current count.
        mUIView.HideAddCount();
        mUIView.HideYiChuLab();
        RefreshWaitGetDuiHuanBi(false);
    }
    /// <summary>
    /// 刷新进度信息
    /// </summary>
    public void RefreshWaitGetDuiHuanBi(bool isNeedShowAddCount)
    {
        //从数据拿到生产性质
        int currentMoney = FaLaoHuHang.JieFaLaoZheng(CurGongChangData.GetWaitGetDuiHuanCoin());
        // Gain since the previous call, e.g. 40 before and 55 now gives 15; the baseline is
        // overwritten below, so each gain is reported once.
        int add = currentMoney - LastWaiGetDHBiCount;
        //显示剩余容量
        int lessCanLingQuCount = CurGongChangData.LessCanLingQuDuiHuanBi();

        // In end-battle mode or with no collectable room left, the gain display is forced off even
        // when the caller asked for it.
        if (CurGongChangData.IsEndBattle()|| lessCanLingQuCount <=0)//如果是结束模式就不显示赞了
        {
            isNeedShowAddCount = false;
        }

        if (isNeedShowAddCount)
        {
            //显示数量加持
            if (add > 0)     //增加生成币
            {
                mUIView.HideYiChuLab();
                mUIView.ShowAddCount(add);
            }
            else if (add == 0)   //增加生成币
            {
                // A zero gain still shows a number: the per-collection amount, plus the overflow
                // label when isMaxDaiLingQu is true. A negative gain matches neither branch and
                // leaves the labels as they were.
                add = FaLaoHuHang.JieFaLaoZheng(CurGongChangData.GetEveryTimeGetCoin());
                if (CurGongChangData.isMaxDaiLingQu())
                {
                    mUIView.ShowYiChuLab();
                }
                mUIView.ShowAddCount(add);
            }
        }
        else
        {
            mUIView.HideAddCount();
        }

        //对比一下和原来的差值
        LastWaiGetDHBiCount = currentMoney;
        //设置
        mUIView.SetShengChanBiWaitGetCount(currentMoney, MaxRongLiang);

    }
    /// <summary>
    /// 升级后刷新最大容量数据
    /// </summary>
    public void LevelUpRefreshMaxRongLiang()
    {
        MaxRongLiang = FaLaoHuHang.JieFaLaoZheng(CurGongChangData.GetJianZhuCurLevelData(JianZhuType.Pool).ShengJiDaDaoValue);
    }


}

/// <summary>
/// 工厂生产模块的加速按钮视图模型
/// </summary>
[RequireComponent(typeof(GongChangShengChanJiaSuButtonView))]
public class GongChangShengChanJiaSuButtonViewModel : ViewModeBase<GongChangShengChanJiaSuButtonView>
{

    /// <summary>
    /// Starts false; OnInite registers OnChangeJiaSuButtonState on it, and every state change below
    /// goes through this property.
    /// </summary>
    private BindableProperty<bool> JiaSuButtonState = new BindableProperty<bool>(false);

    /// <summary>
    /// 加速倒计时进度条倒数
    /// </summary>
    private bool isDaoJiShi;
    private GongChangHDDataService CurGongChangData { get { return JinxServiceFactory.SharedJinxServiceFactory().GetCurGongChangHuodong(); } }
    private void Update()
    {
        // Counts down every frame while the fever period runs and SetDaoJiShiIsPause has not
        // paused it.
        if (isDaoJiShi&&!isPause)
        {
            RefreshDaoJiShi();
        }
    }
    private System.Action StartJiaSuCallBack;
    public void SetStartJiaSuCallBack(System.Action startJiaSuCallBack)
    {
        StartJiaSuCallBack = startJiaSuCallBack;
    }
    private System.Action EndJiaSuCallBack;
    public void SetEndJiaSuCallBack(System.Action endJiaSuCallBack)
    {
        EndJiaSuCallBack = endJiaSuCallBack;
    }
    /// <summary>
    /// 改变加速按钮状态
    /// </summary>
    private System.Action<bool> OnChangeJiaSuBtnState;
    public void SetOnChangeJiaSuBtnStateCallback(System.Action<bool> onChangeJiaSuBtnState)
    {
        OnChangeJiaSuBtnState = onChangeJiaSuBtnState;
    }


    /// <summary>
    /// 神仙持续时间
    /// </summary>
    long ShengXianChiXuTimes;
    protected override void OnInite()
    {
        // Full fever duration multiplied by TimeSpan.TicksPerMillisecond (10,000); RefreshDaoJiShi
        // divides by it to fill the slider.
        ShengXianChiXuTimes = FaLaoHuHang.JieFaLaoChang(CurGongChangData.GetShenXianChiXuTimes()) * TimeSpan.TicksPerMillisecond;
        JiaSuButtonState.AddEvent(OnChangeJiaSuButtonState, -1, false);
    }

    bool isPause;
    public void SetDaoJiShiIsPause(bool PisPause)
    {
        isPause = PisPause;
    }

    /// <summary>
    /// 监听加速按钮状态改变
    /// </summary>
    /// <param name="state"></param>
    private void OnChangeJiaSuButtonState(bool state)
    {

        // Updates the view first, then passes the same state to the caller's callback, if any.
        mUIView.SetJiaSuButtonState(state);
        OnChangeJiaSuBtnState?.Invoke(state);
    }
    protected override void OnRest()
    {
    }

    public override void AutoRefreshData()
    {
        base.AutoRefreshData();

        string timesStr;
        // A missing end time and a negative value both hide the button and stop the countdown;
        // only a value of zero or more starts it.
        if (CurGongChangData.GetShenXianJiaSuEndLeftTimes(out timesStr))
        {
            if (FaLaoHuHang.JieFaLaoChang(timesStr) >= 0)//说明还在持续时间内则显示按钮并且按钮倒数
            {
                JiaSuButtonState.Value = true;
                isDaoJiShi = true;
            }
            else//不在持续时间则设置按钮的状态为false并且不倒数
            {
                JiaSuButtonState.Value = false;
                isDaoJiShi = false;
            }
        }
        else//说明没有神仙的时候直接不显示按钮
        {

            JiaSuButtonState.Value = false;
            isDaoJiShi = false;
        }
    }
    /// <summary>
    /// 刷新加速倒计时
    /// </summary>
    private void RefreshDaoJiShi()
    {

        string timesStr;
        if (CurGongChangData.GetShenXianJiaSuEndLeftTimes(out timesStr))
        {
            long LeftTimes = FaLaoHuHang.JieFaLaoChang(timesStr);

            if (LeftTimes >= 0)
            {

                mUIView.SetDaoJiShiLabel(LeftTimes);
                mUIView.SetJinDuSlider((LeftTimes * 1.0f) / ShengXianChiXuTimes);
            }
            else
            {
                //如果剩余倒计时小于0就不执行倒计时然后隐藏首击按钮
                isDaoJiShi = false;
                JiaSuButtonState.Value = false;
                EndJiaSuCallBack?.Invoke();
                mUIView.DoHide();//隐藏加速按钮

                if (CurGongChangData.CanShowShenXian())
                {
                    mUIView.DoShow();
                }

            }

        }
        else
        {
            isDaoJiShi = false;
            JiaSuButtonState.Value = false;
        }
    }

    /// <summary>
    /// 点击加速按钮要执行的方法
    /// </summary>
    private void ClickJiaSuFun()
    {

        // Writes the new end time and flag before AutoRefreshData, so the refresh reads them
        // before StartJiaSuCallBack runs.
        CurGongChangData.RefreshShenXianJiaSuEndTime(false);//刷新fever的持续时间,使按钮显示再json
        CurGongChangData.SetShenXianComing(true);//设置显示fever再json中
        AutoRefreshData();
        //调用神仙模式加速的开启
        StartJiaSuCallBack?.Invoke();//这样要绝对不能有错误.否则一个报错第一次就进不到这里面。报错了的就正常了。
    }

}

/// <summary>
/// 工厂生产模块的首击按钮视图模型
/// </summary>
[RequireComponent(typeof(GongChangShengChanShouJiBthView))]
public class GongChangShengChanShouJiBthViewModel : ViewModeBase<GongChangShengChanShouJiBthView>
{
    private GongChangHDDataService CurGongChangData { get { return JinxServiceFactory.SharedJinxServiceFactory().GetCurGongChangHuodong(); } }

    protected override void OnInite()
    {
    }

    protected override void OnRest()
    {
    }

    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        RefreshMaxCount();
    }
    /// <summary>
    /// 刷新最大数量状态
    /// </summary>
    /// <returns></returns>
    public bool RefreshMaxCount()
    {
        // Returns the same flag it shows, so callers can act on it without querying the data
        // service again.
        bool isMax = CurGongChangData.isMaxDaiLingQu();
        mUIView.SetCountMaxShinState(isMax);
        return isMax;
    }
    public void ShowGuideBtn(bool show)
    {
        mUIView.ShowGuideBtn(show);
    }
}
