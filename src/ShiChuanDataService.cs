/*
 * Tracks a try-on session for outfits in player prefs: the current try-on config ID, a use count
 * per config, a daily time stamp and a trying flag per item. StartShiChuan stores the config ID,
 * then marks every part of the configured outfit as trying and equips it. When that outfit has no
 * hair part, it does the same for the configured hair. StopTryingCloth undoes this for the weapon,
 * the outfit parts and the hair, then clears the ID to -1. The item getters look up the config
 * through GetCurShiYongID, so they depend on a session having been started.
 */
using UnityEngine;
public class ShiChuanDataService
{
    public const bool SHICHUAN_YOU_WUQI = false;

    /// <summary>
    /// Each of these properties asks the shared factory again on every access, so this object keeps
    /// no service reference of its own.
    /// </summary>
    private ShiChuanConfigService _shiChuanConfig => (JinxServiceFactory.SharedJinxServiceFactory().GetShiChuanConfigService());
    private ZuoLuoManager _weaponService => JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService();
    private ShanZhiManager _equipmentService => JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService();
    private ITimeService gmTime => JinxServiceFactory.SharedJinxServiceFactory().GetTimeService();
    /// <summary>
    /// Key strings from GMKeys. The use-count and trying keys are joined with a config ID or an
    /// item UniqueId to give one prefs entry per config or item.
    /// </summary>
    private string CurTodayISTryKey = GMKeys.K_T_TRT;
    private string ShiChuanUseTimesKey = GMKeys.K_TRUT_;
    private string CuShiYongID = GMKeys.K_CTRYID;
    private string CurClotheISClickTry = GMKeys.K_ICTBTH;
    private string CurISTryIng_ = GMKeys.K_ISTRYING_;
    private JinxPlayerService _jinxPlayerService => (JinxServiceFactory.SharedJinxServiceFactory().GetJinxPlayerService());
    /// <summary>
    /// Writes the stamp only when IsAfterLastTime reports the stored time has passed. Calling it
    /// again before then leaves the stored time as it is.
    /// </summary>
    public void SetShiChuan()
    {
        // 重置试穿时间为现在
        if (gmTime.IsAfterLastTime(CurTodayISTryKey))
        {
            gmTime.SetLastDateTime(CurTodayISTryKey, true);
        }

    }

    /// <summary>
    /// Uses the same key and check as the guard in SetShiChuan, so it reports whether SetShiChuan
    /// would write a new stamp right now.
    /// </summary>
    public bool GetiSCanShiChuan()
    {
        // 是否可以试穿 (几点以后)
        return gmTime.IsAfterLastTime(CurTodayISTryKey);
    }

