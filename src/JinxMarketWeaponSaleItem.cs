/*
 * Drives one weapon sale entry, shown either inline in the market list or as a pop-up confirm
 * window. IniteWeaponItem fills the weapon stats and reward icons and works out whether the weapon
 * is already owned. It then picks the discounted or the normal price: the discount applies only
 * when this sale is the home-shown limited-time sale and its saved end tick is still ahead of
 * server time, and the chosen money type is stored in ItemPurchaseID. BuyItem spends that id
 * through the billing service, and both success paths lead to SuccessBuyItem, which opens the
 * reward page; closing that page runs SuccessBuyItemCallBack. IniteWeaponItem must run before
 * RefreshButtonInfo, RefreshBannerInfo, ClickVoButton or BuyItem, because they all read
 * CurSaleData.
 */
using System;
using System.Collections.Generic;
using Bridge;
using Core.Kernel.Cipher;
using UnityEngine;
using BrireRel;
using UnityEngine.Purchasing;

public class JinxMarketWeaponSaleItem:ItemBase
{
    [SerializeField] private UILabel LabWeaponDecs;

    [SerializeField] private UILabel LabWeaponATK;

    [SerializeField] private UILabel LabWeaponMutiplie;

    [SerializeField] private UILabel labZheKouOff;

    [SerializeField] private GameObject GobjClickBth;

    [SerializeField] private GameObject GobjGotBth;
 
    [SerializeField] private GameObject GobjWindows;

    [SerializeField] private GameObject GobjWeaponModel;

    [SerializeField] private GameObject GohjSpecialReward;

    [SerializeField] private GameObject Vobutton;

    [SerializeField] private GameObject EffectTips;

    [SerializeField] private GameObject GobjZheKou;

    [SerializeField] private MyTweenScale TanTanTan;

    [SerializeField] private List<UISprite> SprSpecialReward;

    [SerializeField] private List<UILabel> LabSpecialReward;

    [SerializeField] private UIAtlas AtlasLB;

    [SerializeField] private DaoJishiTool XianShiSaleDaoJiShi;

    [SerializeField]
    protected BuyButtonUIView ZhiGouBuyBtn;
    [SerializeField]
    protected BuyButtonUIView DianQuanBuyBtn;
    [SerializeField] private BuyButtonUIView DouZuanBuyBtn;

    /// <summary>
    /// True for the pop-up form. In that form a successful purchase closes the window, and
    /// CloseTempConfirmBuyWindows destroys the whole GameObject instead of only hiding GobjWindows.
    /// </summary>
    private bool iSWindwosMode;
    /// <summary>
    /// Set only in list mode with isTanTan false, and it is the only thing that allows the
    /// Sale_Buy_Local report in SuccessBuyItem.
    /// </summary>
    private bool isNeedUpFlurry;
    /// <summary>
    /// One-shot callbacks: SuccessBuyItemCallBack and FailCallBack clear each one after invoking
    /// it, so it fires at most once per SetBuyFuction.
    /// </summary>
    private Action _PaySuccess;
    private Action _PayFail;

    /// <summary>
    /// Unlike the pay callbacks, this one is never cleared and runs on every close.
    /// </summary>
    private Action CloseWindowsCallBack;

    /// <summary>
    /// Holds the sale's real reward list, not ShowRewardList; SuccessBuyItem hands it to the chest
    /// reward page.
    /// </summary>
    private List<JinxReward> TempRewardList;

    /// <summary>
    /// The setter stores an MD5 of the value beside it, and the getter recomputes that MD5 and
    /// throws on mismatch. The id must therefore only change through this setter: writing
    /// _ItemPurchaseID directly makes the next read throw.
    /// </summary>
    private string ItemPurchaseID
    {
        get
        {
            if (!_md5_ItemPurchaseID.Equals(MD5Ex.encrypt(_ItemPurchaseID)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _ItemPurchaseID;
        }
        set
        {
            _ItemPurchaseID = value;
            _md5_ItemPurchaseID = MD5Ex.encrypt(_ItemPurchaseID);
        }
    }
    private string _md5_ItemPurchaseID = "";

    private string _ItemPurchaseID;

    private JinxWeaponLiBaoData CurSaleData;


    /// <summary>
    /// Looked up from the factory on every access rather than cached.
    /// </summary>
    private AudioService mAudioService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService(); }
    }

