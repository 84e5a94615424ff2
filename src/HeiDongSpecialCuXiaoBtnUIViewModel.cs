/*
 * Shows or hides the special-sale entry button each time the special-sale end-time event fires. It
 * subscribes in OnInite and unsubscribes when the HeiDong destroy event fires. Each event decodes
 * the stored purchase count and compares it with the limit. At or above the limit the button
 * hides; otherwise it shows with a countdown that hides it when time runs out.
 */
using System;
using UnityEngine;
using BrireRel;

[RequireComponent(typeof(HeiDongSpecialCuXiaoBtnUIView))]
public class HeiDongSpecialCuXiaoBtnUIViewModel : BrireRel.ViewModeBase<HeiDongSpecialCuXiaoBtnUIView>
{
    /// <summary>
    /// These properties go through the service factory on every access, so mSaleData is read fresh
    /// each time.
    /// </summary>
    HeiDongDataManager dataManager { get { return JinxServiceFactory.SharedJinxServiceFactory().GetHeiDongDataManager(); } }

    JinxUserInfoService userInfoService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService();
        }
    }
    HeiDongLimitCuXiaoConfig mSaleData
    {
        get
        {
            return dataManager.GetSpecialCuXiaoConfig();
        }
    }

    protected override void OnInite()
    {

        // Paired with the unsubscription in OnDestroyEvent.
        HeiDongDataManager.RegisterSpecialSaleEndTimeEvent(this.OnChangeSpecialSaleEndTime, -1, true);
        HeiDongEventManager.RegisterOnDestroyEvent(OnDestroyEvent);
    }
    void OnDestroyEvent()
    {
        HeiDongDataManager.UnregisterSpecialSaleEndTimeEvent(this.OnChangeSpecialSaleEndTime);
    }

    private void OnChangeSpecialSaleEndTime(long endTime)
    {
        // As in the weekly item, 99 is used when the uid is missing, which hides the button unless
        // the limit exceeds 99.
        int buyTimes = 99;
        string uid = userInfoService.GetJinxUserId();
        if (!string.IsNullOrEmpty(uid) && !"-1".Equals(uid))
        {
            buyTimes = IntTool.Parse(FaLaoHuHang.JieFaLaoZi(dataManager.GetSpecialCuXiaoGouMaiCiShu()).Replace(uid, ""));
        }
        int limitTimes = FaLaoHuHang.JieFaLaoZheng(mSaleData.LimitTimes);

        //目前这种写法只能计数
        if (buyTimes >= limitTimes)
        {
            mUIView.DoHide();
            return;
        }
        else
        {
            mUIView.DoShow();
            // new DateTime(long) treats endTime as ticks.
            mUIView.SetDaoJiShi(new DateTime(endTime), mUIView.DoHide);
        }

    }
}
