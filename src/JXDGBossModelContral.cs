/*
 * Picks which of two serialized boss state machines to show from the current boss level, then
 * passes show, hurt and die switches to the chosen one. Only SwichBossShowState makes the choice,
 * so it must run before the hurt or die switches.
 */
using UnityEngine;

public class JXDGBossModelContral : MonoBehaviour
{
    [SerializeField]
    private JXDGBossStateMachine ZhengChangBossMachine;

    [SerializeField]
    private JXDGBossStateMachine AWeiBossMachine;

    JXDGBossStateMachine curMachine;
    JXDGDataLoginManager curJXDGDataLoginManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetJXDGDataLoginManager();
        }
    }
    private void ShowBossModel()
    {
        var bossLv = curJXDGDataLoginManager.GetCurBossConfigData().BossLevel;
        // A result of 51 or more activates AWeiBossMachine; 50 or below activates
        // ZhengChangBossMachine. The other machine is always deactivated.
        if (FaLaoHuHang.JieFaLaoZheng(bossLv) > 50)
        {
            AWeiBossMachine.gameObject.SetActive(true);
            ZhengChangBossMachine.gameObject.SetActive(false);
            curMachine = AWeiBossMachine;

        }
        else
        {
            AWeiBossMachine.gameObject.SetActive(false);
            ZhengChangBossMachine.gameObject.SetActive(true);
            curMachine = ZhengChangBossMachine;
        }
    }
    public void SwichBossShowState()
    {
        // Re-evaluates the level on every show, so a level change can swap models.
        ShowBossModel();
        curMachine.SwichBossShowState();
    }
    public void SwichBossHurtState()
    {
        // Uses the machine chosen by the last show call.
        curMachine.SwichBossHurtState();
    }
    public void SwichBossDieState()
    {
        curMachine.SwichBossDieState();
    }
}
