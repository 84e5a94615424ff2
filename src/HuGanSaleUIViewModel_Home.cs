/*
 * Opens the HuGan sale as a standalone window with an entry animation and a role model dressed in
 * a fixed ShanZhi set and ZuoLuo item. It closes the window once a purchase finishes.
 * ShowHuGanSalePopup loads the prefab, ShowHomeHuGanBanner stores the callbacks and starts the
 * model, and SetRoleShow awaits the outfit and the item before showing the view again. Compared
 * with its base class, it swaps in the ChunJie holiday button in RefreshBuyBtn and closes when the
 * reward page closes. Side windows hand the back button back to this window through
 * SetAndroidBackBtn.
 */
using BrireRel;
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

public class HuGanSaleUIViewModel_Home : HuGanSaleUIViewModel
{
    [SerializeField]
    private Animation openAnimation;

    [SerializeField]
    private GameObject m_NormalButton;

    [SerializeField]
    private ChunJieLimitSaleButton m_ChunJieButton;

    [SerializeField]
    private RoleModelControllerBase roleModelController;

    [SerializeField]
    private KvWindow kvWindow;

    /// <summary>
    /// Set in ShowHomeHuGanBanner. CloseWindow passes it the role service's owned flag for this
    /// sale.
    /// </summary>
    private Action<bool> mOnCloseWindow;

    private Action mOnPaySuccess;

    /// <summary>
    /// Assigned in SetRoleShow after mShanZhi, so a non-null value also means mShanZhi is set.
    /// ClickRetryWeaponTryAnima relies on this.
    /// </summary>
    private ZuoLuoData mWeapon;

    private ShanZhiData mShanZhi;

    /// <summary>
    /// This property and the two below fetch their service from the factory on every access.
    /// </summary>
    protected ShanZhiManager mShanZhiManager
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService(); }
    }

    protected ZuoLuoManager mWeaponService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService(); }
    }

    protected RoleService mRoleService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService(); }
    }

    private void ShowHomeHuGanBanner(Action<bool> onCloseWindow, Action onPaySuccess)
    {
        mOnCloseWindow = onCloseWindow;
        mOnPaySuccess = onPaySuccess;

        ShowView();
        openAnimation.Play("HuGanJinChang");
        // SetRoleShow is handed to the model controller as the callback for when the controller is
        // ready.
        roleModelController.InitRoleModelController(SetRoleShow);
    }

    /// <summary>
    /// Because this is async void, the caller does not wait for it. The ShanZhi parts are applied
    /// before the item, then the skin and pose are set, and ShowView runs again once all of them
    /// are in place.
    /// </summary>
    private async void SetRoleShow()
    {
        var chanaracterId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxPlayerService().GetDefaultCharacterID();

        mShanZhi = mShanZhiManager.GetShanZhiData(127);
        await roleModelController.SetRoleShanZhi(mShanZhi.PartDataList, chanaracterId, true);
        mWeapon = mWeaponService.GetZuoLuoData(322);
        await roleModelController.SetRoleWeapon(mWeapon, chanaracterId);
        roleModelController.SetRoleSkin(mRoleService.GetCharacterDefaultLuFei(""), "", "", "", "");
        roleModelController.ChangeZiTai("Pose_e127", mShanZhi.PartDataList);

        ShowView();
    }
    
    private void CloseWindow()
    {
        // Ownership comes from the role service, so after buyFinish has marked the sale owned, the
        // caller receives true.
        mOnCloseWindow?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetMarketSaleisOwn(saleId));
        GuidePanleSFX.StopALLNoise = false;
        openAnimation.Stop();
        UnityEngine.GameObject.Destroy(gameObject);
    }

    /// <summary>
    /// Points the back button at CloseWindow. It runs after the view is shown, is passed to the KV
    /// window, and runs again after the try-weapon window closes.
    /// </summary>
    private void SetAndroidBackBtn()
    {
        QiXunADManager.SetonClickAndBackBth(CloseWindow);
    }

    protected override void OnAfterShowView()
    {
        base.OnAfterShowView();
        SetAndroidBackBtn();
        GuidePanleSFX.StopALLNoise = true;
    }

    private void ShowKvWin()
    {
        // Unity's bool check on the reference skips a window that is unassigned or destroyed.
        if (kvWindow)
        {
            kvWindow.ShowWindow(SetAndroidBackBtn);
        }
    }

    private void ClickRetryWeaponTryAnima()
    {
        // Does nothing until SetRoleShow has loaded the item. The view is hidden while the try
        // window shows and is shown again when that window closes.
        if (mWeapon != null)
        {
            mUIView.DoHide();
            JinxCommonPopup.jinxCommonPopupInstance.ShowLiBaoBannerTryWeaponWindow(mShanZhi.PartDataList, mWeapon,
                                                                                   JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                                                                                                     .GetLanguage(mWeapon.PartName), () =>
                                                                                                                                         {
                                                                                                                                             mUIView.DoShow();
                                                                                                                                             SetAndroidBackBtn();
                                                                                                                                         });
        }
    }

    protected override void OnCloseChestUi()
    {
        // The base disables buying, then pay-success runs, and then the window always closes.
        base.OnCloseChestUi();
        mOnPaySuccess?.Invoke();
        CloseWindow();
    }

    protected override void RefreshBuyBtn(bool onCuXiao)
    {
        // The base sets the prices first. The ChunJie button then gets its own prices, buy state
        // and countdown from the holiday ID, and buys through BuyItem.
        base.RefreshBuyBtn(onCuXiao);
        string moneyType;
        if (JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().IsChunJieLimitSale() &&
            SingleTon<HolidaySaleConfigService>.ShareSingleTon.ChunJieLimitPurchaseIDs.TryGetValue(saleData.SaleID, out moneyType))
        {
            m_NormalButton.SetActiveEx(false);
            m_ChunJieButton.SetActiveEx(true);
            m_ChunJieButton?.SetLabZhiGouPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedRMBPriceString(moneyType));
            m_ChunJieButton?.SetLabDianQuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedPriceString(moneyType));
            m_ChunJieButton?.SetBuyStatus(JinxBillingService.SharedJinxBillingService.CanUseDianQuanGouMai(moneyType));
            m_ChunJieButton?.ShowGobjZhiGouYuanJia(false);
            m_ChunJieButton?.ShowGobjDianQuanYuanJia(false);
            // When the holiday countdown ends, the window closes.
            m_ChunJieButton?.SetDaoJiShi(JinxServiceFactory.SharedJinxServiceFactory()
                                               .GetHolidaySaleDataService().ChunJieLimitSaleEndTime(), CloseWindow);
            m_ChunJieButton?.SetOnBuyButtonClickedCallback(BuyItem);
        }
        else
        {
            m_NormalButton.SetActiveEx(true);
            m_ChunJieButton.SetActiveEx(false);
        }

    }
    
    /// <summary>
    /// Same loading pattern as the Alpha popup: the loaded component receives the callbacks through
    /// ShowHomeHuGanBanner.
    /// </summary>
    public static void ShowHuGanSalePopup(Transform parent, Action onShowWindow, Action<bool> onCloseWindow, Action onPaySuccess = null)
    {
        JinxCommonPopup.JuhuaShow();
        var saleData = JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoService().FindLiBaoDataByID(saleId);
        parent.AddChildEx<HuGanSaleUIViewModel_Home>("UI/EN_CN/EN/" + saleData.HomePerfeabName, item =>
        {
            JinxCommonPopup.JuhuaHide();
            onShowWindow?.Invoke();
            item.ShowHomeHuGanBanner(onCloseWindow, onPaySuccess);
        });
    }
}
