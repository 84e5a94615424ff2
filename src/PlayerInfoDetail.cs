/*
 * Holds the profile shown for a player, filled in one of two ways. The self constructor pulls each
 * value from local services reached through JinxServiceFactory. The index-and-columns constructor
 * reads another player's values from a ';'-split string and uses fallbacks for fields that are
 * missing or invalid. ToExtraDataString writes the same fields back in the exact order the parsing
 * constructor reads them, so the two must change together.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class PlayerInfoDetail
{
    /// <summary>
    /// Any exception while reading the local services is logged and turns into a null result, so
    /// callers must handle null.
    /// </summary>
    public static PlayerInfoDetail BuildSelfPlayerInfoDetail()
    {
        try
        {
            return new PlayerInfoDetail(JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter());
        }
        catch(Exception e)
        {
            Debug.LogError("showrankerror" + e);
            return null;
        }

    }
    protected PlayerInfoDetail(RoleDetailData mgrCharacter)
    {
        IsSelf = true;
        // Drops the first character of characterId and parses the rest, so an id such as x12 gives
        // 12. That number selects the default hair and equipment parts below.
        int nCharacterID = int.Parse(mgrCharacter.characterId.Substring("1".Length));
        BuildNickNameAndUserIcon();
        BuildWeaponInfo();
        BuildSkinInfo();
        BuildHairInfo(nCharacterID);
        BuildEquipmentInfo(nCharacterID);
        BuildMultiplier();
        BuildYueKaId();

        PlayerLevel = int.Parse(mgrCharacter.level.ToString());
        PlayerTravel = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetMaxTravel();
        PlayerHighScore = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetHistoryMaxScore();
        HuiZhangLevel = JinxServiceFactory.SharedJinxServiceFactory().GetLeiLiDataManager().GetCurLeiLiData().Level;
        UserGender = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetPlayerGender();
        IsSexyMode = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetUseSexyMode();
        TuiType = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetTuiType();
        MeiMaoIndex = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetMeiMaoTypeIndex();
        BuildZiTaiId();
        BuildYueSheDatas();

        // RankCardId stays empty unless an owned card is in use, following the rule in
        // GetDefaultLeaderboardCardData.
        LeaderboardCardData defaultLeaderboardCardData = JinxServiceFactory.SharedJinxServiceFactory().GetLeaderboardCardDataManager().GetDefaultLeaderboardCardData();
        RankCardId = defaultLeaderboardCardData == null ? "" : defaultLeaderboardCardData.UniqueId;
    }
    /// <summary>
    /// With no user id, or the id -1, the pose comes from the default pose config. Otherwise the
    /// equipped pose at index 0 is passed through FaLaoHuHang.JieFaLaoZi and every occurrence of
    /// the user id is removed from the result.
    /// </summary>
    private void BuildZiTaiId()
    {
        string userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            ZiTaiConfigId = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetShanZhiMoRenZiTaiConfig().ZiTaiId;
        }
        else
        {
            ZiTaiConfigId = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetCurEquipPose(0);
            ZiTaiConfigId = FaLaoHuHang.JieFaLaoZi(ZiTaiConfigId).Replace(userId, "");
        }
    }
    private void BuildNickNameAndUserIcon()
    {
        string jsonStr = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserInfo();
        LitJson.JsonData jsonData = null;
        // Empty text means no JSON is parsed; the else branch then sets the nickname to Guest and
        // uses the default icon.
        if (!string.IsNullOrEmpty(jsonStr))
        {
            jsonData = LitJson.JsonMapper.ToObject(jsonStr);
        }
        if (jsonData != null)
        {
            // When the JSON has no nickName entry, NickName stays null.
            if (jsonData["nickName"] != null)
            {
                NickName = jsonData["nickName"].ToString();
            }

            if (jsonData["picString"] != null)
            {
                PicString = jsonData["picString"].ToString();
            }

            // An icon string that is missing or does not begin with a is replaced by the default
            // icon.
            if (PicString == null || !PicString.StartsWith("a"))
            {
                PicString = JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetMoRenICON();
            }
        }
        else
        {
            NickName = "Guest";
            PicString = JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetMoRenICON();
        }
    }
    private void BuildWeaponInfo()
    {
        var defaultZuoLuoData = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetDefaultZuoLuo();
        bool isTry0 = FaLaoHuHang.JieFaLaoZi(defaultZuoLuoData.IsTry).Equals(defaultZuoLuoData.UniqueId + "_7777");
        bool isOwn0 = FaLaoHuHang.JieFaLaoZi(defaultZuoLuoData.IsOwn).Equals(defaultZuoLuoData.UniqueId + "_8888");

        // The default item is replaced by GetOwnMaxLevelZuoLuo when it is on trial (decoded IsTry
        // equals UniqueId plus _7777) or not owned (decoded IsOwn differs from UniqueId plus
        // _8888).
        if (isTry0 || !isOwn0)
        {
            defaultZuoLuoData = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetOwnMaxLevelZuoLuo();
        }
        WeaponID = defaultZuoLuoData.UniqueIdInt;
        // WeaponAtk comes from MeiLi through FaLaoHuHang.JieFaLaoZheng, and WeaponIsHuanHua takes
        // the value of SuoLong.
        WeaponAtk = FaLaoHuHang.JieFaLaoZheng(defaultZuoLuoData.MeiLi);
        WeaponIsHuanHua = defaultZuoLuoData.SuoLong;
    }
    private void BuildHairInfo(int characterId)
    {
        HairID = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetDefaultPartByPartType(ZBPartType.FaXing, characterId).RoleModelEquipPrefabPath;
    }
    private void BuildSkinInfo()
    {
        LuFeiData skinData = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetCharacterDefaultLuFei();
        // The value 0 marks that there is no default skin.
        if (skinData != null)
        {
            SkinID = skinData.GoodListID;
        }
        else
        {
            SkinID = "0";
        }
        // The face part ids are copied from the role service as they are, without the skin checks
        // used when parsing another player.
        PlayerCureEyeGoodsListID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacterCurLeftEyeGoodsListID();
        PlayerCureEye2GoodsListID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacterCurRightEyeGoodsListID();
        PlayerCureMouthGoodsListID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacterCurMouthGoodsListID();
        PlayerCurEyeShadowGoodsListID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacterCurEyeShadowGoodsListID();
    }
    private void BuildEquipmentInfo(int characterId)
    {
        EquipmenPart0 = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetDefaultPartByPartType(ZBPartType.YiFu, characterId).UniqueId;
        EquipmenPart1 = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetDefaultPartByPartType(ZBPartType.ShouTao, characterId).UniqueId;
        EquipmenPart2 = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetDefaultPartByPartType(ZBPartType.KuZi, characterId).UniqueId;
        EquipmenPart3 = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetDefaultPartByPartType(ZBPartType.XieZi, characterId).UniqueId;
    }
    private void BuildMultiplier()
    {
        // Adds the three multipliers and scales the sum to a whole-number percentage, e.g. 0.5 +
        // 0.25 + 0.25 = 1.0 gives 100.
        int nPlayerMultiplier = UnityEngine.Mathf.RoundToInt(
                    (
                        JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetWeaponBasicScoreMultiplier() +
                        JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetEquipmentBasicScoreMultiplier() +
                        JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetCharacterBasicScoreMultiplier()
                    ) * 100
                );
        PlayerMultiplier = nPlayerMultiplier.ToString();

    }
    private void BuildYueKaId()
    {
        // Any exception in this sequence leaves YueKaId empty, including a result shorter than
        // four characters, which makes Substring throw.
        try
        {
            YueKaId = JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager().GetCurYiGouMaiYueKaIdWhitoutTimesTiaoJian();
                string curYiGouMaiYueKaIdMiYao = JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager().GetCurYiGouMaiYueKaIdMiYao();
            if(!string.IsNullOrEmpty(YueKaId))
            {
                // The id is passed through QiaoGeNiuBi.LianHuaQingWenstr, every occurrence of the
                // text from GetCurYiGouMaiYueKaIdMiYao is removed, and the last four characters
                // are cut off, e.g. a 10-character result keeps its first 6.
                YueKaId = QiaoGeNiuBi.LianHuaQingWenstr(YueKaId).Replace(curYiGouMaiYueKaIdMiYao, "");
                YueKaId = YueKaId.Substring(0, YueKaId.Length - 4);
            }
            else
            {
                YueKaId = "";
            }
            
        }
        catch (Exception)
        {
            YueKaId = "";
        }

    }
    private void BuildYueSheDatas()
    {

        List<ShanZhiYuSheData> list = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetYuSheDatas();
        int i = 0;
        // Takes the first three entries in order; slots past the end of a shorter list stay null.
        YuSheData1 = list.Count > i ? list[i++] : null;
        YuSheData2 = list.Count > i ? list[i++] : null;
        YuSheData3 = list.Count > i ? list[i++] : null;
    }

    /// <summary>
    /// _nIndex is the column of the first field. The first fourteen fields, up to PicString, are
    /// read without checks, so a shorter array throws. Every later field is optional and uses a
    /// fallback when absent, which lets shorter strings still load.
    /// </summary>
    protected PlayerInfoDetail(int _nIndex, string[] columns)
    {
        IsSelf = false;
        RoleService roleService = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService();
        WeaponID = IntTool.Parse(columns[_nIndex++]);
        WeaponAtk = IntTool.Parse(columns[_nIndex++]);
        HairID = columns[_nIndex++];
        // SkinID is normalised before the skin lookup. That skin record then decides which eye,
        // mouth and eye shadow parts are accepted below.
        SetOtherSkinId(columns[_nIndex++]);
        LuFeiData locDBSkin = roleService.GetLuFeiData(SkinID);
        EquipmenPart0 = columns[_nIndex++];
        EquipmenPart1 = columns[_nIndex++];
        EquipmenPart2 = columns[_nIndex++];
        EquipmenPart3 = columns[_nIndex++];
        PlayerLevel = IntTool.Parse(columns[_nIndex++]);
        PlayerMultiplier = columns[_nIndex++];
        PlayerTravel = IntTool.Parse(columns[_nIndex++]);
        PlayerHighScore = IntTool.Parse(columns[_nIndex++]);
        NickName = columns[_nIndex++];
        PicString = columns[_nIndex++];
        // Convert.ToBoolean reads the True or False text that ToExtraDataString writes.
        WeaponIsHuanHua = columns.Length > _nIndex ? Convert.ToBoolean(columns[_nIndex++]) : false;
        SetOtherUserGender(columns.Length > _nIndex ? columns[_nIndex++] : "");
        SetOtherEyesball(columns.Length > _nIndex ? columns[_nIndex++] : "", locDBSkin);
        SetOtherMouth(columns.Length > _nIndex ? columns[_nIndex++] : "", locDBSkin);
        SetOtherEyeShadow(columns.Length > _nIndex ? columns[_nIndex++] : "", locDBSkin);
        SetOtherHuiZhangLevel(columns.Length > _nIndex ? columns[_nIndex++] : "");
        SetOtherSexyMode(columns.Length > _nIndex ? columns[_nIndex++] : "");
        SetOtherTuiType(columns.Length > _nIndex ? columns[_nIndex++] : "");
        SetOtherMeiMaoIndex(columns.Length > _nIndex ? columns[_nIndex++] : "");
        SetOtherZiTaiConfigId(columns.Length > _nIndex ? columns[_nIndex++] : "");
        YueKaId = columns.Length > _nIndex ? columns[_nIndex++] : "";
        YuSheData1 = GetOtherYuSheData(columns.Length > _nIndex ? columns[_nIndex++] : "", 1);
        YuSheData2 = GetOtherYuSheData(columns.Length > _nIndex ? columns[_nIndex++] : "", 2);
        YuSheData3 = GetOtherYuSheData(columns.Length > _nIndex ? columns[_nIndex++] : "", 3);
        // RankCardId comes before the second eye field because ToExtraDataString writes them in
        // that order.
        RankCardId = columns.Length > _nIndex ? columns[_nIndex++] : "";
        SetOtherEyesball2(columns.Length > _nIndex ? columns[_nIndex++] : "", locDBSkin);
    }

    /// <summary>
    /// Ids that do not start with k get a k00 prefix, e.g. 5 becomes k005 and 0 becomes k000, while
    /// k12 is kept.
    /// </summary>
    private void SetOtherSkinId(string value)
    {
        SkinID = value;
        if (SkinID == "0" || !SkinID.StartsWith("k"))
        {
            SkinID = "k00" + SkinID;
        }
    }
    private void SetOtherUserGender(string value)
    {
        UserGender = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetRealGenderFromString(value);
    }
    /// <summary>
    /// The received goods id is used only when it resolves to a detail, the skin exists and accepts
    /// it, and the detail is an eyeball part. Otherwise the skin's preferred EyeBalls1 id is used,
    /// or null if the skin or its preference is missing.
    /// </summary>
    private void SetOtherEyesball(string value, LuFeiData locDBSkin)
    {
        ILuFeiDetailData curEyeBallData = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetLuFeiDetailDataByGoodsId(value);
        if (curEyeBallData == null || locDBSkin == null || !locDBSkin.SkinCanUseThisSkinChild(curEyeBallData) || curEyeBallData.DetailType != LuFeiDetailType.EyeBall)
        {
            PlayerCureEyeGoodsListID = locDBSkin?.DetailPreference?.EyeBalls1?.GoodListID;
        }
        else
        {
            PlayerCureEyeGoodsListID = curEyeBallData.GoodListID;
        }
    }
    /// <summary>
    /// Same rule as SetOtherEyesball, but the fallback is EyeBalls3.
    /// </summary>
    private void SetOtherEyesball2(string value, LuFeiData locDBSkin)
    {
        ILuFeiDetailData curEyeBallData = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetLuFeiDetailDataByGoodsId(value);
        if (curEyeBallData == null || locDBSkin == null || !locDBSkin.SkinCanUseThisSkinChild(curEyeBallData) || curEyeBallData.DetailType != LuFeiDetailType.EyeBall)
        {
            PlayerCureEye2GoodsListID = locDBSkin?.DetailPreference?.EyeBalls3?.GoodListID;
        }
        else
        {
            PlayerCureEye2GoodsListID = curEyeBallData.GoodListID;
        }
    }
    /// <summary>
    /// Same rule for a mouth part, falling back to Mouth2.
    /// </summary>
    private void SetOtherMouth(string value, LuFeiData locDBSkin)
    {
        ILuFeiDetailData curMouthData = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetLuFeiDetailDataByGoodsId(value);
        if (curMouthData == null || locDBSkin == null || !locDBSkin.SkinCanUseThisSkinChild(curMouthData) || curMouthData.DetailType != LuFeiDetailType.Mouth)
        {
            PlayerCureMouthGoodsListID = locDBSkin?.DetailPreference?.Mouth2?.GoodListID;
        }
        else
        {
            PlayerCureMouthGoodsListID = curMouthData.GoodListID;
        }
    }
    /// <summary>
    /// Same rule for an eye shadow part, falling back to EyeShadow0.
    /// </summary>
    private void SetOtherEyeShadow(string value, LuFeiData locDBSkin)
    {
        ILuFeiDetailData curShadowData = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetLuFeiDetailDataByGoodsId(value);
        if (curShadowData == null || locDBSkin == null || !locDBSkin.SkinCanUseThisSkinChild(curShadowData) || curShadowData.DetailType != LuFeiDetailType.EyeShadow)
        {
            PlayerCurEyeShadowGoodsListID = locDBSkin?.DetailPreference?.EyeShadow0?.GoodListID;
        }
        else
        {
            PlayerCurEyeShadowGoodsListID = curShadowData.GoodListID;
        }
    }
    /// <summary>
    /// Missing or unparsable text gives level 1.
    /// </summary>
    private void SetOtherHuiZhangLevel(string value)
    {
        int nHuiZhangLevel;
        if(string.IsNullOrEmpty(value) || !IntTool.TryParse(value, out nHuiZhangLevel))
        {
            nHuiZhangLevel = 1;
        }
        HuiZhangLevel = nHuiZhangLevel;
    }
    private void SetOtherSexyMode(string value)
    {
        bool bSexyMode;
        // Missing or invalid text falls back to the local player's own setting from the statistics
        // service, not to a fixed value.
        if (string.IsNullOrEmpty(value) || !bool.TryParse(value, out bSexyMode))
        {
            bSexyMode = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetUseSexyMode();
        }
        IsSexyMode = bSexyMode;
    }
    private void SetOtherTuiType(string value)
    {
        TuiType nTuiType;
        // Enum.TryParse also accepts numeric text. Missing or invalid text falls back to the local
        // player's own value.
        if (string.IsNullOrEmpty(value) || !Enum.TryParse<TuiType>(value, out nTuiType))
        {
            nTuiType = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetTuiType();
        }
        TuiType = nTuiType;
    }
    private void SetOtherMeiMaoIndex(string value)
    {
        int nMeiMaoIndex;
        // Allows a leading sign. Missing or invalid text falls back to the local player's own
        // value.
        if (string.IsNullOrEmpty(value) || !IntTool.TryParse(value, NumberStyles.AllowLeadingSign, out nMeiMaoIndex))
        {
            nMeiMaoIndex = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetMeiMaoTypeIndex();
        }
        MeiMaoIndex = nMeiMaoIndex;
    }
    /// <summary>
    /// Numeric text becomes a Pose_e id padded to two digits, e.g. 3 gives Pose_e03 and 12 gives
    /// Pose_e12. Other text is kept as it is, and empty text gives an empty id.
    /// </summary>
    private void SetOtherZiTaiConfigId(string value)
    { 
        if(string.IsNullOrEmpty(value))
        {
            ZiTaiConfigId = "";
            return;
        }
        int nCurZiTaiId;
        if (IntTool.TryParse(value, NumberStyles.AllowLeadingSign, out nCurZiTaiId))
        {
            ZiTaiConfigId = string.Format("Pose_e{0:D2}", nCurZiTaiId);
        }
        else
        {
            ZiTaiConfigId = value;
        }
    }
    /// <summary>
    /// Empty text yields the object built from the slot number i alone. Otherwise the first
    /// comma-separated piece is skipped, and the next five fill FaXingId, YiFuId, ShouTaoId, KuZiId
    /// and XieZiId in order, with an empty string for any missing piece. For example, x,a,b sets
    /// FaXingId to a and YiFuId to b.
    /// </summary>
    private ShanZhiYuSheData GetOtherYuSheData(string value, int i)
    {
        ShanZhiYuSheData data;
        if (string.IsNullOrEmpty(value))
        {
            data = new ShanZhiYuSheData(i);
        }
        else
        {
            string[] dataColumns = value.Split(",");
            int j = 1;
            data = new ShanZhiYuSheData(i);

            data.FaXingId = dataColumns.Length > j ? dataColumns[j++] : "";
            data.YiFuId = dataColumns.Length > j ? dataColumns[j++] : "";
            data.ShouTaoId = dataColumns.Length > j ? dataColumns[j++] : "";
            data.KuZiId = dataColumns.Length > j ? dataColumns[j++] : "";
            data.XieZiId = dataColumns.Length > j ? dataColumns[j++] : "";
        }
        return data;
    }

    /// <summary>
    /// True for the profile built from local services, false for one parsed from columns.
    /// </summary>
    public bool IsSelf { get; protected set; }

    public string NickName { get; protected set; }

    public string PicString { get; protected set; }

    public int WeaponID { get; protected set; }

    public int WeaponAtk { get; protected set; }

    public string HairID { get; protected set; }

    public string SkinID { get; protected set; }

    public string EquipmenPart0 { get; protected set; }

    public string EquipmenPart1 { get; protected set; }

    public string EquipmenPart2 { get; protected set; }

    public string EquipmenPart3 { get; protected set; }

    public int PlayerLevel { get; protected set; }

    /// <summary>
    /// Holds a whole-number percentage as text.
    /// </summary>
    public string PlayerMultiplier { get; protected set; }

    public int PlayerTravel { get; protected set; }

    public int PlayerHighScore { get; protected set; }

    public string PlayerCureEyeGoodsListID { get; protected set; }

    public string PlayerCureEye2GoodsListID { get; protected set; }

    public string PlayerCureMouthGoodsListID { get; protected set; }

    public string PlayerCurEyeShadowGoodsListID { get; protected set; }

    public int HuiZhangLevel { get; protected set; }

    public bool WeaponIsHuanHua { get; protected set; }

    public JinxGender UserGender { get; protected set; }

    public bool IsSexyMode { get; protected set; }

    public TuiType TuiType { get; protected set; }

    public int MeiMaoIndex { get; protected set; } // 眉毛索引

    public string ZiTaiConfigId { get; protected set; }

    public string YueKaId { get; protected set; } // 月卡ID

    public ShanZhiYuSheData YuSheData1 { get; protected set; }

    public ShanZhiYuSheData YuSheData2 { get; protected set; }

    public ShanZhiYuSheData YuSheData3 { get; protected set; }

    /// <summary>
    /// Empty when no owned card is in use.
    /// </summary>
    public string RankCardId { get; protected set; }

    /// <summary>
    /// Joins thirty fields with ';' in the order the column constructor reads them, with the second
    /// eye id last. No value may itself contain ';' if the string is to read back into the same
    /// fields.
    /// </summary>
    public virtual string ToExtraDataString()
    {
        return WeaponID.ToString() + ";"
              + WeaponAtk.ToString() + ";"
              + HairID + ";"
              + SkinID + ";"
              + EquipmenPart0 + ";"
              + EquipmenPart1 + ";"
              + EquipmenPart2 + ";"
              + EquipmenPart3 + ";"
              + PlayerLevel.ToString() + ";"
              + PlayerMultiplier + ";"
              + PlayerTravel.ToString() + ";"
              + PlayerHighScore.ToString() + ";"
              + NickName + ";"
              + PicString + ";"
              + WeaponIsHuanHua.ToString() + ";"
              + UserGender.ToString() + ";"
              + PlayerCureEyeGoodsListID + ";"
              + PlayerCureMouthGoodsListID + ";"
              + PlayerCurEyeShadowGoodsListID + ";"
              + HuiZhangLevel.ToString() + ";"
              + IsSexyMode.ToString() + ";"
              + TuiType.ToString() + ";"
              + MeiMaoIndex.ToString() + ";"
              + ZiTaiConfigId + ";"
              + YueKaId + ";"
              + YuSheData1.ToPlayerInfoYuSheSaveData() + ";"
              + YuSheData2.ToPlayerInfoYuSheSaveData() + ";"
              + YuSheData3.ToPlayerInfoYuSheSaveData() + ";"
              + RankCardId + ";"
              + PlayerCureEye2GoodsListID;
    }
}
