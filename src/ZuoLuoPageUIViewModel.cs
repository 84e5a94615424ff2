/*
 * Drives a weapon page. It keeps one chosen item and one equipped item in sync across one or two
 * scrolling lists and loads a 3D model for the chosen item. Clicks from a lazily created detail
 * page are routed into buying, unlocking, upgrading, trial and card-spending flows that charge
 * coins, diamonds, cards or ad views. OnInite wires events and starts DelayInit, which sets up the
 * lists and picks CurChooseList; OnAfterShowView creates the detail page; InitZuoLuoPage must seed
 * OnChoosedZuoLuo before any choose call. Each list update goes to OpenList and, except on pad
 * layouts, also to CloseList. Purchases funnel into GouMaiCG, and a guide region scrolls new
 * players to computed rows for a first purchase and upgrade.
 */
using Newtonsoft.Json;
using BrireRel;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// RequireComponent makes Unity add a ZuoLuoPageUIView beside this component; every visual call
/// below goes through mUIView.
/// </summary>
[RequireComponent(typeof(ZuoLuoPageUIView))]
public class ZuoLuoPageUIViewModel : ZBPageUIViewModelBase<ZuoLuoPageUIView>
{
    /// <summary>
    /// Resolved from the service factory on every access rather than cached, so each use sees
    /// whatever service the factory returns at that moment.
    /// </summary>
    private ZuoLuoManager dataService { get { return JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService(); } }
    /// <summary>
    /// Re-fetched on each access. The row helpers below index into this list and divide the
    /// position by four, so their rows match the screen only if the list shows items in this order,
    /// four per row.
    /// </summary>
    private List<ZuoLuoData> AllDatas { get { return dataService.GetZuoLuoDatas(); } }
    /// <summary>
    /// Registers SetOwnCount on the static count event and PauseFun on the pause event; OnDestroy
    /// removes both. DelayInit runs as a coroutine so list setup can span frames.
    /// </summary>
    protected override void OnInite()
    {
        base.OnInite();
        ZuoLuoManager.RegisterTotalZuoLuoCountEvent(mUIView.SetOwnCount);
        // Started by name string, so renaming DelayInit breaks this call without any compile
        // error.
        StartCoroutine("DelayInit");
        UIListenerData.ShareSingleTon.GameisPause.AddEvent(this, PauseFun);
    }
    /// <summary>
    /// Initialises OpenList, waits one frame, then attaches click and tag callbacks, so the list's
    /// items exist before the callbacks are set. On pad only OpenList is used and CloseList is
    /// hidden. Otherwise CloseList gets the same setup and becomes CurChooseList, and the view's
    /// open state and model tween follow isOpenList. It ends with the detail flag cleared and the
    /// description window hidden.
    /// </summary>
    IEnumerator DelayInit()
    {
        if (OpenList)
        {
            OpenList.InitList();
            yield return null;
            OpenList.SetOnClickPartItem(OnClickWeaponItem);
            OpenList.CheckNeedShowBuyTagCallBack = CheckNeedShowBuyTag;
            OpenList.CheckNeedShowUpgradeTagCallBack = CheckNeedShowUpgradeTag;
            OpenList.CheckOnChooseCallBack = CheckItemOnChoose;
            OpenList.CheckOnEquipedCallBack = CheckItemOnEquiped;
        }
        if (isPad)
        {
            // Pad layouts keep OpenList at the origin; ChangeOpenList and the fan-out helpers skip
            // CloseList whenever isPad is set.
            CurChooseList = OpenList;
            CurChooseList.transform.localPosition = Vector3.zero;
            CurChooseList.SetIsShowing(true);
            if (CloseList != null)
            {
                CloseList.DoHide();
            }
        }
        else
        {
            if (CloseList)
            {
                CloseList.InitList();
                yield return null;
                CloseList.SetOnClickPartItem(OnClickWeaponItem);
                CloseList.CheckNeedShowBuyTagCallBack = CheckNeedShowBuyTag;
                CloseList.CheckNeedShowUpgradeTagCallBack = CheckNeedShowUpgradeTag;
                CloseList.CheckOnChooseCallBack = CheckItemOnChoose;
                CloseList.CheckOnEquipedCallBack = CheckItemOnEquiped;
            }
            CurChooseList = CloseList;
            CurChooseList.transform.localPosition = Vector3.zero;
            CurChooseList.SetIsShowing(true);
            // Applies the starting value of isOpenList to the view, passing false as the last
            // TweenModelToOpen argument where ChangeOpenList passes true.
            mUIView.SetOpenStatus(isOpenList);
            mUIView.TweenModelToOpen(isOpenList, IsShowingDetail, false);
        }
        // Reset here so the first OnShowDetailWindow call passes its guard and plays its sound and
        // tween.
        IsShowingDetail = false;
        MiaoShuWindow.DoHide();
    }

    /// <summary>
    /// Must run before OnChooseZuoLuo or ShowTryModel, which read OnChoosedZuoLuo without a null
    /// check; it seeds the choice with the equipped default.
    /// </summary>
    public void InitZuoLuoPage()
    {
        OnChoosedZuoLuo = dataService.GetDefaultZuoLuo();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Wrapped so any exception from the unregister is swallowed and RemoveAllListeningByObject
        // still runs.
        try
        {
            ZuoLuoManager.UnregisterTotalZuoLuoCountEvent(mUIView.SetOwnCount);
        }
        catch (Exception)
        {
        }
        // Removes the GameisPause listener that OnInite added with this object as owner.
        UIListenerData.ShareSingleTon.RemoveAllListeningByObject(this);
    }

    /// <summary>
    /// async void, so callers cannot await it. On the first show, the guide hiding and ShouNa
    /// button run only after the detail page has loaded. Later shows skip the load.
    /// </summary>
    protected override async void OnAfterShowView()
    {
        base.OnAfterShowView();
        // Handlers such as OnClickWeaponItem and the upgrade paths call zuoLuoDetailPage without
        // null checks, so they expect this load to have finished.
        if (!zuoLuoDetailPage)
        {
            zuoLuoDetailPage = await zuoLuoDetailPageParent.AddChildEx<ZuoLuoDetailUIViewModel>("UI/ZuoLuo/@@ZuoLuoItemDetail");
            // Wires each detail-page action back to a handler in this class, which does the
            // charging, equipping and list refreshes.
            zuoLuoDetailPage.onCloseWindow = OnHideDetailPage;
            zuoLuoDetailPage.onShowWindow = OnShowDetailWindow;
            zuoLuoDetailPage.OnClickEquiped = EquipedWeapon;
            zuoLuoDetailPage.OnClickSuoLong = OnClickSuoLong;
            zuoLuoDetailPage.OnClickMeiLiUp = OnClickMeiLiUp;
            zuoLuoDetailPage.OnClickGetItButton = OnClickGetItButton;
            zuoLuoDetailPage.OnShowIntorWindow = ShowIntorWindow;
            zuoLuoDetailPage.OnShowTryModel = ShowTryModel;

            // Created hidden; OnClickWeaponItem shows it on the first item click.
            zuoLuoDetailPage.HideView();
        }

        // Each show starts with both guide overlays hidden and the ShouNa button visible;
        // ShowBuyWeaponGuide hides that button again if the guide runs.
        ShowGuideBuyWeaponPanel(false);
        ShowGuideBuyWeaponTips(false);
        mUIView.ShowShouNaBtn(true);
    }

    /// <summary>
    /// The fan-out methods here share one rule: OpenList always receives the call, CloseList only
    /// when not on pad, and ?. skips a list that is unset.
    /// </summary>
    public void LoadItemModel()
    {
        OpenList?.LoadItemModel();
        if (!isPad)
        {
            CloseList?.LoadItemModel();
        }
    }

    public void RecycleItemModel()
    {
        OpenList?.RecycleItemModel();
        if (!isPad)
        {
            CloseList?.RecycleItemModel();
        }
    }

    /// <summary>
    /// Receives the previously chosen id and the new one from OnChooseZuoLuo and passes both to
    /// each list.
    /// </summary>
    void SetItemToChoose(int before, int target)
    {
        OpenList?.SetItemToChoose(before, target);
        if (!isPad)
        {
            CloseList?.SetItemToChoose(before, target);
        }
    }

    /// <summary>
    /// Called from OnEquipeZuoLuo with the old and new equipped ids.
    /// </summary>
    void SetItemToEquiped(int before, int target)
    {
        OpenList?.SetItemToEquiped(before, target);
        if (!isPad)
        {
            CloseList?.SetItemToEquiped(before, target);
        }
    }

    void RefreshChooseItem(int OnChoose)
    {
        OpenList?.RefreshChooseItem(OnChoose);
        if (!isPad)
        {
            CloseList?.RefreshChooseItem(OnChoose);
        }
    }

    /// <summary>
    /// Closes the detail page directly if it is open, then collapses the list with no audio and no
    /// completion callback; on pad the list never toggles.
    /// </summary>
    public void OnReturnToHome()
    {
        if (IsShowingDetail)
        {
            zuoLuoDetailPage.RealCloseWindow(false);
        }
        if (!isPad)
        {
            ChangeOpenList(false, false, null);
        }
    }


    public void RefreshList()
    {
        OpenList?.RefreshZuoLuoList();

        if (!isPad)
        {
            CloseList?.RefreshZuoLuoList();
        }
    }

