/*
 * Holds serializable appearance data for a role and opens a model preview from it.
 * ShanZhiRoleInfoData stores part names with defaults; ShanZhiYuLanData adds a suit name and audio
 * settings and implements IYuLanData.ShowYuLan; ShanZhiAndZuoLuoYuLanData adds a weapon number and
 * a weapon try flag. Both ShowYuLan versions copy the fields into a BuildRoleModelInfo, get the
 * role model display controller from JinxCommonPopup, await its initialization, then configure and
 * show it. The caller's close callback is handed to the controller.
 */
using System;
using UnityEngine;

#region 设定皮肤数据

/// <summary>
/// Every field starts with a default part name, so the parameterless constructor already gives a
/// complete default look.
/// </summary>
[Serializable]
public class ShanZhiRoleInfoData
{
    /// <summary>
    /// 发型
    /// </summary>
    public string hair = "h00_4";

    /// <summary>
    /// 外形1
    /// </summary>
    public string equipment_0 = "e00_0";

    /// <summary>
    /// 外形2
    /// </summary>
    public string equipment_1 = "e00_1";

    /// <summary>
    /// 外形3
    /// </summary>
    public string equipment_2 = "e00_2";

    /// <summary>
    /// 外形4
    /// </summary>
    public string equipment_3 = "e00_3";

    /// <summary>
    /// 皮肤
    /// </summary>
    public string skin = "k000";

    /// <summary>
    /// 嘴
    /// </summary>
    public string mouth = "FD_zui00_1";

    /// <summary>
    /// 眼睛
    /// </summary>
    public string eyes = "FD_eyesball0_1";

    /// <summary>
    /// 眼睛2
    /// </summary>
    public string eyes2 = "FD_eyesball0_1";

    /// <summary>
    /// 眼影 
    /// </summary>
    public string yanying = "FD_yanying00_1";

    /// <summary>
    /// Overwrites every default with the arguments as given; null or empty values are stored
    /// without any check.
    /// </summary>
    public ShanZhiRoleInfoData(string hair, string equipment0, string equipment1, string equipment2, string equipment3,
        string skin, string mouth, string eyes, string eyes2, string yanying)
    {
        this.hair = hair;
        this.equipment_0 = equipment0;
        this.equipment_1 = equipment1;
        this.equipment_2 = equipment2;
        this.equipment_3 = equipment3;
        this.skin = skin;
        this.mouth = mouth;
        this.eyes = eyes;
        this.eyes2 = eyes2;
        this.yanying = yanying;
    }

    /// <summary>
    /// Keeps the field initializer defaults; the subclasses' parameterless constructors call it
    /// implicitly.
    /// </summary>
    public ShanZhiRoleInfoData()
    {
    }
}

#endregion

#region 玩家姿态设定

// 玩家发型外形预览数据
[Serializable]
public class ShanZhiYuLanData : ShanZhiRoleInfoData, IYuLanData
{
    [SerializeField] protected string suitName;

    [SerializeField] protected string AudioName = "";

    /// <summary>
    /// Range only limits the inspector slider to 0..1; the constructor stores any value it receives
    /// without clamping.
    /// </summary>
    [SerializeField] [Range(0f, 1f)] protected float AudioVo = 1f;

    public ShanZhiYuLanData(string hair, string equipment0, string equipment1, string equipment2, string equipment3,
        string skin, string mouth, string eyes, string eyes2, string yanying, string suitName, string audioName,
        float audioVo) : base(hair, equipment0, equipment1, equipment2, equipment3, skin, mouth, eyes, eyes2,yanying)
    {
        this.suitName = suitName;
        AudioName = audioName;
        AudioVo = audioVo;
    }

    public ShanZhiYuLanData()
    {
    }

    public virtual void ShowYuLan(Action onCloseYuLanWindow)
    {
        // Built before the controller is requested, so it captures field values at call time;
        // weapon is an empty string, so this preview has no weapon.
        var mModelInfo = new BuildRoleModelInfo
        {
            hair = hair, equipment_0 = equipment_0, equipment_1 = equipment_1, equipment_2 = equipment_2,
            equipment_3 = equipment_3, skin = skin, mouth = mouth, eyes = eyes, yanying = yanying, weapon = "",
            AudioName = AudioName,
            AudioVo = AudioVo,
        };
        // The controller arrives through a callback running an async lambda, so ShowYuLan does not
        // wait for the window to appear.
        JinxCommonPopup.jinxCommonPopupInstance.GetRoleModelDisplayController(async mRoleModelDisplayController =>
        {
            // The setters below run only after this await completes.
            await mRoleModelDisplayController.InitModelDisplay();
            mRoleModelDisplayController.SetRoleModelInfo(mModelInfo);
            mRoleModelDisplayController.ShowGetButton(false);
            mRoleModelDisplayController.SetSuitName(suitName);
            mRoleModelDisplayController.SetIcon("");
            mRoleModelDisplayController.SetIntro("");
            mRoleModelDisplayController.SetOnCloseWindow(onCloseYuLanWindow);
            mRoleModelDisplayController.ShowModelDisplay(null, null);
        });
    }
}

#endregion

#region 角色模型数据

//按钮专用玩家姿态预览数据
[Serializable]
public class ShanZhiAndZuoLuoYuLanData : ShanZhiYuLanData
{
    [SerializeField] [HideInInspector] private bool PlayWeaponTryInShow = false;

    /// <summary>
    /// Defaults to -1; it is formatted with ToStringEX and the "D3" format when the preview is
    /// built, with no check for negative values.
    /// </summary>
    [SerializeField] [HideInInspector] private int weapon = -1;

    public ShanZhiAndZuoLuoYuLanData(string hair, string equipment0, string equipment1, string equipment2,
        string equipment3, string skin, string mouth, string eyes, string eyes2, string yanying, string suitName,
        string audioName, float audioVo, int weapon, bool playWeaponTryInShow) : base(hair, equipment0, equipment1,
        equipment2, equipment3, skin, mouth, eyes, eyes2,yanying, suitName, audioName, audioVo)
    {
        this.weapon = weapon;
        PlayWeaponTryInShow = playWeaponTryInShow;
    }

    public ShanZhiAndZuoLuoYuLanData()
    {
    }

    public override void ShowYuLan(Action onCloseYuLanWindow)
    {
        JinxCommonPopup.jinxCommonPopupInstance.GetRoleModelDisplayController(async mRoleModelDisplayController =>
        {
            // Unlike the base version, this info is built inside the callback and carries the
            // weapon string.
            var mModelInfo = new BuildRoleModelInfo
            {
                hair = hair, equipment_0 = equipment_0, equipment_1 = equipment_1, equipment_2 = equipment_2,
                equipment_3 = equipment_3, skin = skin, mouth = mouth, eyes = eyes, yanying = yanying,
                weapon = weapon.ToStringEX("D3"), AudioName = AudioName,  AudioVo = AudioVo
            };
            await mRoleModelDisplayController.InitModelDisplay();
            // The second argument passes PlayWeaponTryInShow, which the base version never
            // supplies.
            mRoleModelDisplayController.SetRoleModelInfo(mModelInfo, PlayWeaponTryInShow);
            mRoleModelDisplayController.ShowGetButton(false);
            mRoleModelDisplayController.SetSuitName(suitName);
            mRoleModelDisplayController.SetIcon("");
            mRoleModelDisplayController.SetIntro("");
            mRoleModelDisplayController.SetOnCloseWindow(onCloseYuLanWindow);
            mRoleModelDisplayController.ShowModelDisplay(null, null);
        });
    }
}

#endregion
