/*
 * Abstract base for reward item view models that pairs a view with a goods item and a reward
 * config of type TConfig. InitRewardItem routes the goods item's detail-window close back to the
 * caller through OnCloseEquipDetail. RefreshRewardConfig loads a config, updates the ownership
 * flag and shows the view. mIsOwn is bound to the view's ownership tag in OnInite.
 */
using BrireRel;
using System;
using System.Threading.Tasks;
using UnityEngine;

public abstract class HeiDongRewardItemUIViewModel<T, TConfig> : ViewModeBase<T>, IHeiDongRewardItemUIViewModel where T : HeiDongRewardItemUIView where TConfig : HeiDongRewardConfigBase
{
    [SerializeField] protected HeiDongGoodsInfoManager goodsItem;
    protected TConfig curRewardConfig;
    /// <summary>
    /// Starts as true until RefreshRewardConfig sets it from the manager.
    /// </summary>
    protected BindableProperty<bool> mIsOwn = new(true);
    Action<ItemPinJie> mOnCloseEquipDetail;

    protected HeiDongDataManager dataManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetHeiDongDataManager();
        }
    }

    protected override void OnInite()
    {
        base.OnInite();

        mIsOwn.AddEvent(mUIView.ShowGobjOwnTag, -1, true);
    }

    public void InitRewardItem(Action<ItemPinJie> onCloseDetailWindow)
    {
        mOnCloseEquipDetail = onCloseDetailWindow;
        goodsItem.SetOnCloseDetailWindowCallback(OnCloseEquipDetail);
        HeiDongGoodsInfoManager obj = goodsItem;
        bool isActive = true;
        obj.SetActiveEx<HeiDongGoodsInfoManager>(isActive);
    }

    void OnCloseEquipDetail()
    {
        // Relies on RefreshRewardConfig having set curRewardConfig before any detail window is
        // closed.
        mOnCloseEquipDetail?.Invoke(curRewardConfig.PinJie);
    }

    public virtual async Task RefreshRewardConfig(TConfig rewardConfig)
    {
        curRewardConfig = rewardConfig;

        mIsOwn.Value = dataManager.IsOwnReward(rewardConfig.rewardType);
        await goodsItem.SetRewardInfo(rewardConfig);
        // The view is shown only after the goods item has finished loading the reward info.
        mUIView.DoShow();
    }

    protected virtual void OnClickItem()
    {
        goodsItem.OnClickDetailBtn();
    }
}
