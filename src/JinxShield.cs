/*
 * Runs the shield power-up. OnShield starts or extends it, reports pickup tasks, shows a buff icon
 * whose expiry calls KillShield and sets the shared ToolManager shield flag. KillShield undoes all
 * of this and recycles the shield particle.
 */
using UnityEngine;
using JinxServiceImpl;

public class JinxShield : MonoBehaviour
{
    private float useTime;
    private float totalTime ;
    private bool isDaoJishiStart = false;
    
    public void OnShield(float time = 0, bool isNeedShowZCicon = true)
    {
        if (Player.sharedPlayer() == null) {
            return ;
        }
        TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_PICK_SHAIED_TOOL, 1);
		TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_PICK_TOOL_ANY, 1);
        // totalTime is zero only before the first pickup or after KillShield, so the particle
        // plays once per shield run rather than on each stacked pickup.
        if (totalTime == 0)
        {
            Player.sharedPlayer().particleActiveManager.PlayShieldParticle(Player.sharedPlayer().transform.GetChild(4).transform);
        }
       
        float toolDuration = JinxServiceFactory.SharedJinxServiceFactory()
            .GetToolService().GetInGameToolDuration(JINX_TOOL_TYPE.SHIELD) + JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().AddShieldTimes;
        if (time != 0)
        {
            // Unlike the knife, an explicit time still gets the character bonus: time 5 with bonus
            // 1 gives 6.
            toolDuration = time + JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().AddShieldTimes;
        }
       
        totalTime += toolDuration;
        
        if(isNeedShowZCicon)
			GameBattleManager.instance.AddBattleGetBuffICON(BuffType.SHIELD, toolDuration, KillShield);

        if (useTime >= 0f)
        {
            //恢复道具对玩家速度的影响
            if (Player.sharedPlayer().basicMovement.roadFollower.speed == 0)
            {
                Player.sharedPlayer().basicMovement.roadFollower.speed = Player.sharedPlayer().basicMovement.roadFollower.speedBackup;
            }
        }

        isDaoJishiStart = true;

        ToolManager.sharedToolManager.inShield = true;
    }

    // Use this for initialization
    void Start()
    {
        totalTime = 0;
        isDaoJishiStart = false;
        useTime = 0;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public bool GetisStarDaoJiShi()
    {
        return isDaoJishiStart;
    }

    public void KillShield()
    {
        // The guard makes every call after the first do nothing. Resetting totalTime lets the next
        // pickup play the particle again.
        if (isDaoJishiStart)
        {
            useTime = 0;
            totalTime = 0;
            isDaoJishiStart = false;
            ToolManager.sharedToolManager.inShield = false;
			GameBattleManager.instance.RemoveBattleGetBuffICON(BuffType.SHIELD);
            Player.sharedPlayer().particleActiveManager.ReCycleShieldParticle();
            
        }
    }
}
