/*
 * Runs a savings-jar purchase window. SetCunQianGuanConfig must run before the view refreshes,
 * because AutoRefreshData, the buy flow and the withdraw flow all read mConfig. AutoRefreshData
 * copies the bought flag, stored count, three price strings, end-time countdown and intro text
 * into the view. ClickBuyCunQianGuan starts a YouDianDonxi purchase, and its second callback
 * starts a YouDianDonXiRMB purchase; each accepted success ends in BuyCallBack, which marks the
 * config as bought and refreshes. ClickQuQian turns the whole stored count into a JinxReward,
 * closes the window and passes the reward to the callback set through SetLingQuHuoBi.
 */
using DG.Tweening;
using BrireRel;
using UnityEngine;
using UnityEngine.UI;

public class HuoWenCunQianGuanUIViewMode : ViewModeBase<HuoWenCunQianGuanUIView>
{
    [SerializeField] private DaoJishiTool DaoJiShi;
    [SerializeField] private WeiLaiHeZiUIController HeZiUI;

    private ICunQianGuanConfig mConfig;
    private System.Action mOnCloseWindow;
    private System.Action<JinxReward> mLingQuHuoBi;
    private System.Action mRefreshDianQuanCount;

    /// <summary>
    /// Bought flag; every change is pushed to the view by the handler registered in OnInite.
    /// </summary>
    BindableProperty<bool> mIsBuy = new BindableProperty<bool>(true, false);

    protected override void OnInite()
    {
        mIsBuy.AddEvent((value) =>
        {
            // The buy button shows only while not bought, and the withdraw button only once
            // bought.
            mUIView.ShowGobjBuyButton(!value);
            mUIView.ShowQuQianButton(value);
        }, -1, true);
    }

