/*
 * Data shapes for skills and their game-end effects. A Skill carries its type, target mode,
 * descriptions and a list of SkillBuff entries, each pairing a buff id with an integer duration.
 * The other classes hold per-skill score additions, fired-skill counts, permanent tool upgrades,
 * end-of-game bonuses and settlement display details. None of them has behaviour, and every field
 * is public.
 */
using System.Collections.Generic;
using BrireRel;
using UnityEngine;
public class Skill
{
    /// <summary>
    /// 技能唯一编号
    /// </summary>
    public string skillNumber;
    /// <summary>
    /// 场景未知
    /// </summary>
    public int targetMode;
    /// <summary>
    /// 技能类型
    /// </summary>
    public SkillType skillType;
    /// <summary>
    /// ui上显示的刷新时间
    /// </summary>
    public int refreshskillTime;
    /// <summary>
    /// 携带的宠物的id
    /// </summary>
    public string carryPet;
    /// <summary>
    /// buff类型？
    /// </summary>
    public int task;
    /// <summary>
    /// 技能描述
    /// </summary>
    public string skillDescription;
    /// <summary>
    /// 奖励描述
    /// </summary>
    public string rewardDescription;
    /// <summary>
    /// 是否为特殊ui奖励类型
    /// </summary>
    public bool isClicleEffect;
    /// <summary>
    /// buff效果
    /// </summary>
    public List<SkillBuff> buffs;
}
/// <summary>
/// Links a Skill to the flat and percentage score additions it contributes.
/// </summary>
public class UIScroreAddData
{
    public Skill skill;
    public float uiScroreAddCount;
    public float uiScroreAddPercent;
}
public class FireDSkillsData
{
    public SkillFiredType skillFiredType;
    public float skillFiredCount;
}
public class GetToolPermanetSkill
{
    public ToolPerManetSkillType permanetSkillUp;
    public float addCount;
}
/// <summary>
/// Pairs a flat count with a percentage for each of score, coin and experience.
/// </summary>
public class PostGameBonusData
{
    public int gameOverScoreCount;
    public float gameOverScorepercent;
    public int gameOverCoinCount;
    public float gameOverCoinpercent;
    public int gameOverExpCount;
    public float gameOverExppercent;
}
/// <summary>
/// Holds a matching triple for each of score, coin and experience: an extra amount, a start value
/// and a source id.
/// </summary>
public class UIScoreDetailJieSuanExtra
{
    public float scoreExtra;
    public int scoreTopStart;
    public int scoreformId;
    public float coinExtra;
    public int coinTopStart;
    public int coinformId;
    public float expExtra;
    public int expTopStart;
    public int expformId;
}

public class UIScoreDetailLeftSkill
{
    public string description;
    public int typeFrom;
    public int ID;
}
public class SkillDetail
{
    public ToolBuffType buffType;
    public float time;
    public string skillDes;
}
public class SkillBuff
{
    //buff 类型
    public int buffId;
    //buff 持续
    public int buffDuration;
}
/// <summary>
/// Has one time field per named effect, unlike SkillBuff, which pairs a single buffId with one
/// integer duration.
/// </summary>
public class Buff
{
    public int buffid;
    public float climbWallTime;
    public float shieldTime;
    public float electricKniefTime;
    public float doubleEnergyTime;
    public float flymissileTime;//0|10
}
