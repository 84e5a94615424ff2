/*
 * Drives the weekly reward panel by comparing the data manager's claim-date value with server
 * time. A claim date still in the future marks the reward as done. The done and guide flags are
 * bound to view setters at init. Claiming marks the reward as got and shows the week's rewards.
 * Only that page's callback sets done and fires the owner's success callback.
 */
using System;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(HuiZhangWeekRewardUIView))]
public class HuiZhangWeekRewardUIViewModel : ViewModeBase<HuiZhangWeekRewardUIView>
{
    /// <summary>
    /// Fetched from the service factory on every access rather than cached.
    /// </summary>
    private LeiLiAllDataManager LeiLiDataManager
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetLeiLiDataManager(); }
    }

    private BindableProperty<bool>    isDone       = new BindableProperty<bool>(true);
    private BindableProperty<bool>    isInGuide    = new BindableProperty<bool>(true);

    private Action onGetWeekRewardSuccess;


    protected override void OnInite()
    {
        isDone.AddEvent(mUIView.SetIsDone, true);

        isInGuide.AddEvent(mUIView.ShowGuide, true);
    }

    public override void AutoRefreshData()
    {
        base.AutoRefreshData();

        // Both values go through the same JieFaLaoChang conversion, so they can be compared
        // directly as tick counts.
        string checkWeekReward = LeiLiDataManager.GetKeLingZhouJiangRiQi();

        var nowTime = FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime());
        var sTime = FaLaoHuHang.JieFaLaoChang(checkWeekReward);

        string strFriday = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetNextDayOfWeekDateTime(System.DayOfWeek.Friday);
        // Passes this same method to the view as its callback, together with next Friday's time.
        mUIView.SetDaoJiShi(new DateTime(FaLaoHuHang.JieFaLaoChang(strFriday)), AutoRefreshData);

        isDone.Value = sTime > nowTime;
    }

    private void ClickGetWeekReward()
    {
        string checkWeekReward = LeiLiDataManager.GetKeLingZhouJiangRiQi();

        DateTime operateTime = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
        DateTime specifyTime = new DateTime(FaLaoHuHang.JieFaLaoChang(checkWeekReward));
        // Ticks are 100 ns, so dividing by 1E7 gives seconds. A claim date 5 s ahead gives 5,
        // which is not open, while a date at or before now gives 0 or less.
        var duration = specifyTime.Subtract(operateTime).Ticks / 1E7;

        bool isOpen = duration < 1;

        // The guide is hidden on every click, even when the reward is not yet open.
        SetIsInGuide(false);

        if (isOpen)
        {
            LeiLiDataManager.SetWeekRewardIsGot();

            List<JinxReward> lJinxReward = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRewardService().CheckCountryLevelReward(LeiLiDataManager.GetCurLeiLiData().WeekRewards);
            chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(
                lJinxReward,
                () =>
                {
                    checkWeekReward = LeiLiDataManager.GetKeLingZhouJiangRiQi();

                    isDone.Value = true;
                    onGetWeekRewardSuccess?.Invoke();
                });
        }
    }

    public void SetGetWeekRewardSuccessCallBack(Action callback)
    {
        onGetWeekRewardSuccess = callback;
    }

    public void SetIsInGuide(bool isGuide)
    {
        isInGuide.Value = isGuide;
    }
}
