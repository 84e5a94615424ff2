/*
 * Weapon market banner that loads the weapon for the sale, fills its item info, and sets the
 * bought state from the weapon's IsOwn check. It also offers a try-on preview window and a voice
 * playback.
 */
using System;
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(MarketLiBaoBannerUIView_Weapon))]
public class MarketLiBaoBannerUIViewModel_Weapon : MarketLiBaoBannerUIViewModel<MarketLiBaoBannerUIView_Weapon,JinxWeaponLiBaoData>
{
    [SerializeField] private LiBaoItemInfoUIView_Weapon itemInfo;
    
    private ZuoLuoData mWeapon;
    private Action AndroidBackBtnFunc;
    
    /// <summary>
    /// Caches mWeapon, so this must run before RefreshBannerInfo, which reads it.
    /// </summary>
    public override void SetSaleData(JinxWeaponLiBaoData data)
    {
        base.SetSaleData(data);
        mWeapon = mWeaponService.GetZuoLuoData(data.WeaponID);
        itemInfo.SetItemInfo(mWeapon);
    }
    
    public override void RefreshBannerInfo(bool isPushing)
    {
        base.RefreshBannerInfo(isPushing);
        bool isBuy = FaLaoHuHang.JieFaLaoZi(mWeapon.IsOwn).Equals(mWeapon.UniqueId+"_8888");
        mUIView.SetSaleIsBuy(isBuy);
    }

    public void SetAndroidBackBtnFunc(Action func)
    {
        AndroidBackBtnFunc = func;
    }

    /// <summary>
    /// Opens the try-on window with the default parts for index 0, the weapon and its localized
    /// name. AndroidBackBtnFunc is passed through as the back-button handler.
    /// </summary>
    private void ClickRetryWeaponTryAnima()
    {
        JinxCommonPopup.jinxCommonPopupInstance.ShowLiBaoBannerTryWeaponWindow(mShanZhiManager.GetDefaultEquipmentParts(0), mWeapon, JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(mWeapon.PartName),AndroidBackBtnFunc);
    }
    
    private void ClickVoButton()
    {
        // A UIAudio of "0" means the weapon has no voice, so nothing plays. Otherwise all weapon
        // audio is stopped first so voices do not overlap.
        if (mWeapon.UIAudio!="0")
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().StopAllWeaponAudio();
            JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().PlayAudioDelayResuceBGM(mWeapon.UIAudio,mWeapon.UIAudioVolume,"BGM_UIJinx", 1f);
        }
    }
}
