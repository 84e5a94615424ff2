/*
 * Hosts a currency purchase popup with two sliding pages: gold/diamond and coupons.
 * ShowHuoBiSalePopup is the entry point. It initialises both list managers, the tab callbacks and
 * the currency-count listeners once. It forwards the caller's chest-close callback to the page for
 * the requested currency, snaps to that page and opens the window. Tab clicks animate between the
 * pages. While a reward chest or the first-charge preview is on screen, the window is hidden, and
 * it comes back when they close. OnDestroy removes the count listeners.
 */
using DG.Tweening;
using BrireRel;
using System;
using UnityEngine;
using UnityEngine.UI;

public class HuoBiSalePopupWindowManager : MonoBehaviour
{
    [SerializeField] private GameObject gobjShiPei;
    [SerializeField] private GameObject Window;

    [SerializeField] private JinBiZuanShiSaleListManager jinBiZuanShiSaleListManager;
    [SerializeField] private DianQuanSaleListManager dianQuanSaleListManager;

    [SerializeField] private YeQianUIView JinBiYeQian;
    [SerializeField] private YeQianUIView DianQuanYeQian;

    [SerializeField] private UILabel LabDiamonCount;
    [SerializeField] private UILabel LabCoinCount;
    [SerializeField] private UILabel LabDianQuanCount;

    [SerializeField] private AnimationCurve MyLiner;
    [SerializeField] private Transform TraLeftPoint;
    [SerializeField] private Transform TraRightPoint;

    /// <summary>
    /// Holds the page last shown. JinBi and ZuanShi both map to the left page.
    /// </summary>
    private HuoBiType mHuoBiType = HuoBiType.ZuanShi;
    private bool mIsInit;
    private Action mOnCloseWindowCallBack;
    /// <summary>
    /// These two values are re-read from the marker transforms on every ChangePage call, so moving
    /// the markers in the scene changes the slide distance.
    /// </summary>
    private float LeftPoint;
    private float RightPoint;
    private void Awake()
    {
        // The window starts hidden and becomes visible only through ShowHuoBiSalePopup or after a
        // chest or preview closes.
        gobjShiPei.SetActive(true);
        Window.SetActive(false);
    }

    public void ShowHuoBiSalePopup(HuoBiType targetType, Action onCloseChestUiCallBack, Action closeWindowCallBack, bool needShowBuZuTips = false)
    {
        // InitPage returns at once after its first call, so the listeners and callbacks it sets
        // are registered only once per component.
        InitPage();

        switch (targetType)
        {
            case HuoBiType.JinBi:
                jinBiZuanShiSaleListManager.SetJinBiExtraCallBack(onCloseChestUiCallBack);
                break;
            case HuoBiType.ZuanShi:
                jinBiZuanShiSaleListManager.SetZuanShiExtraCallBack(onCloseChestUiCallBack);
                break;
            case HuoBiType.DianQuan:
                dianQuanSaleListManager.SetExtraCallBack(onCloseChestUiCallBack);
                break;
            // Other currency types attach no extra callback, but the window still opens.
            default:
                break;
        }


        mOnCloseWindowCallBack = closeWindowCallBack;

        ChangePage(targetType, true);
        // The layout is checked again on each open because ownership of the "Zombie" sale can
        // change between opens.
        dianQuanSaleListManager.RefreshIsShowingZombie();
        SetBackBtnToCloseWindow();

        Window.SetActive(true);
        // needShowBuZuTips defaults to false, so callers that omit it hide the coupon shortage
        // tip.
        dianQuanSaleListManager.SetNeedShowDianQuanBuZuTips(needShowBuZuTips);
        dianQuanSaleListManager.XianShiLeiChongCheckIsGotReward();
    }
    private void SetBackBtnToCloseWindow()
    {
        // The back button closes this popup. OnCloseYuLan registers it again when the preview
        // window closes.
        QiXunADManager.SetonClickAndBackBth(CloseWindow);
    }
    private void OnDestroy()
    {
        QiaoYeBiManager.UnregisterUI2DianJuanCount(RefreshDianQuanCount);
        HuoBiDataService.UnregisterUI2DiamondCount(RefreshDiamondCount);
        HuoBiDataService.UnregisterUI2CoinCount(RefreshCoinCount);
    }


    private void ClickJinBiYeQian()
    {
        ChangePage(HuoBiType.JinBi, false);
    }

    private void ClickDianQuanYeQian()
    {
        ChangePage(HuoBiType.DianQuan, false);
    }

    public void CloseWindow()
    {
        mOnCloseWindowCallBack?.Invoke();
        Window.SetActive(false);
    }

