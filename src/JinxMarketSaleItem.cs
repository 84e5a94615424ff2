/*
 * Shows one sale bundle from the market, either as a shop banner or as a pop-up window, with its
 * reward slots, prices, countdown and purchase button, and runs its purchase. IniteSaleItem stores
 * the sale data and fills the reward slots, then calls RefreshBuyButton. If the sale is not owned
 * yet, SetDaojishiFunction picks the discounted or the normal purchase ID and has SetBuyInfo fill
 * the prices. BuyItem tries one billing path, falls back to a second one from its failed callback,
 * and ends in SuccessCallBack or FailCallBack. A successful purchase marks the sale owned, opens
 * the reward page and registers SuccessBuyItemCallBack to run when that page closes.
 * ItemPurchaseID is shared by all these steps and is paired with a stored MD5 hash, so a change
 * made to it in memory throws on the next read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using DG.Tweening;
using BrireRel;

/// <summary>
/// LabButton, LabTitle, SetButtonBgColor and the SetUISprName, SetUILabText and SetUISprColor
/// helpers used below are inherited from WindowBase.
/// </summary>
public class JinxMarketSaleItem : WindowBase
{
    /// <summary>
    /// Only the ItemPurchaseID setter writes this field, so it stays matched with
    /// _md5_ItemPurchaseID.
    /// </summary>
    string _ItemPurchaseID;
    protected string ItemPurchaseID
    {
        get
        {
            // Hashes the current value again and compares it with the hash stored by the setter.
            // If the backing field was changed without going through the setter, the two differ
            // and the read throws instead of returning the changed ID.
            if(_md5_ItemPurchaseID.Equals(Core.Kernel.Cipher.MD5Ex.encrypt(_ItemPurchaseID))==false)
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _ItemPurchaseID;
        }
        set
        {
            _ItemPurchaseID = value;
            // The hash has to be taken after the assignment, from the new value, or the next read
            // would throw.
            _md5_ItemPurchaseID = Core.Kernel.Cipher.MD5Ex.encrypt(_ItemPurchaseID);
        }
    }

    /// <summary>
    /// This does not match the backing field until the setter first runs, which is why
    /// IniteSaleItem assigns ItemPurchaseID before anything reads it.
    /// </summary>
    private string _md5_ItemPurchaseID = "";


    private ITimeService ITimeService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetTimeService(); }
    }

    /// <summary>
    /// Looked up through the service factory on every access. ClickVoButton is the caller.
    /// </summary>
    private AudioService mAudioService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
        }
    }

    #region Inspector
    //ui布局
    [SerializeField]
    protected UISprite SprtReward1ICON = null;
    [SerializeField]
    protected UISprite SprtReward2ICON = null;
    [SerializeField]
    protected UISprite SprBuyTypeICON = null;
    /// <summary>
    /// RefreshBannerInfo does not use this sprite. GetBannerHight reports its height and
    /// AddBannerHight grows it.
    /// </summary>
    [SerializeField]
    protected UISprite GetHightSprite = null;
    [SerializeField]
    protected UISprite SprWeaponIcon = null;
    [SerializeField]
    protected UISprite SprBthBg2 = null;
    //字
    [SerializeField]
    protected UILabel LabReward1Count = null;
    [SerializeField]
    protected UILabel LabReward2Count = null;
    [SerializeField]
    protected UILabel LabWeaponAtk = null;
    [SerializeField]
    protected UILabel LabWeaponMultiplier = null;
    [SerializeField]
    protected UILabel LabZheKou = null;
    //Object
    [SerializeField]
    protected GameObject GobjWindows = null;
    [SerializeField]
    protected GameObject GobjReward1 = null;
    [SerializeField]
    protected GameObject GobjReward2 = null;
    [SerializeField]
    protected GameObject GobjClickBth = null;
    [SerializeField]
    protected GameObject GobjHidePanel = null;
    [SerializeField]
    protected GameObject GobjCloseButton = null;
    [SerializeField]
    protected GameObject GobjTittle = null;
    [SerializeField]
    protected GameObject GobjGotBth = null;
    /// <summary>
    /// SetPatLayer moves this object between two layers depending on market or window display.
    /// </summary>
    [SerializeField]
    protected GameObject GoibjPartic = null;
    [SerializeField]
    protected GameObject GobjTextreEffct = null;
    /// <summary>
    /// Optional. SetBuyInfo turns it on only for a discounted price, and BuySuccSetButtonGot hides
    /// it.
    /// </summary>
    [SerializeField]
    protected GameObject GobjZhekou = null;

    //小组件
    [SerializeField]
    protected DaoJishiTool DaoJishi = null;
    [SerializeField]
    protected BuyButtonUIView ZhiGouBuyBtn = null;
    /// <summary>
    /// SetBuyButtonStatus keeps exactly one of these three pay buttons active.
    /// </summary>
    [SerializeField]
    protected BuyButtonUIView DianQuanBuyBtn = null;
    [SerializeField]
    protected BuyButtonUIView DouZuanBuyBtn = null;
    #endregion Inspector

    /// <summary>
    /// SetBuyInfo applies either the Normal group or the Special group of these colors, depending
    /// on isSpecialPrice.
    /// </summary>
    protected static Color32 LabNomarlPriceBthColor = new Color32(0, 0, 0, 255);
    protected static Color32 LabSpecialPriceBthColor = new Color32(0, 0, 0, 255);

    protected static Color32 BthBg1NomarlPriceColor = new Color32(255, 239, 143, 255);
    protected static Color32 BthBg1SpecialPriceBthColor = new Color32(255, 239, 143, 255);

    protected static Color32 BthBg2NomarlPriceColor = new Color32(207, 165, 120, 154);
    protected static Color32 BthBg2SpecialPriceBthColor = new Color32(207, 165, 120, 154);

    public float WinPosInShop;
    protected float ZheKou = 0f;
    
    /// <summary>
    /// The UI audio name of the banner weapon. It stays "" when BannerWeaponInfo does not start
    /// with w or W.
    /// </summary>
    protected string VoName = "";
    /// <summary>
    /// True when shown as a pop-up. In that mode closing destroys the object, and a successful
    /// purchase closes it.
    /// </summary>
    protected bool iSWindwosMode = false;
    /// <summary>
    /// Set only for a banner that is neither a window nor isTanTan. It gates the extra sale
    /// statistic sent by SuccessCallBack.
    /// </summary>
    protected bool isNeedUpFlurry = false;
    protected JinxMarketLiBaoData CurMarketLibaoData = null;
    /// <summary>
    /// Holds the same list object as the sale data's SaleRewardlist, not a copy.
    /// </summary>
    protected List<JinxReward> BuySuccesGetRewards = null;
    /// <summary>
    /// This callback and _PayFail are one-shot: each is cleared after it runs, so it fires at most
    /// once per SetCallBack.
    /// </summary>
    System.Action _PaySuccess;
    System.Action _PayFail ;
    /// <summary>
    /// Runs on every close, before the object is destroyed or hidden.
    /// </summary>
    System.Action CloseWindowCallBack;

    /// <summary>
    /// Must run before RefreshBuyButton, BuyItem or RefreshBannerInfo, because they read
    /// CurMarketLibaoData. The purchase ID picked here from the test flag is overwritten by
    /// SetDaojishiFunction inside RefreshBuyButton. It survives only when the sale is already owned
    /// or NormalMoneyType is "0".
    /// </summary>
    public virtual void IniteSaleItem(JinxMarketLiBaoData _curjinxmarketsaledata,bool isWindow = false,System.Action _paysuccess = null, System.Action _payfail = null,bool isTanTan = true,bool isSale = false)
    {
        CurMarketLibaoData = _curjinxmarketsaledata;
        // Going through the setter first pairs the backing field with a fresh hash before any
        // getter can run.
        ItemPurchaseID = "";

        BuySuccesGetRewards = _curjinxmarketsaledata.SaleRewardlist;
        ZheKou = _curjinxmarketsaledata.Zhekou;
        

        // The "price_low" test value selects the normal purchase ID. Any other value selects the
        // sale purchase ID.
        if (JinxServiceFactory.SharedJinxServiceFactory().testSuitSalePrice == "price_low")
        {
            ItemPurchaseID = _curjinxmarketsaledata.NormalMoneyType;
        }else
        {
            ItemPurchaseID = _curjinxmarketsaledata.SaleMoneytype;
        }
        
        //根据配表决定是否显示奖励
        if (_curjinxmarketsaledata.Icon1Name != "0")
        {
            SetReward1TypeSpr(GetRewardICONName(_curjinxmarketsaledata.Icon1Name));
            SetReward1CountText(_curjinxmarketsaledata.Icon1count);
            SetReward1show(true);

            if(SprtReward1ICON!=null)
            {
                SprtReward1ICON.gameObject.SetActive(true);
            }
            if(LabReward1Count!=null)
            {
                LabReward1Count.gameObject.SetActive(true);
            }
        }
        else
        {
            SetReward1show(false);

            if (SprtReward1ICON != null)
            {
                SprtReward1ICON.gameObject.SetActive(false);
            }
            if (LabReward1Count != null)
            {
                LabReward1Count.gameObject.SetActive(false);
            }
        }
        if (_curjinxmarketsaledata.Icon2Name != "0")
        {
            SetReward2TypeSpr(GetRewardICONName(_curjinxmarketsaledata.Icon2Name));
            SetReward2CountText(_curjinxmarketsaledata.Icon2count);
            SetReward2show(true);

            if (SprtReward2ICON != null)
            {
                SprtReward2ICON.gameObject.SetActive(true);
            }
            if (LabReward2Count != null)
            {
                LabReward2Count.gameObject.SetActive(true);
            }
        }
        else
        {
            SetReward2show(false);

            if (SprtReward2ICON != null)
            {
                SprtReward2ICON.gameObject.SetActive(false);
            }
            if (LabReward2Count != null)
            {
                LabReward2Count.gameObject.SetActive(false);
            }
        }
        // A free sale leaves the cost-type sprite as it is.
        if(_curjinxmarketsaledata.costType != "free")
        {
            SetSprNeedBuyType(GetRewardICONName( _curjinxmarketsaledata.costType));
        }
        SetCallBack(_paysuccess, _payfail);

        iSWindwosMode = isWindow;
        GobjHidePanel.SetActiveEx(isWindow);
        GobjCloseButton.SetActiveEx(isWindow);
        GobjTittle.SetActiveEx(isWindow);

        RefreshBuyButton();   

        // The particles use the market layer only when the item is not a window.
        SetPatLayer(!isWindow, isSale);

        SetTitleNeedShow(isWindow);

        // For example, a shop banner with isTanTan false gives true. A window, or isTanTan true,
        // gives false.
        isNeedUpFlurry = !isTanTan && !isWindow;
        // The text after the first character is parsed as the weapon ID, so "w12" gives 12.
        // int.Parse throws FormatException if that remainder is not an integer.
        if (_curjinxmarketsaledata.BannerWeaponInfo.StartsWith("w") || _curjinxmarketsaledata.BannerWeaponInfo.StartsWith("W"))
        {
            int id = int.Parse(_curjinxmarketsaledata.BannerWeaponInfo.Substring(1));
            ZuoLuoData zuoluoData = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(id);
            SetWeaponInfo(zuoluoData);
            VoName = zuoluoData.UIAudio;
        }

        // In window mode the back button closes this window, and StopALLNoise stays set until
        // CloseTempConfirmBuyWindows clears it.
        if (isWindow)
        {
            AlneNorADManager.SetonClickAndBackBth(CloseTempConfirmBuyWindows);
        }
        
        if(isWindow)
        {
            GuidePanleSFX.StopALLNoise = true;
        }
    }
    
    /// <summary>
    /// An owned sale shows only the got button. Otherwise pricing runs first, so that
    /// SetBuyButtonStatus checks the final ItemPurchaseID.
    /// </summary>
    public virtual void RefreshBuyButton()
    {
        if (JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetMarketSaleisOwn(CurMarketLibaoData.SaleID))
        {
            ShowButton(GobjGotBth);
        }else
        {
            ShowButton(GobjClickBth);
            SetDaojishiFunction(CurMarketLibaoData);
            SetBuyButtonStatus(JinxBillingService.SharedJinxBillingService.CanUseDianQuanGouMai(ItemPurchaseID), JinxBillingService.IsPayForDouZuan);
        }
    }

    protected void SetWeaponInfo(ZuoLuoData weapon)
    {
        SetUILabText(LabWeaponAtk, weapon.UIChuShiMeiLi + " / " + weapon.UITopMeiLi);
        // The multiplier is shown as a rounded percentage, so 1.25 becomes "125".
        SetUILabText(LabWeaponMultiplier, Mathf.RoundToInt(weapon.UITopFenShuJiaCheng * 100).ToString());
        SetUISprName(SprWeaponIcon, JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoPinJieSpringName(weapon));
    }

    public void SetCloseWindowCallBack(System.Action _CloseWindowCallBack)
    {
        CloseWindowCallBack = _CloseWindowCallBack;
    }

    void SetZheKou(string Zhekou)
    {
        if (LabZheKou != null)
        {
            LabZheKou.text = Zhekou;
        }
    }

    public void ShowWindows()
    {
        GobjWindows.SetActive(true);
    }


    /// <summary>
    /// Only forwards to the base version. Sealing it stops subclasses from overriding it again.
    /// </summary>
    public sealed override void SetButtonBgColor(Color _BgColor)
    {
        base.SetButtonBgColor(_BgColor);
    }
    protected void SetButtonBg2Color(Color _BgColor)
    {
        SetUISprColor(SprBthBg2, _BgColor);
    }

    protected void SetButtonLabColor(Color32 _labColor)
    {
        LabButton.SetColorEx(_labColor);
    }

    /// <summary>
    /// Unlike SetButtonLabColor, this checks LabButton for null before setting the outline color.
    /// </summary>
    protected void SetButtonLabEffectColor(Color32 _labColor)
    {
        if (LabButton != null)
        {
            LabButton.effectColor = _labColor;
        }
    }

    void SetSprNeedBuyType(string _Spriname)
    {
        SetUISprName(SprBuyTypeICON, _Spriname);
    }

    /// <summary>
    /// Replaces both callbacks. Passing null leaves that outcome with no callback.
    /// </summary>
    protected void SetCallBack(System.Action _paysuccess = null, System.Action _payfail = null)
    {
        _PayFail = _payfail;
        _PaySuccess = _paysuccess;
    }
    
    /// <summary>
    /// NowpurchasableId supplies the current price in all three currencies, and
    /// YuanJiapurchasableId supplies the original price. The original price is shown only when
    /// isSpecialPrice is true. Callers without a discount pass the same ID twice.
    /// </summary>
    protected virtual void SetBuyInfo(string NowpurchasableId,string YuanJiapurchasableId,bool isSpecialPrice)
    {
        string _price = JinxBillingService.SharedJinxBillingService.GetLocalizedPriceString(NowpurchasableId);
        SetDianQuanPrice(_price.ToStringEX());
        SetZhiGouPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedRMBPriceString(NowpurchasableId));
        SetLabDouZuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedDouZuanPriceString(NowpurchasableId));

        SetDianQuanYuanjia(JinxBillingService.SharedJinxBillingService.GetLocalizedPriceString(YuanJiapurchasableId), isSpecialPrice);
        SetZhiGouYuanjia(JinxBillingService.SharedJinxBillingService.GetLocalizedRMBPriceString(YuanJiapurchasableId), isSpecialPrice);
        SetLabYuanJiaDouZuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedDouZuanPriceString(YuanJiapurchasableId), isSpecialPrice);

        if (isSpecialPrice)
        {
            SetButtonBgColor(BthBg1SpecialPriceBthColor);
            SetButtonBg2Color(BthBg2SpecialPriceBthColor);
            SetButtonLabColor(LabSpecialPriceBthColor);
            SetButtonLabEffectColor(new Color32(150, 25, 104, 255));

            if (GobjZhekou != null)
            {
                // The discount text comes from the billing service, which compares the original ID
                // with the current ID.
                SetZheKou(JinxBillingService.SharedJinxBillingService.GetZheKouString(YuanJiapurchasableId, NowpurchasableId));
                GobjZhekou.SetActive(true);
            }
        }
        else
        {
            SetButtonBgColor(BthBg1NomarlPriceColor);
            SetButtonBg2Color(BthBg2NomarlPriceColor);
            SetButtonLabColor(LabNomarlPriceBthColor);
            SetButtonLabEffectColor(new Color32(255, 239, 143, 255));
            if (GobjZhekou != null)
            {
                GobjZhekou.SetActive(false);
            }
        }
    }

    protected void SetReward1TypeSpr(string SprName)
    {
        SetUISprName(SprtReward1ICON, SprName);
    }
    protected void SetReward2TypeSpr(string SprName)
    {
        SetUISprName(SprtReward2ICON, SprName);
    }
    protected void SetReward1CountText(string SprName)
    {
        SetUILabText(LabReward1Count, SprName);
    }
    protected void SetReward2CountText(string SprName)
    {
        SetUILabText(LabReward2Count, SprName);
    }

    /// <summary>
    /// The stored end time is a tick count and is turned back into a DateTime for the countdown.
    /// Nothing happens if no countdown tool is assigned.
    /// </summary>
    private void SetDaojishiLabel(string saleID)
    {
        if (DaoJishi != null)
        {
            long _lettime = JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoSaveDataService().GetSaleEndTime(saleID);
            DateTime endTime = new DateTime(_lettime);
            DaoJishi.enabled = true;
            DaoJishi.StartRefreshDaoJiShi(endTime);
            DaoJishi.gameObject.SetActive(true);

        }
    }
    
    /// <summary>
    /// If NormalMoneyType is "0", this returns early and leaves ItemPurchaseID and the prices
    /// unchanged. The discount applies only when this sale is the one currently shown on the home
    /// screen and the server time is still before its stored end time. For example, with an end of
    /// 1000 ticks and a current time of 900, the special ID is used; at 1000 or later the normal ID
    /// is used.
    /// </summary>
    protected virtual void SetDaojishiFunction(JinxMarketLiBaoData _curjinxmarketsaledata)
    {
        if (_curjinxmarketsaledata.NormalMoneyType == "0")
            return;
        
        bool isMoney = JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoSaveDataService().GetCurHomeShowXianShiID() == _curjinxmarketsaledata.SaleID;
        string NormalPurID = _curjinxmarketsaledata.NormalMoneyType;
        string SpecialPurID = _curjinxmarketsaledata.SaleMoneytype;
        if (isMoney)
        {
            long _endtime = JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoSaveDataService().GetSaleEndTime(_curjinxmarketsaledata.SaleID);
            // Gives a tick count, the same unit that SetSaleEndTime stores, so the comparison
            // below is tick against tick.
            long curtime = FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime());
            if (curtime < _endtime)
            {
                SetDaojishiLabel(_curjinxmarketsaledata.SaleID);

                ItemPurchaseID = SpecialPurID;
                SetBuyInfo(SpecialPurID, NormalPurID, true);
            }else
            {
                ItemPurchaseID = NormalPurID;
                SetBuyInfo(NormalPurID, NormalPurID, false);
            }           
        }else
        {
            ItemPurchaseID = NormalPurID;
            SetBuyInfo(NormalPurID, NormalPurID, false);
        }
    }
    
    public virtual void SetClickBth2FuncTion(System.Action _Bth2FuncTion = null)
    {

    }

    #region button前期全部移到receive部
    
    /// <summary>
    /// The sale is fetched again by ID so that a sale removed since display stops the purchase. A
    /// free sale skips billing entirely.
    /// </summary>
    void BuyItem()
    {
        JinxMarketLiBaoData Tempdata = JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoService().FindLiBaoDataByID(CurMarketLibaoData.SaleID);
        if (Tempdata == null)
        {
            Debug.Log("促销不存在了");
            return;
        }
        if (Tempdata.costType == "free")
        {
            this.AfterPayGetFreeItem();
            return;
        }
        Action<string> success =
            (string msg) =>
            {
                // Reads ItemPurchaseID through the hash-checked getter at callback time. A reply
                // naming another product is reported and treated as a failure.
                if (msg != this.ItemPurchaseID)
                {
                    GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao==="+this.ItemPurchaseID+"==="+msg);
                    FailCallBack(msg);
                    return;
                }
                FlurryStatisticsGame.DianQuan_DianQuanZhiFu(ItemPurchaseID, "JinxMarketSaleItem", "BuyItem");
                SuccessCallBack(msg);
            };
        Action<string> failed =
            (string dianQuanMsg) =>
            {
                // This fallback purchase runs only when the first billing path fails. It succeeds
                // only if the fee record for the ID exists and its goodsCode equals the returned
                // message.
                JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(this.ItemPurchaseID,
                    (string msg) =>
                    {
                        LocDBFeeCharging _fee = LocDBFeeChargingOpt.instance.getFee(this.ItemPurchaseID);
                        if(_fee == null || _fee.goodsCode.Equals(msg) == false)
                        {
                            GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao===" + this.ItemPurchaseID + "===" + msg);
                            FailCallBack(msg);
                            return;
                        }
                        FlurryStatisticsGame.GaoChengGGetReward(msg, "JinxMarketSaleItem", "BuyItem");
                        SuccessCallBack(msg);
                    },
                    FailCallBack);
                // Recorded right after the fallback purchase is started, whatever its result.
                FlurryStatisticsGame.PurchaseInfo(ItemPurchaseID, "JinxMarketSaleItem", "BuyItem");
            };
        JinxBillingService.SharedJinxBillingService.YouDianDonxi(ItemPurchaseID, success, failed);
    }
    
    /// <summary>
    /// Free items are granted only to players flagged as having paid real money. Everyone else gets
    /// a popup built from the localized "ZombieGift_Des" text.
    /// </summary>
    void AfterPayGetFreeItem()
    {
        if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetPlayerIsPayRealMoney() == true)
        {
            SuccessCallBack("");
        }else
        {
            var content = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("ZombieGift_Des");
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(content);
        }
    }

    /// <summary>
    /// Posts the two notifications in this order, then closes the window.
    /// </summary>
    void GoShop()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.ZBToHomeNotPopupWindow);
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_TO_MARKET);
        this.CloseTempConfirmBuyWindows();
    }
    
    /// <summary>
    /// Ownership is set before the existence check. So if the sale has vanished, it still stays
    /// owned, but the reward page, statistics and window close are skipped.
    /// </summary>
    void SuccessCallBack(string itemid)
    {
        JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().SetMarketSaleisOwn(CurMarketLibaoData.SaleID, true);
        if(JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoService().FindLiBaoDataByID(CurMarketLibaoData.SaleID)==null)
        {
            Debug.Log("促销不存在了");
            return;
        }
        this.ShowUnlockReward();
        FlurryStatisticsGame.RMBBuySalePlaceDetail(this.ItemPurchaseID, 0, 0, 0, 1);
        FlurryStatisticsGame.ShopClickItmeBuyInfo(this.ItemPurchaseID, 0, true);
        // The window closes after the reward page has been opened, not after it is dismissed.
        if(iSWindwosMode)
        {
            CloseTempConfirmBuyWindows();
        }

        if (isNeedUpFlurry)
        {
            FlurryStatisticsGame.Sale_Buy_Local(CurMarketLibaoData.SaleID,0);
        }
    }

    /// <summary>
    /// Registered by ShowUnlockReward as the reward page's close callback. If this sale was the one
    /// shown on the home screen, the next pushable sale takes its place, with an end time equal to
    /// current server time plus its limit in seconds. For example, a limit of 3600 ends it one hour
    /// from now.
    /// </summary>
    protected void SuccessBuyItemCallBack()
    {
        if (JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoSaveDataService().GetCurHomeShowXianShiID() == CurMarketLibaoData.SaleID)
        {
            JinxHomeShowLiBaoData newxiananshidata = JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoSaveDataService().SetToNextCanPushLiBao();
            if (newxiananshidata != null)
            {
                JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoSaveDataService().SetSaleXianshiIsShow(newxiananshidata.MarketSaleID,true);
                int limitime = JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoSaveDataService().GetLimitTime(newxiananshidata);
                DateTime nowtime = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime())).AddSeconds(limitime);
                JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoSaveDataService().SetSaleEndTime(newxiananshidata.MarketSaleID, nowtime.Ticks);
            }
        }
        BuySuccSetButtonGot();
        if (_PaySuccess != null)
        {
            _PaySuccess();
            _PaySuccess = null;
        }
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_CHECK_HAVE_REDPOINT);
    }

    /// <summary>
    /// The unused string parameter lets this method be passed directly as an Action&lt;string&gt;
    /// to the billing call.
    /// </summary>
    void FailCallBack(string itemid = "")
    {
        if (_PayFail != null)
        {
            _PayFail();
            _PayFail = null;
        }
    }
    #endregion 

    /// <summary>
    /// Unity's Destroy takes effect at the end of the frame, so the StopALLNoise reset after it
    /// still runs.
    /// </summary>
    public void CloseTempConfirmBuyWindows()
    {
        if (CloseWindowCallBack != null)
        {
            CloseWindowCallBack();
        }
        if (iSWindwosMode)
        {
            UnityEngine.Object.Destroy(this.gameObject);
            GuidePanleSFX.StopALLNoise = false;
        }else
        {
            GobjWindows.SetActive(false);
        }
    }

    /// <summary>
    /// Chooses the discounted or normal price again against the current server time, without
    /// checking ownership again.
    /// </summary>
    public void RefreshBannerInfo()
    {
        SetDaojishiFunction(CurMarketLibaoData);
    }
    /// <summary>
    /// If the reward list is null or empty, nothing happens. The reward page does not open, and
    /// SuccessBuyItemCallBack and _PaySuccess never run.
    /// </summary>
    public virtual void ShowUnlockReward()
    {
        if ((BuySuccesGetRewards != null) && (BuySuccesGetRewards.Count > 0))
        {
            BuySuccSetButtonGot();
            chestPlayingUIManager.chestPlayingUIManagerInstance.SetJinxDuplicateRewardlist(BuySuccesGetRewards);
            chestPlayingUIManager.chestPlayingUIManagerInstance.SetCloseChestPlayingUICallBack(this.SuccessBuyItemCallBack);
            chestPlayingUIManager.chestPlayingUIManagerInstance.ShowRewardPage();
            for (int i = 0; i < BuySuccesGetRewards.Count; i++)
            {
                UpdataSaleGethuobiFlurry(BuySuccesGetRewards[i].rewardType, BuySuccesGetRewards[i].rewardCount);
            }
        }
    }

    public void BuySuccSetButtonGot()
    {
        ShowButton(GobjGotBth);
        if (GobjZhekou != null)
        {
            GobjZhekou.SetActive(false);
        }
    }
    
    /// <summary>
    /// Only the two exact codes, types starting with t or T, and "rebirthtool" are recorded. The
    /// exact codes are checked before the prefix, and any other type is ignored.
    /// </summary>
    protected void UpdataSaleGethuobiFlurry(string _rewardType, int _rewardCount)
    {
        if (_rewardType == "q000")
        {
            FlurryStatisticsGame.Coin_Get_Way_BUYRMBSAL(_rewardCount);
        }
        else if (_rewardType == "q001")
        {
            FlurryStatisticsGame.Diamond_Get_Way_BUYRMBSAL(_rewardCount);
        }
        else if (_rewardType.StartsWith("t") || _rewardType.StartsWith("T"))
        {
            FlurryStatisticsGame.Tool_Get_Way_RMBSale(_rewardType, _rewardCount);
        }
        else if (_rewardType == "rebirthtool")
        {
            FlurryStatisticsGame.RebirthItem_Get_Way_BuySale(_rewardCount);
        }
    }
    /// <summary>
    /// Looks up the goods configuration by reward name and returns its sprite name.
    /// </summary>
    protected string GetRewardICONName(string rewardname)
    {
        return GoodsConfigService.ShareSingleTon.GetGoodsInfo(rewardname).spriteName;
    }

    public void SetPatLayer(Boolean _isMarket,Boolean _isSale)
    {
        if (GoibjPartic != null)
        {
            // Layer 29 is used when _isMarket is true, and layer 8 otherwise. NGUITools.SetLayer
            // also applies the layer to the object's children.
            int _layer = 8;
            if (_isMarket)
            {
                _layer = 29;
            }
            NGUITools.SetLayer(GoibjPartic,_layer);
        }
        if(GobjTextreEffct != null)
        {
            if(_isMarket)
            {
				GobjTextreEffct.transform.localPosition = new Vector3(0, 42f, 0);
            }else
            {
                if(_isSale)
                {
					GobjTextreEffct.transform.localPosition = new Vector3(0, 42f, 0);
                }else
                {
					GobjTextreEffct.transform.localPosition = new Vector3(0, 42f, 0);
                }
            }
        }
    }

    /// <summary>
    /// Activates whichever of the two buttons equals the argument and hides the other. Passing any
    /// other object hides both.
    /// </summary>
    protected virtual void ShowButton(GameObject NeedShowBtn)
    {
        GobjClickBth.SetActiveEx(GobjClickBth.Equals(NeedShowBtn));
        GobjGotBth.SetActiveEx(GobjGotBth.Equals(NeedShowBtn));
    }
    
    public void SetLabDouZuanPrice(string price)
    {
        if(DouZuanBuyBtn)
        {
            DouZuanBuyBtn.SetLabPrice(price);
        }
    }
    
    public void SetLabYuanJiaDouZuanPrice(string price, bool _isShow)
    {
        if(DouZuanBuyBtn)
        {
            DouZuanBuyBtn.SetLabYuanJia(price);
            DouZuanBuyBtn.ShowGobjYuanJia( _isShow);
        }        
    }
    
    /// <summary>
    /// The first option takes priority. If it is not allowed, the second is shown when the platform
    /// pays with it, and the direct-buy button otherwise.
    /// </summary>
    void SetBuyButtonStatus(bool canUseDianQuan, bool canUseDouZuan)
    {
        if(canUseDianQuan)
        {
            DianQuanBuyBtn.SetActiveEx(true);
            ZhiGouBuyBtn.SetActiveEx(false);
            DouZuanBuyBtn.SetActiveEx(false);
        }else
        {
            DianQuanBuyBtn.SetActiveEx(false);
            ZhiGouBuyBtn.SetActiveEx(!canUseDouZuan);
            DouZuanBuyBtn.SetActiveEx(canUseDouZuan);
        }
    }
    
    void SetReward1show(bool isNeedShow)
    {
        GobjReward1.SetActiveEx(isNeedShow);
    }

    void SetReward2show(bool isNeedShow)
    {
        GobjReward2.SetActiveEx(isNeedShow);
    }

    protected void SetTitleNeedShow(bool isWindows)
    {
        LabTitle.SetActiveEx(isWindows);
    }

    /// <summary>
    /// Adds Add first when it is nonzero, then returns the negated height. For example, height 200
    /// with Add 20 returns -220. Without the sprite it returns 0 and adds nothing.
    /// </summary>
    public int GetBannerHight(int Add = 0)
    {
        if (GetHightSprite != null)
        {
            if (Add != 0)
            {
                AddBannerHight(Add);
            }
            return -GetHightSprite.height;
        }else
        {
            return 0;
        }
    }

    public void AddBannerHight(int Add)
    {
        if (GetHightSprite != null)
        {
            int hight = GetHightSprite.height;
            GetHightSprite.height = hight + Add;
        }
    }

    /// <summary>
    /// Builds a role model preview from the sale's rewards. Types starting with h or e fill the
    /// equipment or hair slot for their part type, and part types not handled by the switch leave
    /// their slot unset. Types starting with w or W set the weapon, and types starting with a set
    /// the icon, with the last match winning. InitModelDisplay is awaited before the model info is
    /// applied.
    /// </summary>
    void Show_SuitWindow()
    {
        JinxMarketLiBaoData _curMarketSale = JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoService().FindLiBaoDataByID(this.CurMarketLibaoData.SaleID);
        if (_curMarketSale == null)
        {
            Debug.Log("促销不存在了");
            return;
        }
        JinxCommonPopup.jinxCommonPopupInstance.GetRoleModelDisplayController(async (RoleModelDisplayController mRoleModelDisplayController) =>
        {
            BuildRoleModelInfo mModelInfo = new BuildRoleModelInfo();
            mModelInfo.weapon = "";
            string icon = "";
            for (int i = 0; i < _curMarketSale.SaleRewardlist.Count; i++)
            {
                if (_curMarketSale.SaleRewardlist[i].rewardType.StartsWith("h") || _curMarketSale.SaleRewardlist[i].rewardType.StartsWith("e"))
                {
                    IPartData data = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(_curMarketSale.SaleRewardlist[i].rewardType);
                    switch (data.PartType)
                    {
                        case ZBPartType.YiFu:
                            mModelInfo.equipment_0 = data.RoleModelEquipPrefabId;
                            break;
                        case ZBPartType.ShouTao:
                            mModelInfo.equipment_1 = data.RoleModelEquipPrefabId;
                            break;
                        case ZBPartType.KuZi:
                            mModelInfo.equipment_2 = data.RoleModelEquipPrefabId;
                            break;
                        case ZBPartType.XieZi:
                            mModelInfo.equipment_3 = data.RoleModelEquipPrefabId;
                            break;
                        case ZBPartType.FaXing:
                            mModelInfo.hair = data.RoleModelEquipPrefabId;
                            break;
                    }
                }
                else if (_curMarketSale.SaleRewardlist[i].rewardType.StartsWith("w") || _curMarketSale.SaleRewardlist[i].rewardType.StartsWith("W"))
                {
                    mModelInfo.weapon = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(int.Parse(_curMarketSale.SaleRewardlist[i].rewardType.Substring(1))).RoleModelEquipPrefabId;
                }
                else if (_curMarketSale.SaleRewardlist[i].rewardType.StartsWith("a"))
                {
                    icon = _curMarketSale.SaleRewardlist[i].rewardType;
                }
            }
            mModelInfo.skin = "k000";
            await mRoleModelDisplayController.InitModelDisplay();
            mRoleModelDisplayController.SetRoleModelInfo(mModelInfo);
            mRoleModelDisplayController.SetSuitName(_curMarketSale.SaleNameLocalKey);
            mRoleModelDisplayController.SetIcon(icon);
            mRoleModelDisplayController.SetIntro("");
            mRoleModelDisplayController.ShowGetButton(false);
            // Closing the preview hands the back button over to the quit-game handler.
            mRoleModelDisplayController.SetOnCloseWindow(() =>
            {
                AlneNorAndriodReturnBtnCallBack();
            });
            mRoleModelDisplayController.ShowModelDisplay();
        });
    }

    void AlneNorAndriodReturnBtnCallBack()
    {
        AlneNorADManager.SetAndBackBthQuitGame();
    }

    void ClickVoButton()
    {
        // Other weapon audio is stopped first so VoName plays alone. The current background music
        // name and two 1-second values are passed with it.
        mAudioService.StopAllWeaponAudio();
        mAudioService.PlayAudioDelayResuceBGM(VoName, 1f, mAudioService.GetCurPlayingBgmName(),1f);
    }

    public void SetDianQuanPrice(string jiage)
    {
        if (DianQuanBuyBtn != null)
        {
            DianQuanBuyBtn.SetLabPrice(jiage);
        }
    }
    
    public void SetZhiGouPrice( string jiage)
    {
        if (ZhiGouBuyBtn != null)
        {
            ZhiGouBuyBtn.SetLabPrice(jiage);
        }
    }

    /// <summary>
    /// The original price text is set even when its object is hidden, so showing it later needs no
    /// new text.
    /// </summary>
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
