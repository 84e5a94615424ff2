/*
 * Shared base for the JuanZeng buttons. Subclasses implement OnClickBuy and call OnBuySuccess,
 * which runs the callback from SetOnBuySuccessCallback if one was set.
 */
using System;
using UnityEngine;

public abstract class ElephontJuanZengBtnBase : MonoBehaviour
{
	Action mOnBuySuccess;

	protected ElephontDataManager dataManager
	{
		get
		{
			return JinxServiceFactory.SharedJinxServiceFactory().GetElephontDataManager();
		}
	}

	#region 外部调用
	public void SetOnBuySuccessCallback(Action onBuySuccess)
	{
		mOnBuySuccess = onBuySuccess;
	}
	protected void OnBuySuccess()
	{
		mOnBuySuccess?.Invoke();
	}
	#endregion

	protected abstract void OnClickBuy();
}
