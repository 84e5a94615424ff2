/*
 * Drives the fever button from the data manager. Each refresh compares server time with the next
 * time fever can open, and either marks fever available or starts a countdown. When that countdown
 * ends, it re-initialises the buy bindings and refreshes again. OnInite binds availability to the
 * view and subscribes to buy-count changes, and OnCloseEvent removes that subscription.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(XunBaoFeverButtonUIView))]
public class XunBaoFeverButtonUIViewModel : BrireRel.ViewModeBase<XunBaoFeverButtonUIView>
{
    [SerializeField]
    private DaoJishiTool daoJishiTool;
    private BindableProperty<bool> mCanStartFever = new BindableProperty<bool>(true, false);

    private XunBaoDataManager dataManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetXunBaoDataManager();
        }
    }

    #region Prop Public Function

    protected override void OnInite()
    {
        base.OnInite();
        mCanStartFever.AddEvent(mUIView.SetFeverState);
        dataManager.RegisterBuyFeverTimesEvent(OnChangeBuyFeverTimes);
    }
    
    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        // Both values pass through FaLaoHuHang.JieFaLaoChang and are then used as DateTime tick
        // counts.
        DateTime endTime = new DateTime(FaLaoHuHang.JieFaLaoChang(dataManager.GetNextFeverCanOpenTime()));
        DateTime curTime = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
        if (curTime >= endTime)
        {
            mCanStartFever.Value = true;
        }
        else
        {
            // Ticks are 100 ns, so 10,000,000 is one second: with 0.5 s left (5,000,000 ticks)
            // fever counts as open and no countdown starts.
            bool b = -(curTime.Ticks - endTime.Ticks) < 10000000;
            mCanStartFever.Value = b;
            if (!b)
            {
                SetDaoJiShi(endTime, OnFeverDaoJiShi);
            }
        }
    }

    public void OnCloseEvent()
    {
        dataManager.UnregisterBuyFeverTimesEvent(OnChangeBuyFeverTimes);
    }

    private void OnFeverDaoJiShi()
    {
        dataManager.InitBuyFeverTimesBind();
        AutoRefreshData();
    }

    private void OnChangeBuyFeverTimes(int times, int max)
    {
        // The refresh button replaces the countdown while purchases remain, e.g. when 1 of 3 is
        // used.
        mUIView.ShowRefreshBtn(times < max);
    }

    public void OnClickStartFever()
    {
        dataManager.FeverModeStart();
    }
    
    private void SetDaoJiShi(DateTime endTime, Action onFinish)
    {
        if (daoJishiTool != null)
        {
            daoJishiTool.enabled = true;
            daoJishiTool.StartRefreshDaoJiShi(endTime, onFinish);
            daoJishiTool.gameObject.SetActive(true);
        }
    }

    public void PauseDaoJiShi(bool pause)
    {
        if (daoJishiTool != null)
        {
            daoJishiTool.Pause(pause);
        }
    }

    /// <summary>
    /// Passes the extension straight to the countdown tool, and does nothing when none is assigned.
    /// </summary>
    public void AddEndTime(long haoMiao)
    {
        if (daoJishiTool != null)
        {
            daoJishiTool.AddEndTime(haoMiao);
        }
    }
    #endregion
}
