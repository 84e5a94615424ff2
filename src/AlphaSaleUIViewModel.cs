/*
 * Shows the Alpha sale offer as a popup window and lets the player buy it. ShowAlphaSalePopup
 * loads the prefab under a parent, then ShowAlphaSale stores the caller's callbacks and picks
 * either the normal buy button or the ChunJie limited-sale button. OnInite fills the sale and
 * YuanJia price labels from mSaleData, AutoRefreshData sets the button states and runs the
 * countdown to the sale end, and OnAfterShowView takes over the back button and the music. A
 * purchase goes through ClickBuyButton, whose local buyFinish step marks the sale owned, shows the
 * rewards and then either closes the window or disables buying. CloseWindow reverses the music and
 * noise changes and destroys the object.
 */
using System;
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(AlphaSaleUIView))]
public sealed class AlphaSaleUIViewModel : SaleItemUIViewModelBase<AlphaSaleUIView>
{
    [SerializeField]
    private GameObject m_NormalButton;

    [SerializeField]
    private ChunJieLimitSaleButton m_ChunJieButton;

    /// <summary>
    /// Key for the library record, used both in OnInite and in ShowAlphaSalePopup, so the prefab
    /// and the price data come from the same record.
    /// </summary>
    private const string saleId = "Alpha";

    /// <summary>
    /// Set by ShowAlphaSale. CloseWindow passes it the ElmeTiaDSer.IsOwnPuLuoMiXiuSiGift flag, so
    /// the caller learns whether the gift was owned when the window closed.
    /// </summary>
    private Action<bool> mOnCloseWindow;

    /// <summary>
    /// Invoked from buyFinish after the reward page closes, before the window closes or buying is
    /// disabled.
    /// </summary>
    private Action mOnPaySuccess;

    /// <summary>
    /// Only assigned in OnInite. ShowAlphaSale and ClickBuyButton dereference it, so they rely on
    /// OnInite having run first. AutoRefreshData returns early while it is null.
    /// </summary>
    private JinxMarketLiBaoData mSaleData;

    /// <summary>
    /// True for windows opened through ShowAlphaSalePopup. In buyFinish it decides whether a
    /// finished purchase closes the window or only disables the buy state.
    /// </summary>
    private bool isPopupWindow;

