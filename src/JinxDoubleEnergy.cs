/*
 * Tracks the double energy tool. OnDoubleEnergy reports two pickup KPIs and adds the given or
 * default duration to a running total. It can add a buff icon with KillDoubleEnergy as its
 * callback, and it sets the double energy flags in ToolManager and GameBattleManager.
 * KillDoubleEnergy clears the counters and flags and removes the icon, but only if a start was
 * recorded.
 */
using UnityEngine;

/// <summary>
/// 工具——双倍能量
/// </summary>
public class JinxDoubleEnergy : MonoBehaviour
{
    /// <summary>
    /// 一定时间内，增加双倍能量
    /// 道具持续时间
    /// </summary>
    float useTime = 0;                    //到现在为止已经持续了多久

    /// <summary>
    /// Accumulates, so a second pickup while the tool is active adds its duration to the first.
    /// </summary>
    float totalTime = 0;                  //总的持续时间

    bool isDaoJishiStart = false;           //是否开始计时

    //参数:time()。这个参数传进来的话，道具持续时间按照他的时间定义，ISNeedShowBuffICON决定当前道具是否显示UI
    //用这个参数来控制不显示道具UI
    public void OnDoubleEnergy(float time = 0f, bool ISNeedShowBuffICON = true)
    {
        // Without a player, no KPI is reported and nothing starts.
        if (Player.sharedPlayer() == null)
        {
            return;
        }
        //任务KPI
        TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_PICK_ENERGY_TOOL, 1);
        TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_PICK_TOOL_ANY, 1);

        float useTimeTemp = JinxServiceFactory.SharedJinxServiceFactory().GetToolService().GetInGameToolDuration(JINX_TOOL_TYPE.DOUBLE_ENERGY);
        // A time of 0 keeps the tool service's duration; any other value, such as 3, replaces it.
        if (time != 0)
        {
            useTimeTemp = time;
        }
        totalTime += useTimeTemp;

        if (ISNeedShowBuffICON)
        {
            GameBattleManager.instance.AddBattleGetBuffICON(BuffType.DOUBLE_ENERGY, useTimeTemp, KillDoubleEnergy);
        }
        ToolManager.sharedToolManager.inDoubleEnergy = true;
        GameBattleManager.instance.SetisDoubleEnergy(true);

        isDaoJishiStart = true;
    }

    // Use this for initialization
    void Start()
    {
        totalTime = 0;                          //总的持续时间
        isDaoJishiStart = false;               //是否开始计时
        useTime = 0;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public float GetUseTime()
    {
        return this.useTime;
    }

    public bool GetisDaoJishi()
    {
        return isDaoJishiStart;
    }

    public void KillDoubleEnergy()
    {
        // The flag check makes a second call do nothing until the tool is started again.
        if (isDaoJishiStart == true)
        {
            useTime = 0;                          //已经持续的时间
            totalTime = 0;                        //总的持续时间
            isDaoJishiStart = false;               //是否开始计时
            ToolManager.sharedToolManager.inDoubleEnergy = false;
            GameBattleManager.instance.RemoveBattleGetBuffICON(BuffType.DOUBLE_ENERGY);
            GameBattleManager.instance.SetisDoubleEnergy(false);
        }
    }
}
