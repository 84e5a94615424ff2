/*
 * Keeps the ChuiZi count label in step with the data manager. OnInite registers the view's setter
 * as the count listener, and OnCloseEvent, which ElephontJiangListManager calls, removes that same
 * delegate.
 */
using UnityEngine;
using BrireRel;

[RequireComponent(typeof(ElephontChuiZiCountUIView))]
public class ElephontChuiZiCountUIViewModel : ViewModeBase<ElephontChuiZiCountUIView>
{
	ElephontDataManager dataManager
	{
		get
		{
			return JinxServiceFactory.SharedJinxServiceFactory().GetElephontDataManager();
		}
	}

	protected override void OnInite()
	{
		base.OnInite();

		dataManager.RegisterChuiZiCountEvent(mUIView.SetChuiZiCount, -1, true);
	}

	#region 外部调用
	public void OnCloseEvent()
	{
		dataManager.UnregisterChuiZiCountEvent(mUIView.SetChuiZiCount);
	}
	#endregion
}
