/*
 * Forwards monster state switches, callbacks and the auto-refresh setting straight to the view.
 * SetMonsterModel picks which model to show by wrapping the attack count over the view's transform
 * count.
 */
using UnityEngine;
using BrireRel;

[RequireComponent(typeof(JXDGMonsterModelView))]
public class JXDGMonsterModelViewModel : ViewModeBase<JXDGMonsterModelView>
{
    public void  IniteJXDGMonsterModelViewModel(System.Action BossShowStateCB){
        mUIView.IniteJXDGMonsterModelView(BossShowStateCB);
    }

    public void SetMonsterModel(int AttackMonsterCount, bool isNeedRefresh)
    {
        // Cycles through the models; with 3 transforms, a count of 7 gives index 1. A zero
        // transform count throws DivideByZeroException, and a negative count gives a negative
        // index.
        int curIndex = AttackMonsterCount % mUIView.GetTransCount();
        mUIView.ShowBossModel(curIndex, isNeedRefresh);
    }

    public void SwichBossHurtState()
    {
        mUIView.SwichBossHurtState();
    }

    public void SwichBossDieState()
    {
        mUIView.SwichBossDieState();
    }

    public void SwichBossShowState()
    {
        mUIView.SwichBossShowState();
    }
    public void SwichBossIdelState()
    {
        mUIView.SwichBossIdelState();
    }

    public void SetJXDGMonsterStateMachineAutoRefreshMonster(bool isAuto)
    {
        mUIView.SetJXDGMonsterStateMachineAutoRefreshMonster(isAuto);
    }

    public void SetBossDieCallBack(System.Action callBackDo)
    {
        mUIView.SetBossDieCallBack(callBackDo);
    }
    
}
