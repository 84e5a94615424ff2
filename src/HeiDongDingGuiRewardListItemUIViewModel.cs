/*
 * Binds one target-picker list entry to a reward config. Two bindable flags, owned and chosen,
 * drive the view through events hooked up in OnInite, and a click reports the entry's config back
 * to the manager's callback.
 */
using System;
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(HeiDongDingGuiRewardListItemUIView))]
public class HeiDongDingGuiRewardListItemUIViewModel: ViewModeBase<HeiDongDingGuiRewardListItemUIView>
{
    private HeiDongDataManager dataManager => JinxServiceFactory.SharedJinxServiceFactory().GetHeiDongDataManager();
    
    [SerializeField]
    protected HeiDongGoodsInfoManager goodsItem;
    
    [SerializeField]
    protected BoxCollider btnCollider;
    private BindableProperty<bool> mIsOnChoose = new BindableProperty<bool>(true, false);
    private BindableProperty<bool> mIsOwn = new BindableProperty<bool>(true, false);
    private Action<HeiDongRandomRewardConfig> mOnChooseItem;
    private HeiDongRandomRewardConfig curRewardConfig;
    /// <summary>
    /// Hooks the bindable flags to the view, so later assignments to Value update the tags.
    /// </summary>
    protected override void OnInite()
    {
        base.OnInite();
        mIsOwn.AddEvent(mUIView.ShowGobjOwnTag);
        mIsOnChoose.AddEvent(mUIView.SetOnChooseState);
    }

    /// <summary>
    /// The owned tag comes from the data manager by reward type. When openBtn is false, the
    /// collider is disabled, and the entry no longer takes clicks.
    /// </summary>
    public void InitItem(HeiDongRandomRewardConfig rewardConfig,Action<HeiDongRandomRewardConfig> onChooseItem, bool openBtn = true)
    {
        mOnChooseItem = onChooseItem;
        curRewardConfig = rewardConfig;
        goodsItem.SetRewardInfo(rewardConfig);
        mIsOwn.Value = dataManager.IsOwnReward(curRewardConfig.rewardType);
        btnCollider.enabled = openBtn;
    }

    /// <summary>
    /// Does nothing until InitItem has set a config. Otherwise the entry is marked as chosen only
    /// when its UniqueId equals configId.
    /// </summary>
    public void RefreshOnChoose(string configId)
    {
        if (curRewardConfig != null)
        {
            mIsOnChoose.Value = curRewardConfig.UniqueId.Equals(configId);
        }
    }

    /// <summary>
    /// Passes this entry's config to the callback given in InitItem.
    /// </summary>
    private void OnClickItem()
    {
        mOnChooseItem?.Invoke(curRewardConfig);
    }

}
