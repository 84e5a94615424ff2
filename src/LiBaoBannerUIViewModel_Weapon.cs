/*
 * Weapon sale banner. When the sale record is a JinxWeaponLiBaoData, it looks up the weapon, fills
 * the item info panel and shows the view. After the view is shown, it plays the weapon's UI audio.
 * The try button previews the weapon on the default equipment parts.
 */
using System;
using UnityEngine;

//武器促销
public class LiBaoBannerUIViewModel_Weapon : LiBaoBannerUIViewModel<LiBaoBannerUIView_Weapon>
{
    [SerializeField] LiBaoItemInfoUIView_Weapon itemInfo;
    ZuoLuoData mWeapon;
    public override void ShowLiBao(JinxHomeShowLiBaoData data, DateTime _nextDate, Action<JinxHomeShowLiBaoData> onOnClickBuyButton, Action onShowWindow, Action onCloseWindow)
    {
        base.ShowLiBao(data, _nextDate, onOnClickBuyButton, onShowWindow, onCloseWindow);
        // For any other data type, mWeapon and the item info are left as they were.
        if (mCurSaleData is JinxWeaponLiBaoData weaponInfo)
        {
            mWeapon = mWeaponService.GetZuoLuoData(weaponInfo.WeaponID);
            itemInfo.SetItemInfo(mWeapon);
        }
        ShowView(true);
    }

    protected override void OnAfterShowView()
    {
        base.OnAfterShowView();
        // A UIAudio of "0" means no sound. Other weapon audio is stopped first, so only this clip
        // plays over the "BGM_UIJinx" music.
        if(mWeapon.UIAudio != "0")
        {
            var server = JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
            server.StopAllWeaponAudio();
            server.PlayAudioDelayResuceBGM(mWeapon.UIAudio, mWeapon.UIAudioVolume, "BGM_UIJinx");
        }
    }
    void ClickRetryWeaponTryAnima()
    {
        mUIView.DoHide();
        JinxCommonPopup.jinxCommonPopupInstance.ShowLiBaoBannerTryWeaponWindow(mShanZhiManager.GetDefaultEquipmentParts(), mWeapon, JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(mWeapon.PartName), () =>
        {
            mUIView.DoShow();
            SetAndroidBackBtn();
        });
    }
}
