/*
 * Previews an outfit without a weapon. For each of five part slots it marks whether the item is
 * owned, and it sets the score bonus from the equipment_0 part. InitYuLanModel switches the
 * animation controller to the rank page after the base setup, and SetCurModel only delegates to
 * SetShanZhiModel.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

public class HeiDongShanZhiYuLanModel : HeiDongShanZhiYuLanModelBase<HeiDongShanZhiYuLanConfig, HeiDongShanZhiYuLanModelUI>
{
    [SerializeField]
    protected HeiDongShanZhiYuLanOwnTag FaXingOwnTag;
    [SerializeField]
    protected HeiDongShanZhiYuLanOwnTag YiFuOwnTag;
    [SerializeField]
    protected HeiDongShanZhiYuLanOwnTag ShouTaoOwnTag;
    [SerializeField]
    protected HeiDongShanZhiYuLanOwnTag KuZiOwnTag;
    [SerializeField]
    protected HeiDongShanZhiYuLanOwnTag XieZiOwnTag;

    protected override HeiDongYuLanLinkedList<HeiDongShanZhiYuLanConfig> YuLanConfigs => dataManager.GetHeiDongShanZhiYuLanConfigs();

    protected override HeiDongYuLanLinkedList<HeiDongShanZhiYuLanConfig> UpYuLanConfigs => dataManager.GetHeiDongUpShanZhiYuLanConfigs();

    public override void InitYuLanModel(Action<string, float> changeBgm, Action<Dictionary<ZBPartType, IPartData>, ZuoLuoData, string, Action> tryWeapon)
    {
        base.InitYuLanModel(changeBgm, tryWeapon);
        // This variant has no weapon path, so the rank-page controller is set once at init rather
        // than for each entry.
        switchAnimationPlayerInUI.SetAnimationControllerToRankPage(true);
    }

    protected override async Task SetCurModel(HeiDongShanZhiYuLanConfig config)
    {
        await SetShanZhiModel(config);
    }

    protected override async Task SetShanZhiModel(HeiDongShanZhiYuLanConfig config)
    {
        await base.SetShanZhiModel(config);
        // mAllPartData must hold all five part types; a missing key makes the indexer throw
        // KeyNotFoundException.
        YiFuOwnTag.SetOwnTag(mAllPartData[ZBPartType.YiFu].IsOwnForSort);
        ShouTaoOwnTag.SetOwnTag(mAllPartData[ZBPartType.ShouTao].IsOwnForSort);
        KuZiOwnTag.SetOwnTag(mAllPartData[ZBPartType.KuZi].IsOwnForSort);
        XieZiOwnTag.SetOwnTag(mAllPartData[ZBPartType.XieZi].IsOwnForSort);
        FaXingOwnTag.SetOwnTag(mAllPartData[ZBPartType.FaXing].IsOwnForSort);
        // Unlike the weapon variant, the bonus here is only the outfit part's own value.
        CurUIFenShuJiaCheng.Value = mShanZhiManager.GetShanZhiDataByPartId(config.equipment_0).UIFenShuJiaCheng;
    }

    public override void ShowNotPinJieTips(bool isGaiLvUp)
    {
        // Chooses between two localized popups by isGaiLvUp.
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
}
