/*
 * ZuoLuoDataService is a singleton that keeps game state in SunnyPlayerPrefs: the default
 * character id, a default BaiDaoGuang name, per-weapon ownership, trial, level, HuanHua and "new"
 * flags, and DaoGuang ownership and equipment. Weapon ownership is stored twice: as a plain bool
 * key and as a companion record built from the weapon id, the user id and the ownership flag,
 * passed through FaLaoHuHang.JiaFaLao. Reads compare the two, and a mismatch resets ownership and
 * is reported through FlurryStatisticsGame and GameGate. Methods that need the Jinx user id log an
 * error when it is empty or "-1", then return a fallback or skip the write.
 */
using BrireRel;
using PreviewLabs;
using UnityEngine;


public class ZuoLuoDataService : SingleTon<ZuoLuoDataService>
{
    /// <summary>
    /// Prefix for the DaoGuang "is new" flags read and written by GetIsNewDaoGuang and
    /// SetIsNewDaoGuang.
    /// </summary>
    string Key_DaoGuangIsNew = GMKeys.K_ZL_DGIN_;

    public override void OnInitService() { }

    /// <summary>
    /// The first call writes false under KW_ + 99999, so the key exists afterwards. The method
    /// returns false unless that key holds true.
    /// </summary>
    public bool GetisTuFei()
    {
        string YanZhengKey = GMKeys.KW_ + 99999.ToString();
        if (!SunnyPlayerPrefs.HasKey(YanZhengKey))
        {
            SunnyPlayerPrefs.SetBool(YanZhengKey, false);
        }

        return SunnyPlayerPrefs.GetBool(YanZhengKey);
    }

    /// <summary>
    /// 设置当前使用的佐罗
    /// </summary>
    /// <param name="zuoLuoId"></param>
    public void SetDefaultZuoLuo(string zuoLuoId)
    {
        SunnyPlayerPrefs.SetString(GMKeys.K_ZL_DEF, zuoLuoId);
    }

    /// <summary>
    /// K_ZL_DEF wins when present. Otherwise an int under K_W_DEF_ID is converted with JiaFaLao,
    /// moved to K_ZL_DEF and deleted, so this migration happens once. With neither key the result
    /// is "".
    /// </summary>
    public string GetDefaultZuoLuoIdInPref()
    {
        if (SunnyPlayerPrefs.HasKey(GMKeys.K_ZL_DEF))
        {
            return SunnyPlayerPrefs.GetString(GMKeys.K_ZL_DEF);
        }

        if (SunnyPlayerPrefs.HasKey(GMKeys.K_W_DEF_ID))
        {
            string id = FaLaoHuHang.JiaFaLao(SunnyPlayerPrefs.GetInt(GMKeys.K_W_DEF_ID));
            SunnyPlayerPrefs.DeleteKey(GMKeys.K_W_DEF_ID);
            SunnyPlayerPrefs.SetString(GMKeys.K_ZL_DEF, id);

            return id;
        }

        return "";
    }

    public void SetDefaultBaiDaoGuang(string name)
    {
        SunnyPlayerPrefs.SetString(GMKeys.K_B_DD, name);
    }

    public string GetDefaultBaiDaoGuang()
    {
        if (SunnyPlayerPrefs.HasKey(GMKeys.K_B_DD))
        {
            return SunnyPlayerPrefs.GetString(GMKeys.K_B_DD);
        }
            
        // Fallback when nothing is stored; it is not written back.
        return "hong";
    }

