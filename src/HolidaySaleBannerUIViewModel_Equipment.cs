/*
 * Drives a holiday sale banner that previews a set of parts and/or a weapon, both chosen by the
 * serialized roleInfo. ShowSaleBanner loads them, optionally falls back to the default weapon,
 * starts the role model, and decides the grade, score bonus and which buttons appear. With a role
 * model, the view is shown only after OnCompleteInitRole has applied set, weapon and skin. The
 * click handlers toggle special bones or SiWa on the loaded set, or open the weapon try window.
 */
using System;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

/// <summary>
/// Empty generic base that limits T to HolidaySaleBannerUIViewBase types for equipment banners.
/// </summary>
public abstract class AbsHolidaySaleBannerUIViewModel_Equipment<T> : HolidaySaleBannerUIViewModelBase<T> where T : HolidaySaleBannerUIViewBase
{
    protected AbsHolidaySaleBannerUIViewModel_Equipment()
    {
    }
}

[RequireComponent(typeof(HolidaySaleBannerUIView_Equipment))]
public class HolidaySaleBannerUIViewModel_Equipment :
    AbsHolidaySaleBannerUIViewModel_Equipment<HolidaySaleBannerUIView_Equipment>
{
    [SerializeField] protected RoleModelControllerBase roleModel;
    [SerializeField] protected KvWindow kvWindow;
    [SerializeField] private HolidaySaleBannerWeaponAtk weaponAtk;
    [SerializeField] private HolidaySaleBannerOwnPartList OwnPartList;

    [SerializeField] private RoleInfoData roleInfo;

    /// <summary>
    /// When true, the owned-part list is hidden without being refreshed.
    /// </summary>
    [SerializeField] private bool ownPartChangeDianJuan;

    /// <summary>
    /// When roleInfo gives no weapon, use the default ZuoLuo instead of none.
    /// </summary>
    [SerializeField] private bool ShowSelfWeaponIfNotWeapon;

    private ZuoLuoData mWeapon;
    private ShanZhiData mShanZhi;

    /// <summary>
    /// Starts true, so the first ClickShowSpecailBone passes false.
    /// </summary>
    private bool NeedShowShanZhiSpecialBoneGobj = true;

    public override void ShowSaleBanner(JinxMarketHolidaySaleData data, Action onShowSaleWindow,
        Action closeChestUICallBack, Action<bool> closeWindowCallBack)
    {
        base.ShowSaleBanner(data, onShowSaleWindow, closeChestUICallBack, closeWindowCallBack);

        mShanZhi = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetShanZhiData(roleInfo.shanZhiId);
        mWeapon = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(roleInfo.weaponId);
        if (mWeapon == null && ShowSelfWeaponIfNotWeapon)
        {
            mWeapon = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetDefaultZuoLuo();
        }

        SetRoleModel();

        // Without a set, the weapon alone supplies grade and score bonus, so mWeapon must be
        // non-null in this case.
        if (mShanZhi == null)
        {
            mUIView.SetLabPinJie(mWeapon.PinJie);
            mUIView.SetFenShuJiaCheng(mWeapon.UITopFenShuJiaCheng);
            mUIView.ShowBlackATips(false);
        }
        else
        {
            // The grade is the Max of the first part's grade and the weapon's, with C used when
            // there is no weapon.
            mUIView.SetLabPinJie(mShanZhi.PartDataList[0].PinJie.Max(mWeapon?.PinJie ?? ItemPinJie.C));
            mUIView.SetFenShuJiaCheng(mShanZhi.UIFenShuJiaCheng);
            int ownCount = 0;
            foreach (var part in mShanZhi.PartDataList)
            {
                if (part.IsOwnForSort)
                {
                    ownCount++;
                }
            }
            // The tip appears when at least two parts of the set are already owned.
            mUIView.ShowBlackATips(ownCount >= 2);

            bool showTakeOff = false;
            foreach (var part in mShanZhi.PartDataList)
            {
                if (part.CanControllSpecialBone)
                {
                    showTakeOff = true;
                    break;
                }
            }
            // The take-off and SiWa buttons are only turned on here, where mShanZhi is non-null,
            // which ClickShowSpecailBone and ClickSiWaBtn rely on.
            mUIView.ShowTakeOffBtn(showTakeOff);


            bool showSiWa = false;
            foreach (var part in mShanZhi.PartDataList)
            {
                if (part.isSiWa)
                {
                    showSiWa = true;
                    break;
                }
            }
            mUIView.ShowSiWaBtn(showSiWa);
        }

        mUIView.ShowDaoGuangBtn(mWeapon != null);

        if (kvWindow != null)
        {
            kvWindow.ShowGobjWindow(false);
            kvWindow.transform.localPosition -= posOffset;
        }

        if (weaponAtk != null)
        {
            weaponAtk.SetLabAtk(mWeapon);
        }

        if (OwnPartList)
        {
            // The || short-circuits: with ownPartChangeDianJuan set, RefreshOwnPartList is never
            // called; otherwise the list hides when the refresh returns true.
            if (ownPartChangeDianJuan || OwnPartList.RefreshOwnPartList(data.NormalReward))
            {
                OwnPartList.SetActiveEx(false);
            }
        }
    }

    /// <summary>
    /// Without a role model the view shows at once; with one, showing waits for the model's init
    /// callback.
    /// </summary>
    private void SetRoleModel()
    {
        if (roleModel != null)
        {
            roleModel.InitRoleModelController(OnCompleteInitRole);
        }
        else
        {
            ShowView(true);
        }
    }

    /// <summary>
    /// async void, run after model init: awaits the set before the weapon, then applies the skin
    /// and shows the view. Only after that does it change the pose, which needs the set's parts.
    /// </summary>
    private async void OnCompleteInitRole()
    {
        int chanaracterId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxPlayerService().GetDefaultCharacterID();
        if (mShanZhi != null)
        {
            await roleModel.SetRoleShanZhi(mShanZhi.PartDataList, chanaracterId);
        }
        await roleModel.SetRoleWeapon(mWeapon, chanaracterId);
        roleModel.SetRoleSkin(roleInfo.skinId,
            roleInfo.yanId,
            roleInfo.zuiId,
            roleInfo.yanYingId,
            roleInfo.yan2Id);
        ShowView(true);
        if (mShanZhi != null)
        {
            roleModel.ChangeZiTai(roleInfo.ziTaiId, mShanZhi.PartDataList);
        }
    }

    private void ShowKvWin()
    {
        if (kvWindow)
        {
            kvWindow.ShowWindow(SetAndroidBackBtn);
        }
    }


    private void ClickRetryWeaponTryAnima()
    {
        if (mWeapon != null)
        {
            mUIView.DoHide();

            // With no set, the parts come from GetDefaultEquipmentParts(0); otherwise the set's
            // parts are keyed by PartType.
            Dictionary<ZBPartType, IPartData> tempParts;
            if (mShanZhi == null)
                tempParts = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService()
                    .GetDefaultEquipmentParts(0);
            else
                tempParts = mShanZhi.PartDataList.ToDictionaryEx(x => x.PartType, x => x);

            JinxCommonPopup.jinxCommonPopupInstance.ShowLiBaoBannerTryWeaponWindow(tempParts,
                mWeapon,
                JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(mWeapon.PartName),
                () =>
                {
                    mUIView.DoShow();
                    SetAndroidBackBtn();
                });
        }
    }

    public void ClickShowSpecailBone()
    {
        NeedShowShanZhiSpecialBoneGobj = !NeedShowShanZhiSpecialBoneGobj;
        foreach (var part in mShanZhi.PartDataList)
        {
            if (part.CanControllSpecialBone)
            {
                roleModel.SetNeedShowShanZhiSpecialBoneGobj(part, NeedShowShanZhiSpecialBoneGobj);
            }
        }
    }

    public void ClickSiWaBtn()
    {
        // Each SiWa part is paired with the set's part of type NeeCheckPart; if the set has no
        // such part, the indexer throws KeyNotFoundException. isShow is the inverse of what
        // GetNeedShowSiWa returns with argument 0.
        var tempShanzhiDict = mShanZhi.PartDataList.ToDictionaryEx(x => x.PartType, x => x);
        foreach (var part in tempShanzhiDict.Values)
        {
            if (part.isSiWa)
            {
                bool isShow = !JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetNeedShowSiWa(part, 0);
                roleModel.SetNeedShowShanZhiSiWa(part, tempShanzhiDict[part.NeeCheckPart], isShow);
            }
        }
    }
}
