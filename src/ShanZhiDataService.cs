/*
 * Keeps per-user records for ShanZhi parts and poses in PreviewLabs.SunnyPlayerPrefs: ownership,
 * try and new flags, fragment counts, the equipped pose, presets, the plus marker and display
 * toggles. Ownership, try, count and pose values move in and out as strings built by
 * FaLaoHuHang.JiaFaLao or QiaoGeNiuBi.BoJiBan rather than as plain booleans or numbers. Setters
 * decode what they are given and compare it with the part id plus a literal suffix. Many keys and
 * values embed the current Jinx user id, so each method that fetches it logs an error and stops
 * before touching storage when the id is empty or "-1". GetPartIsOwnInPrefs also moves older
 * plain-boolean ownership entries into the newer record and deletes the old key.
 */
using UnityEngine;
using BrireRel;
using PreviewLabs;

/// <summary>
/// 闪制数据服务，专门保存与闪制操作相关的保存数据的用户userdefault记录
/// </summary>
public class ShanZhiDataService : SingleTon<ShanZhiDataService>
{
    /// <summary>
    /// Prefix for the older equipment ownership key, with the part id and JiaoD appended, and for
    /// the isShaBi key.
    /// </summary>
    string OWN_KEY { get { return GMKeys.KE_; } }

    /// <summary>
    /// Prefix for the default part id of non-FaXing types, followed by the numeric part type, "_"
    /// and the character id.
    /// </summary>
    string PART { get { return GMKeys.KEP_; } }
    /// <summary>
    /// Prefix for the new flag of non-FaXing parts; the FaXing counterpart is FX_NEW_KEY.
    /// </summary>
    string IS_NEW_EQUIPMENT_PART_KEY { get { return GMKeys.KE_IN_; } }
    /// <summary>
    /// Try-flag prefix for non-FaXing parts. As a field it is read from GMKeys once at
    /// construction, while the properties above read GMKeys on every access.
    /// </summary>
    string EQUIPMENT_PART_ISTRY_KEY = GMKeys.KE_IST_;
    /// <summary>
    /// Key holding the equipment id that the guide selects by default.
    /// </summary>
    string Choose_DefaulequipmentId { get { return GMKeys.K_G_CDE; } }
    /// <summary>
    /// FaXing default-id prefix, followed by "c" and the character id padded to three digits.
    /// </summary>
    static string CHARACTER_DEFAULT_FX_ID { get { return GMKeys.KH_D_; } }
    /// <summary>
    /// Prefix of the older FaXing ownership key, followed only by the part id with no JiaoD.
    /// </summary>
    static string FX_KEY { get { return GMKeys.KH_; } }
    static string FX_NEW_KEY { get { return GMKeys.KH_IN_; } }
    static string FX_IS_TRY_KET = GMKeys.KH_IST_;
    /// <summary>
    /// Prefix for the pose new flag, followed by the plain pose id.
    /// </summary>
    string Key_PoseIsNew = GMKeys.K_SZOP_IN_;
    /// <summary>
    /// Preset prefix; GetYuSheValue and SetYuSheValue append the slot index.
    /// </summary>
    static string Key_ShanZhiYuShe = GMKeys.K_SZ_YS_;
    static string Key_ShanZhiYuSheCount =  GMKeys.K_SZ_YSC;
    /// <summary>
    /// Prefix for the per-part plus flag used by GetIsUseShanZhiPlus and SetIsUseShanZhiPlus.
    /// </summary>
    string key_UsePlus = GMKeys.K_SZ_UP;
    /// <summary>
    /// Prefixes for the per-character display toggles, formatted as prefix_cNNN_partId.
    /// </summary>
    static string Key_NeedShowSpecialBone = GMKeys.K_SZ_SBS;
    static string Key_NeedShowSiWa = GMKeys.K_SZ_SWS;