    /// <summary>
    /// 拥有时返回加密的 w003_8888
    /// 不拥有时返回加密的随机数
    /// </summary>
    /// <param name="weaponId"></param>
    /// <returns></returns>
    public string GetWeaponOwnInfoInPrefs(int weaponId, bool isFlush = true)
    {
        // Without a usable user id the method returns JiaFaLao(6354) and reads no weapon keys.
        // Otherwise it checks the bool key against the companion record, handles weapon 320
        // separately, and returns a JiaFaLao value that marks the weapon as owned or not.
        var UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return FaLaoHuHang.JiaFaLao(6354);
        }
        var isOwn = false;
        bool OwnerTemp = false;
        string weaponKey = GMKeys.KW_ + weaponId.ToString();
        // The record key is itself passed through JiaFaLao. SetWuqYouInfoInPfs builds it the same
        // way at its own write, so both methods address the same entry.
        string YanKeyJiaMiNew = FaLaoHuHang.JiaFaLao("K_W1Y5Z7_" + weaponId.ToString());
        // Handles a detected mismatch. It logs, reports, rewrites ownership as JiaFaLao(0) through
        // SetWuqYouInfoInPfs with the default flush, shows the GameGate notice, and forces isOwn
        // false so the method returns a not-owned value.
        void SetPlayerWuQiZuoBi()
        {
            Debug.Log("作弊了：" + weaponId.ToString());
            FlurryStatisticsGame.RewriteWeaponOwner(weaponId);

            SetWuqYouInfoInPfs(weaponId, FaLaoHuHang.JiaFaLao(0));
            GameGate.sharedInstance.ShowYouCHEATme("XiuWeaponOwer");
            
            isOwn = false;
        }

        // Writes the record text from weaponId, UserID and OwnerTemp, so OwnerTemp must be set
        // first. For example, weapon 5 with user "abc" and OwnerTemp true gives "5abcTrue".
        void SetWeanPonYanZhengZhuantai()
        {
            var JiaMing = FaLaoHuHang.JiaFaLao($"{weaponId}{UserID}{OwnerTemp.ToString()}");
            SunnyPlayerPrefs.SetString(YanKeyJiaMiNew, JiaMing, isFlush);
        }

        // The K_HB_WPY entry for this weapon is deleted on every call.
        string weaponKeyTemp = GMKeys.K_HB_WPY + weaponId.ToString();
        if (SunnyPlayerPrefs.HasKey(weaponKeyTemp))
        {
            SunnyPlayerPrefs.DeleteKey(weaponKeyTemp);
        }
        
        // Whether K_SREY exists decides between verifying an existing record and creating one.
        if (SunnyPlayerPrefs.HasKey(GMKeys.K_SREY))
        {
            isOwn = SunnyPlayerPrefs.GetBool(weaponKey);
            if (SunnyPlayerPrefs.HasKey(YanKeyJiaMiNew))
            {
                // The expected text is built with OwnerTemp true, so GuanFang is true only when
                // the record says this user owns this weapon.
                var JieMi = FaLaoHuHang.JieFaLaoZi(SunnyPlayerPrefs.GetString(YanKeyJiaMiNew));
                OwnerTemp = true;
                var GuanFang = JieMi == $"{weaponId}{UserID}{OwnerTemp.ToString()}";
                // Bool and record disagree. If the record says owned, it is first rewritten with
                // False. In both cases ownership is then reset.
                if (GuanFang != isOwn)
                {
                    OwnerTemp = false;
                    if (GuanFang)
                    {
                        SetWeanPonYanZhengZhuantai();
                    }
                    SetPlayerWuQiZuoBi();
                }
            }
            else
            {
                // In this mode, an owned bool without any record counts as a mismatch.
                if (isOwn)
                {
                    SetPlayerWuQiZuoBi();
                }
            }
        }
        else
        {
            // Without K_SREY, an existing record counts as a mismatch. Otherwise an owned bool
            // gets a fresh "True" record.
            if (SunnyPlayerPrefs.HasKey(YanKeyJiaMiNew))
            {
                SetPlayerWuQiZuoBi();
            } else
            {
                isOwn = SunnyPlayerPrefs.GetBool(weaponKey);
                if (isOwn)
                {
                    OwnerTemp = true;
                    SetWeanPonYanZhengZhuantai();
                }
            }
        }

        // Weapon 320 is never reported as owned. If the bool says owned, it is reset and flagged,
        // and the same value as the no-user path is returned.
        if (weaponId == 320 & isOwn)
        {
            SetWuqYouInfoInPfs(weaponId, FaLaoHuHang.JiaFaLao(0), isFlush);
            GameGate.sharedInstance.ShowYouCHEATme("XiuOwnerWuqiDaBaoJian");
            return FaLaoHuHang.JiaFaLao(6354);
        }

