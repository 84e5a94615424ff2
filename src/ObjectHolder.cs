/*
 * Holds inspector-assigned fonts, atlases, an audio mixer, materials and character animator
 * controllers for other code to reach through the static Holder. Awake sets Holder and keeps the
 * object across scene loads, so Holder is null until that Awake has run. GetCharacterAnimator
 * turns a CharacterAnimatorType into the matching controller field.
 */
using UnityEngine;

public class ObjectHolder : MonoBehaviour
{
    /// <summary>
    /// Points at the last instance whose Awake ran; a second instance replaces it, while the
    /// earlier object stays alive because of DontDestroyOnLoad.
    /// </summary>
    public static ObjectHolder Holder;
    /// <summary>
    /// Assigned in the inspector; nothing in this class reads it.
    /// </summary>
    public HuoDongConfig HuoDongConfig;
    [Header("粗体字体")]
    public Font commonChineseTraditional;//粗体字体
    public Font commKorea;
    public Font commJapanese;
    public Font commArabic;
    public Font commVietnamese;
    public Font commChinese;
    public Font commEnglish;

    [Header("细体字体")]
    public Font commNormalHK;//细体字体
    public Font commNormalKR;
    public Font commNormalJP;
    public Font commNormalAR;
    public Font commNormalVN;
    public Font commNormalCN;
    public Font commNormalEnglish;

    [Header("图集")]
    public UIAtlas headIconAtlas;
    public UIAtlas headIconAtlas2;
    public UIAtlas goodsAtlas;
    public UIAtlas HolidayAtlas;
    public UIAtlas ShopAtlas;
    public UIAtlas MakeUpAtlas;
    public UIAtlas XiaoLan;
    public UIAtlas Player0824;
    public UIAtlas BossJoker;
    public UIAtlas PaiZhao;
    [Header("音效")]
    public UnityEngine.Audio.AudioMixer MasterMixer;
    [Header("材质球")]
    public UnityEngine.Material _defaltMaterial;
    /// <summary>
    /// Three families of five materials each, suffixed 00 to 04; this class has no lookup for them,
    /// so callers pick the field directly.
    /// </summary>
    public UnityEngine.Material c00_skin00;
    public UnityEngine.Material c00_skin01;
    public UnityEngine.Material c00_skin02;
    public UnityEngine.Material c00_skin03;
    public UnityEngine.Material c00_skin04;
    public UnityEngine.Material c00_yanying00;
    public UnityEngine.Material c00_yanying01;
    public UnityEngine.Material c00_yanying02;
    public UnityEngine.Material c00_yanying03;
    public UnityEngine.Material c00_yanying04;
    public UnityEngine.Material c00_zui00;
    public UnityEngine.Material c00_zui01;
    public UnityEngine.Material c00_zui02;
    public UnityEngine.Material c00_zui03;
    public UnityEngine.Material c00_zui04;

