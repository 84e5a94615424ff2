/*
 * Loads the skill and buff tables as text through the download server and parses them into
 * dictionaries keyed by skill number and by buff id. It then sums buff durations for a tool type.
 * Skills refer to buffs only by id, so the buff table links the two. GetAllBuffList must run
 * before GetPermanantJinXSkillsUp or GetbuffWithID, because allbuffers is only assigned there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SkillService : ISkillService
{
    private List<Skill> permanantSkills;

    private Dictionary<string, Skill> allskillsdicWithskillnumber;
    private Dictionary<int, Buff> allbuffers;

    /// <summary>
    /// Adds the duration field that matches the tool type, taken from every buff of every permanent
    /// skill. For example, two buffs with shieldTime 2 and 3 give 5 for SHIELD. Tool types not
    /// listed in the chain return 0.
    /// </summary>
    public float GetPermanantJinXSkillsUp(JINX_TOOL_TYPE type)
    {
        if (permanantSkills == null)
        {
            return 0;
        }

        float value = 0;
        foreach (Skill permanantSkill in permanantSkills)
        {
            foreach (SkillBuff permanantSkillBuff in permanantSkill.buffs)
            {
                // Ids of -1, or ids missing from allbuffers, yield null and are skipped.
                Buff buff = GetbuffWithID(permanantSkillBuff.buffId);
                if (buff != null)
                {
                    if (type == JINX_TOOL_TYPE.SHIELD)
                    {
                        if (buff.shieldTime != 0)
                        {
                            value +=  buff.shieldTime;
                        }
                    }
                    else if (type == JINX_TOOL_TYPE.FLY_MISSILE)
                    {
                        if (buff.flymissileTime != 0)
                        {
                            value += buff.flymissileTime;
                        }
                    }
                    else if (type == JINX_TOOL_TYPE.DOUBLE_ENERGY)
                    {
                        if (buff.doubleEnergyTime != 0)
                        {
                            value += buff.doubleEnergyTime;
                        }
                    }
                    else if (type == JINX_TOOL_TYPE.ELECTRIC_KNIFE)
                    {
                        if (buff.electricKniefTime != 0)
                        {
                            value += buff.electricKniefTime;
                        }
                    }
                    else if (type == JINX_TOOL_TYPE.CLIMB_WALL)
                    {
                        if(buff.climbWallTime != 0)
                        {
                            value += buff.climbWallTime;
                        }
                    }
                }
            }
        }

        return value;
    }

    


    /// <summary>
    /// Reads the skill table and rebuilds the dictionary from scratch, so a repeat call replaces
    /// earlier results.
    /// </summary>
    public void GetAllSkillList()
    {
        allskillsdicWithskillnumber = new Dictionary<string, Skill>();
        string text = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("SkilllistEx", true);
        string[] lines = text.Split('\n');
        int len = len = lines.Length;
        // Ends the row range just past the first empty line. With an empty line at index 4, len is
        // 5, and the row loop then reaches that line and breaks.
        for (int i = 0; i < lines.Length; i++)
        {
            if (lines[i].Length == 0)
            {
                len = i + 1;
                break;
            }
            else
            {
                len = lines.Length;
            }
        }

        // Rows 0 to 2 are skipped. Each later row needs at least 15 fields after splitting, or
        // indexing throws.
        for (int i = 3; i < len; i++)
        {
            List<SkillBuff> skillBuffs = new List<SkillBuff>();
            Skill skill = new Skill();
            if (lines[i].Trim().Length == 0)
            {
                break;
            }

            string[] words = lines[i].Split('\t', ' ');
            words = DeleteStringBlank.DeleteBlank(words);

            skill.skillNumber = words[0];
            skill.targetMode = int.Parse(words[1]);
            int type = int.Parse(words[2]);
            skill.refreshskillTime = int.Parse(words[3]);
            skill.carryPet = words[4];
            skill.task = int.Parse(words[5]);
            skill.skillDescription = words[6];
            skill.rewardDescription = words[7];
            // A value of 1 in column 8 sets the effect flag; any other number clears it.
            if (int.Parse(words[8]) == 1)
            {
                skill.isClicleEffect = true;
            }
            else
            {
                skill.isClicleEffect = false;
            }
            // Columns 9 to 14 hold three buff id and duration pairs, with the id first.
            SkillBuff skillBuff = new SkillBuff();
            skillBuff.buffDuration = int.Parse(words[10]);
            skillBuff.buffId = int.Parse(words[9]);
            skillBuffs.Add(skillBuff);

            skillBuff = new SkillBuff();
            skillBuff.buffDuration = int.Parse(words[12]);
            skillBuff.buffId = int.Parse(words[11]);
            skillBuffs.Add(skillBuff);

            skillBuff = new SkillBuff();
            skillBuff.buffDuration = int.Parse(words[14]);
            skillBuff.buffId = int.Parse(words[13]);
            skillBuffs.Add(skillBuff);

            skill.buffs = skillBuffs;
            
            if (type == (int)SkillType.PERMANNTE_SKILL)
            {
                skill.skillType = SkillType.PERMANNTE_SKILL;
            }
            else if (type == (int)SkillType.TASK_SKILL)
            {
                skill.skillType = SkillType.TASK_SKILL;
            }
            else if (type == (int)SkillType.TIME_SKILL)
            {
                skill.skillType = SkillType.TIME_SKILL;
            }
            else
            {
                // An unknown type only logs, so skillType keeps its default and the skill is still
                // stored.
                Debug.Log("Type Not Contain");
            }

            // Because this uses the indexer, a later row with the same skill number replaces the
            // earlier one.
            allskillsdicWithskillnumber[skill.skillNumber] = skill;
        }
    }

    /// <summary>
    /// Uses the same row-range logic as the skill table, but only row 0 is skipped. The columns are
    /// the id, then the climb wall, shield, electric knife, double energy and fly missile
    /// durations.
    /// </summary>
    public void GetAllBuffList()
    {
        allbuffers = new Dictionary<int, Buff>();

        string text = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("BufflistEx", true);
        string[] lines = text.Split('\n');

        int len = len = lines.Length;
        for (int i = 0; i < lines.Length; i++)
        {
            if (lines[i].Length == 0)
            {
                len = i + 1;
                break;
            }
            else
            {
                len = lines.Length;
            }
        }

        for (int i = 1; i < len; i++)
        {
            Buff buff = new Buff();
            if (lines[i].Trim().Length == 0)
            {
                break;
            }

            string[] words = lines[i].Split('\t', ' ');
            words = DeleteStringBlank.DeleteBlank(words);

            buff.buffid = int.Parse(words[0]);
            // Floats are parsed with a shared culture, so the decimal separator does not depend on
            // the device locale.
            buff.climbWallTime = float.Parse(words[1], provider: JinxServerTimeServiceImpl.cultureInfo);
            buff.shieldTime = float.Parse(words[2], provider: JinxServerTimeServiceImpl.cultureInfo);
            buff.electricKniefTime = float.Parse(words[3], provider: JinxServerTimeServiceImpl.cultureInfo);
            buff.doubleEnergyTime = float.Parse(words[4], provider: JinxServerTimeServiceImpl.cultureInfo);
            buff.flymissileTime = float.Parse(words[5], provider: JinxServerTimeServiceImpl.cultureInfo);
            // Add throws on a duplicate buff id, unlike the skill table's indexer.
            allbuffers.Add(buff.buffid, buff);
        }
    }

    private Buff GetbuffWithID(int BuferID)
    {
        // An id of -1 returns null without touching the dictionary; any other id needs allbuffers
        // to be loaded already.
        if (BuferID != -1)
        {
            Buff buff = null;
            if (allbuffers.TryGetValue(BuferID, out buff))
            {
                return buff;
            }
            return null;

        }
        else
        {

            return null;
        }
    }
}