        if (!isOwn)
        {
            // Unity's int Random.Range excludes 7777, so this returns JiaFaLao of a value from 0
            // to 7776. Not-owned results can differ from call to call.
            return FaLaoHuHang.JiaFaLao(Random.Range(0, 7777));
        }
        // The owned result is "w", the id formatted by IntTool.ToStringEX with "D3", then "_8888",
        // all passed through JiaFaLao.
        return FaLaoHuHang.JiaFaLao("w" + IntTool.ToStringEX(weaponId, "D3") + "_8888");
    }

    public void SetWuqYouInfoInPfs(int bainhao, string Yong, bool isFlush = true)
    {
        // Ownership counts as true only when JieFaLaoZi(Yong) equals the same text
        // GetWeaponOwnInfoInPrefs returns for owned weapons. Any other input counts as not owned.
        var isOnwer = FaLaoHuHang.JieFaLaoZi(Yong).Equals("w" + IntTool.ToStringEX(bainhao, "D3") + "_8888");
        string weaponKey = GMKeys.KW_ + bainhao.ToString();
        string YanKeyJiaMiNew = "K_W1Y5Z7_" + bainhao.ToString();
        // Owning weapon 320 is refused. The method calls itself with JiaFaLao(0) and shows the
        // GameGate notice.
        if (bainhao == 320 & isOnwer)
        {
            SetWuqYouInfoInPfs(bainhao, FaLaoHuHang.JiaFaLao(0));
            GameGate.sharedInstance.ShowYouCHEATme("XiuOwnerWuqiDaBaoJian");
        }
        else
        {
            // A false value is written only over an existing key, so marking a never-owned weapon
            // as not owned creates no bool key.
            if (SunnyPlayerPrefs.HasKey(weaponKey) | isOnwer)
            {
                SunnyPlayerPrefs.SetBool(weaponKey, isOnwer, isFlush);
            }

            // The user check comes after the bool write, so without a user id the bool may change
            // while the record stays as it was.
            var UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
            if (string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
            {
                Debug.LogError("代码错误UDERID为空无法加密");
                return;
            }
            // Same record layout as the getter's check. For example, weapon 5, user "abc", owned
            // gives "5abcTrue".
            var JiaMing = FaLaoHuHang.JiaFaLao($"{bainhao}{UserID}{isOnwer.ToString()}");
            SunnyPlayerPrefs.SetString(FaLaoHuHang.JiaFaLao(YanKeyJiaMiNew), JiaMing, isFlush);
        }
    }

    public void SeWuqShiIPfs(int bianhao, string Yong, bool isFlush = true)
    {
        // Trial matches unpadded text, e.g. weapon 12 expects "w12_7777". As with ownership, false
        // is written only over an existing key.
        var isShiYong = FaLaoHuHang.JieFaLaoZi(Yong).Equals($"w{bianhao}_7777");
        string YanZhengKey = GMKeys.KW_IST_ + bianhao.ToString();
        if (SunnyPlayerPrefs.HasKey(YanZhengKey) | isShiYong)
        {
            SunnyPlayerPrefs.SetBool(YanZhengKey, isShiYong, isFlush);
        }
    }

    /// <summary>
    /// A missing or false trial flag returns JiaFaLao(6354). A true flag returns JiaFaLao of the
    /// unpadded "w{id}_8888", e.g. "w12_8888".
    /// </summary>
    public string GetWeaponTryInfoInPrefs(int weaponId)
    {
        string weaponKey = GMKeys.KW_IST_ + weaponId.ToString();
        if (!SunnyPlayerPrefs.HasKey(weaponKey))
        {
            return FaLaoHuHang.JiaFaLao(6354);
        }
        if (!SunnyPlayerPrefs.GetBool(weaponKey))
        {
            return FaLaoHuHang.JiaFaLao(6354);
        }
        return FaLaoHuHang.JiaFaLao($"w{weaponId}_8888");
    }

    /// <summary>
    /// A missing key reads as false.
    /// </summary>
    public bool GetWeaponHuanHuaInfoInPrefs(int weaponId)
    {
        string YanZhengKey = GMKeys.KW_IH_ + weaponId.ToString();
        if (!SunnyPlayerPrefs.HasKey(YanZhengKey))
        {
            return false;
        }
        return SunnyPlayerPrefs.GetBool(YanZhengKey);
    }

    public void SetWeaponHuanHuaInfoInPrefs(int zuoID, bool isHuanHua, bool isFlush = true)
    {
        string YanZhengKey = GMKeys.KW_IH_ + zuoID.ToString();
        SunnyPlayerPrefs.SetBool(YanZhengKey, isHuanHua, isFlush);
    }

    /// <summary>
    /// A missing level returns -1, which keeps it apart from a stored 0.
    /// </summary>
    public int GetWeaponLevelInPrefs(int weaponId)
    {
        string weaponKey = GMKeys.KW_L_ + weaponId.ToString();
        if (!SunnyPlayerPrefs.HasKey(weaponKey))
        {
            return -1;
        }
        return SunnyPlayerPrefs.GetInt(weaponKey);
    }

    /// <summary>
    /// meiLi is turned into an int with JieFaLaoZheng. The result is stored plainly under KW_L_ and
    /// mirrored under K_HB_WPL through SetWQJiYanZheng.
    /// </summary>
    public void SetWQJiInPfs(int BianHao, string meiLi, bool canflush = true)
    {
        string YanZhengKey = GMKeys.KW_L_ + BianHao.ToString();
        var jieMiMeiLi = FaLaoHuHang.JieFaLaoZheng(meiLi);
        SunnyPlayerPrefs.SetInt(YanZhengKey, jieMiMeiLi, canflush);
        SetWQJiYanZheng(BianHao, jieMiMeiLi, canflush);
    }

    public void SetWQJiYanZheng(int BianHao, int Count, bool canflush = true)
    {
        string YanZhengKey = GMKeys.K_HB_WPL + BianHao.ToString();
        // QiaoGe_SHuoD1T writes the value that GetWQJiYanZheng reads back with QiaoGe_HuoD1T. The
        // getter returns -1 when the key is missing.
        SunnyPlayerPrefs.QiaoGe_SHuoD1T(YanZhengKey, Count, canflush);
    }

    public int GetWQJiYanZheng(int BianHao)
    {
        string YanZhengKey = GMKeys.K_HB_WPL + BianHao.ToString();
        if (!SunnyPlayerPrefs.HasKey(YanZhengKey))
        {
            return -1;
        }
        return SunnyPlayerPrefs.QiaoGe_HuoD1T(YanZhengKey);
    }

    string GetZuoLuoXXDJ(int BianHao)
    {
        return FaLaoHuHang.JiaFaLao(0);
    }

    public void SetZuoLuoXXDJ(int BianHao, string dj)
    {

    }

    /// <summary>
    /// 佐罗是不是new
    /// </summary>
    /// <param name="weaponId"></param>
    /// <returns></returns>
    public bool GetZuoLuoIsNewInPrefs(int weaponId)
    {
        // A missing key reads as false.
        string YanZhengKey = GMKeys.KW_IN_ + weaponId.ToString();
        return SunnyPlayerPrefs.HasKey(YanZhengKey) && SunnyPlayerPrefs.GetBool(YanZhengKey);
    }

    public void SetZuoLuoIsNewInPrefs(int weaponId, bool isNew, bool isFlush = true)
    {
        string YanZhengKey = GMKeys.KW_IN_ + weaponId.ToString();
        SunnyPlayerPrefs.SetBool(YanZhengKey, isNew, isFlush);
    }

    /// <summary>
    /// 获取玩家是否拥有道光 true宝箱 false不拥有
    /// </summary>
    /// <param name="daoGuangIdMi"></param>
    /// <returns></returns>
    public string GetIsOwnDaoGuang(string daoGuangIdMi)
    {
        // Without a user, the result is JiaFaLao(UserID + "0"), e.g. from "-10" when the id is
        // "-1".
        var UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return FaLaoHuHang.JiaFaLao(UserID + "0");
        }

        // Every occurrence of the user id is removed from the JieFaLaoZi result. For example, user
        // "abc" and text "abcDaoGuang_Default1" give "DaoGuang_Default1".
        var daoGuangId = FaLaoHuHang.JieFaLaoZi(daoGuangIdMi).Replace(UserID, "");
        // Ids starting with "DaoGuang_Default" count as owned without any stored key.
        if (daoGuangId.StartsWith("DaoGuang_Default"))
        {
            return FaLaoHuHang.JiaFaLao(UserID + daoGuangId);
        }

        // Unlike the DDG key, this key is plain text. The stored value is returned unchanged,
        // exactly as SetIsOwnDaoGuang wrote it.
        string key = "K_ZL_IWDG_" + daoGuangId;
        if (!SunnyPlayerPrefs.HasKey(key))
        {
            return FaLaoHuHang.JiaFaLao(UserID + "0");
        }

        var id = SunnyPlayerPrefs.GetString(key);
        return id;
    }

    /// <summary>
    /// 设置玩家拥有道光
    /// </summary>
    /// <param name="daoGuangIdMi">道光Id</param>
    /// <param name="isOwnMi">true宝箱 false不拥有</param>
    public void SetIsOwnDaoGuang(string daoGuangIdMi, string isOwnMi)
    {
        var UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }

        // Derives the id exactly as GetIsOwnDaoGuang does, so both address the same key. isOwnMi
        // is stored as given.
        var daoGuangId = FaLaoHuHang.JieFaLaoZi(daoGuangIdMi).Replace(UserID, "");
        string key = "K_ZL_IWDG_" + daoGuangId;
        SunnyPlayerPrefs.SetString(key, isOwnMi);
    }

    /// <summary>
    /// 获取佐罗默认使用的道光
    /// </summary>
    /// <param name="characterId"></param>
    /// <returns></returns>
    public string GetCurEquipDaoGuang(int characterId)
    {
        // The key is unique per character and user and is passed through JiaFaLao. The result is
        // "" when there is no user or nothing is stored.
        var UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return "";
        }

        var key = FaLaoHuHang.JiaFaLao($"K_ZL_DDG_{characterId}_{UserID}");
        if (!SunnyPlayerPrefs.HasKey(key))
        {
            return "";
        }

        return SunnyPlayerPrefs.GetString(key);
    }

    /// <summary>
    /// 设置佐罗当前使用的道光
    /// </summary>
    /// <param name="daoGuangIdMi"></param>
    /// <param name="characterId"></param>
    public void SetCurEquipDaoGuang(string daoGuangIdMi, int characterId)
    {
        var UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }

        // Same key as GetCurEquipDaoGuang. daoGuangIdMi is stored unchanged.
        string key = FaLaoHuHang.JiaFaLao($"K_ZL_DDG_{characterId}_{UserID}");
        SunnyPlayerPrefs.SetString(key, daoGuangIdMi);
    }

    /// <summary>
    /// 佐罗道光是不是new
    /// </summary>
    /// <param name="daoGuangId"></param>
    /// <returns></returns>
    public bool GetIsNewDaoGuang(string daoGuangId)
    {
        // A missing key reads as false.
        var key = Key_DaoGuangIsNew + daoGuangId;
        return SunnyPlayerPrefs.HasKey(key) && SunnyPlayerPrefs.GetBool(key);
    }

    /// <summary>
    /// 设置佐罗道光是不是new
    /// </summary>
    /// <param name="daoGuangId"></param>
    /// <param name="isNew"></param>
    public void SetIsNewDaoGuang(string daoGuangId, bool isNew)
    {
        // Writes only on change. Because a missing key reads as false, setting false on an unseen
        // DaoGuang creates no key.
        if (GetIsNewDaoGuang(daoGuangId) != isNew)
        {
            var key = Key_DaoGuangIsNew + daoGuangId;
            SunnyPlayerPrefs.SetBool(key, isNew);
        }
    }
}
