/*
 * Drives one entry in the settings page's avatar list: it binds "new" and "not owned" flags to its
 * view, and SelectNewUserIcon either equips an owned icon or routes on the icon's unlock type to a
 * popup, a sale window, a sign-in window or a mission-progress window. The parent page supplies
 * four callbacks through SetCallback, used to hide and restore the page around full-screen
 * windows, to report a purchase and to equip. SetUserIcon has to run before any selection
 * handling, since those paths read curUserIcon. Paths that grant an icon go through
 * SuccessBuyCallBack, and windows are opened either through the shared JinxCommonPopup or by
 * posting NotificationCenter messages that carry a Hashtable of arguments.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BrireRel;

[RequireComponent(typeof(SettingPageUserIconListItemUIView))]
public class SettingPageUserIconListItemUIViewModel : UserIconBaseUIViewModel<SettingPageUserIconListItemUIView>
{
    #region Fileds

    /// <summary>
    /// Each service property is expression-bodied, so every read goes back through
    /// SharedJinxServiceFactory instead of holding a cached reference.
    /// </summary>
    private QuaviRiaDataService quaviRiaDataService => JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService();

    private HuoBiDataService HuoBiDataService => JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService();

    private ZuoLuoManager weaponService => JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService();
    private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
    private UserIconDataManager mUserIconDataService => JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService();
    /// <summary>
    /// Read from the static instance on each access, so it follows whatever that instance holds at
    /// call time.
    /// </summary>
    private JinxCommonPopup mCommonPopup => JinxCommonPopup.jinxCommonPopupInstance;


    /// <summary>
    /// Both flags start true; OnInite subscribes the view's handlers and SetUserIcon assigns the
    /// real values for the bound icon.
    /// </summary>
    private BindableProperty<bool> mIsNew = new BindableProperty<bool>(defult: true);
    private BindableProperty<bool> mIsNotOwn = new BindableProperty<bool>(defult: true);


    /// <summary>
    /// These stay null until SetCallback runs; every invocation in this class uses ?. so a missing
    /// callback is skipped.
    /// </summary>
    private Action MoveOutSettingPage;
    private Action MoveInSettingPage;
    private Action BuySuccCallBack;
    private Action<UserIcon> EquipIconCallBack;
    #endregion

    /// <summary>
    /// Subscribes the view to the two flags so later Value assignments in SetUserIcon drive the red
    /// point and the not-owned overlay.
    /// </summary>
    protected override void OnInite()
    {
        base.OnInite();
        mIsNew.AddEvent(mUIView.ShowRedPoint);
        mIsNotOwn.AddEvent(mUIView.ShowNotOwn);
    }

    public override void SetUserIcon(UserIcon userIcon,bool needControlLayer = false,LayerEnum needControlLayerType = LayerEnum.Default)
    {
        base.SetUserIcon(userIcon, needControlLayer, needControlLayerType);
        this.curUserIcon = userIcon;
        // Renames the GameObject to the icon's UniqueId, so each list entry's object carries its
        // icon id.
        this.name = userIcon.UniqueId;
        // An icon counts as not owned only when its unlock type is not MoRenOwn and the data
        // service reports it unowned; MoRenOwn icons show as owned whatever the stored state.
        mIsNotOwn.Value = userIcon.UnlockConfig.UnlockType != ItemUnlockType.MoRenOwn && 
                          !JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetUserIconIsOwn(userIcon.UniqueId);
        mIsNew.Value = JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetUserIconisNew(userIcon.UniqueId);
    }

    /// <summary>
    /// Stores the four callbacks as given, with no checks; calling it again replaces all four.
    /// </summary>
    public void SetCallback(Action<UserIcon> equipIconCallBack, Action moveOutSettingPage, Action moveInSettingPage, Action buySuccCallBack)
    {
        BuySuccCallBack = buySuccCallBack;
        MoveOutSettingPage = moveOutSettingPage;
        MoveInSettingPage = moveInSettingPage;
        EquipIconCallBack = equipIconCallBack;
    }
    /// <summary>
    /// Reads the field at call time, so passing this method as a plain Action still honours a
    /// SetCallback made after the window was opened.
    /// </summary>
    private void BuySaleSuccCallBack()
    {
        BuySuccCallBack?.Invoke();
    }

    #region BuyIcon

    /// <summary>
    /// Handles a tap: an owned icon goes to the equip callback, otherwise the unlock type picks the
    /// window; the analytics call and clearing of the stored new flag at the end run unless a
    /// branch returns early.
    /// </summary>
    private void SelectNewUserIcon()
    {
        if (mUserIconDataService.GetUserIconIsOwn(curUserIcon.UniqueId))
        {
            EquipIconCallBack?.Invoke(curUserIcon);
        }
        else if (curUserIcon == null)
        {
            mCommonPopup.ShowSimplePopupByLocalKey("ChangeUserIconPage_UnlockEvent_Tips");
        }
        else
        {
            // Declared once before the switch because all case sections share a single scope.
            string _LocalString;
            bool _CanOpen;
            bool isEnd, isNotActive;
            ZuoLuoData relativeWeapon;
            var unlockType = curUserIcon.UnlockConfig.UnlockType;
            switch (unlockType)
            {
                case ItemUnlockType.CheckIn:
                    // Check-in icons open the sign-in window, which hides and restores the page
                    // through the stored callbacks.
                    ShowSignInWindows();
                    break;
                // Progress-based unlock types share the mission tips window, which shows current
                // count against target.
                case ItemUnlockType.EventTimes:
                case ItemUnlockType.WatchAd:
                case ItemUnlockType.ClollectIcon:
                    ShowMissonGetIconTips(curUserIcon);
                    break;
                case ItemUnlockType.ClollectWeapon:
                    // The weapon is looked up by the integer that JieFaLaoZheng yields from
                    // UnlockCost, the same lookup used by the mission helpers below.
                    relativeWeapon = weaponService.GetZuoLuoData(FaLaoHuHang.JieFaLaoZheng(curUserIcon.UnlockConfig.UnlockCost));
                    // If JieFaLaoZi of the weapon's IsOwn equals its UniqueId plus the fixed
                    // suffix, the mission tips window opens; otherwise a popup names the weapon.
                    if (FaLaoHuHang.JieFaLaoZi(relativeWeapon.IsOwn).Equals(relativeWeapon.UniqueId + "_8888"))
                    {
                        ShowMissonGetIconTips(curUserIcon);
                    }
                    else
                    {
                        string _msg = quaviRiaDataService.GetLanguage(curUserIcon.UnlockConfig.Desc);
                        // Rewrites the "{}0" text in the Arabic string to "{0}" before
                        // string.Format, which would otherwise throw FormatException on the empty
                        // braces.
                        if (GameLanguageIP.isAR) _msg = _msg.Replace("{}0", "{0}");
                        // The weapon name is wrapped in a hex colour tag and followed by a white
                        // tag so the rest of the message returns to normal colour.
                        string weaponname = "[00F4FFFF] " + quaviRiaDataService.GetLanguage(relativeWeapon.PartName) + "[FFFFFFFF]";
                        mCommonPopup.ShowSimplePopup(string.Format(JinxServerTimeServiceImpl.cultureInfo, _msg, weaponname));
                        // Returning here skips the analytics call and the clearing of the new flag
                        // at the end of the method.
                        return;
                    }
                    break;
                case ItemUnlockType.Dark:
                    // Both branches build the same pieces (GET_IT, the UIUnlockCost value, DAYU,
                    // LEVELMODE) in reverse order, the Arabic one reading right to left.
                    if (GameLanguageIP.isAR)
                        _LocalString = quaviRiaDataService.GetLanguage("GET_IT") + "  [7E7E7EFF]- [FFFFFFFF] " + curUserIcon.UnlockConfig.UIUnlockCost + " " + quaviRiaDataService.GetLanguage("DAYU") + " [FF0000FF]" + quaviRiaDataService.GetLanguage("LEVELMODE");
                    else
                        _LocalString = "[FF0000FF]" + quaviRiaDataService.GetLanguage("LEVELMODE") + " [FFFFFFFF]" + quaviRiaDataService.GetLanguage("DAYU") + " " + curUserIcon.UnlockConfig.UIUnlockCost + " [7E7E7EFF] -[FFFFFFFF]  " + quaviRiaDataService.GetLanguage("GET_IT");
                    mCommonPopup.ShowSimplePopup(_LocalString);
                    break;
                case ItemUnlockType.Sale:
                    // The HuGanGift sale opens its own popup; its close callback resets the back
                    // button and reports a purchase only when isOwn is true, and the return skips
                    // the trailing bookkeeping.
                    if (curUserIcon.UnlockConfig.UIUnlockCost == "HuGanGift")
                    {
                        HuGanSaleUIViewModel_Home.ShowHuGanSalePopup(JinXHomeUiController.ShareInstance.SaleWinPaPa, null, (isOwn) =>
                        {
                            SetBackBthForAnd();
                            if (isOwn) BuySaleSuccCallBack();
                        }, null);
                        return;
                    }
                    else
                    {
                        // Other sales open the rich icon buy window; the purchase callback fires
                        // only when _open is true.
                        mCommonPopup.ShowRichIconBuyWindowsInfo((_open) => {
                            SetBackBthForAnd();
                            if (_open)
                            {
                                BuySaleSuccCallBack();
                            }
                        },null);
                    }; break;
                case ItemUnlockType.HolidaySale:
                    // Holiday sale and accumulated-top-up ids are strings from JieFaLaoZi, while
                    // the home gift id below is an int from JieFaLaoZheng, matching each window's
                    // parameter type.
                    PopuHolidaySaleWindow(FaLaoHuHang.JieFaLaoZi(curUserIcon.UnlockConfig.UnlockCost),
                        OnCloseChestUI: BuySaleSuccCallBack, OnCloseWindow: OnClosePopupWindow);
                    break;
                case ItemUnlockType.HolidayLeiChong:
                    PopuHolidayLeiChongWindow(FaLaoHuHang.JieFaLaoZi(curUserIcon.UnlockConfig.UnlockCost),
                        OnCloseChestUI: BuySaleSuccCallBack, OnCloseWindow: OnClosePopupWindow);
                    break;
                case ItemUnlockType.HomeLiBao:
                    PopupHomeLimitSaleWindow(FaLaoHuHang.JieFaLaoZheng(curUserIcon.UnlockConfig.UnlockCost),
                        OnCloseChestUI: BuySaleSuccCallBack, OnCloseWindow: OnClosePopupWindow);
                    break;
                case ItemUnlockType.LastHoliday:
                    // When IsRealEnd(true) reports the event over, the shared GuoWangHuodong key
                    // replaces the icon's own description.
                    _CanOpen = JinxServiceFactory.SharedJinxServiceFactory().GetHuoDongService().IsRealEnd(true);
                    mCommonPopup.ShowSimplePopupByLocalKey(_CanOpen ? "GuoWangHuodong" : curUserIcon.UnlockConfig.Desc);
                    break;
                case ItemUnlockType.ElephontEvent:
                    isEnd = JinxServiceFactory.SharedJinxServiceFactory().GetElephontDataManager().IsRealEnd();
                    mCommonPopup.ShowSimplePopupByLocalKey(isEnd ? "GuoWangHuodong" : curUserIcon.UnlockConfig.Desc);
                    break;
                case ItemUnlockType.FreeQianDao:
                    // Any active event id other than the fixed name compared here counts as
                    // inactive and shows the GuoWangHuodong key.
                    isNotActive = FaLaoHuHang.JieFaLaoZi(JinxServiceFactory.SharedJinxServiceFactory().GetLuckyNumberHDDataManager().GetIsActiveEvent()) != "LuckyNumber2023";
                    mCommonPopup.ShowSimplePopupByLocalKey(isNotActive ? "GuoWangHuodong" : curUserIcon.UnlockConfig.Desc);
                    break;
                case ItemUnlockType.YueKa:
                    // YueKa and JiKa build the same window id: JieFaLaoZi of UnlockCost
                    // concatenated with GetConfigMiYao, then passed through QiaoGeNiuBi.BoJiBan.
                    PopupShowYueKaWindow(QiaoGeNiuBi.BoJiBan(FaLaoHuHang.JieFaLaoZi(curUserIcon.UnlockConfig.UnlockCost) + JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager().GetConfigMiYao()));
                    break;
                case ItemUnlockType.JiKa:
                    PopupShowYueKaWindow(QiaoGeNiuBi.BoJiBan(FaLaoHuHang.JieFaLaoZi(curUserIcon.UnlockConfig.UnlockCost) + JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager().GetConfigMiYao()));
                    break;
                default:
                    // Unlisted unlock types just show the icon's Desc as a localisation key.
                    mCommonPopup.ShowSimplePopupByLocalKey(curUserIcon.UnlockConfig.Desc);
                    break;
            }
        }

        FlurryStatisticsGame.Setting_Btn_PickAvatarItem(curUserIcon.UniqueId);
        mUserIconDataService.SetUserIconisNew(curUserIcon.UniqueId,false);
    }
    /// <summary>
    /// Deducts coins when the balance covers the cost; when short and payment is possible, opens
    /// the coin sale window, whose confirm closes it, logs the price for the shortfall and then
    /// runs BuyIconByGem. Example: 300 coins against a cost of 500 asks GetNeedMarketCoinData for
    /// 200.
    /// </summary>
    private void BuyIconByCoin()
    {
        int CoinCount = HuoBiDataService.GetCoinCount();
        int _NeedCoinCount = FaLaoHuHang.JieFaLaoZheng(curUserIcon.UnlockConfig.UnlockCost);
        if (CoinCount >= _NeedCoinCount)
        {
            // The amount is negated before JiaFaLao, so JiaJinB receives a deduction rather than a
            // credit.
            HuoBiDataService.JiaJinB(FaLaoHuHang.JiaFaLao(-_NeedCoinCount), nameof(UserIconSelfController), "BuyICONByCoin", true, true);
        }
        else if (GameGate.sharedInstance.CanPay())
        {
            int BuyWeaponNeedBuyCoinCounts = _NeedCoinCount - CoinCount;
            mCommonPopup.ShowJinBiSaleWindow(() =>
            {
                mCommonPopup.CloseHuoBiSaleWindow();
                JinxMarketCoinData _MarketCoinData = quaviRiaDataService.GetNeedMarketCoinData(BuyWeaponNeedBuyCoinCounts, "q000");
                string PurchasingString = JinxBillingService.SharedJinxBillingService.GetPurchaseStringByRealmoneytype(_MarketCoinData.realmoneytype);
                FlurryStatisticsGame.RMBUSE_CoinBuyIcon(_MarketCoinData.price, JinxBillingService.SharedJinxBillingService.GetisoCode(PurchasingString, "0"), JinxBillingService.SharedJinxBillingService.GetLocalizedPriceString(PurchasingString, "0"));
                BuyIconByGem();
            }, SetBackBthForAnd);

        }
        else
        {
            mCommonPopup.ShowSimplePopupNeedMoreGold();
        }
        // Re-tests the balance read at the top, so SuccessBuyCallBack runs only in the case where
        // the deduction above was made.
        if (CoinCount >= _NeedCoinCount)
        {
            SuccessBuyCallBack();
        }
    }

    /// <summary>
    /// Same pattern as the coin purchase but with no sale-window branch: when short, only the
    /// buy-diamond popup opens and nothing is granted.
    /// </summary>
    private void BuyIconByGem()
    {
        int DiamondCount = HuoBiDataService.GetDiamondCount();
        int _NeedDiamondCount = FaLaoHuHang.JieFaLaoZheng(curUserIcon.UnlockConfig.UnlockCost);
        if (DiamondCount >= _NeedDiamondCount)
        {
            HuoBiDataService.JiaZuanB1Zheng(FaLaoHuHang.JiaFaLao(-_NeedDiamondCount), nameof(UserIconSelfController), "BuyICONByGem",true,true,true);
        }
        else
        {
            mCommonPopup.ShowBuyDiamodPopup();
        }
        if (DiamondCount >= _NeedDiamondCount)
        {
            SuccessBuyCallBack();
        }
    }

    /// <summary>
    /// Grants the icon's buff, builds the reward list, hides the settings page, then shows the
    /// reward page; the close callback is registered before ShowRewardPage so closing it restores
    /// the page and reports the purchase.
    /// </summary>
    private void SuccessBuyCallBack(string _SUCCESS = "")
    {
        SetIconGetFunc(curUserIcon);
        List<JinxReward> rewardList = new List<JinxReward>();
        string curSaleId = FaLaoHuHang.JieFaLaoZi(curUserIcon.UnlockConfig.UnlockCost);
        // The RICH sale id shows the gift package's full reward list; any other id shows a single
        // reward of this icon with count 1.
        if (curSaleId == "RICH")
        {
            rewardList = JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoService().
                FindLiBaoDataByID(curSaleId).SaleRewardlist;
        }
        else
        {
            rewardList.Add(new JinxReward { rewardType = curUserIcon.IconName, rewardCount = 1 });
        }
        MoveOutSettingPage?.Invoke();
        chestPlayingUIManager.chestPlayingUIManagerInstance.SetJinxDuplicateRewardlist(rewardList);
        chestPlayingUIManager.chestPlayingUIManagerInstance.SetCloseChestPlayingUICallBack(() =>
        {
            MoveInSettingPage?.Invoke();
            BuySaleSuccCallBack();
        });
        chestPlayingUIManager.chestPlayingUIManagerInstance.ShowRewardPage(null,GetRewardWay.Normal);
        mCommonPopup.CloseUserICONByMissonTipsWindow();
    }
    /// <summary>
    /// Shows the payment-failed popup; the string parameter is not read.
    /// </summary>
    private void FailBuyCallBack(string _SUCCESS = "")
    {
        mCommonPopup.ShowSimplePopupPayFailed();
    }

    /// <summary>
    /// Opens the progress window: the back button closes it, the sprite depends on the unlock type,
    /// and for weapon unlocks the target becomes the weapon's ZuiDaMeiLi and the description is
    /// formatted with the weapon name and that target.
    /// </summary>
    private void ShowMissonGetIconTips(UserIcon _UserIconinfo)
    {
        QiXunADManager.SetonClickAndBackBth(CloseMissonTips);
        int CompleteCount = GetMissonGetICONCompleteCount(_UserIconinfo);
        string _SpriteName = "";
        GoodsInfo _Info = SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(_UserIconinfo.UniqueId);
        var TargetCountString = FaLaoHuHang.JieFaLaoZi(_UserIconinfo.UnlockConfig.UnlockCost);
        string _Desc = quaviRiaDataService.GetLanguage(_UserIconinfo.UnlockConfig.JumpButtonName);

        switch (_UserIconinfo.UnlockConfig.UnlockType)
        {
            case ItemUnlockType.WatchAd:
                _SpriteName = "Kanguanggao";
                break;
            case ItemUnlockType.EventTimes:
                _SpriteName = "Event_icon_min";
                break;
            case ItemUnlockType.ClollectIcon:
                _SpriteName = "Player_Icon_Gantanhao";
                break;
            case ItemUnlockType.ClollectWeapon:
                ZuoLuoData RelativeWeapon = weaponService.GetZuoLuoData(FaLaoHuHang.JieFaLaoZheng(_UserIconinfo.UnlockConfig.UnlockCost));
                _SpriteName = _UserIconinfo.UnlockConfig.TypeSpriteName;
                // Arabic strings carry "}{1" and "}{0" where "{1}" and "{0}" are needed; both are
                // repaired before string.Format.
                if (GameLanguageIP.isAR) _Desc = _Desc.Replace("}{1", "{1}").Replace("}{0", "{0}");
                string _WeaponName = RelativeWeapon.PartName;
                TargetCountString = FaLaoHuHang.JieFaLaoZi(RelativeWeapon.ZuiDaMeiLi);
                _Desc = string.Format(_Desc, quaviRiaDataService.GetLanguage(_WeaponName), TargetCountString);
                break;
        }
        int TargetCount = IntTool.Parse(TargetCountString);
        // CanGet is decided before clamping, so a count of 7 against a target of 5 is claimable
        // and shows as 5/5.
        bool CanGet = CompleteCount >= TargetCount;
        if (CompleteCount > TargetCount) CompleteCount = TargetCount;
        mCommonPopup.ShowUserICONByMissonTipsWindow(_Info, _SpriteName, _Desc, CompleteCount, TargetCount,
            ClickMissonGetBth, CanGet,() => {
                SetBackBthForAnd();
            });
    }

    private void CloseMissonTips()
    {
        mCommonPopup.CloseUserICONByMissonTipsWindow();
    }

    /// <summary>
    /// Returns the target as a string, the weapon's ZuiDaMeiLi for weapon unlocks and UnlockCost
    /// otherwise; the caller turns it into an int with JieFaLaoZheng.
    /// </summary>
    private string GetGetMissonGetIconTargetCount(UserIcon icon)
    {
        if (icon.UnlockConfig.UnlockType == ItemUnlockType.ClollectWeapon)
        {
            return weaponService.GetZuoLuoData(FaLaoHuHang.JieFaLaoZheng(curUserIcon.UnlockConfig.UnlockCost)).ZuiDaMeiLi;
        }
        else
        {
           return icon.UnlockConfig.UnlockCost;
        }
    }

    /// <summary>
    /// Current progress for each mission type: lifetime ad views, event participations, owned icon
    /// count, or the weapon's MeiLi; any other type yields 0.
    /// </summary>
    private int GetMissonGetICONCompleteCount(UserIcon icon)
    {
        int _CompleteCount = 0;
        switch (icon.UnlockConfig.UnlockType)
        {
            case ItemUnlockType.WatchAd:
                _CompleteCount = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetWatchADLeijiTimes();
                break;
            case ItemUnlockType.EventTimes:
                _CompleteCount = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetJoinEventNewTimes();
                break;
            case ItemUnlockType.ClollectIcon:
                _CompleteCount = mUserIconDataService.GetUserIconList().OwnCount;
                break;
            case ItemUnlockType.ClollectWeapon:
                _CompleteCount = FaLaoHuHang.JieFaLaoZheng(weaponService.GetZuoLuoData(FaLaoHuHang.JieFaLaoZheng(icon.UnlockConfig.UnlockCost)).MeiLi);
                break;
        }
        return _CompleteCount;
    }

    /// <summary>
    /// Re-reads progress and target when the button is pressed, so progress made while the window
    /// is open counts; a met target grants the icon, which also closes the tips window.
    /// </summary>
    private void ClickMissonGetBth()
    {
        int _CompleteCount = GetMissonGetICONCompleteCount(curUserIcon);
        int TargetCount = FaLaoHuHang.JieFaLaoZheng(GetGetMissonGetIconTargetCount(curUserIcon));
        if (_CompleteCount >= TargetCount)
        {
            SuccessBuyCallBack();
            return;
        }
        string _LocalString = quaviRiaDataService.GetLanguage("GET_IT");
        string Rightstr = quaviRiaDataService.GetLanguage("Unit_Times");
        string Leftstr;
        switch (curUserIcon.UnlockConfig.UnlockType)
        {
            case ItemUnlockType.WatchAd:
                Leftstr = "[FFFFFFFF]" + quaviRiaDataService.GetLanguage("JinxCommonPopup_PopupTips_TotalAdTimes");
                // Message layout: white label, newline, target count with its unit, grey dash,
                // then the GET_IT text.
                mCommonPopup.ShowSimplePopup(Leftstr + "\n" + TargetCount.ToString() + Rightstr + "  [7E7E7EFF] -[FFFFFFFF]  " + _LocalString);
                break;
            case ItemUnlockType.EventTimes:
                Leftstr = "[FFFFFFFF]" + quaviRiaDataService.GetLanguage("JinxCommonPopup_PopupTips_TotalEvents");
                mCommonPopup.ShowSimplePopup(Leftstr + "\n" + TargetCount.ToString() + Rightstr + "  [7E7E7EFF] -[FFFFFFFF]  " + _LocalString);
                break;
            case ItemUnlockType.ClollectIcon:
                Leftstr = "[FFFFFFFF]" + quaviRiaDataService.GetLanguage("JinxCommonPopup_PopupTips_TotalIcon");
                Rightstr = quaviRiaDataService.GetLanguage("Unit_Number");
                mCommonPopup.ShowSimplePopup(Leftstr + "\n" + TargetCount.ToString() + Rightstr + "  [7E7E7EFF] -[FFFFFFFF]  " + _LocalString);
                break;
            case ItemUnlockType.ClollectWeapon:
                Leftstr = "[FFFFFFFF]" + quaviRiaDataService.GetLanguage(curUserIcon.UnlockConfig.JumpButtonName);
                Rightstr = quaviRiaDataService.GetLanguage(weaponService.GetZuoLuoData(FaLaoHuHang.JieFaLaoZheng(curUserIcon.UnlockConfig.UnlockCost)).PartName);
                // For weapons the JumpButtonName text is the format string itself, filled with the
                // weapon's part name and the target count.
                mCommonPopup.ShowSimplePopup(string.Format(JinxServerTimeServiceImpl.cultureInfo, Leftstr, Rightstr, TargetCount) + "  [7E7E7EFF] -[FFFFFFFF]  " + _LocalString);
                break;
        }

    }

    /// <summary>
    /// Applies the icon's buff type with BuffAddCount converted through JieFaLaoZheng;
    /// SuccessBuyCallBack calls this before showing rewards.
    /// </summary>
    private void SetIconGetFunc(UserIcon icon)
    {
        JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().OwnItemSetBuff(
            icon.UniqueId, icon.UseIconBuffType, FaLaoHuHang.JieFaLaoZheng(icon.BuffAddCount));
    }

    #endregion

    #region PopupWindow
    /// <summary>
    /// Hides the settings page first, then posts PopupLiBaoBanner; the listener reads the LiBaoID,
    /// OnCloseChestUI and OnCloseWindow keys, and the page comes back only through OnCloseWindow.
    /// </summary>
    private void PopupHomeLimitSaleWindow(int LiBaoID, Action OnCloseChestUI, Action OnCloseWindow)
    {
        MoveOutSettingPage?.Invoke();
        Hashtable table = new Hashtable();
        table["LiBaoID"] = LiBaoID;
        table["OnCloseChestUI"] = OnCloseChestUI;
        table["OnCloseWindow"] = OnCloseWindow;
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.PopupLiBaoBanner, table);
    }

    /// <summary>
    /// One sale id is routed to a separate page without a SaleId key; others start the sale on the
    /// equip page, then open it at once when its start time can refresh and it is not the current
    /// special sale, or else only while its end time is later than server time.
    /// </summary>
    public void PopuHolidaySaleWindow(string SaleId, Action OnCloseChestUI, Action<bool> OnCloseWindow)
    {
        void RealPopup()
        {
            Hashtable table = new Hashtable();
            table["SaleId"] = SaleId;
            table["OnCloseChestUI"] = OnCloseChestUI;
            table["OnCloseWindow"] = OnCloseWindow;
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.ShowHolidaySaleWindowNotif, table);
        }
        if(SaleId == "2025WanSheng")
        {
            Hashtable table = new Hashtable();
            table["OnCloseChestUI"] = OnCloseChestUI;
            table["OnCloseWindow"] = OnCloseWindow;
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.NotifShowChunJieSalePage, table);
            return;
        }
        var data = JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().GetSaleDataBySaleID(SaleId);
        JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().StartHolidaySaleOnEquipPage(data);
        if (data.CanRefreshStartTime && !data.Equals(JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().GetCurSpecialSaleData()))
        {
            RealPopup();
            return;
        }
        // A missing end time and an end time not after current server time both end in the closing
        // tips popup instead of the window.
        if (!JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().TryGetHolidaySaleEndTimeOnEquipPage(data,
                out DateTime endTime) || endTime.Ticks <= FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()))
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("HolidaySale_CloseTips");
            return;
        }
        RealPopup();
    }
    /// <summary>
    /// Posts the top-up window request without any timing check; the parameterless OnCloseWindow
    /// picks the Action overload of OnClosePopupWindow.
    /// </summary>
    public void PopuHolidayLeiChongWindow(string SaleId, Action OnCloseChestUI, Action OnCloseWindow)
    {
        Hashtable table = new Hashtable();
        table["SaleId"] = SaleId;
        table["OnCloseChestUI"] = OnCloseChestUI;
        table["OnCloseWindow"] = OnCloseWindow;
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.ShowHolidayLeiChongWindowNotif, table);
    }

    /// <summary>
    /// Any state the month-card window reports triggers the purchase callback; closing it restores
    /// the page through OnClosePopupWindow.
    /// </summary>
    private void PopupShowYueKaWindow(string yueKaId)
    {
        mCommonPopup.ShowYueKaWindow(yueKaId, (state) =>
        {
            BuySaleSuccCallBack();
        }, null, OnClosePopupWindow, null);
    }

    private void ReturnToButtonPage()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_SETTING_RETURN_BTN_PAGE);
    }

    /// <summary>
    /// Points the Android back button at ReturnToButtonPage; called after each window closes to
    /// take over from handlers such as CloseMissonTips.
    /// </summary>
    private void SetBackBthForAnd()
    {
        QiXunADManager.SetonClickAndBackBth(ReturnToButtonPage);
    }

    /// <summary>
    /// Starts the sign-in analytics timer and plays its sound at 0.6 volume; the first callback
    /// hides the page, the second restores it and the third reports a purchase.
    /// </summary>
    private void ShowSignInWindows()
    {
        FlurryStatisticsGame.SumTime(GMKeys.KN_CBTNSIGN);
        mAudioService.PlayYinXiao("KejiTaskIn", 0.6f);
        ShouYeTanChuang.GetInstance().ShowNewQianDao(() =>
        {
            MoveOutSettingPage?.Invoke();
        }, OnClosePopupWindow, BuySaleSuccCallBack);
    }

    /// <summary>
    /// Two overloads with the same body exist so the method can be passed where an Action or an
    /// Action&lt;bool&gt; is expected; the bool is ignored.
    /// </summary>
    private void OnClosePopupWindow()
    {
        SetBackBthForAnd();
        MoveInSettingPage?.Invoke();
    }
    private void OnClosePopupWindow(bool isOwn)
    {
        SetBackBthForAnd();
        MoveInSettingPage?.Invoke();
    }

    /// <summary>
    /// Runs the base reset before hiding the view.
    /// </summary>
    protected override void OnRest()
    {
        base.OnRest();
        mUIView.DoHide();
    }

    #endregion
}
