using UnityEngine;
/// <summary>
/// 卡牌的主播管理
/// </summary>
public class JXDGPlayerManager : MonoBehaviour
{
    [SerializeField] JXDGPlayerSJParticalManager _curPlayerSJParticalManager;
    [SerializeField] JXDGPlayerStateMachie curPlayerStateMachie;

    /// <summary>
    /// 显示卡牌主播
    /// </summary>
    public void ShowPlayerManager()
    {
        curPlayerStateMachie.ShowStart();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void InitePlayer()
    {
        curPlayerStateMachie.IniteZhuangTaiJi();
    }
    /// <summary>
    /// 隐藏卡牌主播
    /// </summary>
    public void HidePlayerManaer()
    {
        _curPlayerSJParticalManager.HidePlayerSJParticalManaer();
    }


    /// <summary>
    /// 显示升级值脱靶了一类的粒子
    /// </summary>
    /// <param name="curShuxing"></param>
    public void ShowShengJiPartcal(ShuXingType curShuxing)
    {
        _curPlayerSJParticalManager.ShowShengJiPartcal(curShuxing);
    }


    /// <summary>
    /// 切换攻击状态
    /// </summary>
    /// <param name="curDaoGuangType"> 导光类型</param>
    public void SwichAttackState(JXDGDaoGuangType curDaoGuangType)
    {
        curPlayerStateMachie.SwichAttackState(curDaoGuangType);
    }

    /// <summary>
    /// 空闲状态
    /// </summary>
    public void SwichIdelState()
    {
        curPlayerStateMachie.SwichIdelState();
    }

    /// <summary>
    /// 暂停管理
    /// </summary>
    /// <param name="isPause"></param>
    public void PauseGameAnimationState(bool isPause)
    {
        curPlayerStateMachie.PauseGameAnimationState(isPause);
    }
}