    // 试穿次数相关
    #region 
    private int GetUseShiChuanTime(int ShiChuanConfigID)
    {
        // A config with no stored count has used none.
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(ShiChuanUseTimesKey + ShiChuanConfigID))
            return (PreviewLabs.SunnyPlayerPrefs.QiaoGe_HuoD1T(ShiChuanUseTimesKey + ShiChuanConfigID));
        else
            return 0;
    }

    public int GetCurShiChuanLeftTimes()
    {
        // -1 means no session, and then 0 is returned without reading the config.
        if (this.GetCurShiYongID() != -1)
            return GetShiChuanLeftTimes(GetCurShiYongID());
        return 0;
    }
    public int GetShiChuanLeftTimes(int ShiChuanConfigID)
    {
        // Left equals CanTryMaxTimes minus the stored uses. For example, a max of 3 with 1 use
        // gives 2. The result is not clamped, so more uses than the max gives a negative number.
        ShiChuanData shiChuanData = (_shiChuanConfig.GetNeedShiChuanDataByID(ShiChuanConfigID));
        return shiChuanData.CanTryMaxTimes - GetUseShiChuanTime(ShiChuanConfigID);
    }

    public void AddCurShiChuanUseTimes()
    {
        // Reads the ID once so that the check and the write use the same config. With no session,
        // no count changes.
        int CurShiYongID = this.GetCurShiYongID();
        if (CurShiYongID != -1)
        {
            SetShiChuanUseTime(CurShiYongID, GetUseShiChuanTime(CurShiYongID) + 1);
        }
    }

    private void SetShiChuanUseTime(int ShiChuanConfigID, int Times)
    {
        PreviewLabs.SunnyPlayerPrefs.QiaoGe_SHuoD1T(ShiChuanUseTimesKey + ShiChuanConfigID, Times, true);
    } 
    #endregion

    // 点击/正在试穿
    #region
    public bool GetisClickTry()
    {
        // True only when the stored value is exactly 3, which is what SetClothisClickTry(true)
        // writes. A missing key, or the 1 written for false, reads false.
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(CurClotheISClickTry))
        {
            if (PreviewLabs.SunnyPlayerPrefs.QiaoGe_HuoD1T(CurClotheISClickTry) == 3)
                return true;
            else
                return false;
        }
        else
            return false;
    }

    public void SetClothisClickTry(bool isTry)
    {
        if (isTry)
            PreviewLabs.SunnyPlayerPrefs.QiaoGe_SHuoD1T(CurClotheISClickTry, 3, true);
        else
            PreviewLabs.SunnyPlayerPrefs.QiaoGe_SHuoD1T(CurClotheISClickTry, 1, true);
    }

    /// <summary>
    /// -1 is the no-session value that GetCurShiYongID and GetCurISTryingCloth test for.
    /// StopTryingCloth writes it as its last step.
    /// </summary>
    private void SetCurShiYongID(int ConfigID)
    {
        PreviewLabs.SunnyPlayerPrefs.SetInt(CuShiYongID, ConfigID, true);
    }

    public int GetCurShiYongID()
    {
        // A missing key reads as -1, the same as an explicit stop.
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(CuShiYongID))
            return PreviewLabs.SunnyPlayerPrefs.GetInt(CuShiYongID);
        else
            return -1;
    }

    public bool GetisTryingItem(string clothname)
    {
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(CurISTryIng_ + clothname))
        {
            // Trying only when the value is 5. SetItemISTring(false) writes 3, so a stopped item
            // and a never-tried item both read false.
            if (PreviewLabs.SunnyPlayerPrefs.QiaoGe_HuoD1T(CurISTryIng_ + clothname) == 5)
                return true;
            else
                return false;
        }
        else
        {
            return false;
        }
    }

    private void SetItemISTring(string ClothName, bool isTrying)
    {
        if (isTrying)
            PreviewLabs.SunnyPlayerPrefs.QiaoGe_SHuoD1T(CurISTryIng_ + ClothName, 5, true);
        else
            PreviewLabs.SunnyPlayerPrefs.QiaoGe_SHuoD1T(CurISTryIng_ + ClothName, 3, true);
    }

    public bool GetCurISTryingCloth()
    {
        if (GetCurShiYongID() == -1)
            return false;
        else
            return true;
    }
    #endregion

    public string GetCurTringClothID()
    {
        // 获取现在正在试穿的衣服id
        return string.Format("e{0}", _shiChuanConfig.GetNeedShiChuanDataByID(GetCurShiYongID()).TryClothID);
    }

    public string GetCurTringWeaponID()
    {
        // 获取现在正在试穿的武器id
        return (_shiChuanConfig.GetNeedShiChuanDataByID(GetCurShiYongID()).TryWeaponID);
    }

    public string GetCurTringHairID()
    {
        // 获取现在正在试穿的发型id
        return _shiChuanConfig.GetNeedShiChuanDataByID(GetCurShiYongID()).TryHairID;
    }

    public void StopTryingCloth()
    {
        // ----------------停止试穿武器----------------
        var w1 = IntTool.Parse(GetCurTringWeaponID());
        // The configured weapon ID string is parsed to an int and used to fetch the weapon data
        // that the next steps restore.
        ZuoLuoData warweaponModel1 = (_weaponService.GetZuoLuoData(w1));

        // 设置武器不是在试穿的状态
        SetItemISTring(warweaponModel1.UniqueId, false);
        // 武器是试穿的把现在的武器改成试穿前的武器
        if (FaLaoHuHang.JieFaLaoZi(warweaponModel1.IsTry).Equals(warweaponModel1.UniqueId + "_7777"))
        {
            string idString = FaLaoHuHang.JiaFaLao(0);
            _weaponService.SetMaoTaiShi(w1, idString);
            _weaponService.SetMaxLevelZuoLuoToDefault();
        }

        // 属性相关：从favorite武器死亡属性中移除
        if (!FaLaoHuHang.JieFaLaoZi(warweaponModel1.IsOwn).Equals(warweaponModel1.UniqueId + "_8888"))
        {
            // Buffs are reset only when IsOwn does not decode to the UniqueId + "_8888" form. A
            // weapon whose IsOwn matches that form keeps its buffs.
            JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().ResetItemBuff(warweaponModel1.UniqueId, warweaponModel1.YouQianRenType, FaLaoHuHang.JieFaLaoZheng(warweaponModel1.YouQianRen));
        }

        int chanaracterId = _jinxPlayerService.GetDefaultCharacterID();

        // ----------------停止试穿衣服----------------

        bool isHaveHair = (false);
        // Walks the same outfit parts that StartShiChuan marked. This is why the current ID must
        // still be set here; it is cleared only at the end.
        ShanZhiData clothModel = _equipmentService.GetShanZhiData(_shiChuanConfig.GetNeedShiChuanDataByID(GetCurShiYongID()).TryClothID);
        for (var i = 0; i < clothModel.PartDataList.Count; i++)
        {
            var part = clothModel.PartDataList[i];
            if (part.PartType == ZBPartType.FaXing)
            {
                isHaveHair = (true);
            }
            // 设置试穿衣服部分列表中的该部分不是正在试穿的状态
            SetItemISTring(part.UniqueId, false);
            // 衣服是试穿的把现在的部位改到试穿前的部位
            if (FaLaoHuHang.JieFaLaoZi(part.IsTry).Equals(part.UniqueId + "_7777"))
            {
                // 如果以前一打开游戏就是试穿状态，恢复默认皮肤
                _equipmentService.SetYiFuBuJToYouYiKu(FaLaoHuHang.JiaFaLao(21), part.UniqueId, 0);
                // Only parts whose IsTry still decodes to UniqueId + "_7777", the form
                // StartShiChuan passes through JiaFaLao, are reset. Each one gets JiaFaLao(21) and
                // the character's default part for its slot.
                _equipmentService.SetDefaultPartToMoRen(part.PartType, chanaracterId);
            }
        }

        // Mirrors StartShiChuan, which applies the configured hair only when the outfit has no
        // hair part, so the hair is undone under the same condition.
        if (isHaveHair == (false))
        {
            string hairTryiedId = GetCurTringHairID();
            IPartData hairTriedPartData = _equipmentService.GetPartDataByEquipPathId(hairTryiedId);
            SetItemISTring(hairTriedPartData.UniqueId, false); // 设置试用过得有发型的装备不是试用中
            if (FaLaoHuHang.JieFaLaoZi(hairTriedPartData.IsTry).Equals(hairTriedPartData.UniqueId + "_7777"))
            {
                _equipmentService.SetYiFuBuJToYouYiKu(FaLaoHuHang.JiaFaLao(21), hairTriedPartData.UniqueId, 0);
                _equipmentService.SetDefaultPartToMoRen(ZBPartType.FaXing, chanaracterId);
            }
        }

        // Clearing the ID last keeps GetCurShiYongID valid for every lookup above. After this,
        // GetCurISTryingCloth returns false.
        SetCurShiYongID(-1);
    }

    public void StartShiChuan(int ShiChuanID)
    {
        // The ID is stored first because SetEquipmentTry and GetCurTringHairID read it back
        // through GetCurShiYongID.
        SetCurShiYongID(ShiChuanID);
        int chanaracterId = _jinxPlayerService.GetDefaultCharacterID();
        // C# allows calling the local function before its declaration. It captures chanaracterId
        // from this scope.
        SetEquipmentTry();

        void SetEquipmentTry()
        {
            bool isHaveHair = (false);

            ShanZhiData clothModel = _equipmentService.GetShanZhiData(_shiChuanConfig.GetNeedShiChuanDataByID(GetCurShiYongID()).TryClothID);
            for (var i = 0; i < clothModel.PartDataList.Count; i++)
            {
                var part = clothModel.PartDataList[i];
                if (part.PartType == ZBPartType.FaXing)
                {
                    isHaveHair = (true);
                }
                // 设置正在试穿的这个部位
                SetItemISTring(part.UniqueId, true);
                // Each part gets its UniqueId + "_7777" value through JiaFaLao, which
                // StopTryingCloth checks for later, and is then equipped on the default character.
                _equipmentService.SetYiFuBuJToYouYiKu(FaLaoHuHang.JiaFaLao(part.UniqueId + "_7777"), part.UniqueId, 0);
                _equipmentService.SetDefaultEquipmentPart(part.PartType, part.UniqueId, chanaracterId);
            }

            if (isHaveHair == (false))
            {
                // 设置默认发型
                string hairTryiedId = GetCurTringHairID();
                // The hair comes from the config's TryHairID, resolved by equip path.
                IPartData hairTriedPartData = _equipmentService.GetPartDataByEquipPathId(hairTryiedId);
                SetItemISTring(hairTriedPartData.UniqueId, true);  // 设置新的试用过得有发型的装备为试用中
                _equipmentService.SetYiFuBuJToYouYiKu(FaLaoHuHang.JiaFaLao(hairTriedPartData.UniqueId + "_7777"),
                                    hairTriedPartData.UniqueId, 0);
                _equipmentService.SetDefaultEquipmentPart(hairTriedPartData.PartType, hairTriedPartData.UniqueId, chanaracterId);

            }

        }
        // Flurry统计试衣室数据
        FlurryStatisticsGame.Show_ShiChuanChoose(ShiChuanID);
    }
}