    /// <summary>
    /// Registers CloseTempConfirmBuyWindows as the click and back handler. It also overwrites
    /// iSWindwosMode with NeedSFX, so ShowWindows(false) makes a later close hide the window rather
    /// than destroy it.
    /// </summary>
    public void ShowWindows(bool NeedSFX = true)
    {
        iSWindwosMode = NeedSFX;
        GobjWindows.SetActive(true);
        AlneNorADManager.SetonClickAndBackBth(CloseTempConfirmBuyWindows);
    }

    public void SetCloseWindows(Action _CloseWindowsCallBack)
    {
        CloseWindowsCallBack = _CloseWindowsCallBack;
    }
        /// <summary>
        /// Base position for EffectTips; SetNeetVObutton places the tip relative to it instead of
        /// moving it step by step.
        /// </summary>
        private Vector3 mOriginalEffectTips;
    
    /// <summary>
    /// The EffectTips position is captured first because SetWindowInfo, at the end, may move the
    /// tip. Ownership is computed before SetButtonInfo because it decides the buttons.
    /// SetBuyFuction replaces any callbacks left from an earlier call.
    /// </summary>
    public void IniteWeaponItem(JinxWeaponLiBaoData _weaponLiBaoData, bool isWindow, Action _paysuccess = null,
        Action _payfail = null, bool isTanTan = true)
    {
        mOriginalEffectTips = EffectTips.transform.localPosition;

        iSWindwosMode = isWindow;
        CurSaleData = _weaponLiBaoData;
        bool IsGot = IniteWeaponInfoGetISOwn(_weaponLiBaoData.WeaponID);
        IniteRewardList(_weaponLiBaoData.SaleRewardlist, _weaponLiBaoData.ShowRewardList);
        SetBuyFuction(_paysuccess, _payfail);
        SetButtonInfo(IsGot, _weaponLiBaoData.SaleID, _weaponLiBaoData.SaleMoneytype, _weaponLiBaoData.NormalMoneyType);
        SetWindowInfo(isWindow, isTanTan);
    }

    /// <summary>
    /// List mode (isWindow false) puts the model on the market layer and shows the voice button.
    /// Window mode does the opposite and never reports Sale_Buy_Local.
    /// </summary>
    private void SetWindowInfo(bool isWindow, bool isTanTan)
    {
        SetWeaponModeLayer(!isWindow);
        SetNeetVObutton(!isWindow);
        isNeedUpFlurry = !isWindow && !isTanTan;
    }


    /// <summary>
    /// Only as many show rewards as there are sprites or labels get drawn; with 3 show rewards and
    /// 2 sprites, the third gets a label but no icon. Slots beyond the list keep whatever they
    /// showed before. A null or empty list hides GohjSpecialReward.
    /// </summary>
    private void IniteRewardList(List<JinxReward> RewardList, List<JinxReward> ShowRewardList)
    {
        TempRewardList = RewardList;

        bool NeedShow = false;
        if (ShowRewardList != null && ShowRewardList.Count > 0)
        {
            for (int i = 0; i < ShowRewardList.Count; i++)
            {
                if (SprSpecialReward.Count > i)
                {
                    SprSpecialReward[i].SetSpriteNameEx(SingleTon<GoodsConfigService>.ShareSingleTon
                        .GetGoodsInfo(ShowRewardList[i].rewardType).spriteName);
                }
                if (LabSpecialReward.Count > i)
                {
                    LabSpecialReward[i].SetTextEx(ShowRewardList[i].rewardCount);
                }
            }
            NeedShow = true;
        }

        ShowGobjSpecialReward(NeedShow);
    }

    private void ShowGobjSpecialReward(bool NeedShow)
    {
        if (GohjSpecialReward != null)
        {
            GohjSpecialReward.SetActive(NeedShow);
        }
    }

