/*
 * Base for the character's display states. Each state's GameObject is hidden by InitZhuangTai,
 * shown by ZhuanTaiStart and hidden again by ZhuangTaiEnd. GuaJi state events are subscribed only
 * between those two calls. Subclasses supply the animator state name and the reaction to GuaJi
 * changes.
 */
using UnityEngine;
using System;
using BrireRel;
using DG.Tweening;
using UnityEngine.UI;

public abstract class MaoMaoZhuangTaiBase : MonoBehaviour,IZhuangTai
{
    [SerializeField]
    protected Animator _animator;

	/// <summary>
	/// The owner's switch callback, stored by InitZhuangTai so subclasses can request a state
	/// change.
	/// </summary>
	protected Action<GuaJiState> mOnStateChange;
	protected XunBaoDataManager dataManager => JinxServiceFactory.SharedJinxServiceFactory().GetXunBaoDataManager();

	#region 设置动画状态名

	protected abstract string stateName { get; }
	
	#endregion

	#region 重写方法
    public virtual void InitZhuangTai(Action<GuaJiState> onStateChange)
    {
        gameObject.SetActive(false);
		mOnStateChange = onStateChange;
    }

    public virtual void ZhuanTaiStart()
    {
		gameObject.SetActive(true);
		dataManager.RegisterGuaJiStateTypeEvent(OnGuaJiStateChange,-1,false);
    }

    public virtual void ZhuangTaiEnd()
    {
        gameObject.SetActive(false);

		dataManager.UnregisterGuaJiStateTypeEvent(OnGuaJiStateChange);
	}

	public virtual void ZhuangTaiRestart()
	{
		if(_animator != null)
		{
			// Replays stateName on layer 0 from normalized time 0, and does nothing when no
			// Animator is assigned.
			_animator.Play(stateName,0,0);
		}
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

	protected abstract void OnGuaJiStateChange(GuaJiState guaJiState);
	#endregion
}