    /// <summary>
    /// Read from the statistics service on every access rather than cached, so both the countdown
    /// and the price choice in ClickBuyButton see the current end time.
    /// </summary>
    private DateTime endTime
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetAlphaSaleEndTime(); }
    }

    /// <summary>
    /// Private entry point, reached from the AddChildEx callback in ShowAlphaSalePopup once the
    /// prefab has loaded.
    /// </summary>
    private void ShowAlphaSale(bool isPopup, Action<bool> onCloseWindow, Action onPaySuccess)
    {
        isPopupWindow = isPopup;
        mOnCloseWindow = onCloseWindow;
        mOnPaySuccess = onPaySuccess;

        ShowView();
        string moneyType;
        // The ChunJie button is used only when the limited sale is running and this sale's ID has
        // a holiday purchase ID. That holiday ID, not the sale's own money types, then supplies
        // the button's prices and buy state.
        if (JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().IsChunJieLimitSale() &&
            SingleTon<HolidaySaleConfigService>.ShareSingleTon.ChunJieLimitPurchaseIDs.TryGetValue(mSaleData.SaleID, out moneyType))
        {
            m_NormalButton.SetActiveEx(false);
            m_ChunJieButton.SetActiveEx(true);
            m_ChunJieButton?.SetLabZhiGouPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedRMBPriceString(moneyType));
            m_ChunJieButton?.SetLabDianQuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedPriceString(moneyType));
            m_ChunJieButton?.SetBuyStatus(JinxBillingService.SharedJinxBillingService.CanUseDianQuanGouMai(moneyType));
            // The holiday button hides both of its YuanJia price displays, so only the holiday
            // price is shown.
            m_ChunJieButton?.ShowGobjZhiGouYuanJia(false);
            m_ChunJieButton?.ShowGobjDianQuanYuanJia(false);
            // When the holiday countdown runs out, the window closes through CloseWindow rather
            // than switching back to the normal button.
            m_ChunJieButton?.SetDaoJiShi(JinxServiceFactory.SharedJinxServiceFactory()
                .GetHolidaySaleDataService().ChunJieLimitSaleEndTime(), CloseWindow);
            // Buying from the holiday button goes through ClickBuyButton, which looks up the same
            // holiday ID again when it chooses the money type.
            m_ChunJieButton?.SetOnBuyButtonClickedCallback(ClickBuyButton);
        }
        else
        {
            // Outside the holiday case, the normal button stays active and the holiday button is
            // hidden.
            m_NormalButton.SetActiveEx(true);
            m_ChunJieButton.SetActiveEx(false);
        }
    }

    public static void ShowAlphaSalePopup(Transform parent, Action onShowWindow, Action<bool> onCloseWindow, Action onPaySuccess = null)
    {
        // The loading indicator stays up while the prefab loads and is hidden again in the load
        // callback.
        JinxCommonPopup.JuhuaShow();
        var saleData = JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoService().FindLiBaoDataByID(saleId);
        // The prefab path is the fixed prefix plus the record's HomePerfeabName. The callback
        // hides the indicator, tells the caller the window is showing, and then opens it as a
        // popup.
        parent.AddChildEx<AlphaSaleUIViewModel>("UI/EN_CN/EN/" + saleData.HomePerfeabName, obj =>
                {
                    JinxCommonPopup.JuhuaHide();
                    onShowWindow?.Invoke();
                    obj.ShowAlphaSale(true, onCloseWindow, onPaySuccess);
                });
    }

    protected override void OnInite()
    {
        base.OnInite();
        mSaleData = JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoService().FindLiBaoDataByID(saleId);
        // The first three labels show the SaleMoneytype price in the point, RMB and DouZuan
        // formats of the billing service. The three YuanJia labels after them show the
        // NormalMoneyType price in the same formats.
        mUIView.SetDianQuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedPriceString(mSaleData.SaleMoneytype));
        mUIView.SetZhiGouPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedRMBPriceString(mSaleData.SaleMoneytype));
        mUIView.SetLabDouZuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedDouZuanPriceString(mSaleData.SaleMoneytype));
        mUIView.SetDianQuanYuanJia(JinxBillingService.SharedJinxBillingService.GetLocalizedPriceString(mSaleData.NormalMoneyType));
        mUIView.SetZhiGouYuanJia(JinxBillingService.SharedJinxBillingService.GetLocalizedRMBPriceString(mSaleData.NormalMoneyType));
        mUIView.SetLabYuanJiaDouZuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedDouZuanPriceString(mSaleData.NormalMoneyType));
        mUIView.ShowGobjZhiGouYuanJia(true);
    }

    /// <summary>
    /// Refreshes the view, but returns before touching it when mSaleData has not been loaded.
    /// </summary>
    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        if (mSaleData == null)
        {
            return;
        }

        // The sale button and the YuanJia button are each judged separately, from
        // CanUseDianQuanGouMai for their own money type, together with the IsPayForDouZuan flag.
        mUIView.SetBuyBtnState(JinxBillingService.SharedJinxBillingService.CanUseDianQuanGouMai(mSaleData.SaleMoneytype),
                               JinxBillingService.IsPayForDouZuan);
        mUIView.SetYuanJiaBuyBtnState(JinxBillingService.SharedJinxBillingService.CanUseDianQuanGouMai(mSaleData.NormalMoneyType),
                                      JinxBillingService.IsPayForDouZuan);
        // Buying is allowed only while ElmeTiaDSer.IsOwnPuLuoMiXiuSiGift is false. CloseWindow
        // reports this same flag to its caller.
        mUIView.SetCanBuyState(!ElmeTiaDSer.IsOwnPuLuoMiXiuSiGift);
        
        // The countdown and the IsZeKou flag start on. The expiry callback turns both off, while
        // the price labels keep the values set in OnInite.
        mUIView.ShowDaoJiShi(true);
        mUIView.SetIsZeKou(true);
        mUIView.SetDaojishiLabel(endTime, () =>
                                          {
                                              mUIView.ShowDaoJiShi(false);
                                              mUIView.SetIsZeKou(false);
                                          });
    }

    /// <summary>
    /// Mutes GuidePanleSFX, routes the back button to CloseWindow and replaces the UI music with
    /// the sale track. CloseWindow undoes each of these.
    /// </summary>
    protected override void OnAfterShowView()
    {
        GuidePanleSFX.StopALLNoise = true;
        QiXunADManager.SetonClickAndBackBth(CloseWindow);
        mAudioService.StopUIBGM();
        mAudioService.PlayBGM("BGM_H83");
    }

    /// <summary>
    /// Public, so that the holiday countdown and the back button can call it. The close callback
    /// runs first; the music is then restored and the object destroyed.
    /// </summary>
    public void CloseWindow()
    {
        mOnCloseWindow?.Invoke(ElmeTiaDSer.IsOwnPuLuoMiXiuSiGift);
        GuidePanleSFX.StopALLNoise = false;
        mAudioService.StopBGM("BGM_H83");
        mAudioService.PlayUIBGM();
        UnityEngine.GameObject.Destroy(gameObject);
    }

    /// <summary>
    /// Chooses the money type in three steps, each able to override the one before: the sale type,
    /// then the normal type once the sale has ended, then the holiday ID when the ChunJie sale
    /// covers this sale.
    /// </summary>
    private void ClickBuyButton()
    {
        var saleType = mSaleData.SaleMoneytype;
        var date = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime();
        // JieFaLaoChang turns the server time into a tick count. When the end time is at or before
        // it, for example when both are the same tick count, the normal price is charged.
        if (endTime.Ticks <= FaLaoHuHang.JieFaLaoChang(date))
        {
            saleType = mSaleData.NormalMoneyType;
        }
        string moneyType;
        // This check runs after the time check, so the holiday ID wins even after the sale has
        // ended.
        if (JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().IsChunJieLimitSale() && SingleTon<HolidaySaleConfigService>.ShareSingleTon.ChunJieLimitPurchaseIDs
                  .TryGetValue(mSaleData.SaleID, out moneyType))
        {
            saleType = moneyType;
        }
        
        // The first callback handles the returned purchase message. The second starts the RMB
        // purchase through YouDianDonXiRMB.
        JinxBillingService.SharedJinxBillingService.YouDianDonxi(saleType, msg =>
                                                                              {
                                                                                  // A purchase counts only when the returned message
                                                                                  // equals the chosen money type. Otherwise both
                                                                                  // values are shown through ShowYouCHEATme and
                                                                                  // nothing is granted.
                                                                                  if (msg == saleType)
                                                                                  {
                                                                                      FlurryStatisticsGame.DianQuan_DianQuanZhiFu(saleType, this.GetType().Name, "ClickBuyButton");
                                                                                      buyFinish();
                                                                                  }
                                                                                  else
                                                                                  {
                                                                                      GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao===" +
                                                                                                                             saleType +
                                                                                                                             "===" + msg);
                                                                                  }
                                                                              }, dianQuanMsg =>
                                                                                                              {
                                                                                                                  JinxBillingService.SharedJinxBillingService
                                                                                                                      .YouDianDonXiRMB(saleType,
                                                                                                                                       msg =>
                                                                                                                                       {
                                                                                                                                           LocDBFeeCharging fee = LocDBFeeChargingOpt
                                                                                                                                               .instance.getFee(saleType);
                                                                                                                                           // The RMB result must match the goodsCode of the fee
                                                                                                                                           // record for the same money type. A missing record
                                                                                                                                           // or a different code shows both values instead of
                                                                                                                                           // granting the sale.
                                                                                                                                           if (fee != null && fee
                                                                                                                                                   .goodsCode.Equals(msg))
                                                                                                                                           {
                                                                                                                                               FlurryStatisticsGame
                                                                                                                                                   .GaoChengGGetReward(
                                                                                                                                                                                    msg,
                                                                                                                                                                                    this.GetType().Name,
                                                                                                                                                                                    "ClickBuyButton");
                                                                                                                                               buyFinish();
                                                                                                                                           }
                                                                                                                                           else
                                                                                                                                           {
                                                                                                                                               GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao===" + saleType +
                                                                                                                                                      "===" + msg);
                                                                                                                                           }
                                                                                                                                       }, null);
                                                                                  // Logged as soon as the RMB purchase is started,
                                                                                  // before its result arrives.
                                                                                  FlurryStatisticsGame.PurchaseInfo(saleType, this.GetType().Name, "ClickBuyButton");
                                                                              });

        // Shared by both payment paths, so the owned flag, the reward page and the closing
        // behaviour are the same whichever way the player paid.
        void buyFinish()
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().SetMarketSaleisOwn(mSaleData.SaleID, true);
            // The follow-up runs only after the reward page is closed. Pay-success runs first;
            // then a popup closes, while any other window only disables further buying.
            chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(mSaleData.SaleRewardlist, () =>
                                                                                                                           {
                                                                                                                               mOnPaySuccess?.Invoke();
                                                                                                                               if (isPopupWindow)
                                                                                                                               {
                                                                                                                                   CloseWindow();
                                                                                                                               }
                                                                                                                               else
                                                                                                                               {
                                                                                                                                   mUIView.SetCanBuyState(false);
                                                                                                                               }
                                                                                                                           });
        }
    }
}
