/*
 * Shows a preview entry that is either a lone weapon or an outfit with an optional weapon, plus an
 * optional user icon model, and feeds the score bonus and attack label in the companion UI.
 * SetCurModel is the entry point. It clears CurZuoLuoData, builds the lone weapon or the outfit,
 * then swaps the icon, so each entry starts with no weapon data. The weapon data chosen there is
 * kept in CurZuoLuoData and later handed to the try-weapon callback by ClickRetryWeaponTryAnima.
 * The pooled weapon and icon objects are held in mWeaponModel and mIconModel and go back to the
 * shared pool when they are replaced.
 */
using Newtonsoft.Json.Linq;
using BrireRel;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

[RequireComponent(typeof(HeiDongBothYuLanModelUI))]
public sealed class HeiDongBothYuLanModel : HeiDongShanZhiYuLanModelBase<HeiDongBothYuLanConfig, HeiDongBothYuLanModelUI>
{
    [SerializeField]
    private Transform WeaponModelParent;
    [SerializeField]
    private Transform IconParent;
    [SerializeField]
    private UIGrid specialBtnGrid;

    /// <summary>
    /// Weapon instance shown by SetOnlyWeapon; it is returned to the pool before the next one is
    /// fetched.
    /// </summary>
    private GameObject mWeaponModel;
    /// <summary>
    /// Icon instance currently parented under IconParent, or null when the config's icon is "0".
    /// </summary>
    private GameObject mIconModel;

    protected override HeiDongYuLanLinkedList<HeiDongBothYuLanConfig> YuLanConfigs => dataManager.GetHeiDongBothYuLanConfigs();

    protected override HeiDongYuLanLinkedList<HeiDongBothYuLanConfig> UpYuLanConfigs => dataManager.GetHeiDongUpBothYuLanConfigs();

    /// <summary>
    /// True when the config's WeaponId is zero or greater; a negative id means the outfit has no
    /// weapon.
    /// </summary>
    private bool mHaveWeapon;

    /// <summary>
    /// Weapon data for the current entry; it stays null for outfits without a weapon, which makes
    /// SetLabAtk hide the attack panel.
    /// </summary>
    private ZuoLuoData CurZuoLuoData;

    private ZuoLuoManager mZuoLuoManager => JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService();
    protected override async Task SetCurModel(HeiDongBothYuLanConfig config)
    {
        // Cleared first so an outfit without a weapon does not keep the previous entry's weapon
        // data.
        CurZuoLuoData = null;
        if (config.OnlyWeapon)
        {
            await SetOnlyWeapon(config);
        }
        else
        {
            await SetShanZhiModel(config);
        }
        await SetIconModel(config.UserIcon);
    }

    protected override async Task SetShanZhiModel(HeiDongBothYuLanConfig config)
    {
        await base.SetShanZhiModel(config);
        // The score bonus starts from the part in equipment_0, and a weapon's bonus is added
        // below, e.g. 10 plus 5 gives 15.
        CurUIFenShuJiaCheng.Value = mShanZhiManager.GetShanZhiDataByPartId(config.equipment_0).UIFenShuJiaCheng;
        mHaveWeapon = config.WeaponId >= 0;
        if (mHaveWeapon)
        {
            await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(mModel, chanaracterId, 6, config.WeaponId.ToString(), true);
            CurZuoLuoData = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(config.WeaponId);
            PlayAudoi(config.AudioName, config.AudioVo);
            CurUIFenShuJiaCheng.Value += CurZuoLuoData.UITopFenShuJiaCheng;
        }
        // Without a weapon, the rank-page animation controller is used and the first child under
        // TSMGWorldJoint is hidden; with a weapon, both flip.
        switchAnimationPlayerInUI.SetAnimationControllerToRankPage(!mHaveWeapon);
        modelNodeAttm.TSMGWorldJoint.GetChild(0).gameObject.SetActive(mHaveWeapon);
        mUIView.ShowDaoGuangBtn(mHaveWeapon);
        mUIView.SetLabAtk(CurZuoLuoData);
        mUIView.ShowRolePa(true);
        mUIView.ShowWeaponPa(false);
        // Buttons above were shown or hidden, so the grid is asked to lay out again.
        specialBtnGrid.repositionNow = true;
        mBraController.gameObject.SetActive(true);
    }

