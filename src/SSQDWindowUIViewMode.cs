/*
 * Runs the sign-in window. OnInite binds the done flag to the view, fills the day cells from the
 * manager's configs and hides the poster and preview sub-windows. ClickSign records today's sign
 * through SSQDManager and hides this view while the reward page plays, then shows it again and
 * runs the success callback. CloseWindow serves both close and back, and it is registered again
 * whenever a sub-window closes.
 */
using BrireRel;
using System;
using System.Collections.Generic;
using UnityEngine;


public class SSQDWindowUIViewMode : ViewModeBase<SSQDWindowUIView>
{


    [SerializeField] private KvWindow kvWindow;
    [SerializeField] private SSQDYuLanWindow yuLanWindow;
    [SerializeField] private List<SSQDItemList> ItemList;

    private SSQDItemModel todayItem;

    private Action mOnCloseWindow;
    private Action mQianDaoCGCallBack;

    private SSQDManager mManager
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetThirtyDaysSignManager(); }
    }

    public override void AutoRefreshData()
    {
        // Any status other than the sign-available value counts as done, including the
        // all-days-signed value.
        bool isDone = mManager.GetTodayIsSigned() != 475.JiaFaLao();
        this.mTodayIsDone.Value = isDone;

        // Keeps today's cell in step, since InitSignItemList marks it not done from the day
        // numbers alone.
        if (this.todayItem != null) { this.todayItem.SetIsDone(isDone); }

    }

    protected override void OnAfterShowView()
    {
        base.OnAfterShowView();
        this.SetAndBackBtn();
    }

    private void SetAndBackBtn()
    {
        AlneNorADManager.SetonClickAndBackBth(CloseWindow);
    }

    private BindableProperty<bool> mTodayIsDone = new BindableProperty<bool>(true);

    protected override void OnInite()
    {
        this.mTodayIsDone.AddEvent(mUIView.SetTodayIsDone);

        InitSignItemList();
        this.yuLanWindow.InitRoleModel();
        this.yuLanWindow.ShowGobjWindow(false);

        this.kvWindow.ShowGobjWindow(false);
    }

    private void InitSignItemList()
    {
        List<SSQDConfig> configList = mManager.GetThirtyDaysSignConfigs();
        SSQDItemModel item;
        SSQDConfig config;

        // Example: a stored day 4 that is not yet signed gives 5, so days 1 to 4 show done and day
        // 5 is today; once signed it gives 4, making day 4 today.
        int today = mManager.GetTodaySignDayIndex().JieFaLaoZheng();
        int index = 0;
        SSQDItemList parentItem = this.ItemList[index];
        bool isToday;

        int count = configList.Count;

        for (int i = 0; i < count; i++)
        {
            // Cells are taken group by group from ItemList, so the groups together need at least
            // as many cells as there are configs.
            if (parentItem.IsEmpty())
            {
                index++;
                parentItem = this.ItemList[index];
            }

            config = configList[i];
            isToday = config.TianShu == today;
            item = parentItem.GetItem();
            item.Inite();
            item.SetCurConfig(config);
            item.SetIsToday(isToday);
            item.SetIsDone(config.TianShu < today);

            if (isToday)
            { this.todayItem = item; }
        }
    }

    private void ClickSign()
    {
        // A null todayItem means that no config matched today's index.
        if (this.todayItem == null || mManager.IsSignedAllDay())
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("AllSignIsFinish");
            return;
        }
        if (mManager.GetTodayIsSigned() == 475.JiaFaLao())
        {
            mManager.SetTodayIsSign(false);
            this.HideView();

            List<JinxReward> jinxRewardList = new List<JinxReward>();
            jinxRewardList.Add(todayItem.PuTongJiangLi);

            FlurryStatisticsGame.FlurryFengMoSign(mManager.GetTodaySignDayIndex().JieFaLaoZheng(), todayItem.PuTongJiangLi);

            chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(jinxRewardList, () =>
            {
                // The view hidden before the reward page is shown again here, and then the success
                // callback runs if one is set.
                this.ShowView();
                if (this.mQianDaoCGCallBack != null) { mQianDaoCGCallBack(); }

            }, null, GetRewardWay.New30Sign);
        }
    }

    public void SetCloseWindowCallBack(Action callBack)
    {
        this.mOnCloseWindow = callBack;
    }

    public void SetQianDaoCGCallBack(Action callBack)
    {
        this.mQianDaoCGCallBack = callBack;
    }

    private void CloseWindow()
    {
        if (this.mOnCloseWindow != null)
        {
            // The callback runs before the window is hidden and destroyed.
            mOnCloseWindow();
        }

        this.HideView();
        UnityEngine.Object.Destroy(this.gameObject);
    }

    private void ShowHaiBao()
    {

        this.kvWindow.ShowWindow(() =>
        {
            // Registers CloseWindow as the close and back handler again once the sub-window
            // closes.
            this.SetAndBackBtn();

        });
    }

    private void ShowYuLan()
    {
        this.yuLanWindow.ShowWindow(() =>
        {
            this.SetAndBackBtn();

        });
    }

    private void ShowFacebookPage()
    {
        Application.OpenURL("https://www.facebook.com/ExampleGamePage/posts/100000000000000");
    }



}
