/*
 * A purchase confirmation panel: callers set icons, text and prices through the setters, register
 * a purchasable id with success, fail and no-pay callbacks through SetNoPayFucCallBack, then show
 * it. A buy click goes to BuyItem, which either starts a purchase with the billing service or,
 * when paying is not allowed, calls the no-pay callback. The billing request falls back from
 * YouDianDonxi to YouDianDonXiRMB, and each success path checks the returned id before calling the
 * success callback and closing the panel. Success and fail callbacks fire once and are then
 * cleared, and SetBuyButtonStatus chooses which one of three buy buttons is visible.
 */
using UnityEngine;

/// <summary>
/// 临时buy界面
/// </summary>
public class JinxTempConfirmBuyWindows : MonoBehaviour
{

    [SerializeField]
    private UISprite SprtNeedBuyItemICON;
    [SerializeField]
    private UISprite SprBuyType;
    [SerializeField]
    private UILabel LabDecrib;
	[SerializeField]
	private UILabel LabFreeGetit;
    [SerializeField]
    private GameObject GobjBuyWindows;
    [SerializeField]
    private GameObject GobjBuyBth;
    [SerializeField]
    private GameObject GobjWatchBuyBth;
    //广告icon
    [SerializeField]
    private GameObject GobjADicon;

    [SerializeField]
    protected BuyButtonUIView ZhiGouBuyBtn;
    [SerializeField]
    protected BuyButtonUIView DianQuanBuyBtn;
    [SerializeField]
    private BuyButtonUIView DouZuanBuyBtn;

    /// <summary>
    /// Purchasable id sent to billing and compared with the id each success callback returns.
    /// </summary>
    private string ItemPurchaseID;

    private System.Action<string> _PaySuccess = null;
    private System.Action<string> _PayFail = null;
    private System.Action _NoPayFunc = null;
    /// <summary>
    /// False until SetNoPayFucCallBack sets it; decides between the billing path and the no-pay
    /// callback.
    /// </summary>
    private bool CanPay = false;

    /// <summary>
    /// Set true when a billing purchase starts; nothing in this class sets it back to false.
    /// </summary>
    public bool IsRmbBuy = false;

