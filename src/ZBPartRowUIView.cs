/*
 * Takes a pooled item, names it by part UniqueId, sets its callback and data, shows it, and
 * records it by id.
 */
using UnityEngine;

public class ZBPartRowUIView : ZBRowBase<ZBPartItemUIViewModel>
{
	public ZBPartItemUIViewModel GetPartItem(IPartData partData, System.Action<ZBPartItemUIViewModel> callBack)
	{
		var model = GetPartItem();
		model.name = partData.UniqueId;
		model.SetClickItemCallBack(callBack);
		model.SetData(partData);
		model.ShowView(true);
		mTempCurViewPartItems.Add(partData.UniqueId, model);
		return model;
	}
}
