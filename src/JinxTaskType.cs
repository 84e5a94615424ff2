/*
 * Assigns fixed values 0 to 8 to task categories, so the groups marked by the comments occupy
 * contiguous ranges.
 */
using UnityEngine;
public enum JinxTaskType
{
    //Token系统任务派遣
    DAILY_TASK = 0,
    ACHIEVEMENT_TASK = 1,
    LEVEL_TASK = 2,
    MAIN_TASK = 3,
    //以下任务跳过派遣
    BADGE_TASK = 4,
    EVENT_PROCESS_TASK = 5,
    SKILL_TASK = 6,
    TOLLGATE_TASK = 7,
    //未归类的任务
    DEFAULT = 8
}