    public void SetPartToOwnInPrefs(IPartData part, string YouBu, int JiaoD = 0, bool canFlash = true)
    {
        // YouBu counts as owned only if it decodes to the part id plus "_8888", the value
        // GetPartIsOwnInPrefs returns for an owned part. bool.ToString gives "True" or "False",
        // which is the text the reader compares against.
        var own_cheat = FaLaoHuHang.JieFaLaoZi(YouBu).Equals(part.UniqueId + "_8888");
        string UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        // For part "e100" and user "42", an owned part stores JiaFaLao("e10042True") and a
        // non-owned one stores JiaFaLao("e10042False").
        var userOwnValue = FaLaoHuHang.JiaFaLao(part.UniqueId + UserID + own_cheat.ToString());
        // The key text is a literal, trailing space included, and it must stay identical to YanKey
        // in GetPartIsOwnInPrefs or the reader will not find this record.
        PreviewLabs.SunnyPlayerPrefs.SetString(FaLaoHuHang.JiaFaLao("GMKeys.K_E2Y4Z6_ " + part.UniqueId), userOwnValue, canFlash);
    }


    public string GetPartIsOwnInPrefs(IPartData part, int JiaoD = 0)
    {
        string UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            // Without a user id, returns the same not-owned form that GetPartIsTryInPrefs uses,
            // and stores nothing.
            return FaLaoHuHang.JiaFaLao(6354);
        }
        bool isOwn = false;
        bool OwnerTemp = false;


        string partOwnKey;
        string oldOwnKey;
        // The marker key in partOwnKey decides which path runs below. FaXing parts use a different
        // marker and an older key without JiaoD; for other types, JiaoD 0 on part "e100" gives
        // OWN_KEY + "e1000".
        if (part.PartType == ZBPartType.FaXing)
        {
            partOwnKey = GMKeys.K_SHYZ;
            oldOwnKey = FX_KEY + part.UniqueId;
        }
        else
        {
            partOwnKey = GMKeys.K_SEYZ;
            oldOwnKey = OWN_KEY + part.UniqueId + JiaoD.ToString();
        }

        // Must match the key text written by SetPartToOwnInPrefs.
        var YanKey = "GMKeys.K_E2Y4Z6_ " + part.UniqueId;
        var YanKeyJiaMiNew = FaLaoHuHang.JiaFaLao(YanKey);

        // Overwrites the part's validation record with the fixed value JiaFaLao("zuobi"), so the
        // comparison further down can no longer succeed for it. Also reports the part through
        // FlurryStatisticsGame, calls ShowYouCHEATme and forces isOwn to false.
        void SetPlayerZhuanBeiZuoBi() {
            Debug.Log("作弊了：" + part.UniqueId);
            FlurryStatisticsGame.RewriteEquipOwner(part.UniqueId);
            var zuobiMi = FaLaoHuHang.JiaFaLao("zuobi");
            PreviewLabs.SunnyPlayerPrefs.SetString(YanKeyJiaMiNew, zuobiMi, false);
            GameGate.sharedInstance.ShowYouCHEATme("XiuTaoZhuang");
            isOwn = false;
        }

        // Writes the validation record from the current OwnerTemp; it is only called after
        // OwnerTemp and isOwn have both become true.
        void SetZhuanBeiYanZhengZhuantai() {
            var useOwnPartValueMi = FaLaoHuHang.JiaFaLao(part.UniqueId + UserID + OwnerTemp.ToString());
            PreviewLabs.SunnyPlayerPrefs.SetString(YanKeyJiaMiNew, useOwnPartValueMi, false);
        }



