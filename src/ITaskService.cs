/*
 * Task contract built around int task ids and JinxTask objects. Each id has completion,
 * reward-claimed and progress-count values, each with its own getter and setter. Active, skill,
 * event-milestone, disposable and one-time tasks are added, reduced, removed or reset through
 * separate calls. Daily, main-step, badge and level task lists are read back, and game total
 * counts are kept both overall and per rank type.
 */
using UnityEngine;
using System.Collections.Generic;


public interface ITaskService
{
    /// <summary>
    /// If amount is omitted, one unit is reported, since the parameter defaults to 1.
    /// </summary>
    void OnKPIChanged(string targetType, int amount = 1);

    //添加任务
    void AddActiveTask(IList<int> AddTasksIdList);
    void ReduceUnactiveTask(IList<int> ReduceTasksIdList);

    void AddEventMilestoneTask(JinxTask addJinxTask);
    void AddSkillActiveTask(List<int> skilltasksid);
    void ReduceEventMilestoneTask();
    void ResetDisposableTasks();
    void ResetOneTimeConditionTask();
    void RemoveSkillTaskWithId(int taskid);

    bool GetTaskIsComplete(int id);
    /// <summary>
    /// _flash defaults to true, so a call with two arguments passes true.
    /// </summary>
    void SetTaskIsComplete(int id, bool boolnumber, bool _flash = true);

    bool GetTaskIsGetReward(int id);
    void SetTaskIsGetReward(int id, bool boolnumber);

    int GetTaskProgressCurrentCount(int id);
    void SetTaskProgressCurrentCount(int id, int count);

    //刷新每日任务
    void RefreshTodayDailyTaskList();

    //拿到所有的每日任务
    IList<JinxTask> GetTodayDailyTasks();

    int GetDailyTaskRefreshCount();
    int GetDailyTaskCompleteTimes();
    int GetDailyTaskTaskProgressCurrentCount(int taskID);

    //拿到当前级别的主线任务
    JinxTask GetMainTasks();

    //拿到第几步骤的主线任务
    JinxTask GetMainTaskWithStepId(int step);

    int GetMainTasksStep();

    void SetMainTasksStep(int detal);

    JinxTask GetTaskWithTaskId(int taskId);

    IList<JinxTask> GetBadgeTasks(int BadgeLevel);
    IList<JinxTask> GetMainTask();
    int GetTargetMainTaskStepById(int taskId);

    IList<JinxTask> GetNewLevelTask();

    IList<JinxTask> GetCurrentLevelTask();

    int CurrectId();

    int CurrectIdiscomepletOrNot();

    void setCurrectId(int id);


    void Inite();

    void SetIsFeverLevel(bool _bool);

    string GetTaskIconByType(string TargetType);

    int GetCurrentGameTotalCount();
    /// <summary>
    /// Pairs with GetCurrentGameTotalCount, and the rank-type pair below follows the same add and
    /// get shape.
    /// </summary>
    void AddCurrentGameTotalCount(int _count);

    int GetCurrentGameRankTypeTotalCount();
    void AddCurrentGameRankTypeTotalCount(int _count);
    GameObject GetObj();
}
