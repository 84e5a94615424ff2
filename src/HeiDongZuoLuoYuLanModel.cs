/*
 * Weapon version of a preview model: it browses a normal and a GaiLvUp list of weapon configs and
 * turns the current config into a pooled weapon model with its audio, labels and score bonus. It
 * also picks the weapon-specific localized popup when the manager finds no matching entry.
 */
using System.Threading.Tasks;
using BrireRel;
using UnityEngine;

public class HeiDongZuoLuoYuLanModel : HeiDongYuLanModelBase<HeiDongZuoLuoYuLanConfig, HeiDongZuoLuoYuLanModelUI>
{
    private ZuoLuoManager mZuoLuoManager => JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService();

    protected override HeiDongYuLanLinkedList<HeiDongZuoLuoYuLanConfig> YuLanConfigs => dataManager.GetHeiDongZuoLuoYuLanConfigs();
    protected override HeiDongYuLanLinkedList<HeiDongZuoLuoYuLanConfig> UpYuLanConfigs => dataManager.GetHeiDongUpZuoLuoYuLanConfigs();
    
    protected override async Task SetCurModel(HeiDongZuoLuoYuLanConfig config)
    {
        // The previous weapon goes back to the pool before a new one is fetched, so only one model
        // sits under ModelParent.
        if (mModel != null)
        {
            ObjectPool.DefaultObjectPool.returnObjectToPool(mModel);
            mModel = null;
        }

        var weapon = mZuoLuoManager.GetZuoLuoData(config.WeaponId);
        mModel = await ObjectPool.DefaultObjectPool.GetWeaponFromPool(weapon.PartPrefabPath, false);
        // The weapon's local transform is reset so its placement comes only from ModelParent,
        // which the weapon's Locate values adjust when present.
        mModel.transform.parent = ModelParent;
        mModel.transform.localPosition = Vector3.zero;
        mModel.transform.localEulerAngles = Vector3.zero;
        mModel.transform.localScale = Vector3.one;
        mModel.gameObject.SetActive(true);
        mModel.SetLayerEx(22, true);
        if (weapon.Locate != null)
        {
            ModelParent.localScale = weapon.Locate.IconScale;
            ModelParent.localPosition = weapon.Locate.IconPocation;
            ModelParent.localEulerAngles = weapon.Locate.IconAngles;
        }

        PlayAudoi(weapon.UIAudio, weapon.UIAudioVolume);
        mUIView.SetLabAtk(weapon.UIChuShiMeiLi, weapon.UITopMeiLi);
        CurUIFenShuJiaCheng.Value = weapon.UITopFenShuJiaCheng;
    }
    public override void ShowNotPinJieTips(bool isGaiLvUp)
    {
        // The missing-entry message depends on the mode, with one key for GaiLvUp and another for
        // the plain PinJie filter.
        if (isGaiLvUp)
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("HeiDongNoUpWuQi");
        }
        else
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("HeiDongNoPinJieWuQi");
        }
    }

    public override void ShowNotGaiLvUpTips()
    {
        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("HeiDongNoGaiLvUpWuQi");
    }
}
