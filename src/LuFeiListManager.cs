/*
 * Drives the skin list and the three detail lists for mouth, eyes and eye shadow. RefreshSkinList
 * binds skins to a fixed set of cells, computes their badges, and marks the default skin as chosen
 * and equipped while loading its detail lists. A skin click moves the chosen highlight, equips the
 * skin if it is owned, and reloads the detail lists. Detail clicks are forwarded together with the
 * chosen skin. CheckResetLuFei undoes unsaved choices one level per call, and GetLuFeiSuccess
 * routes a newly obtained item to the matching list by its detail type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LuFeiListManager : MonoBehaviour
{
    [SerializeField]
    private List<LuFeiItemUIViewModel> mSkinItemList;
    [SerializeField]
    private LuFeiDetaiListManager mMouthList;
    [SerializeField]
    private LuFeiDetaiListManager mEyesList;
    [SerializeField]
    private LuFeiDetaiListManager mEyesShadowList;

    LuFeiItemUIViewModel CurChooseItem;
    LuFeiItemUIViewModel CurEquipedItem;

    Action<LuFeiItemUIViewModel> mOnClickItem;
    Action<LuFeiMakeupItemUIViewModel, LuFeiItemUIViewModel> mClickDetaiItem;

    RoleService roleService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService();
        }
    }

    public void RefreshSkinList(string charaId, Action<LuFeiItemUIViewModel> onClickItem,Action<LuFeiMakeupItemUIViewModel,LuFeiItemUIViewModel> clickDetaiItem)
    {
        mOnClickItem=onClickItem;
        mClickDetaiItem=clickDetaiItem;
        // Skins beyond mSkinItemList.Count are not shown, and cells beyond the skin count are
        // hidden.
        List<LuFeiData> skinlist = roleService.GetLuFeiDatas(charaId);
        for (int i = 0; i < mSkinItemList.Count; i++)
        {
            // Both flags reset for every cell, so hidden cells get both badges cleared at the end
            // of the loop.
            bool haveNewDetail = false;
            bool haveNewSkin = false;

            LuFeiItemUIViewModel item = mSkinItemList[i];
            item.ShowView(true);
            if (i < skinlist.Count)
            {
                item.SetData(skinlist[i]);
                item.SetClickItemCallBack(ClickLuFeiItem);
                item.SetOnUse(true);

                // Stops at the first dressing ID still flagged as new.
                for (int j = 0; j < skinlist[i].CheckNewList.Count; j++)
                {
                    if (roleService.Get_DressUpIsNew(skinlist[i].CheckNewList[j]))
                    {
                        haveNewDetail = true;
                        break;
                    }
                }

                if (!skinlist[i].IsOwn)
                {
                    // int.Parse throws if UIUnlockCost is not an integer. For LoginDays, a cost of
                    // 7 with 9 total login days gives haveNewSkin true; for Dark and Light the
                    // cost is passed as the level argument; other unlock types leave the flag
                    // false.
                    int unloclCost = int.Parse(skinlist[i].UnlockConfig.UIUnlockCost);
                    if (skinlist[i].UnlockConfig.UnlockType == ItemUnlockType.LoginDays)
                    {
                        haveNewSkin=JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetLogInTotalDays()>=unloclCost;
                    }
                    else if (skinlist[i].UnlockConfig.UnlockType == ItemUnlockType.Dark)
                    {
                        haveNewSkin=GameLevelModeStatisticsServiceImpl.SharedGameStatisticsService().GetDarkModeLevelisCompelet(unloclCost);
                    }
                    else if (skinlist[i].UnlockConfig.UnlockType == ItemUnlockType.Light)
                    {
                        haveNewSkin=GameLevelModeStatisticsServiceImpl.SharedGameStatisticsService().GetGoldCityModeLevelisCompelet(unloclCost);
                    }
                }

                // Identity comparison with the default skin object; only a matching cell becomes
                // chosen and equipped and loads the detail lists. ClickLuFeiItem and the reset
                // logic rely on this having set both fields.
                if ((object)skinlist[i]==(object)roleService.GetCharacterDefaultLuFei(""))
                {
                    RefreshLuFeiDetailList(skinlist[i]);
                    CurChooseItem = item;
                    CurEquipedItem = item;
                    item.SetPartOnChoose(true);
                    item.SetPartOnEquiped(true);
                }
                else
                {
                    item.SetPartOnChoose(false);
                    item.SetPartOnEquiped(false);
                }
            }
            else
            {
                item.SetOnUse(false);
            }
            item.SetHaveNewDetail(haveNewDetail);
            item.SetCanGet(haveNewSkin);
        }
    }

    void ClickLuFeiItem(LuFeiItemUIViewModel item)
    {
        // The caller is notified before the highlights move.
        mOnClickItem?.Invoke(item);
        CurChooseItem.SetPartOnChoose(false);
        CurChooseItem = item;
        CurChooseItem.SetPartOnChoose(true);
        // Only owned skins become equipped; an unowned skin stays chosen for preview only, yet its
        // detail lists still reload below.
        if (item.CurData.IsOwn)
        {
            CurEquipedItem.SetPartOnEquiped(false);
            CurEquipedItem = item;
            CurEquipedItem.SetPartOnEquiped(true);
        }
        RefreshLuFeiDetailList(item.CurData);
    }

    void RefreshLuFeiDetailList(LuFeiData LuFei)
    {
        mMouthList.RefreshDetailList(LuFei.LuFeiDetailDataList[LuFeiDetailType.Mouth], LuFei.DetailPreference.Mouth2, ClickDetaiItem);
        // With YiTong open, the eye preference follows CONTROL_LEFT: EyeBalls1 when true,
        // otherwise EyeBalls3. With it closed, EyeBalls1 is used.
        if (JinxServiceFactory.SharedJinxServiceFactory().GetYiTongDataManager().IsOpenYiTong())
        {
            mEyesList.RefreshDetailList(LuFei.LuFeiDetailDataList[LuFeiDetailType.EyeBall], YiTongDataManager.CONTROL_LEFT ? LuFei.DetailPreference.EyeBalls1 : LuFei.DetailPreference.EyeBalls3, ClickDetaiItem);
        }
        else
        {
            mEyesList.RefreshDetailList(LuFei.LuFeiDetailDataList[LuFeiDetailType.EyeBall], LuFei.DetailPreference.EyeBalls1, ClickDetaiItem);
        }
        mEyesShadowList.RefreshDetailList(LuFei.LuFeiDetailDataList[LuFeiDetailType.EyeShadow], LuFei.DetailPreference.EyeShadow0, ClickDetaiItem);
    }

    /// <summary>
    /// Re-reads CONTROL_LEFT and refreshes only the eye list for the chosen skin; CurChooseItem
    /// must be set.
    /// </summary>
    public void OnClickControlLeft()
    {
        mEyesList.RefreshDetailList(CurChooseItem.CurData.LuFeiDetailDataList[LuFeiDetailType.EyeBall], YiTongDataManager.CONTROL_LEFT ? CurChooseItem.CurData.DetailPreference.EyeBalls1 : CurChooseItem.CurData.DetailPreference.EyeBalls3, ClickDetaiItem);
    }

    void ClickDetaiItem(LuFeiMakeupItemUIViewModel item)
    {
        mClickDetaiItem?.Invoke(item, CurChooseItem);
    }

    /// <summary>
    /// Recomputes only the new-detail half of each badge; the can-get flag is kept, so the badge is
    /// still their OR.
    /// </summary>
    public void CheckOwnSkinHaveRedPoint()
    {
        for (int i = 0; i < mSkinItemList.Count; i++)
        {
            LuFeiItemUIViewModel item = mSkinItemList[i];
            if (item.CurData!=null)
            {
                bool haveNewDetail=false;
                for (int j = 0; j < item.CurData.CheckNewList.Count; j++)
                {
                    if (roleService.Get_DressUpIsNew(item.CurData.CheckNewList[j]))
                    {
                        haveNewDetail = true;
                        break;
                    }
                }
                item.SetHaveNewDetail(haveNewDetail);
            }
        }
    }
    /// <summary>
    /// Reverts in this order: skin, then mouth, eyes and eye shadow. It returns after the first
    /// revert, so each call undoes one level. A skin revert reloads the detail lists for the
    /// equipped skin, which resets their choices to its stored preferences.
    /// </summary>
    public bool CheckResetLuFei()
    {
        if (!CurChooseItem.Equals(CurEquipedItem))
        {
            LuFeiData lastData = CurEquipedItem.CurData;
            CurChooseItem.SetPartOnChoose(false);
            CurChooseItem=CurEquipedItem;
            CurChooseItem.SetPartOnChoose(true);
            RefreshLuFeiDetailList(lastData);
            return true;
        }
        if (mMouthList.CheckResetDetailItem())
        {
            return true;
        }
        if (mEyesList.CheckResetDetailItem())
        {
            return true;
        }
        if (mEyesShadowList.CheckResetDetailItem())
        {
            return true;
        }
        return false;
    }

    public void GetLuFeiSuccess(ILuFeiItemUIViewModelBase CurGetWayChooseItem)
    {
        // The ownership display is refreshed before routing. Unkown marks a skin, and the other
        // listed types go to their detail list together with the chosen skin; Cheek and EyeBall2
        // do nothing.
        CurGetWayChooseItem.RefreshItem();
        switch (CurGetWayChooseItem.CurBaseData.DetailType)
        {
            case LuFeiDetailType.Unkown:
                GetLuFeiSuccess(CurGetWayChooseItem as LuFeiItemUIViewModel);
                break;
            case LuFeiDetailType.EyeShadow:
                mEyesShadowList.GetLuFeiSuccess(CurGetWayChooseItem as LuFeiMakeupItemUIViewModel, CurChooseItem);
                break;
            case LuFeiDetailType.EyeBall:
                mEyesList.GetLuFeiSuccess(CurGetWayChooseItem as LuFeiMakeupItemUIViewModel, CurChooseItem);
                break;
            case LuFeiDetailType.Mouth:
                mMouthList.GetLuFeiSuccess(CurGetWayChooseItem as LuFeiMakeupItemUIViewModel, CurChooseItem);
                break;
            case LuFeiDetailType.Cheek:
            case LuFeiDetailType.EyeBall2:
            default:
                break;
        }
    }

    /// <summary>
    /// Records the obtained skin as the default by GoodListID and clears its can-get flag, so its
    /// badge then depends only on new details.
    /// </summary>
    void GetLuFeiSuccess(LuFeiItemUIViewModel CurGetWayChooseItem)
    {
        CurEquipedItem.SetPartOnEquiped(false);
        CurEquipedItem = CurGetWayChooseItem;
        CurEquipedItem.SetPartOnEquiped(true);
        CurEquipedItem.SetCanGet(false);
        roleService.RecordDefLuFei(CurGetWayChooseItem.CurData.GoodListID);
    }

    /// <summary>
    /// Passes the chosen skin and chosen details, which may differ from the equipped ones; each
    /// detail list must already have a chosen item.
    /// </summary>
    public void MakeUpChangeHair(Action<LuFeiData, ILuFeiDetailData, ILuFeiDetailData, ILuFeiDetailData> callback)
    {
        callback?.Invoke(CurChooseItem.CurData,mEyesList.CurChooseItem.CurData,mMouthList.CurChooseItem.CurData,mEyesShadowList.CurChooseItem.CurData);
    }
}
