/*
 * Binds one sale record (TData) to a banner view (TView). SetSaleData must run first, because the
 * refresh methods read mCurSaleData for its ID and money types. RefreshBannerInfo chooses between
 * the ChunJie limited-sale button and the normal button. It then shows or hides the discount and
 * original-price markers and fills the prices for either the sale or the normal money type.
 * CloseWindow hides the view and then notifies the owner. Derived classes supply ClickBuyButton.
 */
using System;
using YooAsset;
using UnityEngine;
using BrireRel;

public abstract class LiBaoBannerUIViewModelBase<TView, TData> : ViewModeBase<TView>
    where TView : LiBaoBannerUIViewBase
    where TData : JinxMarketSaleDataBase
{
    /// <summary>
    /// Stays null until SetSaleData assigns it.
    /// </summary>
    protected TData mCurSaleData;

    [SerializeField] GameObject m_NormalButton;
    [SerializeField] ChunJieLimitSaleButton m_ChunJieButton;

    protected Action mOnCloseWindow;

    /// <summary>
    /// These properties ask the service factory again on every access instead of caching the
    /// service.
    /// </summary>
    protected ShanZhiManager mShanZhiManager => JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService();
    protected ZuoLuoManager mWeaponService => JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService();
    protected RoleService mRoleService => JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService();

    public virtual void SetSaleData(TData data)
    {
        mCurSaleData = data;
        // The displayed name is the language-service text for SaleNameLocalKey, not the key
        // itself.
        mUIView.SetLabName(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(data.SaleNameLocalKey));
    }

    /// <summary>
    /// RefreshBannerInfo
    /// </summary>
    /// <param name="curPushId">
    /// 如果有促销，促销ID
    /// 如果没有促销，为null
    /// </param>
    public virtual void RefreshBannerInfo(string curPushId)
    {
        // A null curPushId gives false unless SaleID is also null. Example: SaleID "A" with
        // curPushId "A" refreshes as pushing.
        RefreshBannerInfo(mCurSaleData.SaleID == curPushId);
    }

    public virtual void RefreshBannerInfo(bool isPushing)
    {
        // Both conditions must hold: a ChunJie sale is running, and this SaleID maps to a ChunJie
        // purchase ID. That mapped ID, not the sale's own money types, supplies the ChunJie
        // button's prices.
        if (JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().IsChunJieLimitSale()  && SingleTon<HolidaySaleConfigService>.ShareSingleTon.ChunJieLimitPurchaseIDs.TryGetValue(mCurSaleData.SaleID , out string ID ))
        {
            m_NormalButton.SetActiveEx(false);
            m_ChunJieButton.SetActiveEx(true);
            m_ChunJieButton?.SetLabZhiGouPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedRMBPriceString(ID, "0"));
            m_ChunJieButton?.SetLabDianQuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedPriceString(ID, "0")); 
            m_ChunJieButton?.SetBuyStatus(JinxBillingService.SharedJinxBillingService.CanUseDianQuanGouMai(ID));
            m_ChunJieButton?.ShowGobjZhiGouYuanJia(false);
            m_ChunJieButton?.ShowGobjDianQuanYuanJia(false);
            // When the ChunJie countdown ends, CloseWindow runs.
            m_ChunJieButton?.SetDaoJiShi(JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().ChunJieLimitSaleEndTime(), CloseWindow);
            // Buy clicks on the ChunJie button go to the derived class's ClickBuyButton.
            m_ChunJieButton?.SetOnBuyButtonClickedCallback(ClickBuyButton);
        }
        else
        {
            m_NormalButton.SetActiveEx(true);
            m_ChunJieButton.SetActiveEx(false);
        }
        // The discount label and all three original-price markers appear only while pushing.
        mUIView.ShowZheKou(isPushing);
        mUIView.ShowDianQuanYuanjia(isPushing);
        mUIView.ShowZhiGouYuanjia(isPushing);
        mUIView.ShowGobjDouZuanYuanJia(isPushing);
        if (isPushing)
        {
            SetInfoToOnSale();
        }
        else
        {
            SetInfoToOnNormal();
        }
    }

    /// <summary>
    /// Original prices come from NormalMoneyType and current prices from SaleMoneytype. The
    /// discount text is built from both plus Zhekou.
    /// </summary>
    protected virtual void SetInfoToOnSale()
    {
        mUIView.SetDianQuanYuanjia(JinxBillingService.SharedJinxBillingService.GetLocalizedPriceString(mCurSaleData.NormalMoneyType, "0"));
        mUIView.SetZhiGouYuanjia(JinxBillingService.SharedJinxBillingService.GetLocalizedRMBPriceString(mCurSaleData.NormalMoneyType, "0"));
        mUIView.SetLabYuanJiaDouZuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedDouZuanPriceString(mCurSaleData.NormalMoneyType, "0"));

        mUIView.SetDianQuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedPriceString(mCurSaleData.SaleMoneytype, "0"));
        mUIView.SetZhiGouPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedRMBPriceString(mCurSaleData.SaleMoneytype, "0"));
        mUIView.SetLabDouZuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedDouZuanPriceString(mCurSaleData.SaleMoneytype, "0"));
        mUIView.SetLabZeKou(JinxBillingService.SharedJinxBillingService.GetZheKouString(mCurSaleData.NormalMoneyType, mCurSaleData.SaleMoneytype, mCurSaleData.Zhekou));

        // DianQuan availability is judged on the sale money type, while DouZuan follows the static
        // IsPayForDouZuan flag.
        mUIView.SetBuyButtonStatus(JinxBillingService.SharedJinxBillingService.CanUseDianQuanGouMai(mCurSaleData.SaleMoneytype), JinxBillingService.IsPayForDouZuan);
    }

    /// <summary>
    /// Only the current prices are written. The original-price labels keep their old text, but
    /// RefreshBannerInfo has already hidden them.
    /// </summary>
    protected virtual void SetInfoToOnNormal()
    {
        mUIView.SetDianQuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedPriceString(mCurSaleData.NormalMoneyType, "0"));
        mUIView.SetZhiGouPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedRMBPriceString(mCurSaleData.NormalMoneyType, "0"));
        mUIView.SetLabDouZuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedDouZuanPriceString(mCurSaleData.NormalMoneyType, "0"));
        mUIView.SetBuyButtonStatus(JinxBillingService.SharedJinxBillingService.CanUseDianQuanGouMai(mCurSaleData.NormalMoneyType), JinxBillingService.IsPayForDouZuan);
    }

    public virtual void CloseWindow()
    {
        // The view is hidden before the owner's close callback runs.
        HideView();
        mOnCloseWindow?.Invoke();
    }

    protected abstract void ClickBuyButton();
}