    /// <summary>
    /// 列表顺序改变重置索引来构建
    /// </summary>
    public void RefreshWrapIndex()
    {
        OpenList?.RefreshWrapIndex();
        if (!isPad)
        {
            CloseList?.RefreshWrapIndex();
        }
    }

    /// <summary>
    /// Holds the model's layer as loaded. LoadZuoLuoModel stores it just before moving the model to
    /// layer 22, the value this field starts at.
    /// </summary>
    int mZuoLuoModelModelBeforeLayer = 22;
    /// <summary>
    /// Returns every current child of the model point to the default pool, then parents the new
    /// model there with an identity local transform. When Locate is given, its icon scale, position
    /// and angles are applied to the model point itself, so each item gets its own framing while
    /// the model stays at the point's origin.
    /// </summary>
    void SetZuoLuoModelToZuoLuoPage(GameObject weaponModel, ZBLocate Locate)
    {
        for (int i = 0; i < mUIView.GetModelPoint().childCount; i++)
        {
            ObjectPool.DefaultObjectPool.returnObjectToPool(mUIView.GetModelPoint().GetChild(i).gameObject);
        }

        weaponModel.transform.parent = mUIView.GetModelPoint();
        weaponModel.transform.localEulerAngles = Vector3.zero;
        weaponModel.transform.localPosition = Vector3.zero;
        weaponModel.transform.localScale = Vector3.one;

        if (Locate != null)
        {
            mUIView.GetModelPoint().transform.localScale = Locate.IconScale;
            mUIView.GetModelPoint().transform.localPosition = Locate.IconPocation;
            mUIView.GetModelPoint().localEulerAngles = Locate.IconAngles;
        }
    }
    /// <summary>
    /// Places the trial role model and its controller under the trial nodes and shows the trial
    /// view; called from the ShowTryModel load callback.
    /// </summary>
    public void SetRoleModelToShiChuan(GameObject roleModel, BraControllerButton braController)
    {
        roleModel.transform.parent = mUIView.GetJinxShiChuanModelPoint();
        roleModel.transform.localPosition = Vector3.zero;
        roleModel.transform.localEulerAngles = Vector3.zero;
        roleModel.transform.localScale = Vector3.one;

        braController.SetParent(mUIView.GetShiChuanBraButtonParent());

        mUIView.ShowShiChuan(true);
    }

    /// <summary>
    /// Reverses ShowTryModel: restores role-model state, shows the item model point again and hides
    /// the trial view.
    /// </summary>
    void CloseTryEquipment()
    {
        myManager.roleModelManager.ReturnDaoGuang();
        myManager.roleModelManager.ResetBraButton();
        myManager.roleModelManager.HideWeaponTryAnima();
        mUIView.GetModelPoint().SetActiveEx(true);
        mUIView.ShowShiChuan(false);
    }

    /// <summary>
    /// IsShowingDetail guards against repeated show callbacks, so the sound and tween run once per
    /// open. The tween applies only on phone layouts while the list is open.
    /// </summary>
    void OnShowDetailWindow()
    {
        if (!IsShowingDetail)
        {
            IsShowingDetail = true;
            JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().PlaytAudio("KejiTaskIn", 0.6f, true);
            if (isOpenList && !isPad)
            {
                mUIView.TweenModelToDetail(true);
            }
        }
    }

    /// <summary>
    /// Clearing curDetailViewDataId lets the next click on the same item reopen its details. If a
    /// guide step set isNeedShowGuideClose, the close-button guide shows once here and the flag is
    /// cleared.
    /// </summary>
    void OnHideDetailPage()
    {
        curDetailViewDataId = -1;
        if (IsShowingDetail)
        {
            IsShowingDetail = false;
            JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().PlaytAudio("KejiTaskIn", 0.6f, true);
            if (isOpenList && !isPad)
            {
                mUIView.TweenModelToDetail(false);
            }
        }

        if (isNeedShowGuideClose)
        {
            myManager.ShowClosePageButtonGuide(true);
            isNeedShowGuideClose = false;
        }
    }

    /// <summary>
    /// Ignored while either guide runs; ShowBuyWeaponGuide computes its scroll row from isOpenList,
    /// which a toggle would change.
    /// </summary>
    protected override void OnClickOpenList()
    {
        if (isGuideBuyWeapon || isGuideSJWeapon)
        {
            return;
        }

        base.OnClickOpenList();
    }

    /// <summary>
    /// Does nothing when the list is already in the requested state. Opening parks the current list
    /// at x 10000, swaps to OpenList and calls MoveListX with 218, 0 and 0.1. Closing calls
    /// MoveListX on the current list from its own x to 218, and only the completion callback parks
    /// it and shows CloseList at the origin. During a close, CurChooseList still points to OpenList
    /// until the move finishes, while isOpenList flips at once.
    /// </summary>
    protected override void ChangeOpenList(bool isOpen, bool canAudio, Action onFinishMove)
    {
        if (isOpenList == isOpen)
        {
            return;
        }
        isOpenList = isOpen;
        CurChooseList.SetIsShowing(false);

        if (isOpen)
        {
            // Moves the outgoing list far to the side instead of disabling it.
            CurChooseList.MyTransform.localPosition = new Vector3(10000, 0, 0);
            CurChooseList = OpenList;
            CurChooseList.SetIsShowing(true);
            MoveListX(
                CurChooseList.MyTransform,
                218f,
                0,
                0.1f,
                null);

            if (canAudio)
            {
                JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().PlaytAudio("KejiTaskIn", 0.6f, true);
            }
        }
        else
        {
            if (canAudio)
            {
                JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().PlaytAudio("KejiTaskIn", 0.6f, true);
            }

            // The swap to CloseList waits for this callback, so any code reading CurChooseList
            // before the move ends still gets the outgoing list.
            MoveListX(CurChooseList.MyTransform, CurChooseList.MyTransform.localPosition.x, 218f, 0.1f,
                () =>
                {
                    CurChooseList.MyTransform.localPosition = new Vector3(10000, 0, 0);
                    CurChooseList = CloseList;
                    CurChooseList.SetIsShowing(true);
                    CurChooseList.MyTransform.localPosition = Vector3.zero;
                });
        }
        // Only phone layouts update the open status and model tween; pads keep one fixed list.
        if (!isPad)
        {
            mUIView.SetOpenStatus(isOpen);
            mUIView.TweenModelToOpen(isOpen, IsShowingDetail, true);
        }
    }
    /// <summary>
    /// 列表上的点击检测
    /// </summary>
    void OnClickWeaponItem(ZuoLuoItemUIViewModel partItem)
    {
        // Steps in order: guide filter, audio, duplicate-click check, description text, choose and
        // reload the model, show and fill the detail page. It then either clears the new flag for
        // an owned item or opens the unlock popup for an unowned one.
        ZuoLuoData partData = partItem.CurPart;
        // During the buy guide, only grade-B items unlocked with coins react; other clicks are
        // ignored entirely, including audio.
        if (isGuideBuyWeapon)
        {
            if (partData.PinJie != ItemPinJie.B || partData.UnlockConfig.UnlockType != ItemUnlockType.Coin)
            {
                return;
            }
        }

        // Audio runs before the duplicate check, so clicking the item already shown still replays
        // its sound.
        JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().StopAllWeaponAudio();
        bool HaveBuy = partData.IsOwnForSort;
        // When UIAudio is "0", no item sound plays and the UI music volume is set to 1.
        if (partData.UIAudio != "0")
        {
            // Unowned DailyCoffe items stay silent.
            if (!(partData.UnlockConfig.UnlockType == ItemUnlockType.DailyCoffe && !HaveBuy))
            {
                audioService.PlayWeaponUIAudioDelayResuceBGM(partData.UIAudio, partData.UIAudioVolume);
            }
        }
        else
        {
            audioService.SetUIBGMVolume(1f);
        }

        // Repeat clicks on the item already shown return here; OnHideDetailPage resets the id to
        // -1 so a later click goes through.
        if (curDetailViewDataId >= 0 && curDetailViewDataId == partData.UniqueIdInt)
        {
            return;
        }
        curDetailViewDataId = partData.UniqueIdInt;

        MiaoShuWindow.SetLabTital(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(partData.PartName));
        MiaoShuWindow.SetEquipmentMiaoShu(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(partData.PartIntro));

        // true makes OnChooseZuoLuo recycle the old model and load the new one.
        OnChooseZuoLuo(partData, true);

        if (!IsShowingDetail)
        {
            zuoLuoDetailPage.ShowView(true);
        }
        // Filled even when the page is already open, so switching items updates the open page in
        // place.
        zuoLuoDetailPage.SetZuoLuoDetail(partData, isGuideBuyWeapon, isGuideSJWeapon);

        if (HaveBuy)
        {
            // For owned items, the first view clears the new flag, persists it and refreshes red
            // points.
            if (dataService.GetZuoLuoIsNew(partData.UniqueIdInt))
            {
                partItem.SetPartIsNew(false);
                dataService.SetZuoLuoIsNew(partData.UniqueIdInt, false, true);
                myManager.RefreshRedPoint();
            }
        }
        else
        {
            // Unowned items open the unlock popup. A success message leads to GouMaiCG with the
            // broken check on, and the other two callbacks hide and re-show the detail page around
            // the popup while details are open.
            myManager.PopupWindow(partData.UnlockConfig, (string msg) =>
            {
                GouMaiCG(partData, msg, true);
            }, () =>
            {
                if (IsShowingDetail)
                {
                    zuoLuoDetailPage.HideView();
                }
            }, () =>
            {
                if (IsShowingDetail)
                {
                    zuoLuoDetailPage.ShowView(true);
                }
            }, true);
        }
    }
    /// <summary>
    /// User-facing equip: RealEquipedWeapon plus the equip particle effect. Auto-equip after a
    /// purchase calls RealEquipedWeapon alone.
    /// </summary>
    void EquipedWeapon(ZuoLuoData data)
    {
        RealEquipedWeapon(data);
        UiParticleActiveManager.SharedUiParticleActiveManager().GreateZhuangbeiWuqi(mUIView.GetOpenTweenTarget());
    }

