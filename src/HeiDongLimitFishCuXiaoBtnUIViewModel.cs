/*
 * Shows or hides the limited-fish sale button in response to end-time events. OnInite registers
 * the handler with HeiDongDataManager and arranges for it to be unregistered on the HeiDong
 * destroy event. Each end time either hides the button when AllLimitFinishSaleIsBuy holds, or
 * shows it with a countdown that hides it at expiry.
 */
using System;
using UnityEngine;
using BrireRel;
using Google.Play.Review;


[RequireComponent(typeof(HeiDongLimitFishCuXiaoBtnUIView))]
public class HeiDongLimitFishCuXiaoBtnUIViewModel : ViewModeBase<HeiDongLimitFishCuXiaoBtnUIView>
{
    HeiDongDataManager dataManager
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetHeiDongDataManager(); }
    }

    protected override void OnInite()
    {
        HeiDongDataManager.RegisterLimitFishSaleEndTimeEvent(OnChangeSpecialSaleEndTime, -1, true);
        HeiDongEventManager.RegisterOnDestroyEvent(OnDestroyEvent);
    }

    void OnDestroyEvent() {
        HeiDongDataManager.UnregisterLimitFishSaleEndTimeEvent(OnChangeSpecialSaleEndTime);
    }

    void OnChangeSpecialSaleEndTime(long endTime)
    {
        if (dataManager.AllLimitFinishSaleIsBuy()) {
            mUIView.DoHide();
            return;
        }

        mUIView.DoShow();

        // endTime is taken as DateTime ticks, and DoHide is the expiry callback.
        mUIView.SetDaoJiShi(new DateTime(endTime), mUIView.DoHide
            );
    }

}