    //更换界面并且做动效
    private void ChangePage(HuoBiType huoBiType, bool isInit)
    {

        // Example: with the left marker at x = -720 and the right at x = 720, showing DianQuan
        // moves the gold page from 0 to -720 and the coupon page from 720 to 0. JinBi or ZuanShi
        // reverses this. For these three types, the chosen page ends at x = 0.
        LeftPoint = TraLeftPoint.localPosition.x;
        RightPoint = TraRightPoint.localPosition.x;
        float JinBiMovebefore = 0, JinBiMoveAfter = 0, DianQuanMoveBefore = 0, DianQuanMoveAfter = 0;
        switch (huoBiType)
        {
            case HuoBiType.JinBi:
            case HuoBiType.ZuanShi:
                JinBiMovebefore = LeftPoint;
                JinBiMoveAfter = 0;
                DianQuanMoveBefore = 0;
                DianQuanMoveAfter = RightPoint;
                break;
            case HuoBiType.DianQuan:
                JinBiMovebefore = 0;
                JinBiMoveAfter = LeftPoint;
                DianQuanMoveBefore = RightPoint;
                DianQuanMoveAfter = 0;
                break;
        }
        // On a tab click, choosing the current page returns before the tabs are touched. On init,
        // positions are set instantly, whatever mHuoBiType holds.
        if (!isInit)
        {
            if (mHuoBiType == huoBiType)
            {
                return;
            }
            //界面滑动动效
            DoTweenTool.TweenLocalMoveX(jinBiZuanShiSaleListManager.transform, JinBiMovebefore, JinBiMoveAfter, 0.5f, MyLiner);
            DoTweenTool.TweenLocalMoveX(dianQuanSaleListManager.transform, DianQuanMoveBefore, DianQuanMoveAfter, 0.5f, MyLiner);
        }
        else
        {
            jinBiZuanShiSaleListManager.transform.SetLocalVector3_X(JinBiMoveAfter);
            dianQuanSaleListManager.transform.SetLocalVector3_X(DianQuanMoveAfter);
        }
       

        // ZuanShi also highlights the gold tab because it shares the left page.
        JinBiYeQian.SetYeQianOnChoose(huoBiType == HuoBiType.JinBi || huoBiType == HuoBiType.ZuanShi);
        DianQuanYeQian.SetYeQianOnChoose(huoBiType == HuoBiType.DianQuan);

        mHuoBiType = huoBiType;
    }

    private void InitPage()
    {
        if (mIsInit)
        {
            return;
        }

        jinBiZuanShiSaleListManager.InitJinBiZuanShiSaleList(OnShowChestUi, OnCloseChestUi, OnCloseChestUi);
        // A null red-point callback is passed, so this popup handles no tab red point.
        dianQuanSaleListManager.InitDianQuanSalePage(null, OnShowChestUi, OnCloseChestUi, ClickShowShouChongGiftModel);

        JinBiYeQian.SetClickCB(ClickJinBiYeQian);
        DianQuanYeQian.SetClickCB(ClickDianQuanYeQian);

        // The window stays hidden here and is activated later in ShowHuoBiSalePopup.
        Window.SetActiveEx(false);
        jinBiZuanShiSaleListManager.SetActiveEx(true);
        dianQuanSaleListManager.SetActiveEx(true);

        QiaoYeBiManager.RegisterUI2DianJuanCount(RefreshDianQuanCount, true);
        HuoBiDataService.RegisterUI2DiamondCount(RefreshDiamondCount, true);
        HuoBiDataService.RegisterUI2CoinCount(RefreshCoinCount, true);

        mIsInit = true;
    }

    private void OnShowChestUi()
    {
        // The window is hidden while the reward chest shows, and the purchase sound plays.
        // OnCloseChestUi brings the window back.
        Window.SetActive(false);
        JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().PlaytAudio("SFX_Buy_Succeed");
    }

    private void OnCloseChestUi()
    {
        Window.SetActive(true);
    }

    private void RefreshDiamondCount(int count)
    {
        LabDiamonCount.SetTextEx(count);
    }
    private void RefreshCoinCount(int count)
    {
        LabCoinCount.SetTextEx(count);
    }
    private void RefreshDianQuanCount(int OwerCount)
    {
        LabDianQuanCount.SetTextEx(OwerCount);
    }


    private void ClickShowShouChongGiftModel()
    {
        // The preview window reports its open and close through OnShowYuLan and OnCloseYuLan,
        // which hide and restore this popup.
        JinxCommonPopup.jinxCommonPopupInstance.ShowShouChongWindow(null, null, OnShowYuLan, OnCloseYuLan);
    }


    public void OnCloseYuLan()
    {
        SetBackBtnToCloseWindow();
        Window.SetActive(true);
    }


    public void OnShowYuLan()
    {
        Window.SetActive(false);
    }
    
}
