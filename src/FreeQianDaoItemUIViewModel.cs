/*
 * Drives one day cell of the sign-in list. SetConfig must be called before AutoRefreshData, which
 * fills in the label and reward and reads the signed flag from the data service. OnInite pushes
 * the current mIsDone and CurDayStatus values into the view and then subscribes to both, so later
 * changes update the cell. OnChangeTodayIndex places the day relative to today, and RealQianDao
 * marks the day signed and shows its reward.
 */
using System;
using BrireRel;
using UnityEngine;

public class FreeQianDaoItemUIViewModel : ViewModeBase<FreeQianDaoItemUIView>
{
    public enum DayStatus
    {
        Today,
        Past,
        Future
    }
        
    /// <summary>
    /// Starts as Today until OnChangeTodayIndex is called.
    /// </summary>
    public BindableProperty<DayStatus> CurDayStatus = new BindableProperty<DayStatus>(true, DayStatus.Today);
        
    [SerializeField]
    private JinxRewardUIBase RewardUI;
    private FreeQianDaoConfig mCurConfig;

    private BindableProperty<bool> mIsDone = new BindableProperty<bool>(true, false);

    public override void AutoRefreshData()
    {
        if (mCurConfig == null)
        {
            Debug.LogError("还没有给mCurConfig赋值呢");
            return;
        }

        var lang =
            JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("HoliDaySign_DayIndex");
        // The language entry serves as a format string, with DayIndex as its argument.
        mUIView.SetLabDayIndex( string.Format(JinxServerTimeServiceImpl.cultureInfo, lang, mCurConfig.DayIndex));
        
        RewardUI.SetRewardItem(mCurConfig.Reward, true, false);

        mIsDone.Value = JinxServiceFactory.SharedJinxServiceFactory().GetFreeQianDaoDataService().GetDayIsYiQianDao(mCurConfig.ConfigId);
    }

    protected override void OnInite()
    {
        // Applying the current value first makes the view correct before any change event fires.
        OnChangeIsDone(mIsDone.Value);
        mIsDone.AddEvent(OnChangeIsDone, -1, false);

        OnChangeButtonStatus(CurDayStatus.Value);
        CurDayStatus.AddEvent(OnChangeButtonStatus, -1, false);
    }

    protected override void OnRest()
    {
         
    }


    public FreeQianDaoConfig GetConfig()
    {
        return mCurConfig;
    }
    
    public void SetConfig(FreeQianDaoConfig config)
    {
        mCurConfig = config;
        
    }

    private System.Action<FreeQianDaoItemUIViewModel> mOnClickSign;

    public void SetOnSignCallBack(System.Action<FreeQianDaoItemUIViewModel> callBack)
    {
        mOnClickSign = callBack;
    }


    public void OnChangeTodayIndex(int todayIndex)
    {
        // For DayIndex 3, todayIndex 5 gives Past, 2 gives Future and 3 gives Today.
        if (mCurConfig.DayIndex < todayIndex)
        {
            CurDayStatus.Value = DayStatus.Past;
        }
        else if (mCurConfig.DayIndex > todayIndex)
        {
            CurDayStatus.Value = DayStatus.Future;
        }
        else
        {
            CurDayStatus.Value = DayStatus.Today;
        }
    }

    private void OnChangeIsDone(bool isDone)
    {
        mUIView.ShowGobjYiQianDao(isDone);
        mUIView.ShowGobjWeiQianDao(!isDone);
        
    }

    private void OnChangeButtonStatus(DayStatus status)
    {
        mUIView.ShowGobjTodayQianDao(status == DayStatus.Today);
        mUIView.ShowGobjBuQiadao(status == DayStatus.Past);
        mUIView.ShowGobjFutureQianDao(status == DayStatus.Future);

        mUIView.ShowBgToday(status == DayStatus.Today);
        mUIView.ShowBgOtherDay(status != DayStatus.Today);
    }

    public void RealQianDao(Action onCloseChestUI)
    {
        // Sets the marks directly without changing mIsDone, then saves the flag under ConfigId and
        // passes onCloseChestUI on to the reward display.
        OnChangeIsDone(true);
        JinxServiceFactory.SharedJinxServiceFactory().GetFreeQianDaoDataService().SetDayIsYiQianDao(mCurConfig.ConfigId, true);
        chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEWSetCloseChestCB(mCurConfig.Reward,
            onCloseChestUI,null, GetRewardWay.Normal);
    }

    private void OnClickButton()
    {
        // Passes this item so the handler can read its config through GetConfig.
        mOnClickSign?.Invoke(this);
    }

}
