/*
 * Each instance shows one user icon entry in an icon selection list and handles what happens when
 * it is picked. InitUserIcon must run first: it stores the icon and the page callbacks, swaps the
 * pooled icon prefab under iconPaPa, sets the new badge and decides whether the entry is visible.
 * SelectNewUserIcon equips an owned icon through EquipIconCallBack; otherwise it opens a popup, a
 * sign-in window, a progress tips window or a sale banner, chosen by the icon's unlock type.
 * Currency purchases and the tips window's button both end in SuccessBuyCallBack. That method
 * grants the buff and shows a reward page, whose closing restores the settings page and fires
 * BuySuccCallBack.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using BrireRel;
using UnityEngine;

public class UserIconSelfController : MonoBehaviour
{
    /// <summary>
    /// Each of these properties asks the shared factory for the service on every access; nothing is
    /// cached in the controller.
    /// </summary>
    private QuaviRiaDataService quaviRiaDataService => JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService();
    #region HuoBi
    private HuoBiDataService HuoBiDataService => JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService();
    #endregion
    #region ZuoLuo
    private ZuoLuoManager weaponService => JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService();
    #endregion
    #region Audio
    private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
    #endregion

    #region Image
    /// <summary>
    /// Parent transform that the pooled icon prefab is attached to.
    /// </summary>
    [SerializeField] private Transform iconPaPa;

    /// <summary>
    /// Badge shown while the icon data service flags this icon as new.
    /// </summary>
    [SerializeField] private GameObject gobjNew;

    #endregion
    /// <summary>
    /// Set by InitUserIcon. MoveOutSettingPage is invoked before a reward page, sign-in window or
    /// sale banner opens, and MoveInSettingPage when they close.
    /// </summary>
    private System.Action MoveOutSettingPage;
    private System.Action MoveInSettingPage;
    /// <summary>
    /// Raised after a successful unlock, either directly or as the close handler of the reward
    /// page, sign-in window or sale banner.
    /// </summary>
    private System.Action BuySuccCallBack;
    private System.Action<UserIcon> EquipIconCallBack;
    /// <summary>
    /// The icon this entry represents; every handler below reads it.
    /// </summary>
    private UserIcon TempIconInfo; 
    /// <summary>
    /// Pooled prefab instance currently parented under iconPaPa, kept so it can be returned on the
    /// next InitUserIcon.
    /// </summary>
    private GameObject iconPre;
    /// <summary>
    /// UserIconTatolCount is passed by ref so a caller looping over many entries gets the number of
    /// visible ones: a count of 3 becomes 4 when this entry is shown and stays 3 when it is hidden.
    /// </summary>
    public void InitUserIcon(UserIcon userIcon, Action<UserIcon> equipIconCallBack, Action moveOutSettingPage, Action moveInSettingPage, Action buySuccCallBack,ref int UserIconTatolCount)
    {
        TempIconInfo = userIcon;
        MoveOutSettingPage = moveOutSettingPage;
        MoveInSettingPage = moveInSettingPage;
        BuySuccCallBack = buySuccCallBack;
        EquipIconCallBack = equipIconCallBack;
        // Returns the previous prefab before requesting a new one; otherwise re-initialising this
        // entry would leave the old instance under iconPaPa.
        if (iconPre != null)
        {
            ObjectPool.DefaultObjectPool.returnObjectToPool(iconPre);
        }
        // The pool callback parents the object and resets its local position, rotation and scale,
        // so the prefab sits at iconPaPa's origin at unit scale.
        ObjectPool.DefaultObjectPool.GetObjectFromPool(userIcon.PrePath,
            gameobject =>
            {
                iconPre = gameobject;
                iconPre.transform.parent = iconPaPa;
                iconPre.transform.localPosition = Vector3.zero;
                iconPre.transform.localEulerAngles = Vector3.zero;
                iconPre.transform.localScale = Vector3.one;
            }, null);
            
        
        // An icon counts as owned when its unlock type is MoRenOwn, even if the data service does
        // not list it as owned.
        bool isOwn = userIcon.UnlockConfig.UnlockType == ItemUnlockType.MoRenOwn || JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetUserIconIsOwn(userIcon.UniqueId);
        bool isNew = JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetUserIconisNew(userIcon.UniqueId);
        
        gobjNew.SetActiveEx(isNew);
        
        
        // An entry is restricted when the icon is OnlyShowInOwn, or when it is HideInGreen while
        // GameGate.LockByPower is set. For example, an unowned HideInGreen icon is hidden when
        // LockByPower is true and shown when it is false.
        bool onlyShowInOwn = userIcon.OnlyShowInOwn || (userIcon.HideInGreen && GameGate.LockByPower);
        //是否总是显示
        bool show = isOwn || !onlyShowInOwn;
        if (show)
        {
            UserIconTatolCount = UserIconTatolCount + 1;
        }
        // Hidden entries are deactivated rather than destroyed, and the GameObject is renamed to
        // the icon's UniqueId.
        gameObject.SetActiveEx(show);
        this.name = userIcon.UniqueId;
    }

    /// <summary>
    /// Wraps BuySuccCallBack in a method so it can be handed to the sign-in window and the sale
    /// banner as their success or close action.
    /// </summary>
    private void BuySaleSuccCallBack()
    {
        BuySuccCallBack?.Invoke();
    }
    /// <summary>
    /// Owned icons are equipped at once; any other icon is routed by its UnlockType. Every branch
    /// except the ClollectWeapon popup then logs the pick and clears the new flag.
    /// </summary>
    private void SelectNewUserIcon()
    {
        if (JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetUserIconIsOwn(TempIconInfo.UniqueId))
        {
            EquipIconCallBack?.Invoke(TempIconInfo);
        }
        else if (TempIconInfo == null)
        {
            PopupSimpleTips("ChangeUserIconPage_UnlockEvent_Tips");
        }
        else
        {
            //判断类型  //大厅弹窗 //前往领取按钮弹窗
            switch (TempIconInfo.UnlockConfig.UnlockType)
            {
                case ItemUnlockType.Sale:
                    break;
                // Event and Other icons show their localized Desc text.
                case ItemUnlockType.Event:
                case ItemUnlockType.Other:
                    PopupSimpleTips(TempIconInfo.UnlockConfig.Desc);
                    break;
                // Opens the sign-in window; the settings page is moved out when that window opens.
                case ItemUnlockType.CheckIn: //签到大厅插卡弹窗
                    ShowSignInWindows();
                    break;
                // These types have a counted goal, so they open the progress tips window.
                case ItemUnlockType.EventTimes:
                case ItemUnlockType.WatchAd:
                case ItemUnlockType.ClollectIcon:
                    ShowMissonGetIconTips(TempIconInfo);
                    break;
                case ItemUnlockType.ClollectWeapon:
                    // UnlockCost is read through JieFaLaoZheng to get the ZuoLuo id. The tips
                    // window is used only when JieFaLaoZi(IsOwn) equals the part's UniqueId
                    // followed by "_8888"; otherwise a formatted popup naming the part is shown.
                    ZuoLuoData zuoLuoData = weaponService.GetZuoLuoData(FaLaoHuHang.JieFaLaoZheng(TempIconInfo.UnlockConfig.UnlockCost));
                    if (FaLaoHuHang.JieFaLaoZi(zuoLuoData.IsOwn).Equals(zuoLuoData.UniqueId + "_8888"))
                    {
                        ShowMissonGetIconTips(TempIconInfo);
                    }
                    else
                    {
                        #region 拼接
                        string tmpDesc = quaviRiaDataService.GetLanguage(TempIconInfo.UnlockConfig.Desc);
                        // When GameLanguageIP.isAR is set, the localized text is expected to carry
                        // "{}0", so it is rewritten to "{0}" for string.Format to find the
                        // placeholder.
                        if (GameLanguageIP.isAR)
                        {
                            tmpDesc = tmpDesc.Replace("{}0", "{0}");
                        }
                        // The part name is wrapped in bracketed color tags and then substituted
                        // into {0} of the description.
                        string partName = "[00F4FFFF] " + quaviRiaDataService.GetLanguage(zuoLuoData.PartName) + "[FFFFFFFF]";
                        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(string.Format(JinxServerTimeServiceImpl.cultureInfo, tmpDesc, partName));
                        #endregion
                        // Returns here, so the pick log and the new-flag reset at the end of the
                        // method are skipped for this branch.
                        return;
                    }
                    break;
                case ItemUnlockType.BlindBox:
                case ItemUnlockType.HuShiShop:
                case ItemUnlockType.JokerShop:
                case ItemUnlockType.HeiDong:
                    PopupSimpleTips(TempIconInfo.UnlockConfig.Desc);
                    break;
                case ItemUnlockType.Dark:
                    #region 拼接
                    // Builds the popup from the LEVELMODE, DAYU and GET_IT language entries around
                    // UIUnlockCost. The isAR branch puts the same pieces in reverse order.
                    string tmpDark = "[FF0000FF]" + quaviRiaDataService.GetLanguage("LEVELMODE") + " [FFFFFFFF]" + quaviRiaDataService.GetLanguage("DAYU") + " " + TempIconInfo.UnlockConfig.UIUnlockCost + " [7E7E7EFF] -[FFFFFFFF]  " + quaviRiaDataService.GetLanguage("GET_IT");
                    if (GameLanguageIP.isAR)
                    {
                        tmpDark = quaviRiaDataService.GetLanguage("GET_IT") + "  [7E7E7EFF]- [FFFFFFFF] " + TempIconInfo.UnlockConfig.UIUnlockCost + " " + quaviRiaDataService.GetLanguage("DAYU") + " [FF0000FF]" + quaviRiaDataService.GetLanguage("LEVELMODE");
                    }
                    JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(tmpDark);
                    #endregion
                    break;
                case ItemUnlockType.HomeLiBao: //直接大厅弹框
                    // Opens the sale banner for the LiBao id decoded from UnlockCost with
                    // JieFaLaoZheng.
                    PopupHomeLimitSaleWindow(FaLaoHuHang.JieFaLaoZheng(TempIconInfo.UnlockConfig.UnlockCost));
                    break;
                case ItemUnlockType.Holiday:
                case ItemUnlockType.LeiChong:
                case ItemUnlockType.DuiHuanEvent:
                    // Passes Desc as a key to ShowSimplePopupByLocalKey instead of localizing it
                    // here first.
                    JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey(TempIconInfo.UnlockConfig.Desc);
                    break;
                case ItemUnlockType.LastHoliday:
                    // Shows the event-closed text once the HuoDong service reports
                    // IsRealEnd(true), and the icon's Desc text before that.
                    PopupSimpleTips(JinxServiceFactory.SharedJinxServiceFactory().GetHuoDongService().IsRealEnd(true) ? "WeaponUnlock_WeaponButton_HolidayEventClosed" : TempIconInfo.UnlockConfig.Desc);
                    break;
                case ItemUnlockType.ElephontEvent:
                    // Same choice as LastHoliday, but it asks the Elephont data manager whether
                    // the event has ended.
                    PopupSimpleTips(JinxServiceFactory.SharedJinxServiceFactory().GetElephontDataManager().IsRealEnd() ? "WeaponUnlock_WeaponButton_HolidayEventClosed" : TempIconInfo.UnlockConfig.Desc);
                    break;
                case ItemUnlockType.ObsoleteHoliday:
                    // Always reports the event as closed, whatever the icon's Desc is.
                    PopupSimpleTips("WeaponUnlock_WeaponButton_HolidayEventClosed");
                    break;
                // Unknow and any unlisted type both fall back to the Desc popup.
                case ItemUnlockType.Unknow:
                    PopupSimpleTips(TempIconInfo.UnlockConfig.Desc);
                    break;
                default:
                    PopupSimpleTips(TempIconInfo.UnlockConfig.Desc);
                    break;
            }
        }
        FlurryStatisticsGame.Setting_Btn_PickAvatarItem(TempIconInfo.UniqueId);
        // Clears the new flag once the icon has been picked, so gobjNew is off after the next
        // InitUserIcon.
        JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().SetUserIconisNew(TempIconInfo.UniqueId,false,true);
    }
    /// <summary>
    /// The cost comes from JieFaLaoZheng(UnlockCost). With enough coins, a negative amount wrapped
    /// by JiaFaLao is passed to JiaJinB to spend them. Without enough coins and with CanPay true, a
    /// coin sale window opens; otherwise a need-more-gold popup is shown.
    /// </summary>
    private void BuyIconByCoin()
    {
        int curCoin = HuoBiDataService.GetCoinCount();
        int cost = FaLaoHuHang.JieFaLaoZheng(TempIconInfo.UnlockConfig.UnlockCost);
        if (curCoin >= cost )
        {
            HuoBiDataService.JiaJinB(FaLaoHuHang.JiaFaLao(-cost) , "UserIconSelfController", "BuyICONByCoin",true, true);
        }
        else
        {
            //检验是否allowcoinpay
            if (GameGate.sharedInstance.CanPay())
            {
                JinxCommonPopup.jinxCommonPopupInstance.ShowJinBiSaleWindow(()=>
                {
                    JinxCommonPopup.jinxCommonPopupInstance.CloseHuoBiSaleWindow();
                    // Looks up market coin data for the shortfall only. For example, a cost of 500
                    // with 320 coins requests 180.
                    JinxMarketCoinData tmpData = quaviRiaDataService.GetNeedMarketCoinData(cost - curCoin,"q000");
                    string tmpPurChaseType = JinxBillingService.SharedJinxBillingService.GetPurchaseStringByRealmoneytype(tmpData.realmoneytype);
                    FlurryStatisticsGame.RMBUSE_CoinBuyIcon(tmpData.price,
                        JinxBillingService.SharedJinxBillingService.GetisoCode(tmpPurChaseType,"0"),
                        JinxBillingService.SharedJinxBillingService.GetLocalizedPriceString(tmpPurChaseType,"0"));
                    // After logging the purchase, the unlock continues through BuyIconByGem.
                    BuyIconByGem();
                },() =>
                {
                    // When the sale window is dismissed, the back button returns to the button
                    // page again.
                    SetBackBthForAnd();
                }
            );
            }
            else
            {
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupNeedMoreGold();
            }
        }
        
        // Uses curCoin from before the deduction, so the unlock is granted only on the branch that
        // actually spent coins.
        if (curCoin>=cost)
        {
            SuccessBuyCallBack();
        }
    }

    /// <summary>
    /// Same flow as BuyIconByCoin but with diamonds. A shortfall opens the diamond purchase popup
    /// and grants nothing.
    /// </summary>
    private void BuyIconByGem()
    {
        int curGem = HuoBiDataService.GetDiamondCount();
        int cost = FaLaoHuHang.JieFaLaoZheng(TempIconInfo.UnlockConfig.UnlockCost);
        if (curGem >= cost )
        {
            HuoBiDataService.JiaZuanB1Zheng(FaLaoHuHang.JiaFaLao(-cost), "UserIconSelfController", "BuyICONByGem" , true, true, true);
        }
        else
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowBuyDiamodPopup();
        }
        
        if (curGem>=cost)
        {
            SuccessBuyCallBack();
        }
    }

    /// <summary>
    /// 购买成功回调
    /// </summary>
    void SuccessBuyCallBack(string _SUCCESS  = "")
    {
        //设置其他状态
        SetIconGetFunc(TempIconInfo);
        //如果是个性LiBão购买则是多个奖励 否则则是单个
        List<JinxReward> rewardDatas = new List<JinxReward>();
        // When JieFaLaoZi(UnlockCost) is "RICH", the rewards are the LiBao's SaleRewardlist; any
        // other value gives a single reward of the icon itself with a count of 1.
        string curLiBaoId = FaLaoHuHang.JieFaLaoZi(TempIconInfo.UnlockConfig.UnlockCost);
        if (curLiBaoId == "RICH")
        {
            rewardDatas = JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoService().FindLiBaoDataByID(curLiBaoId).SaleRewardlist;
        }
        else
        {
            rewardDatas.Add(new JinxReward() { rewardType = TempIconInfo.IconName, rewardCount = 1 });
        }
        //进入展示页面（关闭当前表情切换面板
        MoveOutSettingPage?.Invoke();
        // The reward list and the close callback are both set before ShowRewardPage, so the page
        // opens with them in place.
        chestPlayingUIManager.chestPlayingUIManagerInstance.SetJinxDuplicateRewardlist(rewardDatas);
        // Closing the reward page first brings back the settings page, then raises
        // BuySuccCallBack.
        chestPlayingUIManager.chestPlayingUIManagerInstance.SetCloseChestPlayingUICallBack(() =>
        {
            MoveInSettingPage?.Invoke();
            //通知转盘按钮表情有所改变
            BuySaleSuccCallBack();
        });
        chestPlayingUIManager.chestPlayingUIManagerInstance.ShowRewardPage();
        //关闭当前页面
        JinxCommonPopup.jinxCommonPopupInstance.CloseUserICONByMissonTipsWindow();
    }

    /// <summary>
    /// 购买失败回调
    /// </summary>
    void FailBuyCallBack(string _SUCCESS = "")
    {
        // Shows the generic payment-failed popup.
        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupPayFailed();
    }

    #region 普通弹窗
    /// <summary>
    /// 展示任务解锁表情页面
    /// </summary>
    void ShowMissonGetIconTips(UserIcon _UserIconinfo)
    {
        // While the tips window is open, the back button closes it.
        QiXunADManager.SetonClickAndBackBth(CloseMissonTips);
        int CompleteCount = GetMissonGetICONCompleteCount(_UserIconinfo);
        string typeSpriteName = "";
        GoodsInfo goodsinfo = SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(_UserIconinfo.UniqueId);
        // By default both the target count and the description come from the icon's UnlockConfig;
        // the ClollectWeapon case below replaces both.
        string tmptargetcount = FaLaoHuHang.JieFaLaoZi(_UserIconinfo.UnlockConfig.UnlockCost);
        string tmpdescName = quaviRiaDataService.GetLanguage(_UserIconinfo.UnlockConfig.JumpButtonName);

        #region 分类型
        switch (_UserIconinfo.UnlockConfig.UnlockType)
        {
            case ItemUnlockType.WatchAd:
                typeSpriteName = "Kanguanggao";
                break;
            case ItemUnlockType.EventTimes:
                typeSpriteName = "Event_icon_min";
                break;
            case ItemUnlockType.ClollectIcon:
                typeSpriteName = "Player_Icon_Gantanhao";
                break;
            case ItemUnlockType.ClollectWeapon:
                ZuoLuoData curZuoluoData = weaponService.GetZuoLuoData(FaLaoHuHang.JieFaLaoZheng(_UserIconinfo.UnlockConfig.UnlockCost));
                typeSpriteName = _UserIconinfo.UnlockConfig.TypeSpriteName;
                
                if (GameLanguageIP.isAR)
                {
                    // When isAR is set, the description's placeholders are repaired to "{0}" and
                    // "{1}" before formatting.
                    tmpdescName = tmpdescName.Replace("}{1", "{1}").Replace("}{0", "{0}");
                }

                string tmpPartName = curZuoluoData.PartName;
                tmptargetcount = FaLaoHuHang.JieFaLaoZi(curZuoluoData.ZuiDaMeiLi);
                // {0} becomes the localized part name and {1} becomes the target count taken from
                // ZuiDaMeiLi.
                tmpdescName = string.Format(tmpdescName, quaviRiaDataService.GetLanguage(tmpPartName), tmptargetcount);
                break;
        }
        
        #endregion
        int TargetCount = IntTool.Parse(tmptargetcount);
        // isCanGet is decided before clamping, so a count above the target still allows claiming.
        bool isCanGet = CompleteCount >= TargetCount;

        // Clamps the displayed progress. For example, 12 done against a target of 10 shows 10/10
        // with isCanGet true.
        if (CompleteCount > TargetCount )
        {
            CompleteCount = TargetCount;
        }
        
        // The window's button runs ClickMissonGetBth, and its close action restores the back
        // button.
        JinxCommonPopup.jinxCommonPopupInstance.ShowUserICONByMissonTipsWindow(goodsinfo,typeSpriteName,tmpdescName,
            CompleteCount, TargetCount, ClickMissonGetBth,isCanGet,SetBackBthForAnd);
    }

    void CloseMissonTips()
    {
        JinxCommonPopup.jinxCommonPopupInstance.CloseUserICONByMissonTipsWindow();
    }
    /// <summary>
    /// Returns the target as the raw config string; callers decode it with JieFaLaoZheng.
    /// ClollectWeapon icons use the part's ZuiDaMeiLi, and all others use UnlockCost.
    /// </summary>
    string GetGetMissonGetIconTargetCount(UserIcon icon)
    {
        if (icon.UnlockConfig.UnlockType == ItemUnlockType.ClollectWeapon)
        {
           return weaponService.GetZuoLuoData(FaLaoHuHang.JieFaLaoZheng(TempIconInfo.UnlockConfig.UnlockCost)).ZuiDaMeiLi;
        }
        else
        {
            return icon.UnlockConfig.UnlockCost;
        }
    }

    /// <summary>
    /// Reads current progress from the statistics, icon or ZuoLuo services according to the unlock
    /// type. Types not listed give 0.
    /// </summary>
    int GetMissonGetICONCompleteCount(UserIcon icon)
    {
        int tmpCount = 0;
        switch (icon.UnlockConfig.UnlockType)
        {
            case ItemUnlockType.WatchAd:
                tmpCount = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetWatchADLeijiTimes();
                break;
            case ItemUnlockType.EventTimes:
                tmpCount = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetJoinEventNewTimes();
                break;
            case ItemUnlockType.ClollectIcon:
                tmpCount = JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetUserIconList().OwnCount;
                break;
            case ItemUnlockType.ClollectWeapon:
                tmpCount = FaLaoHuHang.JieFaLaoZheng(weaponService.GetZuoLuoData(FaLaoHuHang.JieFaLaoZheng(icon.UnlockConfig.UnlockCost)).MeiLi);
                break;
        }
        
        return tmpCount;
    }

    void ClickMissonGetBth()
    {
        // Progress and target are recomputed on each click, so progress made while the window is
        // open counts.
        int CompleteCount = GetMissonGetICONCompleteCount(TempIconInfo);
        int TargetCount = FaLaoHuHang.JieFaLaoZheng(GetGetMissonGetIconTargetCount(TempIconInfo));
        bool isCanGet = CompleteCount >= TargetCount;
        if (isCanGet)
        {
            // Grants the icon through the same path as a purchase and skips the hint popup.
            SuccessBuyCallBack();
            return;
        }
        // If the goal is not reached, a hint is shown: a localized header, the target with a unit,
        // a separator, then the GET_IT text. Types not listed show nothing.
        string data1 = quaviRiaDataService.GetLanguage("GET_IT");
        string data2 =  quaviRiaDataService.GetLanguage("Unit_Times");
        string popupString;
        switch (TempIconInfo.UnlockConfig.UnlockType)
        {
            case ItemUnlockType.WatchAd:
                popupString = "[FFFFFFFF]" + quaviRiaDataService.GetLanguage("JinxCommonPopup_PopupTips_TotalAdTimes");
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(popupString + "\n" + TargetCount.ToString() + data2 + "  [7E7E7EFF] -[FFFFFFFF]  " + data1);
                break;
            case ItemUnlockType.EventTimes:
                popupString = "[FFFFFFFF]" + quaviRiaDataService.GetLanguage("JinxCommonPopup_PopupTips_TotalEvents");
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(popupString + "\n" + TargetCount.ToString() + data2 + "  [7E7E7EFF] -[FFFFFFFF]  " + data1);
                break;
            case ItemUnlockType.ClollectIcon:
                popupString = "[FFFFFFFF]" + quaviRiaDataService.GetLanguage("JinxCommonPopup_PopupTips_TotalIcon");
                // Icon collection counts use Unit_Number instead of Unit_Times.
                data2 = quaviRiaDataService.GetLanguage("Unit_Number");
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(popupString + "\n" + TargetCount.ToString() + data2 + "  [7E7E7EFF] -[FFFFFFFF]  " + data1);
                break;
            case ItemUnlockType.ClollectWeapon:
                popupString = "[FFFFFFFF]" + quaviRiaDataService.GetLanguage(TempIconInfo.UnlockConfig.JumpButtonName);
                data2 = quaviRiaDataService.GetLanguage(weaponService.GetZuoLuoData(FaLaoHuHang.JieFaLaoZheng(TempIconInfo.UnlockConfig.UnlockCost)).PartName);
                // JumpButtonName is a format string here: {0} is the localized part name and {1}
                // is the target count.
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(string.Format(JinxServerTimeServiceImpl.cultureInfo, popupString, data2, TargetCount) + "  [7E7E7EFF] -[FFFFFFFF]  " + data1);
                break;
        }
    }
    
    #endregion
    #region 解锁条件
    /// <summary>
    /// Applies the icon's buff type, with BuffAddCount decoded by JieFaLaoZheng, to the role
    /// service; SuccessBuyCallBack runs this before showing rewards.
    /// </summary>
    void SetIconGetFunc(UserIcon icon)
    {
        //buff类型
        JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().OwnItemSetBuff(
            icon.UniqueId, icon.UseIconBuffType,
            FaLaoHuHang.JieFaLaoZheng(icon.BuffAddCount));
    }

    #endregion
    #region 商城弹窗
    /// <summary>
    /// 展示特价礼包
    /// </summary>
    /// <param name="LiBaoID"></param>
    public void PopupHomeLimitSaleWindow(int LiBaoID)
    {
        // Moves the settings page out before the banner is requested.
        MoveOutSettingPage?.Invoke();
        // The banner's handler receives the LiBao id and two Action delegates under these string
        // keys; renaming a key breaks the receiver's lookup.
        Hashtable tmpInfo = new Hashtable();
        tmpInfo["LiBaoID"] = LiBaoID;
        Action _OnCloseChestUI = BuySaleSuccCallBack;
        tmpInfo["OnCloseChestUI"] = _OnCloseChestUI;
        Action _OnCloseWindow = OnClosePopupWindow;
        tmpInfo["OnCloseWindow"] = _OnCloseWindow;

        // The banner is requested by notification rather than a direct call, so this controller
        // needs no reference to the window.
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.PopupLiBaoBanner, tmpInfo);
    }
    /// <summary>
    /// 为切换按钮页面注册返回按钮逻辑
    /// </summary>
    void ReturnToButtonPage()
    {
        // Posts the notification that sends the settings screen back to its button page.
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_SETTING_RETURN_BTN_PAGE);
    }

    /// <summary>
    /// Makes the hardware back button return to the button page; it is re-registered each time a
    /// popup from this entry closes.
    /// </summary>
    void SetBackBthForAnd()
    {
        QiXunADManager.SetonClickAndBackBth(ReturnToButtonPage);
    }
    #endregion
    #region 弹窗管理
    /// <summary>
    /// Localizes the key before showing it, so callers pass language keys, not display text.
    /// </summary>
    void PopupSimpleTips(string loc_key)
    {
        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(quaviRiaDataService.GetLanguage(loc_key));
    }
    #endregion

    #region showWindow
    /// <summary>
    /// Logs the button time and plays "KejiTaskIn" with 0.6f before opening the sign-in window.
    /// Opening moves the settings page out, closing runs OnClosePopupWindow, and success raises
    /// BuySuccCallBack.
    /// </summary>
    void ShowSignInWindows()
    {
        FlurryStatisticsGame.SumTime(GMKeys.KN_CBTNSIGN);
        mAudioService.PlayYinXiao("KejiTaskIn", 0.6f);
        ShouYeTanChuang.GetInstance().ShowNewQianDao(()=> {MoveOutSettingPage?.Invoke();} , OnClosePopupWindow,
            BuySaleSuccCallBack);
    }
    #endregion
    /// <summary>
    /// Restores the back-button handler first, then brings the settings page back in.
    /// </summary>
    private void OnClosePopupWindow()
    {
        SetBackBthForAnd();
        MoveInSettingPage?.Invoke();
    }
}