    /// <summary>
    /// Writes all weapon labels as a side effect and returns ownership. The multiplier is rounded
    /// to a whole percent: UITopFenShuJiaCheng 0.25 gives "+25%", and 0.125 gives 12.5, which
    /// Mathf.RoundToInt rounds to the even 12. Ownership is true only when IsOwn, passed through
    /// FaLaoHuHang.JieFaLaoZi, equals UniqueId followed by "_8888"; for UniqueId 12 that is
    /// "12_8888".
    /// </summary>
    private bool IniteWeaponInfoGetISOwn(int WeaponID)
    {
        var curWeaponInfo = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(WeaponID);
        string ATK = curWeaponInfo.UIChuShiMeiLi + " / " + curWeaponInfo.UITopMeiLi;
        SetWeaponATK(ATK);
        string Mutiplie = "+" + Mathf.RoundToInt(curWeaponInfo.UITopFenShuJiaCheng * 100f) + "%";
        SetWeaponMutiplie(Mutiplie);
        string JiNengDecs =
            JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                .GetLanguage(curWeaponInfo.YouQianRenDes);
        SetWeaponJiNengDecs(JiNengDecs);
        string WeaponName =
            JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(curWeaponInfo.PartName);
        SetWeaponName(WeaponName);
        string WeaponSprName =
            JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoPinJieSpringName(curWeaponInfo);
        SetWeaponPingJieIcon(WeaponSprName);
        return FaLaoHuHang.JieFaLaoZi(curWeaponInfo.IsOwn).Equals(curWeaponInfo.UniqueId + "_8888");
    }

    private void SetWeaponPingJieIcon(string SprName)
    {
        SprInfo.SetSpriteNameEx(SprName);
    }
    private void SetWeaponATK(string _ATK)
    {
        SetUILabText(LabWeaponATK, _ATK);
    }
    private void SetWeaponMutiplie(string _Mutiplie)
    {
        SetUILabText(LabWeaponMutiplie, _Mutiplie);
    }
    private void SetWeaponJiNengDecs(string _JiNengDecs)
    {
        SetUILabText(LabWeaponDecs, _JiNengDecs);
    }

    private void SetWeaponName(string _WeaponName)
    {
        SetItemInfo(_WeaponName);
    }

    /// <summary>
    /// Rewrites every weapon label as well as the buttons. RefreshBannerInfo recomputes only
    /// ownership and buttons.
    /// </summary>
    public void RefreshButtonInfo()
    {
        bool IsGot = IniteWeaponInfoGetISOwn(CurSaleData.WeaponID);
        SetButtonInfo(IsGot, CurSaleData.SaleID, CurSaleData.SaleMoneytype,CurSaleData.NormalMoneyType);
    }
    /// <summary>
    /// The price step runs even for an owned weapon, so ItemPurchaseID, the price labels and
    /// possibly the countdown still update. Only the discount badge is forced off.
    /// </summary>
    private void SetButtonInfo(bool isGot, string SaleID,string ZheKouMoneyType,string YuanJiaMoneyType)
    {
        GobjClickBth.SetActive(!isGot);
        GobjGotBth.SetActive(isGot);
        bool isNeedCuXiao = SetBuyButtonInfoGetisNeedCuXiao(SaleID, ZheKouMoneyType, YuanJiaMoneyType);
        if (isGot == true)
        {
            SetCuxiaoShow(false);
        }
        else
        {
            SetCuxiaoShow(isNeedCuXiao);
        }
    }

    /// <summary>
    /// Server time is passed through FaLaoHuHang.JieFaLaoChang and compared with the saved end
    /// tick. The discount needs a strictly earlier time, so at exactly the end tick the normal
    /// price is used. With a discount, the discounted money type becomes the purchase id and the
    /// original price is shown struck beside it. Without one, both price arguments are the normal
    /// type, which hides the original-price display.
    /// </summary>
    private bool SetBuyButtonInfoGetisNeedCuXiao(string SaleID, string ZheKouMoneyType, string YuanJiaMoneyType)
    {
        bool isNeedCuXiao = false;
        if (JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoSaveDataService().GetCurHomeShowXianShiID() ==
            SaleID)
        {
            var EndTick = JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoSaveDataService()
                .GetSaleEndTime(SaleID);
            if (FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()) < EndTick)
            {
                SetDaojishiLabel(EndTick);
                isNeedCuXiao = true;
            }
        }

