/*
 * Connects the GaiLvUp banner view to HeiDongDataManager. OnInite subscribes to the manager's
 * static state, end time, up-times and guide events. OnDestroyEvent removes the same handlers when
 * HeiDongEventManager signals destruction. A non-null end time fills the whole panel and then
 * notifies the owner through mOnChangeGaiLvUpEndTime. A null end time, or no end time when the
 * view is shown, hides the view. The click handlers forward to the manager or open a preview
 * popup, whose close is passed back through mOnCloseYuLanWindow.
 */
using BrireRel;
using System;
using UnityEngine;

[RequireComponent(typeof(GaiLvUpBannerUIView))]
public class GaiLvUpBannerUIViewModel : ViewModeBase<GaiLvUpBannerUIView>
{
    Action mOnCloseYuLanWindow;
    Action mOnChangeGaiLvUpEndTime;
  

    /// <summary>
    /// Stays false while OnInite registers the handlers. A state callback during setup therefore
    /// updates the tag silently, and only later switches to Open play the sound.
    /// </summary>
    bool canPlayUpAudio = false;

    HeiDongDataManager dataManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetHeiDongDataManager();
        }
    }

    protected override void OnInite()
    {
        canPlayUpAudio = false;
        mUIView.ShowGobjGuide(false);
        HeiDongDataManager.RegisterHeiDongGaiLvUpStateEvent(OnChangeGaiLvUpState, -1, true);
        HeiDongDataManager.RegisterOnGuideFinishEvent(OnGuideFinishCallback);
        HeiDongDataManager.RegisterHeiDongGaiLvUpEndTimeEvent(OnChangeGaiLvUpEndTime, -1, true);
        HeiDongDataManager.RegisterSSNotUpRewardTimesEvent(mUIView.SetUpTimes, -1, true);
        HeiDongEventManager.RegisterOnDestroyEvent(OnDestroyEvent);

        canPlayUpAudio = true;
    }

    protected override void OnAfterShowView()
    {
        base.OnAfterShowView();
        // Without an end time there is no countdown or banner to show, so the view is hidden again
        // right after showing.
        if (!dataManager.GetGaiLvUpEndTime().HasValue)
        {
            HideView();
        }
    }

    public void SetOnChangeGaiLvUpEndTimeCallback(Action callback)
    {
        mOnChangeGaiLvUpEndTime = callback;
    }

    public void SetOnCloseYuLanWindowCallback(Action callback)
    {
        mOnCloseYuLanWindow = callback;
    }

    void OnChangeGaiLvUpEndTime(DateTime? endTime)
    {
        if (endTime != null)
        {
            // When the countdown reaches the end time, OnGaiLvUpTimeEnd asks the manager to check
            // the reward again.
            mUIView.SetDaoJiShi(endTime.Value, OnGaiLvUpTimeEnd);
            // The first index picks the banner controller, and the second picks which of that
            // controller's two banners is shown.
            mUIView.ShowBanner(dataManager.GetRewardGaiLvUpBannerIndex(), dataManager.GetCurUpIndex());

            mUIView.ShowChangeUpBtn(dataManager.HaveOtherUpIndex());

            mUIView.LoadSpecialTag(dataManager.GetRewardGaiLvUpBannerSpecialTagPath());

            mUIView.ShowGobjKvBtn(dataManager.HaveKvWindow());

            // The owner is notified only after every part is refreshed, and only for a non-null
            // end time.
            mOnChangeGaiLvUpEndTime?.Invoke();
        }
        else
        {
            HideView();
        }
    }

    void ClickSwitchBanner()
    {
        // The controller ignores an index equal to the one it already shows, so no animation plays
        // in that case.
        mUIView.SwitchBanner(dataManager.GetNextrUpIndex(), true);
    }

    void OnGaiLvUpTimeEnd()
    {
        dataManager.CheckRewardGaiLvUp();
    }

    private void OnDestroyEvent()
    {
        HeiDongDataManager.UnregisterHeiDongGaiLvUpStateEvent(OnChangeGaiLvUpState);
        HeiDongDataManager.UnregisterOnGuideFinishEvent(OnGuideFinishCallback);
        HeiDongDataManager.UnregisterHeiDongGaiLvUpEndTimeEvent(OnChangeGaiLvUpEndTime);
        HeiDongDataManager.UnregisterSSNotUpRewardTimesEvent(mUIView.SetUpTimes);
    }

    void OnClickGaiLvUpTag()
    {
        dataManager.ChangeGaiLvUpOpenState();
    }

    void OnChangeGaiLvUpState(HeiDongGaiLvUpState state)
    {
        mUIView.SetGaiLvUpTagState(state);
        if (state == HeiDongGaiLvUpState.Open && canPlayUpAudio)
            JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().PlayYinXiao("QiPaoSFX", 1f);
    }



    void OnClickYuLanBtn()
    {
        int shanZhiId = dataManager.GetBannerYuLanShanZhiId();
        int zuoLuoId = dataManager.GetBannerYuLanZuoLuoId();
        string ziTaiId = dataManager.GetBannerYuLanZiTaiId();
        // A "0" id is passed on as an empty string.
        if (ziTaiId == "0")
        {
            ziTaiId = "";
        }

        // shanZhiId takes priority. zuoLuoId is used only when shanZhiId is negative, and when
        // both are negative nothing opens.
        if (shanZhiId >= 0)
        { 
            JinxCommonPopup.jinxCommonPopupInstance.GetRoleModelDisplayController(async (obj) =>
            {
                // The display is initialised before any model info is set on it.
                await obj.InitModelDisplay();
                ShanZhiData shanZhiData = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetShanZhiData(shanZhiId);
                BuildRoleModelInfo info = new BuildRoleModelInfo(shanZhiData, zuoLuoId, null,null,null,null,null,ziTaiId);
                obj.SetRoleModelInfo(info,false);
                obj.ShowGetButton(false);
                obj.SetSuitName(shanZhiData.EquipmentName);
                obj.SetIcon("");
                obj.SetIntro("");
                // Both preview paths close through OnCloseYuLanWindow, which forwards to the
                // callback given in SetOnCloseYuLanWindowCallback.
                obj.SetOnCloseWindow(OnCloseYuLanWindow);
                obj.ShowModelDisplay(null,null);
            });
        }
        else if (zuoLuoId >= 0)
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowWeaponDetailWindow(zuoLuoId,OnCloseYuLanWindow);
        }
    }



    void OnCloseYuLanWindow()
    {
        mOnCloseYuLanWindow?.Invoke();
    }

    void OnGuideFinishCallback(HeiDongGuideStep step)
    {
        // Only the BaoDiGuide step shows this panel's guide.
        if (step == HeiDongGuideStep.BaoDiGuide)
        {
            mUIView.ShowGobjGuide(true);
        }
    }

    void OnClickGuide()
    {
        mUIView.ShowGobjGuide(false);
        dataManager.TrySetToNextGuide();
    }
}
