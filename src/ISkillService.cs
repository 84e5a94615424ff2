/*
 * Skill contract with two void setup calls and a float lookup per JINX_TOOL_TYPE.
 */
using UnityEngine;


public interface ISkillService
{
    //设置玩家所有技能和等级
    void GetAllSkillList();

    //设置玩家所有的buff
    void GetAllBuffList();

    //获取技能总增益百分比
    float GetPermanantJinXSkillsUp(JINX_TOOL_TYPE type);
}
