/*
 * Drives the holiday cumulative-top-up banner once SetDatas has supplied the activity data and
 * close callbacks; refresh and click handling return early while the data is null. AutoRefreshData
 * starts the countdown and feeds the parsed progress and target to SetCurValue, and
 * OnChangeCurJinDu draws them. OnAfterShowView mutes guide sounds and routes the back button to
 * CloseWindow. CloseWindow fires the window callback, destroys this object and lifts the mute.
 */
using UnityEngine;
using BrireRel;
using System;

public abstract class HolidayLeiChongBannerUIViewModelBase<T> : UIJinDuTiaoViewModelBase<T>, HolidayLeiChongBannerUIViewModel where T : HolidayLeiChongBannerUIViewBase
{
    HolidayLeiChongData mLeiChongData;
    Action CloseWindowCallBack, CloseChestUICallBack;
    string price;

    AudioService mAudioService { get { return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService(); } }

    protected string Price
    {
        get
        {
            if(string.IsNullOrEmpty(price))
            {
                string RecoinJiJinTiShi = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("LJCZ_Lingjiangtishi");
                // Computed on first read and then cached, so the first text is kept for this
                // instance even if SetDatas supplies new data; the localized text is the format
                // string and the target price is its argument.
                price = string.Format(JinxServerTimeServiceImpl.cultureInfo,RecoinJiJinTiShi, JinxServiceFactory.SharedJinxServiceFactory().GetLeiChongDataManager().GetLeiChongTargetPrice(mLeiChongData));
            }
            return price;
        }
    }

    public virtual void SetDatas(HolidayLeiChongData data,Action closeChestUICallBack, Action closeWindowCallBack)
    {
        mLeiChongData = data;
        CloseChestUICallBack = closeChestUICallBack;
        CloseWindowCallBack = closeWindowCallBack;
    }

    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        if (mLeiChongData == null) return;
        // Reaching the end time closes the window through CloseWindow.
        mUIView.SetDaoJiShi(mLeiChongData.EndActiveTime, CloseWindow);

        var theMaxJinDu = FaLaoHuHang.JieFaLaoZheng(mLeiChongData.LeiChongTarget);
        var theCurJinDu= FaLaoHuHang.JieFaLaoZheng(JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().GetHolidayLeiChongJinDu(mLeiChongData.UniqueId));

        SetCurValue(theCurJinDu, theMaxJinDu);
    }

    protected override void OnAfterShowView()
    {
        GuidePanleSFX.StopALLNoise = true;
        AlneNorADManager.SetonClickAndBackBth(CloseWindow);
        // The BGM swap is skipped when no data is set or its AudioName is "0".
        if (mLeiChongData != null && mLeiChongData.AudioName != "0")
        {
            mAudioService.StopUIBGM();
            mAudioService.PlayBGM(mLeiChongData.AudioName, 1f, true, true, 1f);
        }


    }
    void CloseWindow()
    {
        CloseWindowCallBack?.Invoke();
        GameObject.Destroy(gameObject);
        GuidePanleSFX.StopALLNoise = false;
        if (mLeiChongData != null && mLeiChongData.AudioName != "0")
        {
            mAudioService.StopUIBGM();
            mAudioService.PlayBGM(mLeiChongData.AudioName, 1f, true, true, 1f);
        }
    }
    #region ANNO
    public void OnClickLingQu()
    {
        if (mLeiChongData == null) return;
        // Only the three listed states are handled; any other result leaves the window as it is.
        switch (JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().LingQuLeiChong(mLeiChongData))
        {
            case CanGetState.CanGet:
                // Registered before the reward page opens so that closing that page runs the chest
                // callback and then closes this window.
                chestPlayingUIManager.chestPlayingUIManagerInstance.SetCloseChestPlayingUICallBack(()=> 
                {
                    CloseChestUICallBack?.Invoke();
                    CloseWindow();
                });
                chestPlayingUIManager.chestPlayingUIManagerInstance.ShowRewardPageNoChangeGetWay(null);
                break;
            case CanGetState.Done:
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("LeiJiDianQuanBuyNum_YiLingQu");
                break;
            case CanGetState.NotCanGet:
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(Price);
                break;
        }
    }
    #endregion

    protected override void OnChangeCurJinDu(int cur, int max)
    {
        // Negative progress or a target of zero or less blanks the bar and label but leaves the
        // red point as it was.
        if (cur < 0 || max <= 0)
        {
            mUIView.SetSlider(0);
            mUIView.SetSliderLab("");
            return;
        }
        // Example: cur 150 and max 100 clamp to 100, giving slider 1 and showing the red point;
        // cur 30 and max 120 give 0.25 without it.
        if (cur > max) cur = max;
        float slider = (float)cur / max;
        mUIView.SetSlider(slider);
        mUIView.SetSliderLab(slider.ToStringEX("P"));
        mUIView.ShowMaxRedPoint(cur >= max);
    }
}