    private AudioService mAudioService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
        }
    }

    public void ShowTempBuyWindows()
    {
        this.GobjBuyWindows.SetActive(true);
    }

    /// <summary>
    /// Like the other widget setters through SetSprNeedBuyType, this does nothing when its widget
    /// is not assigned.
    /// </summary>
    public void SetSprtNeedBuyItemICON(string _SprName)
    {
        if (SprtNeedBuyItemICON != null)
        {
            SprtNeedBuyItemICON.spriteName = _SprName;
        }
    }


    public void SetBuyBthZhuangTai(bool _NeedShow)
    {
        if (GobjBuyBth != null)
        {
            this.GobjBuyBth.gameObject.SetActive(_NeedShow);
        }
    }

    public void SetWatchBuyBthZhuangTai(bool _NeedShow)
    {
        if (GobjWatchBuyBth != null)
        {
            this.GobjWatchBuyBth.gameObject.SetActive(_NeedShow);
        }
    }

    public void SetLabDecrib(string _Decrib)
    {
        if (LabDecrib != null)
        {
            this.LabDecrib.text = _Decrib;
        }
    }

    public void SetLabItemAddCount(int _addcount)
    {
        // Writes to the same label as SetLabDecrib, so whichever runs later wins; a count of 5
        // shows as +5.
        if (LabDecrib != null)
        {
            this.LabDecrib.text = "+" + _addcount.ToString();
        }
    }

    public void SetSprNeedBuyType(string _Spriname)
    {
        if (SprBuyType != null)
        {
            SprBuyType.spriteName= _Spriname;
        }
    }



    /// <summary>
    /// Must run before a buy click: with the defaults, CanPay is false and _NoPayFunc is null, so
    /// the click does nothing.
    /// </summary>
    public void SetNoPayFucCallBack(string purchasableId, System.Action fucBack, 
        System.Action<string> _paysuccess, 
        System.Action<string> _payfail, bool _CanPay)
    {
        this.ItemPurchaseID = purchasableId;
        this._NoPayFunc = fucBack;
        this._PayFail = _payfail;
        this._PaySuccess = _paysuccess;
        this.CanPay = _CanPay;
    }


    //点击购买按钮
    void BuyItem()
    {
        if (CanPay)
        {
            IsRmbBuy = true;
            JinxBillingService.SharedJinxBillingService.YouDianDonxi(ItemPurchaseID, (msg) =>
                                                                 {
                                                                     // A success message for a different id is reported
                                                                     // through ShowYouCHEATme and grants nothing.
                                                                     if (msg != ItemPurchaseID)
                                                                     {
                                                                         GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao===" + this.ItemPurchaseID + "===" + msg);
                                                                         return;
                                                                     }
                                                                     FlurryStatisticsGame.DianQuan_DianQuanZhiFu(ItemPurchaseID, "JinxTempConfirmBuyWindows", "BuyItem");
                                                                     KengQianCG(msg);
                                                                 },
                                                                 (dianQuanMsg) =>
                                                                 {
                                                                     // This second callback of YouDianDonxi retries the
                                                                     // same id with YouDianDonXiRMB, whose failure goes
                                                                     // to FailCallBack.
                                                                     JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(ItemPurchaseID,
                                                                                                                                 (msg) =>
                                                                                                                                 {
                                                                                                                                     var fee = LocDBFeeChargingOpt.instance.getFee(ItemPurchaseID);
                                                                                                                                     // Here the message is matched against the goodsCode
                                                                                                                                     // of the fee record for the id; a missing fee record
                                                                                                                                     // is rejected the same way.
                                                                                                                                     if (fee == null || !fee.goodsCode.Equals(msg))
                                                                                                                                     {
                                                                                                                                         GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao===" + this.ItemPurchaseID + "===" + msg);
                                                                                                                                         return;
                                                                                                                                     }
                                                                                                                                     FlurryStatisticsGame.GaoChengGGetReward(msg, "JinxTempConfirmBuyWindows", "BuyItem");
                                                                                                                                     KengQianCG(msg);
                                                                                                                                 },
                                                                                                                                 FailCallBack);
                                                                     // Logged right after the RMB request is issued,
                                                                     // before its outcome is known.
                                                                     FlurryStatisticsGame.PurchaseInfo(ItemPurchaseID, "JinxTempConfirmBuyWindows", "BuyItem");
                                                                 });
            // Returning here keeps the no-pay callback from running after a purchase has started.
            return;
        }
        NoPayBuy();
    }



    //没钱走购买回调
    void NoPayBuy()
    {
        if (_NoPayFunc != null)
        {
            _NoPayFunc();
        }
    }

    /// <summary>
    /// The success callback is cleared after one call, so a repeated success report only closes the
    /// panel again; closing also drops the no-pay callback.
    /// </summary>
    void KengQianCG(string itemid)
    {
        if (_PaySuccess != null)
        {
            _PaySuccess(itemid);
            _PaySuccess = null;
        }
        CloseTempConfirmBuyWindows();
    }

    void FailCallBack(string itemid)
    {
        // Fires the fail callback once; the panel stays open.
        if (_PayFail != null)
        {
            _PayFail(itemid);
            _PayFail = null;
        }
    }

    //只关闭界面
    public void JustCloseTempConfirmBuyWindows()
    {
        // Unlike CloseTempConfirmBuyWindows, this keeps _NoPayFunc, so a later buy click can still
        // reach it.
        GobjBuyWindows.SetActive(false);
    }


    //关闭界面
    void CloseTempConfirmBuyWindows()
    {
        _NoPayFunc = null;
        GobjBuyWindows.SetActive(false);
    }
    #region 钻石升级/皮肤

    public void SetLabDouZuanPrice(string price)
    {
        DouZuanBuyBtn.SetLabPrice(price);
    }

    public void SetLabYuanJiaDouZuanPrice(string price)
    {
        DouZuanBuyBtn.SetLabYuanJia(price);
    }

    public void ShowGobjDouZuanYuanJia(bool show)
    {
        DouZuanBuyBtn.ShowGobjYuanJia(show);
    }

    /// <summary>
    /// DianQuanBuyBtn takes priority: when canUseDianQuan is true it alone is shown. Otherwise
    /// exactly one of the other two shows; for example, (false, true) shows only DouZuanBuyBtn and
    /// (false, false) only ZhiGouBuyBtn.
    /// </summary>
    public void SetBuyButtonStatus(bool canUseDianQuan, bool canUseDouZuan)
    {
        if (canUseDianQuan)
        {
            BrireRel.UIViewEx.SetActiveEx(this.DianQuanBuyBtn, true);
            BrireRel.UIViewEx.SetActiveEx(this.ZhiGouBuyBtn, false);
            BrireRel.UIViewEx.SetActiveEx(this.DouZuanBuyBtn, false);
            return;
        }
        BrireRel.UIViewEx.SetActiveEx(this.DianQuanBuyBtn, false);
        BrireRel.UIViewEx.SetActiveEx(this.ZhiGouBuyBtn, !canUseDouZuan);
        BrireRel.UIViewEx.SetActiveEx(this.DouZuanBuyBtn, canUseDouZuan);
    }

    public void SetDianQuanPrice(string jiage)
    {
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
    #endregion
}
