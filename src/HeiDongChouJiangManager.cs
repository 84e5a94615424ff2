/*
 * Builds the black-hole draw page: InitChouJiangManager keeps the caller's callbacks, shows the
 * guarantee and banner views, loads the black-hole prefab and subscribes to the static
 * guide-finish event. Click handlers only forward to those stored callbacks, so they do nothing
 * until Init has run. ShowPage moves the page on and off screen, and on its first show it plays
 * the entry animation and freezes every MyButton for two seconds. OnDestroy unsubscribes and
 * releases that freeze if it is still held.
 */
using BrireRel;
using System;
using System.Collections;
using System.Threading.Tasks;
using UnityEngine;

public class HeiDongChouJiangManager : MonoBehaviour
{
    [SerializeField] ChouJiangBaoDiValueUIViewModel BaoDiVM;
    [SerializeField] GaiLvUpBannerUIViewModel BannerVM;
    [SerializeField] GameObject gobjTenBtnGuide;
    [SerializeField] Animation animaJinChang;
    [SerializeField] Transform dingGuiBtnParnet;
    [SerializeField] Transform kvWindowParent;
    [SerializeField] HeiDongNanacoCuXiaoBtn nanacoCuXiaoBtn;
    [SerializeField] Transform BlackHoleParent;



    /// <summary>
    /// Set by InitChouJiangManager. Every handler invokes them with ?., so a missing callback is
    /// simply skipped.
    /// </summary>
    Action<bool> mShowTenKaiJiangPage;
    Action mShowOneKaiJiangPage;
    Action mShowHeiDongHuoBiBuZuTips;
    Action mSetAndroidBackBtn;
    Action mShowGaiLvTipsWindow;
    Action mShowMeiZhouLimitSalePopupWindow;
    DingGuiBtnUIViewModel dingGuiBtn;
    HeiDongKvWindowControl kvWindow;
    /// <summary>
    /// True only while LockButton holds the global freeze, so OnDestroy knows whether it must
    /// release it.
    /// </summary>
    bool mIsLockingButton;
    /// <summary>
    /// Fetched from the shared service factory on every access instead of being cached.
    /// </summary>
    HeiDongDataManager dataManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetHeiDongDataManager();
        }
    }

    public async Task InitChouJiangManager(Action onOnClickDingGuiItem, Action<bool> showTenKaiJiangPage, Action showOneKaiJiangPage, Action showHeiDongHuoBiBuZuTips, Action setAndroidBackBtn, Action onNanacoCuXiaoTimeOut, Action showGaiLvTipsWindow, Action showMeiZhouLimitSalePopupWindow)
    {
        // The promotion countdown ends at the next Monday by server time. The button starts
        // hidden.
        nanacoCuXiaoBtn.InitBtn(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetNextDayOfWeekDate(DayOfWeek.Monday), onNanacoCuXiaoTimeOut);
        ShowNanacoCuXiaoBtn(false);

        mShowTenKaiJiangPage = showTenKaiJiangPage;
        mShowOneKaiJiangPage = showOneKaiJiangPage;
        mShowHeiDongHuoBiBuZuTips = showHeiDongHuoBiBuZuTips;
        mSetAndroidBackBtn = setAndroidBackBtn;
        mShowGaiLvTipsWindow = showGaiLvTipsWindow;
        mShowMeiZhouLimitSalePopupWindow = showMeiZhouLimitSalePopupWindow;
        BaoDiVM.ShowView(true);
        BannerVM.SetOnCloseYuLanWindowCallback(setAndroidBackBtn);
        BannerVM.ShowView(true);
        await LoadDingGuiBtn();
        await LoadBlackHole();
        ShowGobjTenBtnGuide(false);
        // This is a static event, so the matching unregister in OnDestroy must stay paired with
        // it.
        HeiDongDataManager.RegisterOnGuideFinishEvent(OnGuideFinishCallback);
    }

    async Task LoadBlackHole()
    {
        var hole = await ViewBaseEx.AddChildEx(BlackHoleParent, "PrimitiveObjects/BigEvent/HeiHuZi/@@HeiHuZi-HeiDong");
        hole.name = "HeiDongReal";
    }

    private void OnDestroy()
    {
        HeiDongDataManager.UnregisterOnGuideFinishEvent(OnGuideFinishCallback);
        // Stopping by name works only because ShowPage starts the coroutine with the same string
        // name.
        StopCoroutine("LockButton");
        // If the object is destroyed mid-lock, the coroutine never reaches its reset, so the
        // static freeze is cleared here.
        if (mIsLockingButton)
        {
            mIsLockingButton = false;
            MyButton.isFreeze = false;
        }
    }

    async Task LoadDingGuiBtn()
    {
    }

    public void ShowPage(bool show)
    {
        // Hides the page by moving it to x = 10000 rather than deactivating it, so the object and
        // its coroutines stay alive.
        transform.SetLocalVector3_X(show ? 0 : 10000);
        //转镜转场动画
        if (show && mNeedPlayEnterDongHuaByEnter)
        {
            // Cleared before playing, so the entry animation and lock happen only on the first
            // show.
            mNeedPlayEnterDongHuaByEnter = false;
            animaJinChang.Play("HeiDongShow");
            StartCoroutine("LockButton");
        }
    }

    IEnumerator LockButton()
    {
        mIsLockingButton = true;
        // isFreeze is static, so this blocks every MyButton, not just this page's buttons.
        MyButton.isFreeze = true;
        yield return new WaitForSeconds(2f);
        MyButton.isFreeze = false;
        mIsLockingButton = false;
    }

    async void ShowKvWindow()
    {
        // The window is created once behind the loading spinner and reused on later calls.
        if (kvWindow == null)
        {
            JinxCommonPopup.JuhuaShow();
            kvWindow = await ViewBaseEx.AddChildEx<HeiDongKvWindowControl>(kvWindowParent, "PrimitiveObjects/BigEvent/HeiHuZi/@@HeiHuZi_kvWindow");
            kvWindow.ShowGobjWindow(false);
            JinxCommonPopup.JuhuaHide();
        }

        kvWindow.ShowKvWindow(dataManager.GetRewardGaiLvUpBannerIndex(), dataManager.GetCurUpIndex(), mSetAndroidBackBtn);
    }

    void ShowGaiLvTipsWindow()
    {
        mShowGaiLvTipsWindow?.Invoke();
    }

    void ShowMeiZhouLimitSalePopupWindow()
    {
        mShowMeiZhouLimitSalePopupWindow?.Invoke();
    }



    void OnClickOnce()
    {
        mShowOneKaiJiangPage?.Invoke();
    }

    void OnClickTen()
    {
        RealOpenTen(false);
    }

    void RealOpenTen(bool isGuide)
    {
        mShowTenKaiJiangPage?.Invoke(isGuide);
    }

    void ShowGobjTenBtnGuide(bool show)
    {
        gobjTenBtnGuide.SetActive(show);
    }

    void OnGuideFinishCallback(HeiDongGuideStep step)
    {
        // Only the HeiDongBiGuide step reveals the ten-draw guide marker.
        if (step == HeiDongGuideStep.HeiDongBiGuide)
        {
            ShowGobjTenBtnGuide(true);
        }
    }

    void OnClickGuide()
    {
        ShowGobjTenBtnGuide(false);
        // Advances the guide before opening the page. Unlike OnClickTen, this passes isGuide =
        // true.
        dataManager.TrySetToNextGuide();
        RealOpenTen(true);
    }

    /// <summary>
    /// Starts true and is cleared by ShowPage after the first visible show.
    /// </summary>
    bool mNeedPlayEnterDongHuaByEnter = true;

    public void ShowNanacoCuXiaoBtn(bool isShow)
    {
        nanacoCuXiaoBtn.ShowBtn(isShow);
    }

    public void RefreshNanacoCuXiaoCanBuyState()
    {
        nanacoCuXiaoBtn.RefreshCanBuyState();
    }
}
