/*
 * Drives a role page and its makeup detail mode. On init it wires bindable flags to the view. It
 * then moves the role model, bar button and UI between the role page and the makeup page, and
 * handles skin and detail item clicks passed in from listManager. Clicking an unowned item opens
 * unlockUIVM, whose get button calls back into RealClickGetButton. That method tries a get-way
 * jump or popup first, then checks login days, the daily ad limit, or coin or diamond balance by
 * unlock type. A granted item shows a chest reward, whose callback hands
 * unlockUIVM.CurGetWayChooseItem to listManager; IsShowingDetail records whether the makeup detail
 * is open.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(LuFeiPageUIView))]
public class LuFeiPageUIViewModel : ZBPageUIViewModelBase<LuFeiPageUIView>
{
    [SerializeField] private LuFeiRoleDetailUIViewModel roleDetailVM;
    [SerializeField] private LuFeiItemJiShuUIViewModel JiShuVM;
    [SerializeField] private LuFeiListManager listManager;
    [SerializeField] private LuFeiUnlockUIViewModel unlockUIVM;
    [SerializeField] private YiTongController YiTongController;
    
    /// <summary>
    /// Hair and mask visibility flags start true; once OnInite adds the events, each change to them
    /// updates the view's hair or mask tag.
    /// </summary>
    private BindableProperty<bool> isShowHairMakeUp = new BindableProperty<bool>(true);
    private BindableProperty<bool> isShowMaskMakeUp = new BindableProperty<bool>(true);
    /// <summary>
    /// Set by AutoRefreshData from the default equipment parts; each drives the visibility of its
    /// button in the view.
    /// </summary>
    private BindableProperty<bool> mCanControlSpecailBone = new BindableProperty<bool>();
    private BindableProperty<bool> mCanControlSiWa = new BindableProperty<bool>();
    

    /// <summary>
    /// Looked up from the service factory on every access rather than cached.
    /// </summary>
    private RoleService roleService => JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService();

    
    
    /// <summary>
    /// Order matters: the unlock UI gets RealClickGetButton before it is hidden, and the view
    /// tweens off the makeup point in 0.001 seconds. The events are added before any later Value
    /// set, so those changes reach the view.
    /// </summary>
    protected override void OnInite()
    {
        base.OnInite();
        unlockUIVM.IniteUnlockUI(RealClickGetButton);
        unlockUIVM.HideView();
        mUIView.TweenToMakeUpPoint(false,0.001f,true);
        mUIView.SetMakeupUIInit();
        roleDetailVM.ShowView(true);
        isShowHairMakeUp.AddEvent(mUIView.ShowHideOrShowHairTag);
        isShowMaskMakeUp.AddEvent(mUIView.ShowHideOrShowMaskTag);
        mCanControlSpecailBone.AddEvent(mUIView.ShowSpecialBoneBtn);
        mCanControlSiWa.AddEvent(mUIView.ShowSiWaBtn);
        mUIView.ShowZiPaiBtn(true);
        
        // YiTongController's callback forwards to listManager.OnClickControlLeft.
        YiTongController.Init(OnClickControlLeft);
    }

    /// <summary>
    /// Scans every default equipment part, and a flag turns true if at least one part supports it.
    /// For example, one part with CanControllSpecialBone and none with isSiWa gives true and false,
    /// so only the special-bone button shows.
    /// </summary>
    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        
        bool t_CanControlSpecailBone = false;
        bool t_CanControlSiWa = false;
        foreach (var part in mShanZhiManager.GetDefaultEquipmentParts().Values)
        {
            if (part.CanControllSpecialBone)
            {
                t_CanControlSpecailBone = true;
            }
            if (part.isSiWa)
            {
                t_CanControlSiWa = true;
            }
        }

        // Assigning through the properties fires the view events added in OnInite.
        mCanControlSpecailBone.Value = t_CanControlSpecailBone;
        mCanControlSiWa.Value = t_CanControlSiWa;
    }

    /// <summary>
    /// Closes an open detail with no animation or sound, then calls CloseZiTai in every case.
    /// </summary>
    public void OnReturnToHome()
    {
        if (IsShowingDetail)
        {
            RealCloseMakeUpDetail(false, false);
        }
        myManager.roleModelManager.CloseZiTai();


    }
    
    public void SetRoleInfo(RoleDetailData roleDetailData, JinxCharacterData characterData)
    {
        roleDetailVM.SetRoleDetailData(roleDetailData, characterData);
    }

    public void RefreshHaveRedPoint()
    {
        roleDetailVM.RefreshHaveRedPoint();
    }

    /// <summary>
    /// Shows the owned count returned by JiShuVM against the total that roleService reports for the
    /// character.
    /// </summary>
    void RefreshOwnCount(string characterId)
    {
        var ownCount = JiShuVM.RefreshOwnCount(characterId);
        mUIView.SetOwnCount(ownCount,roleService.GetUILuFeiTotalCount(characterId));
    }

    /// <summary>
    /// Rebuilds the list with this page's skin and detail click callbacks, then updates the
    /// owned/total count.
    /// </summary>
    public void RefreshSkinList(string charaId)
    {
        listManager.RefreshSkinList(charaId, ClickLuFeiItem, ClickDetailItem);
        RefreshOwnCount(charaId);
    }

    private void OnClickControlLeft()
    {
        listManager.OnClickControlLeft();
    }
    #region luFei

    private void CloseMakeUpDetail()
    {
        RealCloseMakeUpDetail(true, true);
    }

    /// <summary>
    /// Undoes ShowMakeUpDetail: moves the model and bar button back to the role page, resets
    /// material Z correction, re-enables the collider, clears the bar controller skin, hides the
    /// unlock UI and tweens back over 0.1 seconds. CloseMakeUpDetail passes true for both flags,
    /// while OnReturnToHome and ClickShowZiTaiWindow close without animation or sound.
    /// </summary>
    void RealCloseMakeUpDetail(bool PlayAnima,bool playAudio)
    {
        //是否重置皮肤
        var needResetLuFei = listManager.CheckResetLuFei();
        var time = 0.1f;
        myManager.roleModelManager.CloseMakeUpIdle();
        // Hands over SetBarButtonToRolePage, which reparents a given BraControllerButton under the
        // role-page parent.
        myManager.roleModelManager.SetBarButtonToRolePage(SetBarButtonToRolePage);
        myManager.roleModelManager.ResetRoleMaterialsZCorrection();
        // needResetLuFei, read from listManager before the model is changed, tells the model
        // manager whether to reset the skin.
        myManager.roleModelManager.OnCloseMakeUp(needResetLuFei);
        myManager.roleModelManager.EnableModelCollider(true);;
        
        myManager.roleModelManager.SetBraControllerSkin("");
        unlockUIVM.HideView();
        mUIView.TweenToMakeUpPoint(false,time,false);
        mUIView.MakeUpUiShow(false,PlayAnima);
        if (playAudio)
            JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().PlaytAudio("KejiTaskIn", 0.6f);
        roleDetailVM.ShowView(true);
        IsShowingDetail = false;
        // Clears the chosen get-way item together with the detail state.
        unlockUIVM.CurGetWayChooseItem = null;
    }

    /// <summary>
    /// Parents the model under the view's model point and resets local position, rotation and scale
    /// to identity so it sits exactly on that point.
    /// </summary>
    public void SetRoleModelToRolePage(GameObject roleModel)
    {
        roleModel.transform.parent = mUIView.GetModelPoint();
        roleModel.transform.localPosition = Vector3.zero;
        roleModel.transform.localEulerAngles = Vector3.zero;
        roleModel.transform.localScale = Vector3.one;
    }
    
    public void SetBarButtonToRolePage(BraControllerButton braController)
    {
        braController.SetParent(mUIView.GetBraButtonParent());
    }
    
    public void SetBarButtonToMakeUpPage(BraControllerButton braController)
    {
        braController.SetParent(mUIView.GetMakeUpBraButtonParent());
    }

    
    /// <summary>
    /// Mirrors RealCloseMakeUpDetail: resets rotation, moves the model and bar button to the makeup
    /// page, turns on material Z correction and disables the model collider. The mask button starts
    /// hidden.
    /// </summary>
    public void ShowMakeUpDetail()
    {
        var time = 0.1f;
        myManager.roleModelManager.ResetRoleRotation();
        myManager.roleModelManager.SetModelToMakeup();
        myManager.roleModelManager.SetBarButtonToMakeUpPage(SetBarButtonToMakeUpPage);
        myManager.roleModelManager.OpenRoleMaterialsZCorrection();
        myManager.roleModelManager.EnableModelCollider(false);
        mUIView.TweenToMakeUpPoint(true,time,false);
        mUIView.MakeUpUiShow(true,true);
        roleDetailVM.HideView();
        mUIView.ShowHideMaskButton(false);
        
        IsShowingDetail = true;
        // Hair is always shown again when the detail opens.
        isShowHairMakeUp.Value = true;
        
        JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().PlaytAudio("SFX_TaskOut", 0.6f);
        
        //展示面部妆容
        var faLianShanZhi = mShanZhiManager.GetDefaultPartByPartType(ZBPartType.FaXing);
        // Only a default FaXing part that can control a special bone shows the mask button; the
        // mask flag then follows whether its special-bone object should show.
        if (faLianShanZhi.CanControllSpecialBone)
        {   
            mUIView.ShowHideMaskButton(true);
            isShowMaskMakeUp.Value = mShanZhiManager.GetNeedShowSpecialBoneGobj(faLianShanZhi);
        }
        
       
        YiTongController.CheckGuide();
    }
    
    

    /// <summary>
    /// Toggles the hair flag and passes listManager the matching role-model action: change hair
    /// when hiding, reset hair when showing.
    /// </summary>
    private void ClickHideOrShowHair()
    {
        if (isShowHairMakeUp.Value)
        {
            isShowHairMakeUp.Value = false;
            listManager.MakeUpChangeHair(myManager.roleModelManager.MakeUpChangeHair);
        }
        else
        {
            isShowHairMakeUp.Value = true;;  
            listManager.MakeUpChangeHair(myManager.roleModelManager.MakeUpResetHair);
        }
    }

    /// <summary>
    /// Opens the shop popup; the button's red dot is cleared once, both in local game data and in
    /// the view.
    /// </summary>
    private void ClickMakeUpShop()
    {
        JinxCommonPopup.jinxCommonPopupInstance.ShowMakeUpShopWindow();
        if (JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().NeedShowMakeUpShopBtnRed())
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().SetShowMakeUpShopBtnRed(false);
            mUIView.ShowMakeUpShopBtnRed(false);
        }
    }
    
    /// <summary>
    /// Flips the FaXing part's special-bone visibility and copies the result to the mask flag; a
    /// part that cannot control a special bone gives false and changes nothing.
    /// </summary>
    private void ClickShowSpecailBone()
    {
        isShowMaskMakeUp.Value = SetNeedShowShanZhiSpecialBoneGobj(mShanZhiManager.GetDefaultPartByPartType(ZBPartType.FaXing));
    }
    #endregion
    
    #region luFi
    /// <summary>
    /// Every skin click first clears and hides the unlock UI. An owned skin is recorded as the
    /// default through RecordDefLuFei, and an unowned one opens the unlock UI. Either way the model
    /// previews the skin and the bar controller gets its GoodListID.
    /// </summary>
    private void ClickLuFeiItem(LuFeiItemUIViewModel item)
    {
        unlockUIVM.CurGetWayChooseItem = null;
        unlockUIVM.HideView();
        if (item.CurData.IsOwn)
        {
            roleService.RecordDefLuFei(item.CurData);
           
        }
        else
        {
            unlockUIVM.ShowUnlockUI(item);
        }

        myManager.roleModelManager.ChangeRoleLuFei(item.CurData);
        myManager.roleModelManager.SetBraControllerSkin(item.CurData.GoodListID);
    }

    /// <summary>
    /// An owned detail saves a preference chosen by detail type, and types other than EyeShadow,
    /// EyeBall and Mouth throw. An unowned detail opens the unlock UI only when its parent skin is
    /// owned. The model previews the detail in every case.
    /// </summary>
    private void ClickDetailItem(LuFeiMakeupItemUIViewModel detailItem, LuFeiItemUIViewModel item)
    {
        if (detailItem.CurData.IsOwn)
        {
            switch (detailItem.CurData.DetailType)
            {
                case LuFeiDetailType.EyeShadow:
                    roleService.SetDetailPreference_EyesShadow(item.CurData,detailItem.CurData as LuFeiDetailData_EyesShadow);
                    break;
                case LuFeiDetailType.EyeBall:
                    // With YiTong off, both eyeballs are set; with it on, only the side picked by
                    // YiTongDataManager.CONTROL_LEFT is set, e.g. CONTROL_LEFT true sets only the
                    // left eye.
                    var isOpenYiTong = JinxServiceFactory.SharedJinxServiceFactory().GetYiTongDataManager().IsOpenYiTong();
                    if (!isOpenYiTong ||YiTongDataManager.CONTROL_LEFT)
                        roleService.SetDetailPreference_LeftEyeBall(item.CurData,detailItem.CurData as LuFeiDetailData_Eyesball);
                    if (!isOpenYiTong ||!YiTongDataManager.CONTROL_LEFT)
                        roleService.SetDetailPreference_RightEyeBall(item.CurData,detailItem.CurData as LuFeiDetailData_Eyesball);
                    break;
                case LuFeiDetailType.Mouth:
                    roleService.SetDetailPreference_Mouth(item.CurData,detailItem.CurData as LuFeiDetailData_Mouth);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // The first use of a new detail clears its new mark and rechecks the list's red
            // points; page and manager red points refresh after it.
            if (roleService.Get_DressUpIsNew(detailItem.CurData.GoodListID))
            {
                roleService.Save_DressUpIsNew(detailItem.CurData.GoodListID, false,true);
                listManager.CheckOwnSkinHaveRedPoint();
            }
            
            myManager.RefreshRedPoint();
            RefreshHaveRedPoint();
            unlockUIVM.HideView(); 
        }

        else if (item.CurData.IsOwn)
        {
            unlockUIVM.CurGetWayChooseItem = null;
            unlockUIVM.HideView();
            unlockUIVM.ShowUnlockUI(detailItem);
        }
        
        myManager.roleModelManager.ChangeRoleLuFeiDetail(detailItem.CurData);
    }
    
    /// <summary>
    /// Runs from unlockUIVM's get button and runs again after a coin or diamond sale. A get-way
    /// jump or a popup handled by myManager ends the call. The two callbacks given to the popup
    /// hide and reshow the unlock and makeup UI. Otherwise the unlock type picks the path.
    /// </summary>
    private void RealClickGetButton(ItemUnlockConfig unlockConfig)
    {
        if (myManager.JumpToGetWayPage(unlockConfig))
            return;
        
        if (myManager.PopupWindow(unlockConfig,null, () =>
            {
                unlockUIVM.HideView();
                mUIView.MakeUpUiShow(false, false);
            },
            (() =>
            {
                unlockUIVM.ShowView(true);
                mUIView.MakeUpUiShow(true, false);
            })))
        {
            return;
        }       
        switch (unlockConfig.UnlockType)
        {
            case ItemUnlockType.LoginDays:
                //判断达到条件没
                int totalDays = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetLogInTotalDays();
                int totalDaysNeed = FaLaoHuHang.JieFaLaoZheng(unlockConfig.UnlockCost);
                // If too few login days have passed, this case does nothing.
                if (totalDays >= totalDaysNeed)
                {
                    // On reward it logs an extra step-0 event when isUseJuan is true, then step 1,
                    // then grants the chosen item; the second callback logs step 0 when the ad
                    // starts.
                    myManager.WatchAdGetItem((isUseJuan) =>
                    {
                        var id = unlockUIVM.CurGetWayChooseItem.CurBaseData.GoodListID;
                        if (isUseJuan)
                        {
                            FlurryWatchAd(id, 0, true);
                        }

                        FlurryWatchAd(id, 1, isUseJuan);
                        RealGetLuFeiItem(id);
                    }, () => { OnStartPlayAd(unlockUIVM.CurGetWayChooseItem.CurBaseData.GoodListID); });
                }

                break;
            case ItemUnlockType.WatchAd:
                // The daily key is GET_WEAPON_WATCHAD_TODAY_KEY plus unlockConfig.Desc. If gmTime
                // says it is not after the stored time, a finished-today popup shows and no ad
                // plays.
                if (!gmTime.IsAfterLastTime(JinxUserInfoServiceImpl.GET_WEAPON_WATCHAD_TODAY_KEY + unlockConfig.Desc))
                {
                    JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("JinxCommonPopup_SimplePopup_TodayFinsh");
                    return;
                }
                myManager.WatchAdGetItem((isUseJuan) =>
                {
                    var id = unlockConfig.Desc;
                    if (isUseJuan)
                    {
                        FlurryWatchAd(id, 0, true);
                    }

                    FlurryWatchAd(id, 1, isUseJuan);
                    // After the ad, the time is stored under the same key and the item's watch
                    // count rises by 1. RealGetLuFeiItem is passed to
                    // unlockUIVM.WatchADGetLuFeiSuccess rather than called directly.
                    gmTime.SetLastDateTime(JinxUserInfoServiceImpl.GET_WEAPON_WATCHAD_TODAY_KEY + unlockConfig.Desc, true);
                    JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().SaveWatchADItemTimes(unlockConfig.Desc, 1);
                    unlockUIVM.WatchADGetLuFeiSuccess(RealGetLuFeiItem);
                }, () => { OnStartPlayAd(unlockConfig.Desc); });

                break;
            case ItemUnlockType.Coin:
                var hadCoin = HuoBiDataService.GetCoinCount();
                var corNeed = FaLaoHuHang.JieFaLaoZheng(unlockConfig.UnlockCost);
                // With enough coins, -corNeed goes through FaLaoHuHang.JiaFaLao to JiaJinB and the
                // item is granted. Otherwise a sale offers the shortfall, e.g. 500 needed with 320
                // held offers 180, and this method retries after it.
                if (hadCoin >= corNeed)
                {
                    HuoBiDataService.JiaJinB(FaLaoHuHang.JiaFaLao(-corNeed), "SkinPurchaseUiController_Mouth", "GetSkinFaceItem", true);
                    RealGetLuFeiItem(unlockUIVM.CurGetWayChooseItem.CurBaseData.GoodListID);
                }
                else
                {
                    myManager.ShowCoinSale(corNeed - hadCoin, () =>
                    {
                        RealClickGetButton(unlockConfig);
                    });
                }
                break;

            case ItemUnlockType.Diamond:
                //判断钻石够不够
                var hadDiamond = HuoBiDataService.GetDiamondCount();
                var diamondNeed = FaLaoHuHang.JieFaLaoZheng(unlockConfig.UnlockCost);
                // Same flow as the Coin case, using the diamond balance and diamond sale.
                if (hadDiamond >= diamondNeed)
                {
                    HuoBiDataService.JiaZuanB1Zheng(FaLaoHuHang.JiaFaLao(-diamondNeed), "SkinPurchaseUiController_Mouth", "GetSkinFaceItem", true);
                    RealGetLuFeiItem(unlockUIVM.CurGetWayChooseItem.CurBaseData.GoodListID);
                }
                else
                {
                    myManager.ShowDiamondSale(diamondNeed - hadDiamond, () =>
                    {
                        RealClickGetButton(unlockConfig);
                    });
                }
                break;
            case ItemUnlockType.HeiDong:
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("JinxCommonPopup_PopupTips_UnknowMisson");
                break;
            // Any other unlock type shows a popup keyed by unlockConfig.Desc.
            default:
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey(unlockConfig.Desc);
                break;
        }
    }

    /// <summary>
    /// Logs a Flurry ad event whose label joins a fixed text with the item id.
    /// </summary>
    void FlurryWatchAd(string id, int step, bool ifAdCoin)
    {
        FlurryStatisticsGame.FlurryWatchAd( step,"看广告解锁皮肤及面部："+id, ifAdCoin);
    }

    void OnStartPlayAd(string id)
    {
        FlurryWatchAd(id, 0, false);
    }

    /// <summary>
    /// Hides the unlock UI, plays two sounds and shows a reward of count 1 for goodListID, passing
    /// GetLuFeiSuccess as the chest callback.
    /// </summary>
    void RealGetLuFeiItem(string goodListID)
    {
        unlockUIVM.HideView();
        audioService.PlayYinXiao("KejiTaskIn",0.6f);
        audioService.PlayYinXiao("SFX_F_GetChest");
        JinxReward reward = new JinxReward()
        {
            rewardType = goodListID,
            rewardCount = 1
        };

        chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEWSetCloseChestCB(reward, GetLuFeiSuccess);
    }

    void GetLuFeiSuccess()
    {
        // Relies on CurGetWayChooseItem still holding the unlocked item when the callback runs.
        listManager.GetLuFeiSuccess(unlockUIVM.CurGetWayChooseItem);
    }

    private void ShowMutipleTipsRoleUP()
    {
        JinxCommonPopup.jinxCommonPopupInstance.ShowMutipleTipsUpgradeRoleLevel();
    }

    /// <summary>
    /// Closes the pose and opens the pose window, whose callback closes makeup idle; an open detail
    /// is then closed without animation or sound.
    /// </summary>
    private void ClickShowZiTaiWindow()
    {
        myManager.roleModelManager.CloseZiTai();

        myManager.ShowZiTaiWindow(() =>
        {
            myManager.roleModelManager.CloseMakeUpIdle();
        });
        
        if (IsShowingDetail)
            RealCloseMakeUpDetail(false,false);
    }
    /// <summary>
    /// Flips special-bone visibility on every default part; only the FaXing result updates the mask
    /// flag.
    /// </summary>
    private void ClickShowSpecailBone2()
    {
        foreach (var part in mShanZhiManager.GetDefaultEquipmentParts().Values)
        {
            var show = SetNeedShowShanZhiSpecialBoneGobj(part);
            if (part.PartType == ZBPartType.FaXing)
            {
                isShowMaskMakeUp.Value = show;
            }
        }
    }

    /// <summary>
    /// Returns false and changes nothing if the part cannot control a special bone. Otherwise it
    /// negates the manager's current show state, applies that to the model and returns it, e.g. a
    /// shown object becomes hidden and false is returned.
    /// </summary>
    private bool SetNeedShowShanZhiSpecialBoneGobj(IPartData part)
    {
        if (!part.CanControllSpecialBone)
            return false;
        var need =  !mShanZhiManager.GetNeedShowSpecialBoneGobj(part);
        myManager.roleModelManager.SetNeedShowShanZhiSpecialBoneGobj(part, need);
        return need;
    }
    
    /// <summary>
    /// For each SiWa part, flips its show state and applies it together with the default part found
    /// under its NeeCheckPart.
    /// </summary>
    private void ClickShowSiWa()
    {
        foreach (var part in mShanZhiManager.GetDefaultEquipmentParts().Values)
        {
            if (part.isSiWa)
            {
                var need =  !mShanZhiManager.GetNeedShowSiWa(part);
                myManager.roleModelManager.SetNeedShowShanZhiSiWa(part, mShanZhiManager.GetDefaultEquipmentParts()[part.NeeCheckPart], need);
            }
        }
    }
    #endregion
}
