/*
 * Equipment sale banner. After the shared setup, it hides the kv window and starts the role model
 * controller with SetRoleShow as its callback. SetRoleShow dresses the default character in the
 * sale outfit, hair and optional weapon, fills the attack, quality and bonus labels, and only then
 * shows the view. mShanZhi and mWeapon set there are reused by ClickRetryWeaponTryAnima.
 */
using System;
using UnityEngine;
using BrireRel;

public class LiBaoBannerUIViewModel_Equipment : LiBaoBannerUIViewModel<LiBaoBannerUIView_Equipment>
{
    [SerializeField] LiBaoBannerRoleModelController roleModelController;
    [SerializeField] KvWindow kvWindow;
    ZuoLuoData mWeapon;
    ShanZhiData mShanZhi;

    public override void ShowLiBao(JinxHomeShowLiBaoData data, DateTime _nextDate, Action<JinxHomeShowLiBaoData> onOnClickBuyButton, Action onShowWindow, Action onCloseWindow)
    {
        base.ShowLiBao(data, _nextDate, onOnClickBuyButton, onShowWindow, onCloseWindow);
        if(kvWindow != null)
        {
            kvWindow.ShowGobjWindow(false);
        }
        roleModelController.InitRoleModelController(SetRoleShow);
    }

    /// <summary>
    /// This is an async void callback, so nothing awaits it. Each model step is awaited in turn
    /// before the labels are set.
    /// </summary>
    async void SetRoleShow()
    {
        int chanaracterId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxPlayerService().GetDefaultCharacterID();
        // Every 'e' is removed before parsing. For example, "e105" becomes 105.
        mShanZhi = mShanZhiManager.GetShanZhiData(IntTool.Parse(mMarketSaleData.EquipID.Replace("e", "")));
        await roleModelController.SetRoleShanZhi(mShanZhi.PartDataList, chanaracterId, true);
        await roleModelController.SetRoleHair(mMarketSaleData.HairID, chanaracterId);
        string name = "";
        // Quality starts from the first outfit part, and a weapon of higher PinJie replaces it.
        ItemPinJie itemPinJie = mShanZhi.PartDataList[0].PinJie;
        float jiaCheng = mShanZhi.UIFenShuJiaCheng;
        // A WeaponID of "0" means no weapon, which leaves the attack label empty. Any other ID has
        // its first character dropped before parsing. For example, "a15" becomes 15.
        if(mMarketSaleData.WeaponID == "0")
        {
            mWeapon = null;
            roleModelController.SetNotWeapon();
        }
        else
        {
            mWeapon = mWeaponService.GetZuoLuoData(int.Parse(mMarketSaleData.WeaponID.Substring(1)));
            await roleModelController.SetRoleWeapon(mWeapon, chanaracterId);
            name = string.Format("{0} / {1}", mWeapon.UIMeiLi, mWeapon.UITopMeiLi);
            if(itemPinJie < mWeapon.PinJie)
            {
                itemPinJie = mWeapon.PinJie;
            }
            jiaCheng += mWeapon.UITopFenShuJiaCheng;
            mUIView.ShowGobjEffect(mWeapon.DaoGuangConfig.IsSpecial);
        }
        mUIView.SetLabAtk(name);
        mUIView.SetWeaponQuality(itemPinJie);
        // The bonus fraction becomes a whole percent. For example, 0.153 becomes 15.3, which
        // rounds to 15 and shows as "+15%" once SetLabJiaCheng appends "%".
        mUIView.SetLabJiaCheng(string.Format("+{0}", Mathf.RoundToInt(jiaCheng * 100)));
        roleModelController.SetRoleSkin(mRoleService.GetCharacterDefaultLuFei());
        ShowView(true);
    }
    void ShowKvWin()
    {
        if (kvWindow != null)
        {
            kvWindow.ShowWindow(SetAndroidBackBtn);
        }
    }
    /// <summary>
    /// Does nothing without a weapon. Otherwise it hides the banner, opens the try window with the
    /// outfit parts keyed by PartType, and shows the banner again when that window closes.
    /// </summary>
    void ClickRetryWeaponTryAnima()
    {
        if(mWeapon != null)
        {
            mUIView.DoHide();
            JinxCommonPopup.jinxCommonPopupInstance.ShowLiBaoBannerTryWeaponWindow(mShanZhi.PartDataList.ToDictionaryEx(x=>x.PartType, x=>x), mWeapon, JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(mWeapon.PartName), () =>
            {
                mUIView.DoShow();
                SetAndroidBackBtn();
            });
        }
    }
}