        if (isNeedCuXiao)
        {
            SetBuyButtonPriceInfo(ZheKouMoneyType, YuanJiaMoneyType);
            ItemPurchaseID = ZheKouMoneyType;
            SetZheKouLab(JinxBillingService.SharedJinxBillingService.GetZheKouString(YuanJiaMoneyType, ZheKouMoneyType,
                0.5f));
        }
        else
        {
            SetBuyButtonPriceInfo(YuanJiaMoneyType, YuanJiaMoneyType);
            ItemPurchaseID = YuanJiaMoneyType;
        }

        return isNeedCuXiao;
    }


    private void SetBuyFuction( Action _paysuccess = null, Action _payfail = null)
    {
        _PaySuccess = _paysuccess;
        _PayFail = _payfail;
    }

    /// <summary>
    /// When both ids match, isShowYuanJia is false and the original-price parts stay hidden. The
    /// choice of visible button comes from CurBuPrice only.
    /// </summary>
    private void SetBuyButtonPriceInfo(string CurBuPrice, string YuanJia)
    {
        bool isShowYuanJia = CurBuPrice != YuanJia;
        SetBuyButtonStatus(JinxBillingService.SharedJinxBillingService.CanUseDianQuanGouMai(CurBuPrice),
            JinxBillingService.IsPayForDouZuan);
        SetDianQuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedPriceString(CurBuPrice, "0"));
        SetZhiGouPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedRMBPriceString(CurBuPrice, "0"));
        SetLabDouZuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedDouZuanPriceString(CurBuPrice, "0"));
        SetDianQuanYuanjia(JinxBillingService.SharedJinxBillingService.GetLocalizedPriceString(YuanJia, "0"),
            isShowYuanJia);
        SetZhiGouYuanjia(JinxBillingService.SharedJinxBillingService.GetLocalizedRMBPriceString(YuanJia, "0"),
            isShowYuanJia);
        SetLabYuanJiaDouZuanPrice(
            JinxBillingService.SharedJinxBillingService.GetLocalizedDouZuanPriceString(YuanJia, "0"), isShowYuanJia);
    }

    /// <summary>
    /// Each callback checks the returned string against the id it asked for before granting
    /// rewards.
    /// </summary>
    private void BuyItem()
    {
        JinxBillingService.SharedJinxBillingService.YouDianDonxi(ItemPurchaseID,
            (msg) =>
            {
                // A mismatched id from the first path is reported through ShowYouCHEATme and then
                // handled as a failure.
                if (msg != ItemPurchaseID)
                {
                    GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao===" + ItemPurchaseID + "===" +
                                                           msg);
                    FailCallBack(msg);
                }
                else
                {
                    FlurryStatisticsGame.DianQuan_DianQuanZhiFu(ItemPurchaseID,
                        "JinxMarketWeaponSaleItem", "BuyItem");
                    SuccessBuyItem();
                }
            },
            (dianQuanMsg) =>
            {
                // The second callback of YouDianDonxi starts the RMB purchase for the same id.
                JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(ItemPurchaseID,
                    (msg) =>
                    {
                        // The fee record for ItemPurchaseID must exist and its goodsCode must
                        // equal the returned string; a missing record counts as a failure.
                        LocDBFeeCharging locChargingTem =
                            LocDBFeeChargingOpt.instance.getFee(ItemPurchaseID);
                        if (locChargingTem == null || !locChargingTem.goodsCode.Equals(msg))
                        {
                            GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao===" + ItemPurchaseID +
                                                                   "===" + msg);
                            FailCallBack(msg);
                        }
                        else
                        {
                            FlurryStatisticsGame.GaoChengGGetReward(msg, "JinxMarketWeaponSaleItem", "BuyItem");
                            SuccessBuyItem();
                        }
                    }, FailCallBack);
                // Logged as soon as the RMB purchase starts, before its result is known.
                FlurryStatisticsGame.PurchaseInfo(ItemPurchaseID, "JinxMarketWeaponSaleItem", "BuyItem");
            });
    }


    /// <summary>
    /// The reward list and the close callback must be set before ShowRewardPage, since
    /// SuccessBuyItemCallBack runs only when that page closes. In window mode the confirm window is
    /// closed at once, before that callback.
    /// </summary>
    private void SuccessBuyItem()
    {
        chestPlayingUIManager.chestPlayingUIManagerInstance.SetJinxDuplicateRewardlist(TempRewardList);
        chestPlayingUIManager.chestPlayingUIManagerInstance.SetCloseChestPlayingUICallBack(SuccessBuyItemCallBack);
        chestPlayingUIManager.chestPlayingUIManagerInstance.ShowRewardPage();
        FlurryStatisticsGame.ShopClickItmeBuyInfo(ItemPurchaseID, 0, true);
        if (iSWindwosMode)
        {
            CloseTempConfirmBuyWindows();
        }
        if (isNeedUpFlurry)
        {
            FlurryStatisticsGame.Sale_Buy_Local(CurSaleData.SaleID, 0);
        }
    }

    /// <summary>
    /// If the bought sale was the home-shown one, the next pushable sale becomes current. Its end
    /// time is the current server time plus GetLimitTime seconds, stored as ticks; a limit of 3600
    /// ends it one hour from now. List mode then shows the owned button without re-reading
    /// ownership.
    /// </summary>
    private void SuccessBuyItemCallBack()
    {
        if (JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoSaveDataService().GetCurHomeShowXianShiID() ==
            CurSaleData.SaleID)
        {
            JinxHomeShowLiBaoData curNewSale =
                JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoSaveDataService()
                    .SetToNextCanPushLiBao();
            if (curNewSale != null)
            {
                JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoSaveDataService()
                    .SetSaleXianshiIsShow(curNewSale.MarketSaleID, true);
                int limitTime = JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoSaveDataService()
                    .GetLimitTime(curNewSale);
                DateTime endTime = new DateTime(
                    FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()))
                    .AddSeconds(limitTime);
                JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoSaveDataService()
                    .SetSaleEndTime(curNewSale.MarketSaleID, endTime.Ticks);
            }
        }

        if (_PaySuccess != null)
        {
            _PaySuccess.Invoke();
            _PaySuccess = null;
        }

        if (!iSWindwosMode)
        {
            GobjClickBth.SetActive(false);
            GobjGotBth.SetActive(true);
            SetCuxiaoShow(false);
        }
    }

    /// <summary>
    /// The item id is ignored; only the one-shot caller callback runs.
    /// </summary>
    private void FailCallBack(string itemid)
    {
        if (_PayFail != null)
        {
            _PayFail.Invoke();
            _PayFail = null;
        }
    }

    /// <summary>
    /// The caller's callback runs before this object is destroyed or hidden.
    /// </summary>
    public void CloseTempConfirmBuyWindows()
    {
        if (CloseWindowsCallBack != null)
        {
            CloseWindowsCallBack.Invoke();
        }

        if (iSWindwosMode)
        {
            Destroy(gameObject);
        }
        else
        {
            GobjWindows.SetActive(false);
        }
    }

    /// <summary>
    /// Reads the first sprite, so SprSpecialReward needs at least one entry.
    /// </summary>
    private void CilckSpecialRewardBtn()
    {
        JinxCommonPopup.jinxCommonPopupInstance.ShowSaleSpecialeRwInfoWindow(SprSpecialReward[0].spriteName,
            JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                .GetLanguage(CurSaleData.ShowICONSprName), "", AtlasLB);
    }

    #region 试玩相关

    /// <summary>
    /// Stops every weapon clip first so clips don't overlap. A null UIAudio is passed as an empty
    /// string, along with the name of the currently playing BGM.
    /// </summary>
    private void ClickVoButton()
    {
        var curWeaponInfo = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(CurSaleData.WeaponID);

        mAudioService.StopAllWeaponAudio();
        mAudioService.PlayAudioDelayResuceBGM(curWeaponInfo.UIAudio??"", 1f, mAudioService.GetCurPlayingBgmName(), 1f);
    }
    #endregion


    #region 折扣相关
    private void SetCuxiaoShow(bool isNeedShow)
    {
        UIViewEx.SetActiveEx(GobjZheKou, isNeedShow);
    }

    /// <summary>
    /// The ticks are DateTime ticks, such as those saved by SetSaleEndTime. Without a countdown
    /// tool nothing happens.
    /// </summary>
    private void SetDaojishiLabel(long ticks)
    {
        if (XianShiSaleDaoJiShi != null)
        {
            DateTime endtime = new DateTime(ticks);
            XianShiSaleDaoJiShi.enabled = true;
            XianShiSaleDaoJiShi.StartRefreshDaoJiShi(endtime);
            XianShiSaleDaoJiShi.gameObject.SetActive(true);
        }
    }

    private void SetZheKouLab(string Lab)
    {
        UIViewEx.SetTextEx(labZheKouOff, Lab);
    }

    #endregion

    /// <summary>
    /// NGUITools.SetLayer also applies the layer to every child of the model: 29 in market mode, 8
    /// otherwise.
    /// </summary>
    public void SetWeaponModeLayer(bool _isMarket)
    {
        int numTemp = 8;
        if (_isMarket)
        {
            numTemp = 29;
        }
        NGUITools.SetLayer(GobjWeaponModel, numTemp);
    }


    /// <summary>
    /// With the voice button hidden, the tip shifts 30 units right on x from its saved position. If
    /// Vobutton is null the tip is not moved.
    /// </summary>
    public void SetNeetVObutton(bool _isMarket)
    {
        if (Vobutton != null)
        {
            Vobutton.SetActive(_isMarket);
            EffectTips.transform.localPosition = _isMarket ? mOriginalEffectTips:new Vector3(mOriginalEffectTips.x + 30, mOriginalEffectTips.y, mOriginalEffectTips.z);
        }
    }

    public void RefreshBannerInfo()
    {
        ZuoLuoData curWeaponInfo = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(CurSaleData.WeaponID);
        bool IsGot = FaLaoHuHang.JieFaLaoZi(curWeaponInfo.IsOwn).Equals(curWeaponInfo.UniqueId + "_8888");
        SetButtonInfo(IsGot, CurSaleData.SaleID, CurSaleData.SaleMoneytype, CurSaleData.NormalMoneyType);
    }

    #region 新的购买方式和UI表现
    public void SetLabDouZuanPrice(string price)
    {
        DouZuanBuyBtn.SetLabPrice(price);
    }
    public void SetLabYuanJiaDouZuanPrice(string price, bool _isShow)
    {
        DouZuanBuyBtn.SetLabYuanJia(price);
        DouZuanBuyBtn.ShowGobjYuanJia(_isShow);
    }

    /// <summary>
    /// Exactly one buy button ends up active. DianQuan wins whenever it can be used; otherwise
    /// DouZuan is shown when IsPayForDouZuan is set, else ZhiGou.
    /// </summary>
    public void SetBuyButtonStatus(bool canUseDianQuan,bool canUseDouZuan)
    {
        if (canUseDianQuan) //优先使用点券购买
        {
            DianQuanBuyBtn.SetActiveEx(true);
            ZhiGouBuyBtn.SetActiveEx(false);
            DouZuanBuyBtn.SetActiveEx(false);
        }
        else
        {
            DianQuanBuyBtn.SetActiveEx(false);
            ZhiGouBuyBtn.SetActiveEx(!canUseDouZuan);
            DouZuanBuyBtn.SetActiveEx(canUseDouZuan);
        }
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

    /// <summary>
    /// The original-price object is toggled before its label text is set.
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

    #endregion

}
