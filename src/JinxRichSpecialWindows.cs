/*
 * Shows a purchase window for one item, with reward slots and three buy buttons that display
 * prices in different currencies. SetBuyFunction stores the purchase id and callbacks, fills the
 * price labels and subscribes to dian quan count changes. Each count change decides which single
 * button is visible. BuyItem runs the dian quan purchase and falls back to an RMB purchase. Either
 * result reaches the stored callbacks only once, and on success the button switches to the owned
 * state. ShowWindows opens the window, and closing destroys it, which removes the count
 * subscription.
 */
using UnityEngine;
using BrireRel;
using System;
using UnityEngine.UI;

//付费豪华身份
public class JinxRichSpecialWindows : WindowBase
{
    [SerializeField]
    private UISprite SprtReward1ICON;
    [SerializeField]
    private UISprite SprtReward2ICON;
    [SerializeField]
    private UISprite SprBuyTypeICON;
    [SerializeField]
    private UILabel LabReward1Count;
    [SerializeField]
    private UILabel LabReward2Count;
    [SerializeField]
    GameObject GobjHidePanel;
    [SerializeField]
    private GameObject GobjButton;
    [SerializeField]
    private GameObject GobjGotButton;

    [SerializeField]
    protected BuyButtonUIView ZhiGouBuyBtn;
    [SerializeField]
    protected BuyButtonUIView DianQuanBuyBtn;
    [SerializeField]
    BuyButtonUIView DouZuanBuyBtn;

    /// <summary>
    /// The stored id is what a successful purchase must echo back in BuyItem.
    /// </summary>
    private string ItemPurchaseID;
    /// <summary>
    /// Both pay callbacks are one-shot: FailCallBack and SucessCallBack clear them after invoking.
    /// </summary>
    private Action<string> _PaySuccess;
    private Action<string> _PayFail;
    /// <summary>
    /// Set only by ShowWindows outside the home sale, so only that path closes the window after a
    /// successful purchase.
    /// </summary>
    private bool NeedCloseWindows;
    /// <summary>
    /// Compared against the current dian quan count to pick the visible buy button.
    /// </summary>
    private decimal dianQuanPrice = 0;

    private Action ReturnBtnFun;

