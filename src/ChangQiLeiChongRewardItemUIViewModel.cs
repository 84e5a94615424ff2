/*
 * Binds a reward item's done flag to its view's background swap and fills the item's reward
 * display from a reward config.
 */
using BrireRel;
using UnityEngine;
using UnityEngine.Events;


[RequireComponent(typeof(ChangQiLeiChongRewardItemUIView))]
public class ChangQiLeiChongRewardItemUIViewModel : ViewModeBase<ChangQiLeiChongRewardItemUIView>
{
    [SerializeField] private GoodsInfoItemManager rewardUI;
    private BindableProperty<bool> mIsDone = new BindableProperty<bool>(skipSameValue: true, false);



    protected override void OnInite()
    {
        // The view's SetItemState is attached to mIsDone, so SetIsDone drives which background
        // shows.
        mIsDone.AddEvent(mUIView.SetItemState, -1, true);
    }

    public void SetRewardItem(ChangQiLeiChongRewardConfig config, bool isChangeReward)
    {
        // isChangeReward true picks RewardTypeMi and RewardCountMi, false picks the ChangeReward
        // fields, each decoded through FaLaoHuHang.
        JinxReward reward = new JinxReward()
        {
            rewardType = FaLaoHuHang.JieFaLaoZi(isChangeReward ? config.RewardTypeMi : config.ChangeRewardTypeMi),
            rewardCount = FaLaoHuHang.JieFaLaoZheng(isChangeReward ? config.RewardCountMi : config.ChangeRewardCountMi),
        };
        rewardUI.SetRewardInfo(reward);
    }

    public void SetIsDone(bool isDone)
    {
        mIsDone.Value = isDone;
    }
}
