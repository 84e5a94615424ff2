/*
 * Drives the shop screen: it switches between four sale pages and their tab buttons, shows the
 * currency, score bonus and ad-related tips, and runs the purchase flow for limited sales.
 * RealShowMarket is the entry point. It wires the tab click callbacks and hands each page the buy
 * handler, the buy-button refresh and the back-button reset, then awaits the general sale page's
 * item setup last. A purchase picks a price id, sends it to billing, and on a matching callback
 * marks the sale owned and opens the reward page. When that page closes, the buy buttons of the
 * general and weapon pages are refreshed. The back action always leads to MarketToHome, which
 * hides the shop and hands control back to the home UI.
 */
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;

public class MarketUiJump : MonoBehaviour
{
    #region UI

    public UILabel NOINSTLlAD;
    public JinxMarketSale OtherSalePage;
    public JinxMarketWeaponSalePage WeaponSalePage;
    public DianQuanSaleManager DianQuanSalePage;
    public BagSalePageManager XiongMaoSalePage;
    public UILabel LabCoinCount;
    public UILabel LabScroeAdition;
    public YeQianUIView SaleButton;
    public YeQianUIView DianQuanSaleButton;
    public YeQianUIView XiongMaoSaleButton;
    public YeQianUIView WeaponSaleButton;
    public GameObject NoAdtips;
    public GameObject NoAdtipsQiPao;
    public GameObject Mutipl;


    [SerializeField] private AdCoinUIViewModel adCoinUIViewModel;

    #endregion


    private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
    private GameDataLocal DataLocal => JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal();

    /// <summary>
    /// Re-read from the default character on every access, so it is true exactly while that
    /// character's IsNoINSTLlADs flag is false.
    /// </summary>
    private bool NeedShowNOINSTLlADTips => !(JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService()
        .GetDefaultCharacter().IsNoINSTLlADs);

