/*
 * Keeps the choose-role guide's progress and the player's picks made during it. Progress is a step
 * number cached in GuideStep and persisted under GMKeys.K_CR_GS, and the guide counts as done once
 * it passes MaxStep. A step table, read once from the downloaded GuideChooseStepInfo text, maps
 * each step to a GuideChooseType. The Set methods record a pick in the static _guideChooseRoleInfo
 * and write it to the data services at once. CompleteAllChooseGetPart later runs the private Get
 * methods, which fill any missing pick from stored defaults and hand each part over through
 * SetWpYou, SetTZPartToBao, RecordGetLuFei and SetLuFeiDetailIsOwn.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public static class JinxGuideComService
{

    /// <summary>
    /// True once the saved step exceeds MaxStep, e.g. step 6 with MaxStep 5; reading it can also
    /// create the saved step through GetGuideStep.
    /// </summary>
    public static bool isCompleteFaceGuid
    {
        get { return GetGuideStep() > MaxStep; }
    }

    /// <summary>
    /// Zero means not yet read from storage; GetGuideStep loads it on first use.
    /// </summary>
    private static int GuideStep=0;
    // 选人引导界面步骤存储键值
    private static string ChooseRoleGuideStep=GMKeys.K_CR_GS;

    // 选人引导步骤截至数量 20220801
    public static int MaxStep = 5;

    private static GuideChooseRoleInfo _guideChooseRoleInfo;
    private static Dictionary<int, GuideChooseStepInfo> DicGuideChooseStepInfo;
    public static Dictionary<int, GuideChooseStepInfo> IniteGuideChooseStepInfo()
    {
        if (DicGuideChooseStepInfo==null)
        {
            DicGuideChooseStepInfo = new Dictionary<int, GuideChooseStepInfo>();
            int jishu = -1;
            DownLoadServer download = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer();
            string xulie = download.Load("GuideChooseStepInfo", true);
            string[] Config = xulie.Split('\n');
            // 循环读取
            for (int i = 1; i < Config.Length; i++)
            {

                if (Config[i].Trim().Length == 0)
                {

                    // Any rows after a blank line are ignored.
                    break;
                }
                string[] Server = Config[i].Split(new char[2]
                {
                    '\t',' '
                });
                Server = DeleteStringBlank.DeleteBlank(Server);
                GuideChooseStepInfo sever= new GuideChooseStepInfo();
                jishu = 0;

                sever.step = int.Parse(Server[jishu++]);
                sever.StepType = GetGuideChooseType(Server[jishu++]);



                DicGuideChooseStepInfo.Add(sever.step, sever);
            }
        }
        return DicGuideChooseStepInfo;
    }

    private static GuideChooseType GetGuideChooseType(string type)
    {
        // Any name not matched below, including a misspelled one, falls back to skin.
        GuideChooseType _type = GuideChooseType.skin;
        switch (type)
        {
            case "skin":
                _type = GuideChooseType.skin;
                break;
            case "daoguang":
                _type = GuideChooseType.daoguang;
                break;
            case "equipment":
                _type = GuideChooseType.equipment;
                break;
            case "weapon":
                _type = GuideChooseType.weapon;
                break;
            case "mouth":
                _type = GuideChooseType.mouth;
                break;
            case "yanying":
                _type = GuideChooseType.yanying;
                break;
            case "eyesball":
                _type = GuideChooseType.eyesball;
                break;
            default:
                break;
        }
        return _type;
    }
    /// <summary>
    /// 获取选人引导进度
    /// </summary>
    /// <returns></returns>
    public static int GetGuideStep()
    {
        // A cached or stored 0 is read as not loaded, so the store is queried again. With no
        // stored key the guide restarts at step 1, which is also saved.
        if (GuideStep==0)
        {
            bool IsHas = PreviewLabs.SunnyPlayerPrefs.HasKey(ChooseRoleGuideStep);
            
            if (IsHas)
            {
                GuideStep= PreviewLabs.SunnyPlayerPrefs.GetInt(ChooseRoleGuideStep);
            }
            else
            {
                SetGuideStep(1);
            }
        }
        return GuideStep;
    }

    public static void RestGuideStep()
    {
        SetGuideStep(1);
    }

    public static int GetMaxStep()
    {
        return MaxStep;

    }
    /// <summary>
    /// Steps missing from the table return a fallback of step 1 with type skin instead of failing.
    /// </summary>
    public static GuideChooseStepInfo GetStepInfoByStep(int step)
    {
        GuideChooseStepInfo SegInfo;
        bool isGuaga=IniteGuideChooseStepInfo().TryGetValue(step, out SegInfo);
        if (isGuaga)
        {
            return SegInfo;
        }
        else
        {
            SegInfo.step = 1;
            SegInfo.StepType = GuideChooseType.skin;
            return SegInfo;
        }
    }
    // 保存选人引导进度
    public static void SetGuideStep(int step)
    {
        
        GuideStep = step;
        // Updates the cache and the stored value together, so later reads see the new step without
        // a reload, unless the step is 0.
        PreviewLabs.SunnyPlayerPrefs.SetInt(ChooseRoleGuideStep,step, true);
    }


    // 保存当前武器
    public static void SetChooseDefalutWeapon(string weaponID)
    {
        // The first character of the id is dropped and the rest is parsed, e.g. a letter followed
        // by 12 gives 12; a non-numeric remainder throws.
        _guideChooseRoleInfo.weaponID = weaponID;
        JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().SetDefaultWeaponAndIsNotNew(int.Parse(weaponID.Substring(1, weaponID.Length - 1)));
    }
    private static void GetChooseDefalutWeapon()
    {
        ZuoLuoData zuoLuoData;
        // Without a pick from the guide, the service's default weapon is used.
        if (string.IsNullOrEmpty(_guideChooseRoleInfo.weaponID))
        {
             zuoLuoData=JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetDefaultZuoLuo();
        }
        else
        {
            zuoLuoData = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(int.Parse(_guideChooseRoleInfo.weaponID.Substring(1, _guideChooseRoleInfo.weaponID.Length - 1)));
        }

        // The weapon's UniqueId with _8888 appended goes through JiaFaLao, and the result is
        // passed to SetWpYou together with the weapon's numeric id.
        string killCode = FaLaoHuHang.JiaFaLao(zuoLuoData.UniqueId + "_8888");


        JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().SetWpYou(zuoLuoData.UniqueIdInt, killCode, true);

    }


    // 保存刀光
    public static void SetDefalutSlash(string SlashName)
    {
        JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().SetDefaultBaiDaoGuang(SlashName);
    }
    




    // 保存当前装备
    public static void SetChooseDefalutEquip(string equipmentId)
    {
        _guideChooseRoleInfo.equipmentId = equipmentId;
        // Drops the first character of equipmentId and parses the rest. Each part of that
        // equipment then becomes the default for the player's default character.
        List<IPartData> partDatas = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetShanZhiData(int.Parse(equipmentId.Substring(1))).PartDataList;
        int defaultID =JinxServiceFactory.SharedJinxServiceFactory().GetJinxPlayerService().GetDefaultCharacterID();
        for (int k = 0; k < partDatas.Count; k++)
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().SetDefaultEquipmentPart(partDatas[k].PartType, partDatas[k].UniqueId, defaultID);
        }
    }
    private static void GetChooseEquip()
    {

        // With no pick, the parts currently set as default for character 0 are handed over, except
        // FaXing, which GetChooseDefalutHair covers. The first such part also fixes equipmentId as
        // e plus characters 1 and 2 of its UniqueId.
        if (string.IsNullOrEmpty(_guideChooseRoleInfo.equipmentId))
        {
            foreach (KeyValuePair<ZBPartType, IPartData> kv in JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetDefaultEquipmentParts(0))
            {

                if (kv.Key != ZBPartType.FaXing)
                {
                    if (string.IsNullOrEmpty(_guideChooseRoleInfo.equipmentId))
                    {
                        _guideChooseRoleInfo.equipmentId = "e" + kv.Value.UniqueId.Substring(1, 2);
                    }
                    JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().SetTZPartToBao(FaLaoHuHang.JiaFaLao((kv.Value.UniqueId + "_8888")), kv.Value.UniqueId, 0, true);

                }
            }
        }
        else
        {

            // With a pick, four parts are handed over with ids built as equipmentId_k, e.g. e05_0
            // to e05_3 for e05.
            for (int k = 0; k < 4; k++)
            {

                string iteam = _guideChooseRoleInfo.equipmentId + "_" + k;
                JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().SetTZPartToBao(FaLaoHuHang.JiaFaLao((iteam + "_8888")), iteam, 0, true);

            }

        }
        // Characters 1 and 2 of the id give the number, e.g. e05 gives 5; an id shorter than three
        // characters makes Substring throw.
        int EquipID = int.Parse(_guideChooseRoleInfo.equipmentId.Substring(1, 2));
        // 设置当前防具是真正已经使用的装备
        JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().SetGuideChooseDefalutEquipment(EquipID);
    }

    // 头发选人
    public static void SetChooseDefalutHair(string hairid)
    {
        _guideChooseRoleInfo.hairid = hairid;
        
        // Hair is stored for character 0, unlike equipment parts, which use the default character
        // id.
        JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().SetDefaultEquipmentPart(ZBPartType.FaXing , hairid, 0);
    }
    private static void GetChooseDefalutHair()
    {
        // Falls back to character 0's current FaXing part when no hair was picked.
        if (string.IsNullOrEmpty(_guideChooseRoleInfo.hairid))
        {
            _guideChooseRoleInfo.hairid = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetDefaultEquipmentParts(0)[ZBPartType.FaXing].UniqueId;
        }

        JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().SetTZPartToBao(FaLaoHuHang.JiaFaLao((_guideChooseRoleInfo.hairid + "_8888")), _guideChooseRoleInfo.hairid, 0, true);
    }


    // 保存鲁菲皮肤
    public static void SetChooseDefalutSkin(string SkinID)
    {
        _guideChooseRoleInfo.SkinID = SkinID;

        // 12.22 修改，保存皮肤及 皮肤已穿戴
        JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().SetDefaultCharacterIdRoleCurSkin( SkinID);
    }
    private static void GetChooseDefalutSkin()
    {

        // Without a picked skin, the default character's current skin is recorded.
        if (string.IsNullOrEmpty(_guideChooseRoleInfo.SkinID))
        {
            _guideChooseRoleInfo.SkinID= JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().curSkinId;
        }
        JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().RecordGetLuFei(_guideChooseRoleInfo.SkinID);

    }

    /// <summary>
    /// 12.22记录鲁菲脸部信息，根据Type调用方法
    /// </summary>
    /// <param name="dataType"></param>
    /// <param name="FaceBuWeiid"></param>
    public static void SetChooseDefalutFaceDetail(LuFeiDetailType dataType, string FaceBuWeiid)
    {
        // EyeBall sets both the left and right eye to the same id; EyeBall2 and any other type are
        // not stored here.
        switch (dataType)
        {
            case LuFeiDetailType.Mouth:
                _guideChooseRoleInfo.mouthGoodListID = FaceBuWeiid;
                JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().SetDefaultCharacterIdRoleCurMouthGoodsListID(FaceBuWeiid);

                break;
            case LuFeiDetailType.EyeBall:
                _guideChooseRoleInfo.eyeballGoodListID = FaceBuWeiid;
                JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().SetDefaultCharacterIdRoleCurLeftEyeGoodsListID(FaceBuWeiid);
                JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().SetDefaultCharacterIdRoleCurRightEyeGoodsListID(FaceBuWeiid);

                break;
            case LuFeiDetailType.EyeShadow:
                _guideChooseRoleInfo.EyeShadowGoodListID = FaceBuWeiid;
                JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().SetDefaultCharacterIdRoleCurEyeShadowGoodsListID(FaceBuWeiid);
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// 12.22 若脸部未存储数据，则设置鲁菲，脸部数据
    /// </summary>
    public static void SetFaceDeatial()
    {
        // 12.17 改动原因，当前引导中的防具鲁菲选择，武器选择，都是缓存存储。
        // 当_guideChooseRoleInfo对应的信息的ID为空时，取出已存储的数据，从而保证返回值不为空。


        string SkinID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().curSkinId;
        // The skin id is only filled when empty, so a pick made earlier in the guide is kept.
        if (string.IsNullOrEmpty(_guideChooseRoleInfo.SkinID))
        {
            _guideChooseRoleInfo.SkinID = SkinID;
        }

        // Each face id with no pick resolves to the stored or preset value before
        // SetDetailPreference receives all four ids.
        _guideChooseRoleInfo.mouthGoodListID = GetReallSkinDataChildGoodListIDByGoodListID(_guideChooseRoleInfo.mouthGoodListID, LuFeiDetailType.Mouth);

        _guideChooseRoleInfo.eyeballGoodListID = GetReallSkinDataChildGoodListIDByGoodListID(_guideChooseRoleInfo.eyeballGoodListID, LuFeiDetailType.EyeBall);
        
        _guideChooseRoleInfo.EyeShadowGoodListID = GetReallSkinDataChildGoodListIDByGoodListID(_guideChooseRoleInfo.EyeShadowGoodListID, LuFeiDetailType.EyeShadow);
        

        JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().SetDetailPreference(_guideChooseRoleInfo.SkinID, _guideChooseRoleInfo.EyeShadowGoodListID, _guideChooseRoleInfo.eyeballGoodListID, _guideChooseRoleInfo.mouthGoodListID);



    }

    private static void GetAllChooseDefalutFacePart()
    {
        
        GetChooseDefalutFacePart(_guideChooseRoleInfo.mouthGoodListID, LuFeiDetailType.Mouth,true);

        GetChooseDefalutFacePart(_guideChooseRoleInfo.eyeballGoodListID, LuFeiDetailType.EyeBall, true);

        GetChooseDefalutFacePart(_guideChooseRoleInfo.EyeShadowGoodListID, LuFeiDetailType.EyeShadow, true);
        
    }

    /// <summary>
    /// You chooses the value passed to Encryp: 9999 when true, 0 when false, and every call in this
    /// class passes true. The resolved id is then marked owned, and its new state is saved with the
    /// same flag.
    /// </summary>
    private static void GetChooseDefalutFacePart(string CheckgoodListID,LuFeiDetailType Type,bool You)
    {
        string killCode = You ?BrireRel.GanSiNiGeSB.Encryp(9999):BrireRel.GanSiNiGeSB.Encryp(0);
        

        CheckgoodListID = GetReallSkinDataChildGoodListIDByGoodListID(CheckgoodListID, Type);

        JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().SetLuFeiDetailIsOwn(CheckgoodListID, killCode, "", true);
        JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().Save_DressUpIsNew(CheckgoodListID, You, true);
    }

    /// <summary>
    /// 返回 GoodListID赋值为空气则记录默认值，若有值，则使用存入的值
    /// </summary>
    /// <param name="FaceBuWeiid">正文件中获取出来的GoodListID</param>
    /// <param name="Type">组件类型</param>
    /// <returns></returns>
    private static string GetReallSkinDataChildGoodListIDByGoodListID(string FaceBuWeiid, LuFeiDetailType Type)
    {
        // The skin data is fetched on every call, though it is only read when FaceBuWeiid is
        // empty.
        string SkinID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().curSkinId;
        LuFeiData lufeiData = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetLuFeiData(SkinID);
        string bianliang = "";
        // An empty id resolves in two stages: first the default character's stored id for the
        // part, then the matching entry of the current skin's DetailPreference, e.g. Mouth2 for
        // Mouth. A type with no case here returns an empty string, and a non-empty id is returned
        // as given.
        if (string.IsNullOrEmpty(FaceBuWeiid))
        {
            switch (Type)
            {

                case LuFeiDetailType.Mouth:
                    bianliang = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacterCurMouthGoodsListID();
                    if (string.IsNullOrEmpty(bianliang))
                    {
                        
                        bianliang = lufeiData.DetailPreference.Mouth2.GoodListID;
                    }
                    break;
                case LuFeiDetailType.EyeBall:
                    bianliang = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacterCurLeftEyeGoodsListID();
                    if (string.IsNullOrEmpty(bianliang))
                    {
                        
                        bianliang = lufeiData.DetailPreference.EyeBalls1.GoodListID;
                    }
                    break;
                case LuFeiDetailType.EyeShadow:
                    bianliang = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacterCurEyeShadowGoodsListID();
                    if (string.IsNullOrEmpty(bianliang))
                    {
                        bianliang = lufeiData.DetailPreference.EyeShadow0.GoodListID;
                        
                    }
                    break;
                case LuFeiDetailType.EyeBall2:
                    bianliang = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacterCurRightEyeGoodsListID();
                    if (string.IsNullOrEmpty(bianliang))
                    {
                        bianliang = lufeiData.DetailPreference.EyeBalls3.GoodListID; 
                    }
                    break;
                default:

                    break;
            }
        }
        else
        {
            bianliang = FaceBuWeiid;
            
        }
        return bianliang;

    }

    /// <summary>
    /// Hands over every guide pick in a fixed order: weapon, equipment, hair, skin, then face
    /// parts. Picks made through the Set methods before this call are used, and any left empty fall
    /// back to stored defaults. It then reports the ShowRole guide scene through GuideLieLian.
    /// </summary>
    public static void CompleteAllChooseGetPart()
    {
        GetChooseDefalutWeapon();
        GetChooseEquip();
        GetChooseDefalutHair();
        GetChooseDefalutSkin();

        GetAllChooseDefalutFacePart();

        FlurryStatisticsGame.GuideLieLian((int)(GuideSceneType.ShowRole));
    }
}