        // With the marker present, the validation record alone decides ownership.
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(partOwnKey))
        {
            if (PreviewLabs.SunnyPlayerPrefs.HasKey(YanKeyJiaMiNew)) {
                var ownJM = FaLaoHuHang.JieFaLaoZi(PreviewLabs.SunnyPlayerPrefs.GetString(YanKeyJiaMiNew));
                // OwnerTemp is set to true only so that its ToString yields "True". As a result, a
                // record written with "False" by SetPartToOwnInPrefs reads as not owned.
                OwnerTemp = true;
                // For part "e100" and user "42", the stored value must decode to exactly
                // "e10042True". The same record read under another user id fails.
                bool checkIsOwneMi = ownJM == part.UniqueId + UserID + OwnerTemp.ToString();
                isOwn = checkIsOwneMi;
            }
            else {
                // A marker with no validation record counts as not owned.
                isOwn = false;
            }

        }
        else
        {
            // Having a validation record but no marker is handled as tampering.
            if (PreviewLabs.SunnyPlayerPrefs.HasKey(YanKeyJiaMiNew))
            {
                SetPlayerZhuanBeiZuoBi();
            }
            else
            {
                // Both branches use the same expression; only the oldOwnKey chosen earlier differs
                // between part types.
                if (part.PartType == ZBPartType.FaXing)
                {
                    isOwn = PreviewLabs.SunnyPlayerPrefs.HasKey(oldOwnKey) && PreviewLabs.SunnyPlayerPrefs.GetBool(oldOwnKey);

                }
                else
                {
                    isOwn = PreviewLabs.SunnyPlayerPrefs.HasKey(oldOwnKey) && PreviewLabs.SunnyPlayerPrefs.GetBool(oldOwnKey);

                }

                // This migrates the older boolean into a validation record, but only when it was
                // true.
                OwnerTemp = isOwn;
                if (isOwn)
                {
                    SetZhuanBeiYanZhengZhuantai();
                }
            }
        }

        //清除老版存储
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(oldOwnKey))
        {
            // The older key is deleted whichever path ran above, so its value can only be migrated
            // once.
            PreviewLabs.SunnyPlayerPrefs.DeleteKey(oldOwnKey, true);
        }

        //非拥有状态随机化处理
        if (!isOwn)
        {
            // UnityEngine.Random.Range with ints excludes the upper bound, so the not-owned result
            // wraps a value from 0 to 7776 and usually differs between calls.
            return FaLaoHuHang.JiaFaLao(Random.Range(0, 7777));
        }
        else {
            // The owned form that SetPartToOwnInPrefs and GetOwnShanZhiPartSuiPianCount check for.
            return FaLaoHuHang.JiaFaLao(part.UniqueId + "_8888");
        }
    }

    public void SetPartToTryInPrefs(IPartData part, string YouBu, bool isFlush = true)
    {
        // The part keeps YouBu as given, while storage below keeps only a plain boolean.
        part.IsTry = YouBu;
        // Try is true only when YouBu decodes to the part id plus "_7777", the value
        // GetPartIsTryInPrefs returns.
        var isTry = FaLaoHuHang.JieFaLaoZi(YouBu).Equals(part.UniqueId + "_7777");
        if (part.PartType == ZBPartType.FaXing)
        {
            var istrry_key = FX_IS_TRY_KET + part.UniqueId;
            // Writes only when the key already exists or the value is true. A false therefore
            // never creates a key, but it does overwrite an existing true.
            if (PreviewLabs.SunnyPlayerPrefs.HasKey(istrry_key) | isTry)
            {
                // The FaXing branch always passes true as the third argument, whatever isFlush is.
                PreviewLabs.SunnyPlayerPrefs.SetBool(FX_IS_TRY_KET + part.UniqueId, isTry, true);
            }
        }
        else
        {
            var istrry_key = EQUIPMENT_PART_ISTRY_KEY + part.UniqueId;
            if (PreviewLabs.SunnyPlayerPrefs.HasKey(istrry_key) | isTry)
            {
                PreviewLabs.SunnyPlayerPrefs.SetBool(istrry_key, isTry, isFlush);
            }
        }
    }
    public string GetPartIsTryInPrefs(IPartData part)
    {
        string keyIstry;
        if (part.PartType == ZBPartType.FaXing)
        {
            keyIstry = FX_IS_TRY_KET + part.UniqueId;
        }
        else
        {
            keyIstry = EQUIPMENT_PART_ISTRY_KEY + part.UniqueId;
        }
        // A missing key counts as not trying.
        var jiMi = (PreviewLabs.SunnyPlayerPrefs.HasKey(keyIstry) && PreviewLabs.SunnyPlayerPrefs.GetBool(keyIstry));
        if (!jiMi) {
            // The same not-owned form GetPartIsOwnInPrefs returns when the user id is missing.
            return FaLaoHuHang.JiaFaLao(6354);
        }

        return FaLaoHuHang.JiaFaLao(part.UniqueId + "_7777");
    }

    public bool GetPartIsNewInPrefs(IPartData part)
    {
        string newKey;
        if (part.PartType == ZBPartType.FaXing)
        {
            newKey = FX_NEW_KEY + part.UniqueId;
        }
        else
        {
            newKey = IS_NEW_EQUIPMENT_PART_KEY + part.UniqueId;
        }

        // A missing key reads as false.
        return PreviewLabs.SunnyPlayerPrefs.HasKey(newKey) && PreviewLabs.SunnyPlayerPrefs.GetBool(newKey);
    }
    public void SetPartIsNewInPrefs(IPartData part, bool isNew, bool flushNow = false)
    {
        string newKey;
        
        if (part.PartType == ZBPartType.FaXing)
        {
            newKey = FX_NEW_KEY + part.UniqueId;
        }
        else
        {
            newKey = IS_NEW_EQUIPMENT_PART_KEY + part.UniqueId;
        }
        // Writes unconditionally; flushNow defaults to false, unlike most setters here.
        PreviewLabs.SunnyPlayerPrefs.SetBool(newKey, isNew, flushNow);
    }


    public void SetPartStarLevelInPrefs(string partId, string XJ)
    {
    }
    public string GetPartStarLevelInPrefs(string partId)
    {
        return FaLaoHuHang.JiaFaLao(0);
    }

    /// <summary>
    /// 获得闪制部件数量
    /// </summary>
    /// <param name="partData"></param>
    /// <returns></returns>
    public string GetOwnShanZhiPartSuiPianCount(IPartData partData)
    {
        // For a part whose IsOwn decodes to the owned form, reports its full HeChengSuiPianCost
        // instead of a stored count. With cost 30 and user 42 that is BoJiBan("3042"). Returns ""
        // when there is no user id.
        string UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return "";
        }
        if (FaLaoHuHang.JieFaLaoZi(partData.IsOwn).Equals(partData.UniqueId + "_8888"))
        {
            int FenJie = FaLaoHuHang.JieFaLaoZheng(partData.HeChengSuiPianCost);
            return QiaoGeNiuBi.BoJiBan(string.Format("{0}{1}", FenJie, UserID));
        }

        // The key itself is wrapped. The setter and deleter must build the same plain text,
        // "K_SZ_SPC" + part id + user id.
        string HueCheng = QiaoGeNiuBi.BoJiBan("K_SZ_SPC" + partData.UniqueId + UserID);
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(HueCheng))
        {
            // An unset count reads as zero in the same form, such as BoJiBan("042") for user 42.
            return QiaoGeNiuBi.BoJiBan(string.Format("{0}{1}", 0, UserID));
        }
        return PreviewLabs.SunnyPlayerPrefs.GetString(HueCheng);
    }


    /// <summary>
    /// 设置闪制合成碎片
    /// </summary>
    /// <param name="partId"></param>
    /// <param name="count"></param>
    public void SetOwnShanZhiPartSuiPianCount(string partId, string count)
    {
        string UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        // count is stored verbatim, so callers pass it already in the BoJiBan(number + user id)
        // form the getter returns.
        PreviewLabs.SunnyPlayerPrefs.SetString(QiaoGeNiuBi.BoJiBan("K_SZ_SPC" + partId + UserID), count, true);
    }


    /// <summary>
    /// 删除某个闪制合成碎片
    /// </summary>
    /// <param name="partId"></param>
    public void DelectOwnShanZhiPartSuiPianCount(string partId)
    {
        string UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        // After deletion the getter falls back to the zero form.
        PreviewLabs.SunnyPlayerPrefs.DeleteKey(QiaoGeNiuBi.BoJiBan("K_SZ_SPC" + partId + UserID), true);
    }



    /// <summary>
    /// 大厅打开引导时选中默认装备ID
    /// </summary>
    /// <param name="EquipmentID"></param>
    public void SetGuideChooseDefalutEquipment(int EquipmentID) {
        PreviewLabs.SunnyPlayerPrefs.SetInt(Choose_DefaulequipmentId, EquipmentID, true);
    }





    public int GetGuideChooseDefalutEquipment()
    {
        // Returns 0 when the guide default was never stored.
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(Choose_DefaulequipmentId)) {
            return 0;
        }
        else {
           return PreviewLabs.SunnyPlayerPrefs.GetInt(Choose_DefaulequipmentId);
        }
    }








    /// <summary>
    /// 获取姿态是否拥有
    /// </summary>
    /// <param name="ziTaiIdMi"></param>
    /// <returns></returns>
    public string IsGotShanZhiPoseInPrefs(string ziTaiIdMi)
    {
        // ziTaiIdMi is a JiaFaLao-wrapped string whose decoded text contains the user id. Decoding
        // it and removing the user id gives the pose id, for example "42Pose_e105" becomes
        // "Pose_e105" for user 42.
        string UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            // With an empty or "-1" user id, returns the not-owned form built from that same id.
            return FaLaoHuHang.JiaFaLao(UserID+"0");
        }




        string ownFlag = "";
        string zitaiPartid = FaLaoHuHang.JieFaLaoZi(ziTaiIdMi).Replace(UserID, "");
        if (zitaiPartid.StartsWith("Pose_default"))
        {
            // Default poses skip storage and get their own id back, wrapped with the user id.
            return FaLaoHuHang.JiaFaLao(UserID + zitaiPartid);
        }
        {
            // Reads the older key, built from the number after "Pose_e": "Pose_e105" gives
            // "K_SZOP_105". A value found there is removed from that key and kept in ownFlag.
            var partID = zitaiPartid.Replace("Pose_e", "");
            var poseKey = string.Format("K_SZOP_{0}", IntTool.Parse(partID));
            if (PreviewLabs.SunnyPlayerPrefs.HasKey(poseKey))
            {
                ownFlag = PreviewLabs.SunnyPlayerPrefs.GetString(poseKey);
                PreviewLabs.SunnyPlayerPrefs.DeleteKey(poseKey, true);
            }
        }
        var localPoseKey = "K_SZOP_" + zitaiPartid;
        //已改变值的
        if (!string.IsNullOrEmpty(ownFlag))
        {
            // The moved value is written under the newer key, "K_SZOP_Pose_e105", and flushed.
            PreviewLabs.SunnyPlayerPrefs.SetString(localPoseKey, ownFlag, true);
        }
        else
        {
            if (PreviewLabs.SunnyPlayerPrefs.HasKey(localPoseKey))
            {
                ownFlag = PreviewLabs.SunnyPlayerPrefs.GetString(localPoseKey);
            }
            else
            {
                // With no record under either key, returns the not-owned form without storing it.
                ownFlag = FaLaoHuHang.JiaFaLao(UserID + "0");
            }
        }




        return ownFlag;
    }

    /// <summary>
    /// 设置姿态是否拥有
    /// </summary>
    /// <param name="ziTaiIdMi"></param>
    /// <param name="isOwnMi"></param>
    public void SetIsGotShanZhiPoseInPrefs(string ziTaiIdMi, string isOwnMi, bool _canFlash = true)
    {
        string UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        string zitaiPartid = FaLaoHuHang.JieFaLaoZi(ziTaiIdMi).Replace(UserID, "");
        // Default poses are never written, which matches the getter returning early for them.
        if (zitaiPartid.StartsWith("Pose_default"))
        {
            return;
        }
        // isOwnMi is stored verbatim, and the getter returns it unchanged.
        PreviewLabs.SunnyPlayerPrefs.SetString("K_SZOP_" + zitaiPartid, isOwnMi, _canFlash);
    }



    /// <summary>
    /// 获取姿态拥有的碎片数量
    /// </summary>
    /// <param name="ziTaiIdMi"></param>
    /// <returns></returns>
    public string GetOwnShanZhiPoseSuiPianCountInPrefs(string ziTaiIdMi)
    {
        string UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return FaLaoHuHang.JiaFaLao(UserID + "0");
        }
        string zitaiPartid = FaLaoHuHang.JieFaLaoZi(ziTaiIdMi).Replace(UserID, "");
        // Unlike part fragment keys, this key does not include the user id; the pose id comes from
        // the decoded, user-stripped input.
        string keySip = "K_SZOPSPC_" + zitaiPartid;
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(keySip))
        {
            // A missing count reads as the zero form JiaFaLao(UserID + "0").
            return FaLaoHuHang.JiaFaLao(UserID + "0");
        }
        return PreviewLabs.SunnyPlayerPrefs.GetString(keySip);
    }


    /// <summary>
    /// 设置姿态获得碎片
    /// </summary>
    /// <param name="ziTaiIdMi"></param>
    /// <param name="ownCountMi"></param>
    public void SetOwnShanZhiPoseSuiPianCountInPrefs(string ziTaiIdMi, string ownCountMi, bool _canFlash = true)
    {
        string UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        string zitaiPartid = FaLaoHuHang.JieFaLaoZi(ziTaiIdMi).Replace(UserID, "");
        string keySip = "K_SZOPSPC_" + zitaiPartid;
        PreviewLabs.SunnyPlayerPrefs.SetString(keySip, ownCountMi,_canFlash);
    }


    /// <summary>
    /// 某个姿态碎片归0
    /// </summary>
    /// <param name="ziTaiIdMi"></param>
    public void DelectOwnShanZhiPoseSuiPianCountInPrefs(string ziTaiIdMi)
    {
        string UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        string zitaiPartid = FaLaoHuHang.JieFaLaoZi(ziTaiIdMi).Replace(UserID, "");
        // After deletion the getter returns the zero form.
        PreviewLabs.SunnyPlayerPrefs.DeleteKey("K_SZOPSPC_" + zitaiPartid, true);
    }


    /// <summary>
    /// 获取当前装配中的姿态
    /// </summary>
    /// <returns></returns>
    public string GetCurEquipPose(int characterId =0)
    {
        string UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return "";
        }
        // One record per character and user; for character 3 and user 42 the key is
        // JiaFaLao("K_SZCP_3_42"). Returns "" when nothing is equipped.
        string Mi = FaLaoHuHang.JiaFaLao(string.Format("K_SZCP_{0}_{1}", characterId,UserID));
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(Mi))
        {
            return "";
        }
        return PreviewLabs.SunnyPlayerPrefs.GetString(Mi);
    }


    /// <summary>
    /// 设置当前装配姿态
    /// </summary>
    /// <param name="ziTaiIdMi"></param>
    public void SetCurEquipPose(string ziTaiIdMi, int characterId =0)
    {
        string UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        // Stores ziTaiIdMi verbatim under the same key scheme as GetCurEquipPose.
        PreviewLabs.SunnyPlayerPrefs.SetString(FaLaoHuHang.JiaFaLao(string.Format("K_SZCP_{0}_{1}", characterId, UserID)), ziTaiIdMi, true);
    }


    /// <summary>
    /// 是否是姿态是否是新的
    /// </summary>
    /// <param name="ziTaiId"></param>
    /// <returns></returns>
    public bool GetIsNewPose(string ziTaiId)
    {
        var Key = Key_PoseIsNew + ziTaiId;
        // A missing key reads as false.
        return PreviewLabs.SunnyPlayerPrefs.HasKey(Key) && PreviewLabs.SunnyPlayerPrefs.GetBool(Key);
    }


    /// <summary>
    /// 设置姿态是否是新的
    /// </summary>
    /// <param name="ziTaiId"></param>
    /// <param name="isNew"></param>
    public void SetIsNewPose(string ziTaiId, bool isNew, bool _canFlash = true)
    {
        // Writes only when the value changes, so repeated calls do not rewrite or flush.
        if (GetIsNewPose(ziTaiId) != isNew)
        {
            PreviewLabs.SunnyPlayerPrefs.SetBool(Key_PoseIsNew + ziTaiId, isNew, _canFlash);
        }
    }

    public string CanCheckOldUserZiTai()
    {
        string UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return "";
        }
        // The key wraps "K_SZICP" plus the user id, so each user has a separate record.
        var MiUSserKey = FaLaoHuHang.JiaFaLao("K_SZICP" + UserID);
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(MiUSserKey))
        {
            // With no record, returns a fixed wrapped value instead of "".
            return FaLaoHuHang.JiaFaLao("NiMaBiDe");
        }
        return PreviewLabs.SunnyPlayerPrefs.GetString(MiUSserKey);
    }
    public void SetOldUserIsCheckZiTai(string miValue)
    {
        string UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        // miValue is stored verbatim under the key CanCheckOldUserZiTai reads.
        PreviewLabs.SunnyPlayerPrefs.SetString(FaLaoHuHang.JiaFaLao("K_SZICP" + UserID), miValue, true);
    }


    /// <summary>
    /// 是否是欺骗值
    /// </summary>
    /// <returns></returns>
    public bool isShaBi()
    {
        string key = OWN_KEY + "e88888_10";
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(key))
        {
            // Creates the key as false and flushes on first call, so the result stays false unless
            // something else sets it.
            PreviewLabs.SunnyPlayerPrefs.SetBool(key, false, true);
        }
        return PreviewLabs.SunnyPlayerPrefs.GetBool(key);
    }

    /// <summary>
    /// 获取部件型号Id
    /// </summary>
    /// <param name="partType"></param>
    /// <param name="characterId"></param>
    /// <returns></returns>
    public string GetDefaultPartIdInPrefs(ZBPartType partType, int characterId)
    {
        string partTypeKey;
        if (partType == ZBPartType.FaXing)
        {
            // For character 7 the FaXing key ends in "c007". Other types use the numeric enum
            // value, so type 2 and character 7 give PART + "2_7". The setter below must build the
            // same keys.
            partTypeKey = CHARACTER_DEFAULT_FX_ID + string.Format("c{0:000}", characterId);
        }
        else
        {
            partTypeKey = PART + (int)partType + "_" + characterId;
        }
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(partTypeKey))
        {
            return PreviewLabs.SunnyPlayerPrefs.GetString(partTypeKey);
        }
        else
        {
            // "" means no default id was stored for this type and character.
            return "";
        }
    }
    /// <summary>
    /// 设置部件型号id
    /// </summary>
    /// <param name="partType"></param>
    /// <param name="partId"></param>
    /// <param name="characterId"></param>
    public void SetDefaultPartIdInPrefs(ZBPartType partType, string partId, int characterId)
    {
        string partTypeKey = "";
        if (partType == ZBPartType.FaXing)
        {
            partTypeKey = CHARACTER_DEFAULT_FX_ID + string.Format("c{0:000}", characterId);
        }
        else
        {
            partTypeKey = PART + (int)partType + "_" + characterId;
        }
        PreviewLabs.SunnyPlayerPrefs.SetString(partTypeKey, partId, true);
    }

    /// <summary>
    /// 获取闪制预设值
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public string GetYuSheValue(int index)
    {
        // Each preset slot is a separate key; an unset slot returns "".
        string key = Key_ShanZhiYuShe + index.ToString();
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(key))
        {
            return PreviewLabs.SunnyPlayerPrefs.GetString(key);
        }
        return "";
    }
    public void SetYuSheValue(int index, string value, bool needFlush = true)
    {
        string key = Key_ShanZhiYuShe + index.ToString();
        PreviewLabs.SunnyPlayerPrefs.SetString(key, value, needFlush);
    }

    /// <summary>
    /// 当前闪制部件使用进化部件
    /// </summary>
    /// <param name="part"></param>
    public string GetShanZhiIsPlusInPrefs(IPartData part)
    {
        string UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (!string.IsNullOrEmpty(UserID) && !"-1".Equals(UserID))
        {
            // Returns the stored plus record or "". A missing user id only logs here and still
            // returns "".
            string HueCheng = QiaoGeNiuBi.BoJiBan("K_SZ_P" + part.UniqueId + UserID);
            if (PreviewLabs.SunnyPlayerPrefs.HasKey(HueCheng))
            {
                return  PreviewLabs.SunnyPlayerPrefs.GetString(HueCheng);
            }
        }
        else
        {
            Debug.LogError("代码错误UDERID为空无法加密");
        }
        return "";
    }

    /// <summary>
    /// 设置当前闪制部件使用进化部件
    /// </summary>
    /// <param name="part"></param>
    public void SetShanZhiIsPlusInPrefs(IPartData part)
    {
        string UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        // Stores one fixed wrapped value, BoJiBan(UserID + "7777"); no value for false is written.
        PreviewLabs.SunnyPlayerPrefs.SetString(QiaoGeNiuBi.BoJiBan("K_SZ_P" + part.UniqueId + UserID), QiaoGeNiuBi.BoJiBan(UserID + "7777"), true);
    }

    /// <summary>
    /// 获取该装备部件是否使用了加号
    /// </summary>
    /// <param name="part"></param>
    public bool GetIsUseShanZhiPlus(IPartData part)
    {
        // The key appends the part object itself, so it depends on that object's ToString result.
        var mkey = key_UsePlus + part;
        return PreviewLabs.SunnyPlayerPrefs.HasKey(mkey) && PreviewLabs.SunnyPlayerPrefs.GetBool(mkey);
    }




    /// <summary>
    /// 设置该装备部件是否使用了加号
    /// </summary>
    /// <param name="part"></param>
    /// <param name="usePlus"></param>
    public void SetIsUseShanZhiPlus(IPartData part, bool usePlus)
    {
        PreviewLabs.SunnyPlayerPrefs.SetBool(key_UsePlus + part, usePlus, true);
    }



    /// <summary>
    /// 获取角色部件 奇特骨骼是否需要显示
    /// </summary>
    /// <param name="partData"></param>
    /// <param name="characterId"></param>
    /// <returns></returns>
    public bool GetNeedShowSpecialBoneGobj(IPartData partData, int characterId)
    {
        // For character 5 the key contains "_c005_". When no key is stored, the part's
        // IsOpenSpecialBoneMoRenValue supplies the default.
        var mkey = string.Format("{0}_c{1:000}_{2}", Key_NeedShowSpecialBone, characterId, partData.UniqueId);
        var isGot = PreviewLabs.SunnyPlayerPrefs.HasKey(mkey);
        if (isGot)
        {
            isGot = PreviewLabs.SunnyPlayerPrefs.GetBool(mkey);
        }
        else {
            isGot = partData.IsOpenSpecialBoneMoRenValue;
        }
        return isGot;
    }
    /// <summary>
    /// 设置角色部件 奇特骨骼是否需要显示
    /// </summary>
    /// <param name="show"></param>
    /// <param name="characterId"></param>
    public void SetNeedShowSpecialBoneGobj(string partId, bool show, int characterId)
    {
        // partId must equal the UniqueId the getter uses, or the getter will not find this
        // setting.
        PreviewLabs.SunnyPlayerPrefs.SetBool(string.Format("{0}_c{1:000}_{2}", Key_NeedShowSpecialBone, characterId, partId), show, true);
    }

    /// <summary>
    /// 获取角色部件 丝袜是否需要显示
    /// </summary>
    /// <param name="partData"></param>
    /// <param name="characterId"></param>
    /// <returns></returns>
    public bool GetNeedShowSiWa(IPartData partData, int characterId)
    {
        var mkey = string.Format("{0}_c{1:000}_{2}", Key_NeedShowSiWa, characterId, partData.UniqueId);
        // Unlike the special-bone toggle, a missing key means shown, so this returns true until
        // false is stored.
        return !PreviewLabs.SunnyPlayerPrefs.HasKey(mkey) || PreviewLabs.SunnyPlayerPrefs.GetBool(mkey);
    }
    /// <summary>
    /// 设置角色部件 丝袜是否需要显示
    /// </summary>
    /// <param name="show"></param>
    /// <param name="characterId"></param>
    public void SetNeedShowSiWa(string partId, bool show, int characterId)
    {
        PreviewLabs.SunnyPlayerPrefs.SetBool(string.Format("{0}_c{1:000}_{2}", Key_NeedShowSiWa, characterId, partId), show, true);
    }


    /// <summary>
    /// No setup is needed, because every method reads SunnyPlayerPrefs directly on each call.
    /// </summary>
    public override void OnInitService()
    {
        
    }
}