    public override void AutoRefreshData()
    {
        // The jar counts as bought only when IsBuyCunQianGuan, read through
        // FaLaoHuHang.JieFaLaoZheng, equals 1534; BuyCallBack writes FaLaoHuHang.JiaFaLao(1534)
        // into the same field.
        mIsBuy.Value = FaLaoHuHang.JieFaLaoZheng(mConfig.IsBuyCunQianGuan) == 1534;
        int count = FaLaoHuHang.JieFaLaoZheng(mConfig.CunQianCount);

        mUIView.SetLabYiCunQianCount(count.ToStringEX());
        mUIView.SetBuyButtonStatus(JinxBillingService.SharedJinxBillingService.CanUseDianQuanGouMai(mConfig.CunQianGuanMaoTaiID), JinxBillingService.IsPayForDouZuan);

        mUIView.SetLabDianQuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedPriceString(mConfig.CunQianGuanMaoTaiID, "0"));
        mUIView.SetLabZhiGouPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedRMBPriceString(mConfig.CunQianGuanMaoTaiID, "0"));
        mUIView.SetLabDouZuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedDouZuanPriceString(mConfig.CunQianGuanMaoTaiID, "0"));

        //显示结束时间
        mUIView.ShowGobjDaoJiShi(true);
        if (DaoJiShi != null)
        {
            DaoJiShi.enabled = true;
            // When the countdown to mConfig.EndTime runs out, only the countdown object is hidden
            // and the window stays open.
            DaoJiShi.StartRefreshDaoJiShi(mConfig.EndTime, () =>
            {
                mUIView.ShowGobjDaoJiShi(false);
            });
            DaoJiShi.gameObject.SetActive(true);
        }

        //储蓄罐功能介绍，xx%的时候【替换货币图标】
        string scoffeJar = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("ShiKongBoxIntro");
        // The multiple is stored as a whole percent and divided by 100 for the P0 format, e.g. 150
        // becomes 1.5f.
        float valueFloat = FaLaoHuHang.JieFaLaoZheng(mConfig.CunQianReturnMultiple) / 100f;
        string FuHaoId = mConfig.HuoBiGoodsId.localizedName;
        // The currency's name key is resolved through the language service and fills the intro's
        // second format slot.
        FuHaoId = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(FuHaoId);
        mUIView.SetLabIntor(string.Format(scoffeJar, valueFloat.ToStringEX("P0"), FuHaoId));
    }

    public void SetCunQianGuanConfig(ICunQianGuanConfig config)
    {
        mConfig = config;
        // HeZiUI is initialised with the config's currency goods, so it follows whichever config
        // was passed last.
        HeZiUI.InitHeZi(config.HuoBiGoodsId);
    }

    protected override void OnAfterShowView()
    {
        // The back button is rebound to CloseWindow each time the view is shown.
        QiXunADManager.SetonClickAndBackBth(CloseWindow);
    }

    public void SetOnCloseWindow(System.Action callBack)
    {
        mOnCloseWindow = callBack;
    }
    public void SetLingQuHuoBi(System.Action<JinxReward> callBack)
    {
        mLingQuHuoBi = callBack;
    }

    public void SetRefreshDianQuanCount(System.Action refreshDianQuanCount)
    {
        mRefreshDianQuanCount = refreshDianQuanCount;
    }

    void ClickBuyCunQianGuan()
    {
        JinxBillingService.SharedJinxBillingService.YouDianDonxi(mConfig.CunQianGuanMaoTaiID,
            (msg) =>
            {
                // A success message naming a different product is reported through ShowYouCHEATme,
                // and the jar is not marked as bought.
                if (msg != mConfig.CunQianGuanMaoTaiID)
                {
                    GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao==="
                        + mConfig.CunQianGuanMaoTaiID + "===" + msg);
                    return;
                }
                FlurryStatisticsGame.DianQuan_DianQuanZhiFu(mConfig.CunQianGuanMaoTaiID, "HuoWenCunQianGuanUIViewMode", "ClickBuyCunQianGuan");
                BuyCallBack();

            },
            (msg) =>
            {
                // Runs from YouDianDonxi's second callback and starts a YouDianDonXiRMB purchase
                // of the same product, with null as the last argument.
                JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(mConfig.CunQianGuanMaoTaiID,
                    (_msg) =>
                    {
                        var feeC = LocDBFeeChargingOpt.instance.getFee(mConfig.CunQianGuanMaoTaiID);
                        // The RMB success is accepted only when a fee record exists for the
                        // product and its goodsCode equals the returned message.
                        if (feeC == null || !feeC.goodsCode.Equals(_msg))
                        {
                            GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao==="
                        + mConfig.CunQianGuanMaoTaiID + "===" + _msg);
                            return;
                        }
                        FlurryStatisticsGame.GaoChengGGetReward(_msg, "HuoWenCunQianGuanUIViewMode", "ClickBuyCunQianGuan");
                        BuyCallBack();

                    }, null);
                // This log runs as soon as the RMB purchase is started, not when it succeeds.
                FlurryStatisticsGame.PurchaseInfo(mConfig.CunQianGuanMaoTaiID, "HuoWenCunQianGuanUIViewMode", "ClickBuyCunQianGuan");
            });
    }

    void ClickQuQian()
    {
        // Withdrawing does nothing until the jar is bought.
        if (FaLaoHuHang.JieFaLaoZheng(mConfig.IsBuyCunQianGuan) != 1534)
            return;
        var curCount = FaLaoHuHang.JieFaLaoZheng(mConfig.CunQianCount);
        if (curCount > 0)
        {
            // The negated count is passed to AddCunQianCount, so a count of 30 sends JiaFaLao(-30)
            // and the reward carries 30 of the currency goods.
            mConfig.AddCunQianCount(FaLaoHuHang.JiaFaLao(-curCount));
            JinxReward reward = new JinxReward();
            reward.rewardType = mConfig.HuoBiGoodsId.goodListID;
            reward.rewardCount = curCount;
            // The window is closed and its GameObject destroyed before the reward callback runs.
            CloseWindow();
            mLingQuHuoBi?.Invoke(reward);
        }
        else
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("ShiKongBoxBuZu");
        }
    }

    private void CloseWindow()
    {
        HideView();
        // Destroy removes the whole GameObject, so this view mode is not reused after closing.
        Destroy(this.gameObject);
        mOnCloseWindow?.Invoke();
    }

    private void BuyCallBack()
    {
        // Marks the config as bought with the same 1534 value that AutoRefreshData and ClickQuQian
        // check, then refreshes so the buttons swap.
        mConfig.IsBuyCunQianGuan = FaLaoHuHang.JiaFaLao(1534);  
        AutoRefreshData();
    }
}
