/*
 * Button component that opens a preview chosen by yuLanType: a weapon detail window, or a role
 * model display built from its serialized appearance fields with or without the weapon. canYuLan
 * gates every click, onShowYuLanPage runs before a window opens, and onCloseYuLanPage runs from
 * the window's close callback. ZuoLuoYuLanData is an IYuLanData that opens only the weapon detail
 * window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using BrireRel;
using DG.Tweening;


public class TongYongYuLanButton : MonoBehaviour
{
    [HideInInspector] public YuLanType yuLanType;

    [SerializeField] [HideInInspector] private string hair = "h00_4";

    [SerializeField] [HideInInspector] private string equipment_0 = "e00_0";

    [SerializeField] [HideInInspector] private string equipment_1 = "e00_1";

    [SerializeField] [HideInInspector] private string equipment_2 = "e00_2";

    [SerializeField] [HideInInspector] private string equipment_3 = "e00_3";

    [SerializeField] [HideInInspector] private string skin = "k000";

    [SerializeField] [HideInInspector] private string mouth = "FD_zui00_1";

    [SerializeField] [HideInInspector] private string eyes = "FD_eyesball0_1";

    [SerializeField] [HideInInspector] private string yanying = "FD_yanying00_1";

    [SerializeField] [HideInInspector] private int weapon = -1;

    [SerializeField] [HideInInspector] private string suitName = "";

    [SerializeField] [HideInInspector] private string AudioName = "";

    [SerializeField] [HideInInspector] [Range(0f, 1f)] private float AudioVo = 1f;

    [SerializeField] [HideInInspector] private bool PlayWeaponTryInShow = false;

    [HideInInspector] public List<EventDelegate> onCloseYuLanPage = new List<EventDelegate>();

    [HideInInspector] public List<EventDelegate> onShowYuLanPage = new List<EventDelegate>();

    /// <summary>
    /// Starts true; when false, ClickYuLanButton ignores the click and no show event fires.
    /// </summary>
    bool canYuLan = true;

    public void SetCanYuLan(bool can)
    {
        canYuLan = can;
    }

    void ClickYuLanButton()
    {
        if (!canYuLan)
        {
            return;
        }

        switch (yuLanType)
        {
            // Any value other than the three handled ones returns without firing onShowYuLanPage.
            default:
                return;
            case YuLanType.Weapon:
                OnShowYuLanWindow();
                // OnCloseYuLanWindow is handed to the weapon window as its close callback.
                JinxCommonPopup.jinxCommonPopupInstance.ShowWeaponDetailWindow(weapon, OnCloseYuLanWindow);
                break;
            case YuLanType.Equipment:
                OnShowYuLanWindow();
                // Equipment shows only the appearance; Both also shows the weapon and passes
                // PlayWeaponTryInShow.
                CharacterYuLan(false);
                break;
            case YuLanType.Both:
                OnShowYuLanWindow();
                CharacterYuLan(true, PlayWeaponTryInShow);
                break;
        }
    }

    void CharacterYuLan(bool needShowWeapon, bool needTryWeapon = false)
    {
        JinxCommonPopup.jinxCommonPopupInstance.GetRoleModelDisplayController(async mRoleModelDisplayController =>
        {
            // Weapon stays an empty string unless needShowWeapon is true and weapon is not
            // negative; with Both and weapon -1 it is still empty, while 7 is formatted with
            // ToStringEX and "D3".
            var mModelInfo = new BuildRoleModelInfo
            {
                hair = hair,
                equipment_0 = equipment_0,
                equipment_1 = equipment_1,
                equipment_2 = equipment_2,
                equipment_3 = equipment_3,
                skin = skin,
                mouth = mouth,
                eyes = eyes,
                yanying = yanying,
                weapon = needShowWeapon ? (weapon >= 0 ? weapon.ToStringEX("D3") : "") : "",
                AudioName = AudioName,
                AudioVo = AudioVo
            };

            // The setters run only after this await completes.
            await mRoleModelDisplayController.InitModelDisplay();
            mRoleModelDisplayController.SetRoleModelInfo(mModelInfo, needTryWeapon);
            mRoleModelDisplayController.ShowGetButton(false);
            mRoleModelDisplayController.SetSuitName(suitName);
            mRoleModelDisplayController.SetIcon("");
            mRoleModelDisplayController.SetIntro("");
            mRoleModelDisplayController.SetOnCloseWindow(OnCloseYuLanWindow);
            mRoleModelDisplayController.ShowModelDisplay(null, null);
        });
    }

    void OnCloseYuLanWindow()
    {
        // IsValid guards Execute, so an empty list does nothing.
        if (EventDelegate.IsValid(onCloseYuLanPage))
        {
            EventDelegate.Execute(onCloseYuLanPage);
        }
    }

    void OnShowYuLanWindow()
    {
        if (EventDelegate.IsValid(onShowYuLanPage))
        {
            EventDelegate.Execute(onShowYuLanPage);
        }
    }
}

[Serializable]
public class ZuoLuoYuLanData : IYuLanData
{
    [SerializeField] [HideInInspector] private int weapon = -1;

    public ZuoLuoYuLanData(int weapon)
    {
        this.weapon = weapon;
    }

    public void ShowYuLan(System.Action onCloseYuLanWindow)
    {
        // Passes weapon unchanged, including the default -1, together with the caller's close
        // callback.
        JinxCommonPopup.jinxCommonPopupInstance.ShowWeaponDetailWindow(weapon, onCloseYuLanWindow);
    }
}
