/*
 * Base for role states. InitePlayerState stores the owning manager first and then calls BindData,
 * so BindData overrides can already use CurPlayerStateManager. Every other hook is an empty
 * virtual method that subclasses override.
 */
using UnityEngine;

public abstract class GameRoleBaseState : IZhuangTai
{
    /// <summary>
    /// The service is looked up from the shared factory on each access rather than cached.
    /// </summary>
    protected AudioService AudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
    protected GameRoleStateManager CurPlayerStateManager;

    /// <summary>
    /// 初始化玩家的状态 以及 注册数据
    /// </summary>
    public virtual void InitePlayerState(GameRoleStateManager _curPlayerStateManager)
    {
        CurPlayerStateManager = _curPlayerStateManager;
        BindData();
    }

    /// <summary>
    /// 状态刷新
    /// </summary>
    public virtual void ZhuangTaiRestart()
    {
    }

    /// <summary>
    /// 更新中执行的内容
    /// </summary>
    public virtual void InStateUpdateDo()
    {
    }

    /// <summary>
    /// 具体子类基础
    /// </summary>

    public virtual void InStatLateUpDateDo() { }


    public virtual void ZhuangTaiEnd() { }

    public virtual void ZhuanTaiStart() { }

    public virtual void PauseAnimation(bool isPause) { }

    public virtual void BindData() { }
}