    private void Start()
    {
        if (NOINSTLlAD != null)
        {
            NOINSTLlAD.gameObject.SetActive(NeedShowNOINSTLlADTips);
        }

        if (LabScroeAdition != null)
        {
            // The score bonus is shown in the opposite case to the NOINSTLlAD tips.
            LabScroeAdition.transform.parent.gameObject.SetActive(!NeedShowNOINSTLlADTips);
        }
        //如果有预支领取商店可以领取的奖励的显示红点
        RefreshSaleRedPoint();

        // Paired with the unregister in OnDestroy, so the label stops receiving count updates once
        // this object is destroyed.
        QiaoYeBiManager.RegisterUI2DianJuanCount(SetDianQuanCount, true);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.REFRESH_SALEMARK_REN_POINT);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_ASSET_REFRESH);
    }

    /// <summary>
    /// 刷新商店按钮红点
    /// </summary>
    private void RefreshSaleRedPoint()
    {
        // The red point is lit only while at least one free chest can still be claimed.
        SaleButton.SetNeedShowRedPoint(
            JinxServiceFactory.SharedJinxServiceFactory().GetAdvertisingCollectionService().GetCanGetFreeChestTimes >
            0);
    }

    public void RefreshDianQuanSaleRedPoint(bool haveRedPoint)
    {
        DianQuanSaleButton.SetNeedShowRedPoint(haveRedPoint);
    }

    public void RefreshAsset()
    {
        // Returns before touching any label when this object has no child transforms.
        if (this.transform.childCount == 0)
            return;

        if (!NeedShowNOINSTLlADTips)
        {
            var CurSorce = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService()
                .GetScoreMultiplierWithGameStart();
            // The multiplier is a fraction turned into a percentage, e.g. 0.25 gives 25 and the
            // label reads "+25%"; Convert.ToInt32 rounds rather than truncates.
            var val = System.Convert.ToInt32(CurSorce * 100f);
            LabScroeAdition.text = "+" + IntTool.ToStringEX(val) + "%";
            LabScroeAdition.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            LabScroeAdition.transform.parent.gameObject.SetActive(false);
        }
        adCoinUIViewModel.AutoRefreshData();
    }

    private void SetDianQuanCount(int ownCount)
    {
        BrireRel.UIViewEx.SetTextEx(LabCoinCount, ownCount);
    }

    public async Task RealShowMarket()
    {
        // All of these steps run synchronously before the await, so tabs, page callbacks and the
        // back button are ready before the general page finishes loading its items.
        adCoinUIViewModel.ShowView(false);
        RefreshAsset();
        NoAdtipsQiPao.SetActive(false);

        // The tips button starts in its "show bubble" state to match the bubble that was just
        // hidden.
        NoAdtips.GetComponent<MyButton>().onClickName = "showNoadTipsQiPao";
        NoAdtips.SetActive(NeedShowNOINSTLlADTips);
        Mutipl.SetActive(!NeedShowNOINSTLlADTips);


        SaleButton.SetClickCB(ShowSalePageList);
        DianQuanSaleButton.SetClickCB(ShowDianQuanSalePage);
        XiongMaoSaleButton.SetClickCB(ShowXiongMaoSalePage);
        WeaponSaleButton.SetClickCB(ShowWeaponSalePageList);

        // The DianQuan page gets the red-point setter instead of the buy handler, and null for its
        // second callback.
        WeaponSalePage.InitItem(OnClickLimitSaleBuy, RefreshSaleItemBuyButton, SetBackBtnToCloseMarket);
        DianQuanSalePage.InitDianQuanSalePage(RefreshDianQuanSaleRedPoint, null, RefreshSaleItemBuyButton);
        XiongMaoSalePage.InitBagSalePage(RefreshSaleItemBuyButton, SetBackBtnToCloseMarket);

        SetBackBtnToCloseMarket();
        BrireRel.UIViewEx.SetActiveEx(XiongMaoSaleButton, XiongMaoSalePage.CanOpenBagSale());
        XiongMaoSaleButton.SetNeedShowRedPoint(DataLocal.GetCanShowBagSaleNew());
        await OtherSalePage.InitItem(OnClickLimitSaleBuy, RefreshSaleItemBuyButton, SetBackBtnToCloseMarket);
    }


    private void OnClickLimitSaleBuy(JinxMarketSaleDataBase data)
    {
        //计费点充值
        string ItemPurchaseID = data.NormalMoneyType;
        // Captured by the billing callbacks below, so the home-push state is fixed at click time.
        bool isCurHomePush = false;
        var liBaoDatas = JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoSaveDataService();

        // The promotional price id is used only when this sale is the one featured on home and the
        // server time is strictly before its end time. For example, end 200 and time 150 use
        // SaleMoneytype, while a time of 200 keeps NormalMoneyType.
        if (liBaoDatas.GetCurHomeShowXianShiID() == data.SaleID)
        {
            var surpluseTime = liBaoDatas.GetSaleEndTime(data.SaleID);
            long svTime = FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService
                .GetCurSvDateTime());
            if (svTime < surpluseTime)
            {
                ItemPurchaseID = data.SaleMoneytype;
                isCurHomePush = true;
            }
        }

        // A holiday id found for this sale overrides either price above, but isCurHomePush keeps
        // whatever value was set before.
        if (JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().IsChunJieLimitSale() &&
            BrireRel.SingleTon<HolidaySaleConfigService>.ShareSingleTon.ChunJieLimitPurchaseIDs.TryGetValue(data.SaleID, out string chunJieItemPurchaseID))
        {
            ItemPurchaseID = chunJieItemPurchaseID;
        }
        JinxBillingService.SharedJinxBillingService.YouDianDonxi(ItemPurchaseID,
            (string msg) =>
            {
                // Success counts only when the returned id equals the requested one; any other
                // message goes to ShowYouCHEATme and grants nothing.
                if (msg == ItemPurchaseID)
                {
                    FlurryStatisticsGame.DianQuan_DianQuanZhiFu(ItemPurchaseID, "MarketUiJump", "BuyItem");
                    DoBuySuccess(data, isCurHomePush, ItemPurchaseID);
                }
                else
                {
                    GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao===" + ItemPurchaseID + "===" + msg);
                }
            },
            (string dianQuanMsg) =>
            {
                // The second callback ignores its message and starts the RMB purchase for the same
                // id. There, success requires a local fee record whose goodsCode equals the
                // returned message.
                JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(ItemPurchaseID,
                    msg =>
                    {
                        LocDBFeeCharging dBFeeCharging = LocDBFeeChargingOpt.instance.getFee(ItemPurchaseID);
                        if (dBFeeCharging != null && dBFeeCharging.goodsCode.Equals(msg))
                        {
                            FlurryStatisticsGame.GaoChengGGetReward(msg, "MarketUiJump", "OnClickLimitSaleBuy");
                            DoBuySuccess(data, isCurHomePush, ItemPurchaseID);
                        }
                        else
                        {
                            GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao===" + ItemPurchaseID + "===" +
                                                                  msg);
                        }
                    },
                    null);

                FlurryStatisticsGame.PurchaseInfo(ItemPurchaseID, "MarketUiJump", "OnClickLimitSaleBuy");
            }
        );
    }

    private void DoBuySuccess(JinxMarketSaleDataBase data, bool isCurHomePush, string ItemPurchaseID)
    {
        // Ownership is recorded before the reward page opens.
        JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().SetMarketSaleisOwn(data.SaleID, true);

        //如果buy成功的是首页的限时礼包，设置为下一次可以推送
        if (isCurHomePush)
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoSaveDataService().SetToNextCanPushLiBao();
        }

        chestPlayingUIManager.chestPlayingUIManagerInstance.SetJinxDuplicateRewardlist(data.SaleRewardlist);
        // Setting the close callback before ShowRewardPage means the buy buttons refresh only
        // after the player dismisses the rewards.
        chestPlayingUIManager.chestPlayingUIManagerInstance.SetCloseChestPlayingUICallBack(RefreshSaleItemBuyButton);
        chestPlayingUIManager.chestPlayingUIManagerInstance.ShowRewardPage();
        FlurryStatisticsGame.ShopClickItmeBuyInfo(ItemPurchaseID, 0, true);
        FlurryStatisticsGame.Sale_Buy_Local(data.SaleID, 0);
    }

    private void RefreshSaleItemBuyButton()
    {
        WeaponSalePage.RefreshSaleItemBuyButton();
        OtherSalePage.RefreshSaleItemBuyButton();
    }

    public void SetBackBtnToCloseMarket()
    {
        // Called again by child pages through the callback handed to them, which restores the
        // close-shop action.
        QiXunADManager.SetonClickAndBackBth(MarketToHome);
    }

    private void MarketToHome()
    {
        BrireRel.UIViewEx.SetActiveEx(gameObject, false);
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_UI_SHOW);
        // Switches music from the shop track back to the UI background music.
        mAudioService.StopAudio("BGM_Shopping");
        mAudioService.PlayUIBGM();
    }

    void OnDestroy()
    {
        QiaoYeBiManager.UnregisterUI2DianJuanCount(SetDianQuanCount);
    }


    #region SaleManager

    private void ShowSalePageList()
    {
        GoSalePage(false);
    }

    public void GoSalePage(bool goFreeChestPage = false)
    {
        if (NOINSTLlAD != null)
        {
            // Unlike Start, the tips also require GameGate to allow interstitial ads right now.
            NOINSTLlAD.gameObject.SetActive(
                !JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter()
                    .IsNoINSTLlADs &&
                GameGate.sharedInstance.CanShowADsInstl());
        }

        // The order matters: the page is activated and its tab highlighted before its list
        // position is realigned.
        NeedShowPage(OtherSalePage.gameObject);
        SetButtonHight(SaleButton);
        OtherSalePage.RefreshListPosDuiQi();
        FlurryStatisticsGame.ShopClickAllBthDetail(1, 0, 0);
    }

    public void ShowWeaponSalePageList()
    {
        NeedShowPage(WeaponSalePage.gameObject);
        SetButtonHight(WeaponSaleButton);
        WeaponSalePage.RefreshListPosDuiQi();
    }

    #endregion

    #region 钻石SalePage

    public void ShowDianQuanSalePage()
    {
        NeedShowPage(DianQuanSalePage.gameObject);
        SetButtonHight(DianQuanSaleButton);
        DianQuanSalePage.RefreshListPosDuiQi();
    }

    #endregion

    #region 熊猫SalePage

    public void ShowXiongMaoSalePage()
    {
        // After the Panda page is opened, the "new" red point is cleared and persisted once, so it
        // stays off on later visits.
        ShowXiongMaoSalePage(BagShopType.Panda);
        if (DataLocal.GetCanShowBagSaleNew())
        {
            XiongMaoSaleButton.SetNeedShowRedPoint(false);
            DataLocal.SetCanShowBagSaleNew();
        }
    }

    public void NotifShowXiongMaoSalePage(Notification data)
    {
        // The notification's "BagShopType" entry must be a string; names that do not parse fall
        // back to the enum's default value.
        string result = (string)data.data["BagShopType"];
        ShowXiongMaoSalePage(BrireRel.EnumGetter<BagShopType>.GetEnum(result, default(BagShopType)));
    }


    private void ShowXiongMaoSalePage(BagShopType bagShopType)
    {
        NeedShowPage(XiongMaoSalePage.gameObject);
        SetButtonHight(XiongMaoSaleButton);
        XiongMaoSalePage.ShowBagSale(bagShopType);
    }

    #endregion

    #region commonPopo

    private void ShowTotalMutiPleDetail()
    {
        // While the detail page is open, back closes it; the popup is given SetBackBthToHome as
        // its close callback, which restores the close-shop action.
        QiXunADManager.SetonClickAndBackBth(JinxCommonPopup.jinxCommonPopupInstance.CloseTotalMutiPleDetailPage);
        JinxCommonPopup.jinxCommonPopupInstance.ShowTotalMutiPleDetailPage(SetBackBthToHome);
    }

    private void SetBackBthToHome()
    {
        QiXunADManager.SetonClickAndBackBth(MarketToHome);
    }

    #endregion

    #region 基本通用方法

    /// <summary>
    /// Exactly one tab is marked chosen when the argument is one of the four buttons; any other
    /// argument deselects all of them.
    /// </summary>
    private void SetButtonHight(YeQianUIView ChooseGobj)
    {
        DianQuanSaleButton.SetYeQianOnChoose(DianQuanSaleButton.Equals(ChooseGobj));
        SaleButton.SetYeQianOnChoose(SaleButton.Equals(ChooseGobj));
        XiongMaoSaleButton.SetYeQianOnChoose(XiongMaoSaleButton.Equals(ChooseGobj));
        WeaponSaleButton.SetYeQianOnChoose(WeaponSaleButton.Equals(ChooseGobj));
    }

    private void NeedShowPage(GameObject NeedShowGobj)
    {
        // Same selection rule as SetButtonHight: the matching page is activated and the other
        // three are deactivated.
        DianQuanSalePage.gameObject.SetActive(DianQuanSalePage.gameObject.Equals(NeedShowGobj));
        OtherSalePage.gameObject.SetActive(OtherSalePage.gameObject.Equals(NeedShowGobj));
        WeaponSalePage.gameObject.SetActive(WeaponSalePage.gameObject.Equals(NeedShowGobj));
        XiongMaoSalePage.gameObject.SetActive(XiongMaoSalePage.gameObject.Equals(NeedShowGobj));
    }

    #endregion

    private void showNoadTipsQiPao()
    {
        NoAdtipsQiPao.SetActive(true);
        // Points the button at the hide handler; HideNoadTipsQiPao points it back here, so
        // successive clicks alternate.
        NoAdtips.GetComponent<MyButton>().onClickName = "HideNoadTipsQiPao";
    }

    private void HideNoadTipsQiPao()
    {
        NoAdtipsQiPao.SetActive(false);
        NoAdtips.GetComponent<MyButton>().onClickName = "showNoadTipsQiPao";
    }
}
