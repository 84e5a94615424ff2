/*
 * Holds one item's config and skin data, shows that data's skin icon, and passes clicks with
 * itself and the stored config to a handler the caller supplies.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(NewbieNieLianItemUIView))]
public class NewbieNieLianLuFeiItemUIViewModel : NewbieNieLianItemUIViewModel {
	private NewbieNieLianConfig mConfig;
	public LuFeiData LuFeiData { get; private set; }

	private Action<NewbieNieLianLuFeiItemUIViewModel,NewbieNieLianConfig> mOnClickItem;

	public void InitItem(NewbieNieLianConfig config, LuFeiData data,Action<NewbieNieLianLuFeiItemUIViewModel, NewbieNieLianConfig> onClickItem)
	{
		this.mConfig = config;
		this.LuFeiData = data;
		this.mOnClickItem = onClickItem;
		mUIView.SetLuFeiIcon(this.LuFeiData.SkinIcon);
	}

	protected override void OnClickItem()
	{
		// A click before InitItem, or after it with a null handler, does nothing.
		mOnClickItem?.Invoke(this, mConfig);
	}
}