    [Header("角色动作")]
    public RuntimeAnimatorController Battle;
    public RuntimeAnimatorController BlaBla;
    public RuntimeAnimatorController HeiHuZi;
    public RuntimeAnimatorController JieSuan;
    public RuntimeAnimatorController Role;
    public RuntimeAnimatorController Suit;
    public RuntimeAnimatorController TurnOff;
    public RuntimeAnimatorController ZiPai;
    public RuntimeAnimatorController AWei;
    public RuntimeAnimatorController JiangShi;
    public RuntimeAnimatorController IdleLegacy;
    public RuntimeAnimatorController IdleLegacy_NoWeapon;
    public RuntimeAnimatorController Lian;
    public RuntimeAnimatorController IdleNew;
    public RuntimeAnimatorController IdleOld;
    public RuntimeAnimatorController Panda;
    public RuntimeAnimatorController e66;
    public RuntimeAnimatorController Bunny;
    public RuntimeAnimatorController KittenFist;
    public RuntimeAnimatorController Coffee;
    public RuntimeAnimatorController APose;
    public RuntimeAnimatorController Sailor;
    public RuntimeAnimatorController Volleyball;
    public RuntimeAnimatorController Psyche;
    public RuntimeAnimatorController DJ;
    public RuntimeAnimatorController Cowboy;
    public RuntimeAnimatorController Pirate;
    public RuntimeAnimatorController Catwoman;
    public RuntimeAnimatorController CiTou;
    public RuntimeAnimatorController APT;
    public RuntimeAnimatorController Sanxingdui;
    public RuntimeAnimatorController MuRong;
    public RuntimeAnimatorController Raimei;
    public RuntimeAnimatorController XiaoChou;
    public RuntimeAnimatorController ChenJie;
    public RuntimeAnimatorController YuanShen;
    public RuntimeAnimatorController DengDai;
    public RuntimeAnimatorController MeiMo;
    public RuntimeAnimatorController Crab;
    public RuntimeAnimatorController Faye;
    public RuntimeAnimatorController Basketball;
    public RuntimeAnimatorController e116;
    public RuntimeAnimatorController Violetta;
    public RuntimeAnimatorController Yuhang;
    public RuntimeAnimatorController Morgiana;
    public RuntimeAnimatorController Pyrroga;
    public RuntimeAnimatorController Sienna;
    public RuntimeAnimatorController Vargale;
    public RuntimeAnimatorController Angel;
    public RuntimeAnimatorController Ballet;
    public RuntimeAnimatorController YuanDan;
    public RuntimeAnimatorController Xiyao;
    public RuntimeAnimatorController Yuna;
    public RuntimeAnimatorController CodeT;
    public RuntimeAnimatorController Croak;
    public RuntimeAnimatorController Grasp;
    public RuntimeAnimatorController Outlaw;
    public RuntimeAnimatorController Rosetine;
    public RuntimeAnimatorController Roxanne;
    public RuntimeAnimatorController Hannah;
    public RuntimeAnimatorController e134;
    public RuntimeAnimatorController e135;
    void Awake()
    {
        Holder = this;
        // Keeps this object, and so Holder's target, alive when a new scene is loaded.
        DontDestroyOnLoad(gameObject);
    }
    /// <summary>
    /// A new controller needs both a field and a case here; without the case its enum value falls
    /// through to the null at the end.
    /// </summary>
    public RuntimeAnimatorController GetCharacterAnimator(CharacterAnimatorType animatorType)
    {
        switch (animatorType)
        {
            case CharacterAnimatorType.Role:
                return Role;
            case CharacterAnimatorType.Suit:
                return Suit;  
            // Weapon has no controller of its own and returns null, the same as an unmatched
            // value.
            case CharacterAnimatorType.Weapon:
                return null;
            case CharacterAnimatorType.BlaBla:
                return BlaBla;
            case CharacterAnimatorType.ZiPai:
                return ZiPai;
            case CharacterAnimatorType.JieSuan:
                return JieSuan;
            case CharacterAnimatorType.AWei:
                return AWei;
            case CharacterAnimatorType.Panda:
                return Panda;
            case CharacterAnimatorType.JiangShi:
                return JiangShi;
            case CharacterAnimatorType.IdleNew:
                return IdleNew;
            case CharacterAnimatorType.Lian:
                return Lian;
            case CharacterAnimatorType.Battle:
                return Battle;
            case CharacterAnimatorType.HeiHuZi:
                return HeiHuZi;
            case CharacterAnimatorType.TurnOff:
                return TurnOff;
            case CharacterAnimatorType.IdleOld:
                return IdleOld;
            case CharacterAnimatorType.IdleLegacy:
                return IdleLegacy;
            case CharacterAnimatorType.IdleLegacy_NoWeapon:
                return IdleLegacy_NoWeapon;
            case CharacterAnimatorType.e66:
                return e66;
            case CharacterAnimatorType.Bunny:
                return Bunny;
            case CharacterAnimatorType.KittenFist:
                return KittenFist;
            case CharacterAnimatorType.Coffee:
                return Coffee;
            case CharacterAnimatorType.APose:
                return APose;
            case CharacterAnimatorType.Sailor:
                return Sailor;
            case CharacterAnimatorType.Volleyball:
                return Volleyball;
            case CharacterAnimatorType.Psyche:
                return Psyche;
            case CharacterAnimatorType.DJ:
                return DJ;
            case CharacterAnimatorType.Cowboy:
                return Cowboy;
            case CharacterAnimatorType.Pirate:
                return Pirate;
            case CharacterAnimatorType.Catwoman:
                return Catwoman;
            case CharacterAnimatorType.CiTou:
                return CiTou;
            case CharacterAnimatorType.APT:
                return APT;
            case CharacterAnimatorType.Sanxingdui:
                return Sanxingdui;
            case CharacterAnimatorType.MuRong:
                return MuRong;
            case CharacterAnimatorType.Raimei:
                return Raimei;
            case CharacterAnimatorType.XiaoChou:
                return XiaoChou;
            case CharacterAnimatorType.ChenJie:
                return ChenJie;
            case CharacterAnimatorType.YuanShen:
                return YuanShen;
            case CharacterAnimatorType.DengDai:
                return DengDai;
            case CharacterAnimatorType.MeiMo:
                return MeiMo;
            case CharacterAnimatorType.Crab:
                return Crab;
            case CharacterAnimatorType.Faye:
                return Faye;
            case CharacterAnimatorType.Basketball:
                return Basketball;
            case CharacterAnimatorType.e116:
                return e116;
            case CharacterAnimatorType.Violetta:
                return Violetta;
            case CharacterAnimatorType.Yuhang:
                return Yuhang;
            case CharacterAnimatorType.Morgiana:
                return Morgiana;
            case CharacterAnimatorType.Pyrroga:
                return Pyrroga;
            case CharacterAnimatorType.Sienna:
                return Sienna;
            case CharacterAnimatorType.Vargale:
                return Vargale;
            case CharacterAnimatorType.Angel:
                return Angel;
            case CharacterAnimatorType.Ballet:
                return Ballet;
            case CharacterAnimatorType.YuanDan:
                return YuanDan;
            case CharacterAnimatorType.Xiyao:
                return Xiyao;
            case CharacterAnimatorType.Yuna:
                return Yuna;
            case CharacterAnimatorType.CodeT:
                return CodeT;
            case CharacterAnimatorType.Croak:
                return Croak;
            case CharacterAnimatorType.Grasp:
                return Grasp;
            case CharacterAnimatorType.Outlaw:
                return Outlaw;
            case CharacterAnimatorType.Rosetine:
                return Rosetine;
            case CharacterAnimatorType.Roxanne:
                return Roxanne;
            case CharacterAnimatorType.Hannah:
                return Hannah;
            case CharacterAnimatorType.e134:
                return e134;
            case CharacterAnimatorType.e135:
                return e135;
        }
        // Reached by any enum value without a case.
        return null;
    } 
}
