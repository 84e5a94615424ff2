/*
 * Base for monster states: it stores the manager given to IniteMonsterState and exposes the audio
 * service from the shared service factory. Its state methods are non-virtual and empty.
 */
using UnityEngine;

public abstract class MonsterBaseState : IZhuangTai
{
    /// <summary>
    /// Fetched from the factory on each access, not stored in a field.
    /// </summary>
    protected AudioService AudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
    protected MonsterStateManagerBase curMonsterStateManagerBase;
    public virtual void IniteMonsterState(MonsterStateManagerBase _curBaseManager)
    {
        curMonsterStateManagerBase = _curBaseManager;
    }

    public void InStateUpdateDo()
    {
    }

    public void InStatLateUpDateDo()
    {
    }

    public void PauseAnimation(bool isPause)
    {
    }

    public void ZhuangTaiEnd()
    {
    }

    public void ZhuangTaiRestart()
    {
    }

    public void ZhuanTaiStart()
    {
    }
}