    private AudioService mAudioService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService(); }
    }

    public void SetSprNeedBuyType(string _Spriname)
    {
        SetUISprName(SprBuyTypeICON, _Spriname);
    }

    /// <summary>
    /// Call this before BuyItem runs, because it sets the id and callbacks that BuyItem relies on.
    /// </summary>
    public void SetBuyFunction(string purchasableId, Action<string> _paysuccess, Action<string> _payfail)
    {
        ItemPurchaseID = purchasableId;
        _PayFail = _payfail;
        _PaySuccess = _paysuccess;
        dianQuanPrice = JinxBillingService.SharedJinxBillingService.GetLocalizedPrice(purchasableId);

        SetDianQuanPrice(floatTool.ToStringEX(dianQuanPrice));
        // Each original-price string is requested with the same 0.5f argument. Its label is always
        // shown.
        SetDianQuanYuanjia(JinxBillingService.SharedJinxBillingService.GetLocalizedYuanjiaPriceString(purchasableId, floatTool.ToStringEX(dianQuanPrice), 0.5f), true);
        // The subscription is removed only in OnDestroy, so it stays live while the window object
        // exists.
        QiaoYeBiManager.RegisterUI2DianJuanCount(OnChangeDianQuanCount);

        string rmbPrice = JinxBillingService.SharedJinxBillingService.GetLocalizedRMBPriceString(purchasableId, "0");
        SetZhiGouPrice(rmbPrice);
        SetZhiGouYuanjia(JinxBillingService.SharedJinxBillingService.GetLocalizedYuanjiaRMBPriceString(purchasableId, rmbPrice, 0.5f), true);

        string douzuanPrice = JinxBillingService.SharedJinxBillingService.GetLocalizedDouZuanPriceString(purchasableId, "0");
        SetLabDouZuanPrice(rmbPrice);
        SetLabYuanJiaDouZuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedDouZuanYuanJiaPriceString(purchasableId, rmbPrice, 0.5f), true);
    }

    /// <summary>
    /// Example with price 6: a count of 10 passes 10 &gt;= 6 and shows only the dian quan button. A
    /// count of 3 fails the test, so IsPayForDouZuan chooses between the dou zuan and direct-buy
    /// buttons.
    /// </summary>
    void OnChangeDianQuanCount(int count)
    {
        SetBuyButtonStatus(count >= dianQuanPrice, JinxBillingService.IsPayForDouZuan);
    }

    private void OnDestroy()
    {
        QiaoYeBiManager.UnregisterUI2DianJuanCount(OnChangeDianQuanCount);
    }

    public void SetReward1(bool NeedShow, string _tempReward, string rewardCount)
    {
        SetReward(NeedShow, SprtReward1ICON, LabReward1Count, _tempReward, rewardCount);
    }
    public void RefreshBuyButtonZhuangTai(bool isBuy)
    {
        GobjButton.SetActive(!isBuy);
        GobjGotButton.SetActive(isBuy);
    }
    public void SetReward2(bool NeedShow, string _tempReward, string rewardCount)
    {
        SetReward(NeedShow, SprtReward2ICON, LabReward2Count, _tempReward, rewardCount);
    }

    public sealed override void Setinfo(string _info)
    {
        SetUILabText(LabInfo, _info);
    }

    /// <summary>
    /// Outside the home sale, it plays two sounds, arms auto-close and routes click/back to
    /// CloseTempConfirmBuyWindows. The hide panel is shown only in that case.
    /// </summary>
    public void ShowWindows(bool isSaleInHome = false)
    {
        if (!isSaleInHome)
        {
            mAudioService.PlayYinXiao("KejiTaskIn", 0.6f);
            mAudioService.PlayYinXiao("SFX_Buy_Succeed");
            NeedCloseWindows = true;
            AlneNorADManager.SetonClickAndBackBth(CloseTempConfirmBuyWindows);
        }
        GobjHidePanel.SetActive(!isSaleInHome);
        gameObject.SetActive(true);
        // Ownership of icon a212 decides whether the buy or the already-got button is shown.
        bool Buy = JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetUserIconIsOwn("a212");
        RefreshBuyButtonZhuangTai(Buy);
    }

    /// <summary>
    /// A null reward id leaves the icon and count unchanged. The slot's parent is still shown or
    /// hidden by NeedShow.
    /// </summary>
    void SetReward(bool NeedShow, UISprite SprRewardICON, UILabel LabRewardCountTEXT, string _tempReward, string rewardCount)
    {
        if (_tempReward != null)
        {
            GoodsInfo _goodinfo = SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(_tempReward);
            SetUISprName(SprRewardICON, _goodinfo.spriteName);
            SetUILabText(LabRewardCountTEXT, rewardCount);
        }
        SprRewardICON.parent.gameObject.SetActive(NeedShow);
    }

    //购买物品
    private void BuyItem()
    {
        // The first callback handles the dian quan result. The second starts the RMB purchase and
        // logs PurchaseInfo right after starting it.
        JinxBillingService.SharedJinxBillingService.YouDianDonxi(ItemPurchaseID, (string msg) =>
        {
            // A result that differs from the stored id is reported through ShowYouCHEATme and
            // handled as a failure.
            if (msg != ItemPurchaseID)
            {
                GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao===" + ItemPurchaseID + "===" + msg);
                FailCallBack(msg);
                return;
            }
            FlurryStatisticsGame.DianQuan_DianQuanZhiFu(ItemPurchaseID, "JinxRichSpecialWindows", "BuyItem");
            SucessCallBack(msg);
            return;
        }, (string dianQuanMsg) =>
        {//钻石支付
            JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(ItemPurchaseID, (string msg) =>
            {
                LocDBFeeCharging _LocDBFeeCharging = LocDBFeeChargingOpt.instance.getFee(ItemPurchaseID);
                // The RMB result must equal the goodsCode of the fee record for this id. A missing
                // record also counts as a failure.
                if (_LocDBFeeCharging == null || !_LocDBFeeCharging.goodsCode.Equals(msg))
                {
                    GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao===" + ItemPurchaseID + "===" + msg);
                    FailCallBack(msg);
                    return;
                }

                FlurryStatisticsGame.GaoChengGGetReward(msg, "JinxRichSpecialWindows", "BuyItem");
                SucessCallBack(msg);
                return;
            }, (string msg) =>
            {
                FailCallBack(msg);
            }
              );
            FlurryStatisticsGame.PurchaseInfo(ItemPurchaseID, "JinxRichSpecialWindows", "BuyItem");
            return;
        });
    }

    /// <summary>
    /// The itemid passed here is the message returned by the purchase, not necessarily the stored
    /// id.
    /// </summary>
    private void FailCallBack(string itemid)
    {
        if (_PayFail != null)
        {
            _PayFail(itemid);
            _PayFail = null;
        }
    }

    private void SucessCallBack(string itemid)
    {
        if (_PaySuccess != null)
        {
            _PaySuccess(itemid);
            _PaySuccess = null;
        }
        // The owned state is shown even when no success callback was set.
        RefreshBuyButtonZhuangTai(true);
        if (NeedCloseWindows)
        {
            CloseTempConfirmBuyWindows();
        }
    }

    //关闭窗口
    public void RealCloseTempConfirmBuyWindows()
    {
        this.gameObject.SetActive(false);
        // Destroying the object triggers OnDestroy, which removes the dian quan subscription.
        Destroy(this.gameObject);//销毁
    }
    /// <summary>
    /// The return callback runs at most once before the window is destroyed.
    /// </summary>
    private void CloseTempConfirmBuyWindows()
    {
        if (ReturnBtnFun != null)
        {
            ReturnBtnFun();
            ReturnBtnFun = null;
        }
        RealCloseTempConfirmBuyWindows();
    }

    /// <summary>
    /// With IsBackHome set, the back button is switched to quitting the game before the window is
    /// destroyed. ReturnBtnFun is not called on this path.
    /// </summary>
    public void CloseTempConfirmBuyWindowsInHome(bool IsBackHome)
    {
        if (IsBackHome)
        {
            AlneNorADManager.SetAndBackBthQuitGame();
        }
        RealCloseTempConfirmBuyWindows();
    }

    public void SetReturnBtnFun(Action CallBack)
    {
        ReturnBtnFun = CallBack;
    }
    //-----------点券、钻石、真正购买按钮
    public void SetLabDouZuanPrice(string price)
    {
        DouZuanBuyBtn.SetLabPrice(price);
    }
    public void SetLabYuanJiaDouZuanPrice(string price, bool show)
    {
        DouZuanBuyBtn.SetLabYuanJia(price);
        DouZuanBuyBtn.ShowGobjYuanJia(show);
    }
    /// <summary>
    /// Exactly one of the three buttons is left active.
    /// </summary>
    private void SetBuyButtonStatus(bool canUseDianQuan, bool canUseDouZuan)
    {
        if (canUseDianQuan)
        {
            DianQuanBuyBtn.SetActiveEx(true);
            ZhiGouBuyBtn.SetActiveEx(false);
            DouZuanBuyBtn.SetActiveEx(false);
            return;
        }
        DianQuanBuyBtn.SetActiveEx(false);
        ZhiGouBuyBtn.SetActiveEx(!canUseDouZuan);
        DouZuanBuyBtn.SetActiveEx(canUseDouZuan);
    }
    public void SetDianQuanPrice(string jiage)
    {
        // These setters skip unassigned buttons, while the dou zuan setters and SetBuyButtonStatus
        // do not check for null.
        if (DianQuanBuyBtn != null)
        {
            DianQuanBuyBtn.SetLabPrice(jiage);
        }
    }

    public void SetZhiGouPrice(string jiage)
    {
        if (ZhiGouBuyBtn != null)
        {
            ZhiGouBuyBtn.SetLabPrice(jiage);
        }
    }

    public void SetDianQuanYuanjia(string yuanjia, bool _isShow)
    {
        if (DianQuanBuyBtn != null)
        {
            DianQuanBuyBtn.ShowGobjYuanJia(_isShow);
            DianQuanBuyBtn.SetLabYuanJia(yuanjia);
        }
    }

    public void SetZhiGouYuanjia(string yuanjia, bool _isShow)
    {
        if (ZhiGouBuyBtn != null)
        {
            ZhiGouBuyBtn.ShowGobjYuanJia(_isShow);
            ZhiGouBuyBtn.SetLabYuanJia(yuanjia);
        }
    }
}