    private async Task SetOnlyWeapon(HeiDongBothYuLanConfig config)
    {
        // The previous weapon goes back to the pool before the new one is fetched, so switching
        // entries does not stack weapons under the parent.
        if (mWeaponModel != null)
        {
            ObjectPool.DefaultObjectPool.returnObjectToPool(mWeaponModel);
            mWeaponModel = null;
        }
        CurZuoLuoData = mZuoLuoManager.GetZuoLuoData(config.WeaponId);
        mWeaponModel = await ObjectPool.DefaultObjectPool.GetWeaponFromPool(CurZuoLuoData.PartPrefabPath);
        mWeaponModel.transform.parent = WeaponModelParent;
        mWeaponModel.transform.localPosition = Vector3.zero;
        mWeaponModel.transform.localEulerAngles = Vector3.zero;
        mWeaponModel.transform.localScale = Vector3.one;
        mWeaponModel.gameObject.SetActive(true);
        mWeaponModel.SetLayerEx(22);
        // The parent is moved only when placement data exists; otherwise it keeps the placement of
        // the previous weapon.
        if (CurZuoLuoData.Locate != null)
        {
            WeaponModelParent.localScale = CurZuoLuoData.Locate.IconScale;
            WeaponModelParent.localPosition = CurZuoLuoData.Locate.IconPocation;
            WeaponModelParent.localEulerAngles = CurZuoLuoData.Locate.IconAngles;
        }
        PlayAudoi(config.AudioName, config.AudioVo);
        mUIView.SetLabAtk(CurZuoLuoData);
        // A lone weapon's bonus is only its own, with no outfit part added.
        CurUIFenShuJiaCheng.Value = CurZuoLuoData.UITopFenShuJiaCheng;
        mUIView.ShowRolePa(false);
        mUIView.ShowWeaponPa(true);
        mUIView.ShowDaoGuangBtn(true);
        mUIView.ShowGobjTakeOffBtn(false);
        mUIView.ShowGobjSiWaBtn(false);
        specialBtnGrid.repositionNow = true;
        // The role panel, the take-off and SiWa buttons and mBraController are hidden while only a
        // weapon is on show.
        mBraController.gameObject.SetActive(false);
    }

    private async Task SetIconModel(string userIcon)
    {
        GameObject iconModel = null;
        // The icon name "0" means no icon: iconModel stays null, the old icon is still returned
        // and mIconModel becomes null.
        if (userIcon != "0")
        {
            var bean = JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetUserIconBySpriteName(userIcon);
            iconModel = await ObjectPool.DefaultObjectPool.GetObjectFromPool(bean.PrePath);
            // Kept inactive while it is reparented and reset, then activated in its final place.
            iconModel.SetActive(false);
            iconModel.transform.parent = IconParent;
            iconModel.transform.localPosition = Vector3.zero;
            iconModel.transform.localEulerAngles = Vector3.zero;
            iconModel.transform.localScale = Vector3.one;
            iconModel.SetActive(true);
        }
        // The old icon goes back only after the new one is ready, so the slot is not empty during
        // the await.
        if (mIconModel != null)
        {
            ObjectPool.DefaultObjectPool.returnObjectToPool(mIconModel);
        }
        mIconModel = iconModel;
    }

    public override void ShowNotPinJieTips(bool isGaiLvUp)
    {
        // Shows one of two localized popups, chosen by isGaiLvUp.
        if (isGaiLvUp)
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("HeiDongNoUpYiFu");
        }
        else
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("HeiDongNoPinJieYiFu");
        }
    }

    public override void ShowNotGaiLvUpTips()
    {
        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("HeiDongNoGaiLvUpYiFu");
    }
    
    private void ClickRetryWeaponTryAnima()
    {
        mUIView.ShowModelPoint(false);
        Dictionary<ZBPartType, IPartData> partDict=null;
        // A lone weapon is tried on the default equipment parts, while an outfit entry uses its
        // own loaded parts.
        if (CurYuLanConfigNode.Value.OnlyWeapon)
        {
            partDict = mShanZhiManager.GetDefaultEquipmentParts();
        }
        else
        {
            partDict = mAllPartData;
        }
        // The model point hidden above is shown again only when the callback's completion action
        // runs.
        mTryWeapon?.Invoke(partDict,CurZuoLuoData, JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(CurYuLanConfigNode.Value.YuLanName), () =>
        {
            mUIView.ShowModelPoint(true);
        });
    }
}