    /// <summary>
    /// Moves the equipped marks and stored default, tells the detail page it is equipped, rescales
    /// the model tween and plays both equip sounds.
    /// </summary>
    void RealEquipedWeapon(ZuoLuoData data)
    {
        OnEquipeZuoLuo(data);
        zuoLuoDetailPage.SetIsEquiped(true);
        mUIView.SetTweenModelScale();
        audioService.PlaytAudio("SFX_Weapon_Equipment", 1f, false);
        audioService.PlaytAudio("SFX_Weapon_MAX", 1f, false);
    }
    /// <summary>
    /// Needs 50 cards; with enough, UseHuanHuaCard spends them at once, otherwise the card purchase
    /// window opens. Buying with diamonds or by ad ends in ShowHuanHuaReward, whose reward callback
    /// calls OnClickSuoLong again with the same item, so the count is checked afresh. Example: 30
    /// cards gives 30 - 50 = -20, so the window opens.
    /// </summary>
    async void OnClickSuoLong(ZuoLuoData data)
    {
        if (HuoBiDataService.GetHuanHuaCardCount() - 50 >= 0)
        {
            UseHuanHuaCard();
        }
        else
        {
            JinxMarketFunctionData Tempdata = gameDataService.GetMarketFuctionDataFromRealMoneyType("HUANHHUACARD_GOODS");//旧充值表 jinx_market_rmb_nocoin_function
            // CanWatchADGet comes from IsAfterLastTime on the card-ad key. It selects ad or paid
            // buttons and decides whether the displayed count includes the YueKa bonus.
            bool CanWatchADGet = gmTime.IsAfterLastTime(JinxUserInfoServiceImpl.GET_HUANHUA_CARD_TIME_KEY);

            // Example: configured count "5", ad available and a bonus of 2 shows 7; without the ad
            // it shows 5.
            var AddCount = CanWatchADGet ? userInfoService.YueKaAddHuanHuaCount() + int.Parse(Tempdata.count) : int.Parse(Tempdata.count);
            JinxTempConfirmBuyWindows window = await JinxCommonPopup.jinxCommonPopupInstance.GetHuanHuaBuyWindows();

            window.SetLabItemAddCount(AddCount);
            window.SetSprNeedBuyType(GoodsConfigService.ShareSingleTon.GetGoodsInfo(Tempdata.costType).spriteName);
            window.SetDianQuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedPriceString(Tempdata.realmoneytype, Tempdata.price));
            window.SetZhiGouPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedRMBPriceString(Tempdata.realmoneytype, Tempdata.price));
            window.SetLabDouZuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedDouZuanPriceString(Tempdata.realmoneytype, Tempdata.price));

            // Button states come from the billing service for this money type, with the ad and buy
            // buttons shown as opposites.
            window.SetBuyButtonStatus(JinxBillingService.SharedJinxBillingService.CanUseDianQuanGouMai(Tempdata.realmoneytype), JinxBillingService.IsPayForDouZuan);
            window.SetBuyBthZhuangTai(!CanWatchADGet);
            window.SetWatchBuyBthZhuangTai(CanWatchADGet);

            // The no-pay callback re-reads the ad key when pressed. Before that time it charges
            // the price in diamonds, or opens the diamond popup when short; after it, an ad plays
            // instead.
            window.SetNoPayFucCallBack(Tempdata.realmoneytype, () =>
            {
                if (!gmTime.IsAfterLastTime(JinxUserInfoServiceImpl.GET_HUANHUA_CARD_TIME_KEY))
                {
                    int owns = HuoBiDataService.GetDiamondCount();
                    int price = int.Parse(Tempdata.price);
                    if (owns >= price)
                    {
                        // The deduction is passed as JiaFaLao of the negative price.
                        HuoBiDataService.JiaZuanB1Zheng(FaLaoHuHang.JiaFaLao(-price), "ZuoLuoPageUIViewModel", "BuyHuanHuaByGem", true, true, true);
                        FlurryStatisticsGame.Diamond_Use_Way_BuyHuanHua(price);
                        ShowHuanHuaReward();
                    }
                    else
                    {
                        JinxCommonPopup.jinxCommonPopupInstance.ShowBuyDiamodPopup();
                    }
                }
                else
                {
                    myManager.WatchAdGetItem(OnWatchAdGetHuanHua, OnStartPlayAd);
                }
            }, ShowHuanHuaReward, (string msg) =>
            {
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(msg);
            }, !CanWatchADGet);

            window.ShowTempBuyWindows();
        }

        // Spends 50 cards, calls SetWqSuoL for the item and plays the effects. It then passes the
        // item id to AddBrokenItem on each list and raises the score multiplier by 0.1.
        void UseHuanHuaCard()
        {
            int usezuanshi = 50;
            HuoBiDataService.AddHuanHuaCardCount(-usezuanshi);
            FlurryStatisticsGame.HuanHua_Use_Way_BrokenWeapon(usezuanshi);
            FlurryStatisticsGame.Weapon_HuanHua_Success(data.UniqueIdInt);
            dataService.SetWqSuoL(data, BrireRel.GanSiNiGeSB.Encryp(9999), "tuolaji");
            audioService.PlayYinXiao("Huan_hua", 1f);
            mUIView.SetTweenModelScale();
            UiParticleActiveManager.SharedUiParticleActiveManager()
                .GreateZhuangbeiBroken(mUIView.GetOpenTweenTarget(), 0.1f);
            zuoLuoDetailPage.OnUpgradeSuccess();
            RefreshChooseItem(OnChoosedZuoLuo.UniqueIdInt);
            OpenList?.AddBrokenItem(data.UniqueIdInt);
            if (!isPad)
            {
                CloseList?.AddBrokenItem(data.UniqueIdInt);
            }
            UpScoreMultiplierNotAnima(0.1f);
        }

        // Logs ad step 0 only when a coupon was used and step 1 always, then stores the card-ad
        // time key that CanWatchADGet checks.
        void OnWatchAdGetHuanHua(bool isUseJuan)
        {
            if (isUseJuan)
            {
                FlurryWatchAd(0, true);
            }
            FlurryWatchAd(1, isUseJuan);
            gmTime.SetLastDateTime(JinxUserInfoServiceImpl.GET_HUANHUA_CARD_TIME_KEY);
            FlurryStatisticsGame.WatchAD_GetHuanHUAFromWeaponUI(true);
            ShowHuanHuaReward();
        }

        // Closes the purchase window, resets its buttons from the ad key and shows a card reward.
        // The reward count is the configured count, plus the YueKa bonus when the window's
        // IsRmbBuy is false. Example: count 5 and bonus 2 on the non-RMB path gives 7.
        async void ShowHuanHuaReward(string msg = "")
        {
            var window = await JinxCommonPopup.jinxCommonPopupInstance.GetHuanHuaBuyWindows();

            window.JustCloseTempConfirmBuyWindows();

            bool CanWatchADGet = gmTime.IsAfterLastTime(JinxUserInfoServiceImpl.GET_HUANHUA_CARD_TIME_KEY);
            window.SetBuyBthZhuangTai(!CanWatchADGet);
            window.SetWatchBuyBthZhuangTai(CanWatchADGet);

            var rmactiondata = gameDataService.GetMarketFuctionDataFromRealMoneyType("HUANHHUACARD_GOODS");//旧充值表 jinx_market_rmb_nocoin_function

            var reward = new JinxReward { rewardType = "CardHuanHua", rewardCount = int.Parse(rmactiondata.count) };

            if (window.IsRmbBuy)
            {
                FlurryStatisticsGame.HuanHua_Get_Way_Weapon_Buy(reward.rewardCount, "weapon_rmb_buy");
            }
            else
            {
                reward.rewardCount += userInfoService.YueKaAddHuanHuaCount();
                FlurryStatisticsGame.HuanHua_Get_Way_Weapon_Buy(reward.rewardCount, "weapon_watch_ad");
            }

            // The reward's close callback reruns OnClickSuoLong, so cards are spent only if the
            // count now reaches 50.
            chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW(reward, () =>
            {
                OnClickSuoLong(data);
            }, GetRewardWay.Normal);
        }
    }
    /// <summary>
    /// During the upgrade guide the upgrade is free: guide state is cleared, colliders and footer
    /// return, guide 10202 is banned and the close-button guide is queued for OnHideDetailPage.
    /// Otherwise the MeiLiUpXH cost is charged in the currency named by MeiLiUpXHType before
    /// UpdateWeaponMultiplierAndAudio runs.
    /// </summary>
    void OnClickMeiLiUp(ZuoLuoData data)
    {
        if (isGuideSJWeapon)
        {
            FlurryStatisticsGame.Guide_CompleteUpgradeWeapon(2);
            isGuideSJWeapon = false;
            QiXunADManager.SetisOpenChest(false);

            CurChooseList.EnabledBoxCollider(true);
            newbieGuideService.BanGuideOccurrence(10202, true);
            gameStatisticsService.SetisNeedShowBuyWeapon(false);
            gameStatisticsService.SetCompleteGuideNeedTapToPlay(true);
            JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().SetISNeedClickChooseGame(true);

            this.isNeedShowGuideClose = true;
            myManager.ShowGobjFooter(true);

            zuoLuoDetailPage.OnFinishUpgradeWeaponGuide();
            UpdateWeaponMultiplierAndAudio(data);
            return;
        }

        // needcost is what FaLaoHuHang.JieFaLaoZheng returns for the stored upgrade cost.
        int needcost = FaLaoHuHang.JieFaLaoZheng(data.MeiLiConfig.MeiLiUpXH);
        switch (data.MeiLiConfig.MeiLiUpXHType)
        {
            case ItemUnlockType.Coin:
                if (HuoBiDataService.GetCoinCount() < needcost)
                {
                    // The shortfall is offered for sale, and the callback retries the whole
                    // upgrade. Example: a cost of 500 with 320 coins opens the sale for 180.
                    myManager.ShowCoinSale(needcost - HuoBiDataService.GetCoinCount(),()=>
                    {
                        OnClickMeiLiUp(data);
                    });
                    return;
                }
                HuoBiDataService.JiaJinB(FaLaoHuHang.JiaFaLao(-needcost), "ZuoLuoPageUIViewModel", "OnClickMeiLiUp", true, true);
                FlurryStatisticsGame.Coin_Use_Way_WeaponLevelUp(needcost);
                UpdateWeaponMultiplierAndAudio(data);
                break;
            case ItemUnlockType.Diamond:
                if (HuoBiDataService.GetDiamondCount() < needcost)
                {
                    // When payment is possible, the billing service is asked for needcost diamonds
                    // and the upgrade retries on its success message; otherwise the diamond popup
                    // opens. Nothing is charged on this pass.
                    if (GameGate.sharedInstance.CanPay())
                    {
                        JinxBillingService.SharedJinxBillingService.YouDianDonxiZuanShi(needcost, (string msg) =>
                        {
                            OnClickMeiLiUp(data);
                        }, null, 7);
                    }
                    else
                    {
                        JinxCommonPopup.jinxCommonPopupInstance.ShowBuyDiamodPopup();
                    }
                    return;
                }
                HuoBiDataService.JiaZuanB1Zheng(FaLaoHuHang.JiaFaLao(-needcost), "ZuoLuoPageUIViewModel", "OnClickMeiLiUp");
                UpdateWeaponMultiplierAndAudio(data);
                break;
            default:
                // Unhandled cost types only log an error; no charge or upgrade happens.
                Debug.LogError(string.Format("传入的升级消耗类型错误，或者新增了消耗类型，这里没有配置相应方法{0}", data.MeiLiConfig.MeiLiUpXHType));
                break;
        }

    }

    /// <summary>
    /// Shared tail of both upgrade paths, including the guide path. It calls SetWpdengi, counts the
    /// task KPI, raises the multiplier by UIFSJC, plays effects and refreshes the detail page and
    /// upgrade tags. Broken-item marks refresh only when SetWpdengi returns true.
    /// </summary>
    void UpdateWeaponMultiplierAndAudio(ZuoLuoData data)
    {
        bool res = dataService.SetWpdengi(data, "tuolaji");
        TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_UPDATE_WEAPON, 1);
        FlurryStatisticsGame.Weapon_Click_Enhance(data.UniqueIdInt);

        UpScoreMultiplierNotAnima(data.MeiLiConfig.UIFSJC);
        audioService.PlayYinXiao("SFX_Weapon_Enhanced", 1f);
        UiParticleActiveManager.SharedUiParticleActiveManager().GreateShengjiWuqi(mUIView.GetOpenTweenTarget(), data.MeiLiConfig.UIFSJC);
        zuoLuoDetailPage.OnUpgradeSuccess();
        mUIView.SetTweenModelScale();
        RefreshChooseItem(OnChoosedZuoLuo.UniqueIdInt);
        OpenList?.RefreshHaveUpgradeTagItem();
        if (!isPad)
        {
            CloseList?.RefreshHaveUpgradeTagItem();
        }

        if (res)
        {
            OpenList?.RefreshBrokenItem();
            if (!isPad)
            {
                CloseList?.RefreshBrokenItem();
            }
        }
    }

    /// <summary>
    /// Exits early when a get-way page jump happens or PopupWindow returns true. Otherwise it
    /// branches on the unlock type and checks requirements before any charge. The local functions
    /// below share data, cost, tips and GetWayType; the coin, diamond, ad and guide paths set
    /// GetWayType before GetItSuccess reads it.
    /// </summary>
    void OnClickGetItButton(ZuoLuoData data, string tips)
    {
        if (myManager.JumpToGetWayPage(data.UnlockConfig))
        {
            return;
        }

        if (myManager.PopupWindow(data.UnlockConfig, (string msg) => { GouMaiCG(data, msg, true); }, () =>
        {
            if (IsShowingDetail)
            {
                zuoLuoDetailPage.HideView();
            }
        }, () =>
        {
            if (IsShowingDetail)
            {
                zuoLuoDetailPage.ShowView(true);
            }
        }))
        {
            return;
        }

        // minitems comes from GetOwnMaxLevelZuoLuoMeiLi and targetmeili is the item's ChuShiMeiLi
        // value. cost stays a string and is parsed per branch, so a non-numeric value throws
        // there.
        int minitems = dataService.GetOwnMaxLevelZuoLuoMeiLi();
        int targetmeili = FaLaoHuHang.JieFaLaoZheng(data.ChuShiMeiLi);
        string cost = FaLaoHuHang.JieFaLaoZi(data.UnlockConfig.UnlockCost);
        string GetWayType = "";

        // Shows a popup naming the level needed. The colour parts are NGUI bracketed hex tags, and
        // the isAR branch places the parts in reverse order.
        void FindAndShowWeaponNotEnough(int targetLevel)
        {
            string desc = gameDataService.GetLanguage("UNLOCKATMAXATK");
            string have = gameDataService.GetLanguage("DAYU");//达到

            string popupMsg = $"[FF0000FF]{desc} [FFFFFFFF]{have} {targetLevel} [7E7E7EFF] -[FFFFFFFF]  {gameDataService.GetLanguage("GET_IT")}";
            if (GameLanguageIP.isAR)
            {
                popupMsg =$"{gameDataService.GetLanguage("GET_IT")}  [7E7E7EFF] -[FFFFFFFF]  {targetLevel} {have}[FF0000FF] {desc}";
            }
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(popupMsg);
        }

        switch (data.UnlockConfig.UnlockType)
        {
            // EventTimes needs at least cost event joins. After that, ClickGetItGouMai's callback
            // completes the unlock whatever the ad count.
            case ItemUnlockType.EventTimes:
                int totalEventLimit = int.Parse(cost);
                if (gameStatisticsService.GetJoinEventNewTimes() < totalEventLimit)
                {
                    string times = gameDataService.GetLanguage("Unit_Times");
                    string totalEventTitle = gameDataService.GetLanguage("JinxCommonPopup_PopupTips_TotalEvents");
                    string popupMsg = $"[FFFFFFFF]{totalEventTitle}[7E7E7EFF] \n  [FFFFFFFF]{totalEventLimit}{times}  [7E7E7EFF] -[FFFFFFFF]  {gameDataService.GetLanguage("GET_IT")}";
                    if (GameLanguageIP.isAR)
                    {
                        popupMsg =$"[FFFFFFFF]{totalEventTitle}[7E7E7EFF] \n  [FFFFFFFF]{gameDataService.GetLanguage("GET_IT")}  [7E7E7EFF] -[FFFFFFFF]  {times} {totalEventLimit}"; 
                    }
                    JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(popupMsg);
                }
                else
                {
                    ClickGetItGouMai();
                }
                break;
            // Ad unlocks need an owned item at the target level itself, while coin and diamond
            // unlocks need only one level below. Example: targetmeili 5 with best owned 4 fails
            // here but passes the coin check.
            case ItemUnlockType.WatchAd:
                if (minitems < targetmeili)
                {
                    FindAndShowWeaponNotEnough(targetmeili);
                }
                else
                {
                    ClickGetItGouMai();
                }
                break;
            case ItemUnlockType.DailyWatchAd:
                if (minitems < targetmeili)
                {
                    FindAndShowWeaponNotEnough(targetmeili);
                }
                else
                {
                    // Daily ad items are also gated by a per-item time key, which the ad callback
                    // stores again after each view.
                    if (gmTime.IsAfterLastTime(JinxUserInfoServiceImpl.GET_WEAPON_WATCHAD_TODAY_KEY + data.UniqueIdInt.ToString()))
                    {
                        ClickGetItGouMai();
                    }
                    else
                    {
                        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("JinxCommonPopup_SimplePopup_TodayFinsh");
                    }

                }
                break;
            case ItemUnlockType.Coin:
                // Example: targetmeili 3 needs a best owned level of at least 2; with 1, the popup
                // asks for level 2.
                if (minitems < targetmeili - 1)
                {
                    FindAndShowWeaponNotEnough(targetmeili - 1);
                }
                else
                {
                    // The buy guide skips payment and goes through GetItGuide.
                    if (isGuideBuyWeapon)
                    {
                        GetItGuide();
                    }
                    else
                    {
                        ClickGetItCoin();
                    }
                }
                break;
            case ItemUnlockType.Diamond:
                if (minitems < targetmeili - 1)
                {
                    FindAndShowWeaponNotEnough(targetmeili - 1);
                }
                else
                {
                    if (isGuideBuyWeapon)
                    {
                        GetItGuide();
                    }
                    else
                    {
                        ClickGetItDiamond();
                    }
                }
                break;
            case ItemUnlockType.ClollectWeapon:
                // A Desc of "Broken" runs the set check over the listed ids; any other Desc is
                // read as a grade for the owned-count check.
                if (data.UnlockConfig.Desc.Equals("Broken"))
                {
                    ClickGetItDestroyColor();
                }
                else
                {
                    ClickGetItDestroy();
                }
                break;
            case ItemUnlockType.FollowUs:
                // Parses the channel from UIUnlockCost, defaulting to TapTap, and sets
                // IsShowTapTap when the follow action reports back; PauseFun grants the item once
                // the app resumes.
                FollowUsChannel = BrireRel.EnumGetter<SunnyChannel>.GetEnum(data.UnlockConfig.UIUnlockCost, SunnyChannel.TapTap);
                myManager.FollowUsGetItem(FollowUsChannel, () =>
                 {
                     IsShowTapTap = true;
                 });
                break;
            case ItemUnlockType.ObsoleteHoliday:
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("GuoWangHuodong");
                break;
            case ItemUnlockType.LastHoliday:
                if (JinxServiceFactory.SharedJinxServiceFactory().GetHuoDongService().IsRealEnd(true))
                {
                    JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("GuoWangHuodong");
                }
                else
                {
                    JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey(data.UnlockConfig.Desc);
                }
                break;
            case ItemUnlockType.ElephontEvent:
                if (JinxServiceFactory.SharedJinxServiceFactory().GetElephontDataManager().IsRealEnd())
                {
                    JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("GuoWangHuodong");
                }
                else
                {
                    JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey(data.UnlockConfig.Desc);
                }
                break;
            case ItemUnlockType.HeiDong:
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(tips);
                break;
            // FirstPay items get no response from this button.
            case ItemUnlockType.FirstPay:
                break;
            default:
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey(data.UnlockConfig.Desc);
                break;
        }

        // Runs the ad flow. The success callback logs ad steps, records the per-item ad count
        // (passing 2 for WatchAd items and 1 for others) and stores the daily key for
        // DailyWatchAd. Non-ad types complete at once by their own rule, while ad types update the
        // progress bar first and complete when times reaches cost. Example: cost "3" with times
        // read back as 3 completes; 2 only moves the bar.
        void ClickGetItGouMai()
        {
            FlurryStatisticsGame.WatchAD_GetWeapon(false);

            myManager.WatchAdGetItem((isUseJuan) =>
            {
                if (isUseJuan)
                {
                    FlurryWatchAd(data.UniqueId, 0, true);//使用奖券解锁时 不计入看广告次数  
                }
                FlurryWatchAd(data.UniqueId, 1, isUseJuan);//使用奖券解锁时 需要计入看广告次数  

                if (data.UnlockConfig.UnlockType == ItemUnlockType.WatchAd)
                {
                    gameStatisticsService.SaveWatchADItemTimes(data.UniqueIdInt.ToString(), 2);
                }
                else if (data.UnlockConfig.UnlockType == ItemUnlockType.DailyWatchAd)
                {
                    gameStatisticsService.SaveWatchADItemTimes(data.UniqueIdInt.ToString(), 1);
                    gmTime.SetLastDateTime(JinxUserInfoServiceImpl.GET_WEAPON_WATCHAD_TODAY_KEY + data.UniqueIdInt.ToString());
                }
                else
                {
                    gameStatisticsService.SaveWatchADItemTimes(data.UniqueIdInt.ToString(), 1);
                }

                int times = gameStatisticsService.GetWatchADItemTimes(data.UniqueIdInt.ToString());

                if (data.UnlockConfig.UnlockType != ItemUnlockType.DailyWatchAd && data.UnlockConfig.UnlockType != ItemUnlockType.WatchAd)
                {
                    // ClollectWeapon needs a count of one, EventTimes always completes, and other
                    // types need the count to reach cost.
                    bool IsCanCompleteDataUnlock = times >= int.Parse(cost);
                    if (data.UnlockConfig.UnlockType == ItemUnlockType.ClollectWeapon)
                    {
                         IsCanCompleteDataUnlock = times >= 1;
                    }
                    else if (data.UnlockConfig.UnlockType == ItemUnlockType.EventTimes)
                    {
                        IsCanCompleteDataUnlock = true;
                    }
                    
                    if (IsCanCompleteDataUnlock) CompleteDataUnlock();
                }
                else
                {
                    zuoLuoDetailPage.RefreshAdJinDuTiao(times, () =>
                    {
                        if (times >= int.Parse(cost)) CompleteDataUnlock();
                    });
                }


            }, () =>
            {
                // Logs step 0 with the item id when the ad starts.
                OnStartPlayAd(data.UniqueId);
            });
        }
        // All five listed ids must pass the same ownership comparison GouMaiCG uses before the ad
        // flow starts; otherwise a popup explains the requirement.
        void ClickGetItDestroyColor()
        {
            ZuoLuoData puer, macchiato, cup, cola, broken;

            puer = dataService.GetZuoLuoData(206);
            macchiato = dataService.GetZuoLuoData(207);
            cup = dataService.GetZuoLuoData(208);
            cola = dataService.GetZuoLuoData(209);
            broken = dataService.GetZuoLuoData(210);

            bool bPuerBuy = FaLaoHuHang.JieFaLaoZi(puer.IsOwn).Equals(puer.UniqueId + "_8888");
            bool bMacchiatoBuy = FaLaoHuHang.JieFaLaoZi(macchiato.IsOwn).Equals(macchiato.UniqueId + "_8888");
            bool bCupBuy = FaLaoHuHang.JieFaLaoZi(cup.IsOwn).Equals(cup.UniqueId + "_8888");
            bool bColaBuy = FaLaoHuHang.JieFaLaoZi(cola.IsOwn).Equals(cola.UniqueId + "_8888");
            bool bBrokenBuy = FaLaoHuHang.JieFaLaoZi(broken.IsOwn).Equals(broken.UniqueId + "_8888");

            string titleTotal = gameDataService.GetLanguage("JinxCommonPopup_PopupTips_TotalUnlock");
            string titleColor = gameDataService.GetLanguage("JinxCommonPopup_PopupTips_ColourWeapon");
            string popupMsg = $"[FF0000FF]{titleTotal}" + " " + $"{titleColor} " + $"[7E7E7EFF] -[FFFFFFFF]  {gameDataService.GetLanguage("GET_IT")}";
            if (GameLanguageIP.isAR)
            {
                popupMsg =$"[FF0000FF]{titleColor} " + $"{titleTotal}" + $"\n[FFFFFFFF]{gameDataService.GetLanguage("GET_IT")} " + $"[7E7E7EFF] -";
            }

            if (bPuerBuy && bMacchiatoBuy && bCupBuy && bColaBuy && bBrokenBuy)
            {
                ClickGetItGouMai();
            }
            else
            {
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(popupMsg);
            }
        }
        // Desc names a grade, defaulting to B. When the owned count of that grade reaches cost,
        // the ad flow starts; otherwise a popup lists the needed count and grade. Example: cost
        // "5" with 3 owned shows the popup.
        void ClickGetItDestroy()
        {
            ItemPinJie Pinjie = BrireRel.EnumGetter<ItemPinJie>.GetEnum(data.UnlockConfig.Desc, ItemPinJie.B);
            string curownCount = dataService.GetOwnWeaponCount(Pinjie);
            int destroycount = int.Parse(cost);
            if (FaLaoHuHang.JieFaLaoZheng(curownCount) >= destroycount)
            {
                ClickGetItGouMai();
            }
            else
            {
                string quality = gameDataService.GetLanguage(string.Concat("JinxCommonPopup_PopupTips_WEAPON_", data.UnlockConfig.Desc));
                string unit = gameDataService.GetLanguage("Unit_Weapon");
                string popupMsg = $"[FFFFFFFF]" + $"{gameDataService.GetLanguage("JinxCommonPopup_PopupTips_TotalUnlock")}" +
                    $"[7E7E7EFF] \n  [FFFFFFFF]{cost}{unit} {quality} " + $"[7E7E7EFF] -[FFFFFFFF]  {gameDataService.GetLanguage("GET_IT")}";
                if (GameLanguageIP.isAR)
                {
                    popupMsg =$"[FFFFFFFF]" + $"{gameDataService.GetLanguage("JinxCommonPopup_PopupTips_TotalUnlock")}" +
                    $"\n{gameDataService.GetLanguage("GET_IT")} " + $"[7E7E7EFF] - [-]{quality}[FFFFFFFF] {unit}{cost}";
                }
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(popupMsg);
            }
        }
        // Deducts the cost when coins suffice and completes with way "coin"; otherwise it offers
        // the shortfall and reruns OnClickGetItButton from the top.
        void ClickGetItCoin()
        {
            int needres = int.Parse(cost);
            int needcost = needres;
            int owns = HuoBiDataService.GetCoinCount();
            if (owns >= needcost)
            {
                HuoBiDataService.JiaJinB(FaLaoHuHang.JiaFaLao(-needcost), "ZuoLuoPageUIViewModel", "OnClickGetItButton", true, true);
                FlurryStatisticsGame.Coin_Use_Way_BuyWeapon(needcost);
                GetWayType = "coin";
                GetItSuccess();
            }
            else
            {
                myManager.ShowCoinSale(needcost - owns,()=>
                {
                    OnClickGetItButton(data,tips);
                });
            }
        }
        // Same as the coin path in diamonds, with way "diamond" and the diamond sale for the
        // shortfall.
        void ClickGetItDiamond()
        {
            int needres = int.Parse(cost);
            int needcost = needres;
            int owns = HuoBiDataService.GetDiamondCount();
            if (owns >= needcost)
            {
                HuoBiDataService.JiaZuanB1Zheng(FaLaoHuHang.JiaFaLao(-needcost), "ZuoLuoPageUIViewModel", "OnClickGetItButton", true, true, true);
                GetWayType = "diamond";
                GetItSuccess();
            }
            else
            {
                myManager.ShowDiamondSale(needcost - owns,()=>
                {
                    OnClickGetItButton(data,tips);
                });
            }
        }

        // Clears the stored ad count, logs and shows the item reward. Ownership is granted only in
        // the reward's close callback through GetItSuccess, while NeedShowPingji is set at once.
        void CompleteDataUnlock()
        {
            gameStatisticsService.DeletWatchADItemTimes(data.UniqueIdInt.ToString());
            GetWayType = "watch_ad";
            FlurryStatisticsGame.WatchAD_GetWeapon(true);
            FlurryStatisticsGame.WatchAD_GetWeaponDetail(data.UniqueIdInt);
            JinxReward reward = new JinxReward { rewardType = data.UniqueId, rewardCount = 1 };
            chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW(reward, () =>
            {
                GetItSuccess();
            }, GetRewardWay.Normal);
            myManager.NeedShowPingji = true;
        }
        // Finishes the buy guide: it clears the guide flags, bans guide 10201 and queues the
        // close-button guide. It restores drag and the ShouNa button and hides the overlays, then
        // grants the item without charge.
        void GetItGuide()
        {
            QiXunADManager.SetisOpenChest(false);
            myManager.ShowGobjFooter(true);
            isGuideBuyWeapon = false;
            isNeedShowGuideClose = true;
            gameStatisticsService.SetisNeedShowBuyWeapon(false);
            gameStatisticsService.SetCompleteGuideNeedTapToPlay(true);
            newbieGuideService.BanGuideOccurrence(10201, true);
            FlurryStatisticsGame.Guide_BuyWeapChoseWeapon(data.UniqueIdInt);
            FlurryStatisticsGame.Guide_CompleteBuyWeapon(3);
            JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().SetISNeedClickChooseGame(true);
            GetWayType = "guide";
            zuoLuoDetailPage.OnFinishBuyWeaponGuide();
            CurChooseList.EnabledDrag(true);
            mUIView.ShowShouNaBtn(true);
            ShowGuideBuyWeaponTips(false);
            ShowGuideBuyWeaponPanel(false);
            GetItSuccess();
        }
        // Calls SetWpYou with JiaFaLao of the id plus the same suffix that GouMaiCG's ownership
        // check compares, and passes SetWpYou's result on as checkBrokenLevel.
        void GetItSuccess()
        {
            bool broken = dataService.SetWpYou(data.UniqueIdInt, FaLaoHuHang.JiaFaLao(data.UniqueId + "_8888"), true);
            GouMaiCG(data, GetWayType, broken);
        }
    }

    void ShowIntorWindow()
    {
        MiaoShuWindow.DoShow();
    }
    /// <summary>
    /// Hides the item model, titles the trial view and asks the role model manager for a trial
    /// model of OnChoosedZuoLuo; placement and animation wait for the load callback.
    /// </summary>
    void ShowTryModel(ZuoLuoData data)
    {
        mUIView.GetModelPoint().SetActiveEx(false);
        mUIView.SetShiChuanTital(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(data.PartName));
        myManager.roleModelManager.SetRoleModelToWeaponPageShiChuan(OnChoosedZuoLuo, (GameObject jinxModel, BraControllerButton braController) =>
        {
            SetRoleModelToShiChuan(jinxModel, braController);
            myManager.roleModelManager.PlayWeaponTryAnimation(OnChoosedZuoLuo);
        });
    }

    /// <summary>
    /// Restarts the trial animation from a reset rotation.
    /// </summary>
    void ReplayShiChuanAnima()
    {
        myManager.roleModelManager.ResetRoleRotation();
        myManager.roleModelManager.HideWeaponTryAnima();
        myManager.roleModelManager.PlayWeaponTryAnimation(OnChoosedZuoLuo);
    }

    /// <summary>
    /// Starts the score-multiplier increase and persists the new total from GetAllFSJC.
    /// </summary>
    void UpScoreMultiplierNotAnima(float _upScoreMultiplier)
    {
        StartUpScoreMultiplierNotAnima(_upScoreMultiplier);
        gameStatisticsService.SaveLastEntryWeaponWeaponMultiplier(dataService.GetAllFSJC());
    }

    /// <summary>
    /// Acts only when the item now passes the ownership check, so a failed grant leaves the page
    /// unchanged. It raises the multiplier, clears the new flag and auto-equips when the item's
    /// UIGuiChe beats the equipped item's. It may also enable the rating prompt, log the get way,
    /// record a guide item, and refresh the detail page and lists.
    /// </summary>
    void GouMaiCG(ZuoLuoData data, string GetWayType, bool checkBrokenLevel)//道具工坊（购买）    //如果洗练了再刷新一遍
    {
        if (FaLaoHuHang.JieFaLaoZi(data.IsOwn).Equals(data.UniqueId + "_8888"))//兵器买下来 保存数据判断
        {
            UpScoreMultiplierNotAnima(data.UIFenShuJiaCheng);
            audioService.PlayYinXiao("SFX_IngameTool_Disappear", 1f);
            audioService.PlayYinXiao("SFX_Appearance_Get", 1f);
            UiParticleActiveManager.SharedUiParticleActiveManager().GreateGetWuqi(mUIView.GetOpenTweenTarget(), data.UIFenShuJiaCheng);
            mUIView.SetTweenModelScale();

            dataService.SetZuoLuoIsNew(data.UniqueIdInt, false, true);
            myManager.RefreshRedPoint();
            //装备武器
            if ( data.UIGuiChe > dataService.GetDefaultZuoLuo().UIGuiChe)//获取比较的对象为实际装备的武器
            {
                // Strictly greater is required. Example: equipped 10 and new 12 equips; a tie at
                // 10 keeps the current item.
                RealEquipedWeapon(data);//直接装备
            }

            //获得金色以上武器提示评分
            if ((int)data.PinJie >= (int)ItemPinJie.SS && !JinxPushNotificationService.SharedJinxPushNotificationService.GetGradeIsPushed())
            {
                // Only for grade SS or above, and only until the grade prompt has been pushed
                // once.
                JinxPushNotificationService.SharedJinxPushNotificationService.CanShowGrade = true;
                JinxPushNotificationService.SharedJinxPushNotificationService.CheckCanSendGradePopups("GetWeapon" + data.PinJie, true);
            }

            // An empty way, such as an empty popup message, skips the log.
            if (!String.IsNullOrEmpty(GetWayType))
            {
                FlurryStatisticsGame.Get_Weapon_Success_Detail(data.UniqueIdInt, GetWayType);
            }

            //新手引导期间购买的第一个绿色武器id单独保存，引导结束获得该武器时弹出引导界面
            if (!newbieGuideService.IsGuideOccured(10202) && data.MeiLiConfig.MeiLiUpXH == dataService.GetMeiLiInfo(FaLaoHuHang.JiaFaLao(2)).MeiLiUpXH)
            {
                // Saved only before guide 10202 has occurred and when the item's upgrade cost
                // equals that of the level info for JiaFaLao(2); ShowUpgradeWeaponGuide reads this
                // id back.
                gameStatisticsService.SaveFirstGreenWeapon(data.UniqueIdInt);
            }

            //刷新数据
            zuoLuoDetailPage.RefreshCurPartStatus(false);
            RefreshChooseItem(OnChoosedZuoLuo.UniqueIdInt);
            OpenList?.RefreshHaveBuyTagItem();//每一个item检测自身item所属的数据，因为数据公开的原因，并不会冲突
            if (!isPad)
            {
                CloseList?.RefreshHaveBuyTagItem();
            }

            // true from the unlock popups and from whatever SetWpYou returned in GetItSuccess;
            // false from the follow-us grant.
            if (checkBrokenLevel)//防止购买了更强的降级武器
            {
                OpenList?.RefreshBrokenItem();
                if (!isPad)
                {
                    CloseList?.RefreshBrokenItem();
                }
            }
        }
    }

    /// <summary>
    /// List item callback: the item shows as chosen when it equals OnChoosedZuoLuo.
    /// </summary>
    void CheckItemOnChoose(ZuoLuoItemUIViewModel zuoLuoItem)
    {
        zuoLuoItem.SetPartOnChoose(IsOnChoose(zuoLuoItem.CurPart));
    }

    /// <summary>
    /// Compares the item id with the value JieFaLaoZheng returns for the stored default id.
    /// </summary>
    void CheckItemOnEquiped(ZuoLuoItemUIViewModel zuoLuoItem)
    {
        zuoLuoItem.SetPartOnEquiped(FaLaoHuHang.JieFaLaoZheng(dataService.GetDefaultZuoLuoId()) == zuoLuoItem.CurPart.UniqueIdInt);
    }

    /// <summary>
    /// The buy tag shows only for unowned items above the best owned grade that have coin or
    /// diamond unlocks the player can afford. Even then, the item's level must be one above the
    /// best owned level, or the buy guide must be running and the item must start at level 2;
    /// &amp;&amp; binds before ||. Example: best owned level 3, item level 4 and enough coins gives
    /// true.
    /// </summary>
    bool CheckNeedShowBuyTag(ZuoLuoData zuoLuoData)
    {
        bool needShow = false;
        if (zuoLuoData != null && !zuoLuoData.IsOwnForSort && (int)zuoLuoData.PinJie > (int)dataService.CurOwnZuoLuoMaxPinJie)
        {
            int ownMaxMeiLi = dataService.GetOwnMaxLevelZuoLuo().UIMeiLi;
            int meili = zuoLuoData.UIMeiLi;
            int chuShiMeiLi = FaLaoHuHang.JieFaLaoZheng(zuoLuoData.ChuShiMeiLi);
            switch (zuoLuoData.UnlockConfig.UnlockType)
            {
                case ItemUnlockType.Coin:
                    if (HuoBiDataService.GetCoinCount() >= int.Parse(zuoLuoData.UnlockConfig.UIUnlockCost))
                    {
                        needShow = ownMaxMeiLi == meili - 1 || isGuideBuyWeapon && chuShiMeiLi == 2;
                    }
                    break;
                case ItemUnlockType.Diamond:
                    if (HuoBiDataService.GetDiamondCount() >= int.Parse(zuoLuoData.UnlockConfig.UIUnlockCost))
                    {
                        needShow = ownMaxMeiLi == meili - 1 || isGuideBuyWeapon && chuShiMeiLi == 2;
                    }
                    break;
            }
        }
        return needShow;
    }

    /// <summary>
    /// The upgrade tag needs an owned item at or below the best owned grade and an affordable coin
    /// or diamond upgrade. Both the item's level and the best owned level must be under the item's
    /// top; other cost types never show it. Example: item at 5 of top 6 with best owned 6 gives
    /// false.
    /// </summary>
    bool CheckNeedShowUpgradeTag(ZuoLuoData zuoLuoData)
    {
        bool needShow = false;
        if (zuoLuoData != null && zuoLuoData.IsOwnForSort && (int)zuoLuoData.PinJie <= (int)dataService.CurOwnZuoLuoMaxPinJie)
        {
            bool enough = false;
            switch (zuoLuoData.MeiLiConfig.MeiLiUpXHType)
            {
                case ItemUnlockType.Coin:
                    enough = HuoBiDataService.GetCoinCount() >= zuoLuoData.MeiLiConfig.UIMeiLiUpXH;
                    break;
                case ItemUnlockType.Diamond:
                    enough = HuoBiDataService.GetDiamondCount() >= zuoLuoData.MeiLiConfig.UIMeiLiUpXH;
                    break;
            }
            if (enough)
            {
                int ownMaxMeiLi = dataService.GetOwnMaxLevelZuoLuo().UIMeiLi;
                int meili = zuoLuoData.UIMeiLi;
                int topMeiLi = zuoLuoData.UITopMeiLi;
                needShow = meili < topMeiLi && ownMaxMeiLi < topMeiLi;
            }
        }
        return needShow;
    }

    /// <summary>
    /// Needs OnChoosedZuoLuo set first, because its old id goes to the lists before the field is
    /// replaced. With ReloadModel, the old model returns to the pool and the new one loads
    /// asynchronously.
    /// </summary>
    public void OnChooseZuoLuo(ZuoLuoData zuoluo, bool ReloadModel)
    {
        SetItemToChoose(OnChoosedZuoLuo.UniqueIdInt, zuoluo.UniqueIdInt);
        OnChoosedZuoLuo = zuoluo;
        if (ReloadModel)
        {
            RecycleZuoLuoModel();
            LoadZuoLuoModel();
        }
    }

    /// <summary>
    /// ZuoLuoData.Equals decides; with no choice yet, nothing counts as chosen.
    /// </summary>
    bool IsOnChoose(ZuoLuoData zuoluo)
    {
        if (OnChoosedZuoLuo == null)
        {
            return false;
        }
        return OnChoosedZuoLuo.Equals(zuoluo);
    }

    /// <summary>
    /// async void, so the model appears only after the load completes; a null result falls back to
    /// the path built from MoRenZuoLuoId. The loaded layer is saved before the whole model moves to
    /// layer 22 and is placed under the model point.
    /// </summary>
    public async void LoadZuoLuoModel()
    {
        mZuoLuoModel = await BrireRel.MonoSingleton<ZuoLuoObjectPool>.ShareSingleTon.LoadWeapon(OnChoosedZuoLuo.PartPrefabPath, false, false);
        if (mZuoLuoModel == null)
        {
            mZuoLuoModel = await BrireRel.MonoSingleton<ZuoLuoObjectPool>.ShareSingleTon.LoadWeapon("Weapon/W" + ZuoLuoManager.MoRenZuoLuoId, false, false);
        }
        mZuoLuoModelModelBeforeLayer = mZuoLuoModel.layer;
        NGUITools.SetLayer(mZuoLuoModel, 22);
        SetZuoLuoModelToZuoLuoPage(mZuoLuoModel, OnChoosedZuoLuo.Locate);
    }

    /// <summary>
    /// Returns the current model to its pool; mZuoLuoModel keeps the reference until the next load
    /// replaces it.
    /// </summary>
    public void RecycleZuoLuoModel()
    {
        if (mZuoLuoModel != null)
        {
            BrireRel.MonoSingleton<ZuoLuoObjectPool>.ShareSingleTon.RemoveWeapon(mZuoLuoModel);
        }
    }

    public void ShowZuoLuoModel(bool show)
    {
        mZuoLuoModel.SetActiveEx(show);
    }

    /// <summary>
    /// Reads the old equipped id before SetDefaultZuoLuo overwrites it, so the lists can move the
    /// equipped mark.
    /// </summary>
    void OnEquipeZuoLuo(ZuoLuoData zuoluo)
    {
        int before = FaLaoHuHang.JieFaLaoZheng(dataService.GetDefaultZuoLuoId());
        SetItemToEquiped(before, zuoluo.UniqueIdInt);
        dataService.SetDefaultZuoLuo(zuoluo);
    }

    void ClickDaoGuangBtn()
    {
        myManager.ShowDaoGuangWindow(null);
    }

    /// <summary>
    /// Points at OpenList or CloseList; ChangeOpenList swaps it, and the guides scroll and lock it.
    /// </summary>
    ZuoLuoList CurChooseList;
    [SerializeField]
    ZBMiaoSuWindow MiaoShuWindow;
    [SerializeField]
    Transform zuoLuoDetailPageParent;
    [SerializeField]
    ZuoLuoList CloseList;
    [SerializeField]
    ZuoLuoList OpenList;

    /// <summary>
    /// Created once in OnAfterShowView.
    /// </summary>
    ZuoLuoDetailUIViewModel zuoLuoDetailPage;

    /// <summary>
    /// Set by the follow-us callback and consumed by PauseFun on resume.
    /// </summary>
    bool IsShowTapTap;
    SunnyChannel FollowUsChannel;
    /// <summary>
    /// The item whose model and details are shown; seeded by InitZuoLuoPage.
    /// </summary>
    ZuoLuoData OnChoosedZuoLuo;
    /// <summary>
    /// Current pooled model; replaced by LoadZuoLuoModel and returned by RecycleZuoLuoModel.
    /// </summary>
    GameObject mZuoLuoModel;

    #region 新手引导
    /// <summary>
    /// 引导购买武器
    /// </summary>
    bool isGuideBuyWeapon = false;
    /// <summary>
    /// 引导升级武器
    /// </summary>
    bool isGuideSJWeapon = false;
    /// <summary>
    /// Set when a guide finishes; OnHideDetailPage shows the close-button guide once and clears the
    /// flag.
    /// </summary>
    bool isNeedShowGuideClose = false;
    /// <summary>
    /// Starts the buy guide: isGuideBuyWeapon blocks list toggling and filters clicks, and the
    /// ShouNa button and click effect are hidden. It sets guide index 13, disables drag, then
    /// scrolls to the first grade-B row. Example: that item at index 21 is row 5, which becomes 3
    /// when the open list shows.
    /// </summary>
    public void ShowBuyWeaponGuide()
    {
        isGuideBuyWeapon = true;
        QiXunADManager.SetisOpenChest(true);
        mUIView.ShowShouNaBtn(false);
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_UI_HIDE_CLICK_EFFECT);
        newbieGuideService.SetGuideIndex(13);
        newbieGuideService.InputEvent("DoNotPremisson", InputType.SLICE);
        int row = GetNeedBuyWeaponOrUpgradeRowIndex(ItemPinJie.B);

        CurChooseList.EnabledDrag(false);
        CurChooseList.ResetPanel(isOpenList ? row - 2 : row);

        FlurryStatisticsGame.Guide_CompleteBuyWeapon(1);
    }

    public void ShowGuideBuyWeaponPanel(bool show)
    {
        mUIView.ShowGuideBuyWeaponPanel(show);
    }
    public void ShowGuideBuyWeaponTips(bool show)
    {
        mUIView.ShowGuideBuyWeaponTips(show, isOpenList);
    }
    /// <summary>
    /// Picks the saved first item if it is owned at level 2, else the first owned level-2 entry in
    /// AllDatas. With none, it ends the guide, bans guide 10202 and scrolls to the equipped item.
    /// Otherwise colliders are disabled and, once scrolling ends, the item is clicked
    /// automatically.
    /// </summary>
    public void ShowUpgradeWeaponGuide()
    {
        isGuideSJWeapon = true;
        QiXunADManager.SetisOpenChest(true);
        int id = gameStatisticsService.GetFirstGreenWeaponID();
        ZuoLuoData zuoluo = null;
        if (id > 0)
        {
            zuoluo = dataService.GetZuoLuoData(id);
        }
        //拿到的不是需要升级的绿色武器时
        if (zuoluo == null || !zuoluo.IsOwnForSort || zuoluo.UIMeiLi != 2)
        {
            for (int i = 0; i < AllDatas.Count; i++)
            {
                //选择第一个武器可以升级的武器进行武器引导
                zuoluo = AllDatas[i];
                if (zuoluo.UIMeiLi == 2 && zuoluo.IsOwnForSort)
                {
                    break;
                }
                //已经拥有所有武器
                if (i == AllDatas.Count - 1)
                {
                    // Reached only when the last entry also failed the check above, so no
                    // candidate remains.
                    zuoluo = null;
                }
            }
        }

        if (zuoluo == null)
        {
            isGuideSJWeapon = false;
            newbieGuideService.BanGuideOccurrence(10202, true);
            int index = GetWeaponRowIndexById(dataService.GetDefaultZuoLuo().UniqueIdInt);
            CurChooseList.ResetPanel(index);
            return;
        }

        int needrow = GetWeaponRowIndexById(zuoluo.UniqueIdInt);
        CurChooseList.EnabledBoxCollider(false);
        CurChooseList.ResetPanel(needrow, () =>
        {
            CurChooseList.AutoClickItem(zuoluo.UniqueIdInt);
        });

        FlurryStatisticsGame.Guide_CompleteUpgradeWeapon(1);
    }

    /// <summary>
    /// 新手引导期间从武器界面返回主页的需要刷新列表到指定位置
    /// </summary>
    public void SetWeaponListForHomeGuide()
    {
        // Uses the upgrade cost at the best owned item's level. When coins cover it and the max
        // level is not reached, the next level picks the row: 2, 4, 7 and 10 map to grades B, A, S
        // and SS, and others use the first owned item at or above the current level. Otherwise it
        // scrolls to the equipped item. Example: best owned level 6 gives 7, the first grade-S
        // row.
        int row;
        int total = FaLaoHuHang.JieFaLaoZheng(dataService.GetMeiLiInfo(dataService.GetOwnMaxLevelZuoLuo().MeiLi).MeiLiUpXH);
        if (HuoBiDataService.GetCoinCount() >= total && !dataService.IsMaxLevel())
        {
            switch (dataService.GetOwnMaxLevelZuoLuo().UIMeiLi + 1)
            {
                case 2:
                    row = GetNeedBuyWeaponOrUpgradeRowIndex(ItemPinJie.B);
                    break;
                case 4:
                    row = GetNeedBuyWeaponOrUpgradeRowIndex(ItemPinJie.A);
                    break;
                case 7:
                    row = GetNeedBuyWeaponOrUpgradeRowIndex(ItemPinJie.S);
                    break;
                case 10:
                    row = GetNeedBuyWeaponOrUpgradeRowIndex(ItemPinJie.SS);
                    break;
                default:
                    row = GetNeedUpgreatWeaponRowIndex();
                    break;
            }
        }
        else
        {
            row = GetWeaponRowIndexById(FaLaoHuHang.JieFaLaoZheng(dataService.GetDefaultZuoLuoId()));
        }
        CurChooseList.ResetPanel(row);
    }
    /// <summary>
    /// 得到武器是第几行
    /// </summary>
    /// <returns></returns>
    int GetWeaponRowIndexById(int zuoLuoId)
    {
        // The row is the index divided by four; an empty list or an unknown id gives row 0.
        // Example: index 9 is row 2.
        if (AllDatas == null || AllDatas.Count <= 0)
        {
            return 0;
        }
        for (int i = 0; i < AllDatas.Count; i++)
        {
            if (AllDatas[i].UniqueIdInt == zuoLuoId)
            {
                return i / 4;
            }
        }
        return 0;
    }

    /// <summary>
    /// 引导期间需要升级的武器行数
    /// </summary>
    /// <returns></returns>
    int GetNeedUpgreatWeaponRowIndex()
    {
        // Row of the first owned item at or above the best owned level; 0 when there is none.
        if (AllDatas == null || AllDatas.Count <= 0)
        {
            return 0;
        }
        int meili = dataService.GetOwnMaxLevelZuoLuo().UIMeiLi;
        for (int i = 0; i < AllDatas.Count; i++)
        {
            ZuoLuoData data = AllDatas[i];
            if (data.IsOwnForSort && data.UIMeiLi >= meili)
            {
                return i / 4;
            }
        }
        return 0;
    }
    /// <summary>
    /// 引导期间需要购买的武器行数
    /// </summary>
    /// <returns></returns>
    int GetNeedBuyWeaponOrUpgradeRowIndex(ItemPinJie pinJie)
    {
        // Row of the first item of the given grade; 0 when there is none.
        if (AllDatas == null || AllDatas.Count <= 0)
        {
            return 0;
        }
        for (int i = 0; i < AllDatas.Count; i++)
        {
            if (AllDatas[i].PinJie == pinJie)
            {
                return i / 4;
            }
        }
        return 0;
    }
    #endregion


    /// <summary>
    /// Id of the item shown in the detail page, -1 when none; used to ignore duplicate clicks.
    /// </summary>
    int curDetailViewDataId = -1;

    #region TTOutAppUI回调处理
    /// <summary>
    /// Both this Unity callback and the GameisPause event lead to PauseFun; the flag reset there
    /// keeps the grant to a single reward.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        PauseFun(pause);
    }
    /// <summary>
    /// On resume after a follow-us action, TapTap and TapTap_Global map to item 334. If it is still
    /// unowned, the flags reset and a reward shows whose close callback runs GouMaiCG with way
    /// "FollowUs". Other channels, or an owned item, leave IsShowTapTap set.
    /// </summary>
    void PauseFun(bool pause)
    {
        if (!pause && IsShowTapTap)
        {
            ZuoLuoData genGuan = null;
            switch (FollowUsChannel)
            {
                case SunnyChannel.TapTap:
                case SunnyChannel.TapTap_Global:
                    genGuan = dataService.GetZuoLuoData(334);
                    break;
            }
            if (genGuan != null && !FaLaoHuHang.JieFaLaoZi(genGuan.IsOwn).Equals(genGuan.UniqueId + "_8888"))
            {
                IsShowTapTap = false;
                FollowUsChannel = SunnyChannel.UnityEditor;

                JinxReward reward = new JinxReward { rewardType = genGuan.UniqueId, rewardCount = 1 };
                chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW(reward, () =>
                 {
                     GouMaiCG(genGuan, "FollowUs", false);
                 }, GetRewardWay.Normal);
            }
        }
    }

    #endregion

    /// <summary>
    /// Clears every new flag through the service and updates each returned id in both lists,
    /// whether or not on pad, then refreshes red points and shows a notice.
    /// </summary>
    void ClearRedPoint()
    {
        List<int> newlist = dataService.ClearAllNew();
        for (int i = 0; i < newlist.Count; i++)
        {
            OpenList?.SetItemToNotNew(newlist[i]);
            CloseList?.SetItemToNotNew(newlist[i]);
        }
        myManager.RefreshRedPoint();
        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("RedPointYiQingChuTips");
    }

    /// <summary>
    /// Logging for the card ad; OnStartPlayAd logs step 0 with no coupon.
    /// </summary>
    void FlurryWatchAd(int step, bool ifAdCoin)
    {
        FlurryStatisticsGame.FlurryWatchAd(step, "突破币", ifAdCoin);
    }
    void OnStartPlayAd()
    {
        FlurryWatchAd(0, false);
    }

    /// <summary>
    /// Logging for the item-unlock ad, tagged with the item id.
    /// </summary>
    void FlurryWatchAd(string id, int step, bool ifAdCoin)
    {
        FlurryStatisticsGame.FlurryWatchAd(step, "看广告解锁武器：" + id, ifAdCoin);
    }
    void OnStartPlayAd(string id)
    {
        FlurryWatchAd(id, 0, false);
    }

}
