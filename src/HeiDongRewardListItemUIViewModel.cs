/*
 * Presenter for one reward list cell. On refresh it asks the data manager whether the reward is
 * flagged up, enables the detail button by reward-type prefix and marks the cell in use. On reset
 * it marks the cell unused.
 */
using System.Threading.Tasks;
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(HeiDongRewardListItemUIView))]
public class HeiDongRewardListItemUIViewModel : HeiDongRewardItemUIViewModel<HeiDongRewardListItemUIView,
    HeiDongRewardConfig>
{
    private BindableProperty<bool> mIsUp = new BindableProperty<bool>(true);

    [SerializeField] private MyButton detailBtn;

    protected override void OnInite()
    {
        base.OnInite();
        // From here on, each change to mIsUp shows or hides the view's up tag.
        mIsUp.AddEvent(mUIView.ShowGobjUpTag);
    }

    public override async Task RefreshRewardConfig(HeiDongRewardConfig rewardConfig)
    {
        await base.RefreshRewardConfig(rewardConfig);
        mIsUp.Value = dataManager.GetIsGaiLvUpReward(rewardConfig);
        string goodsType = rewardConfig.rewardType;
        // Only types starting with "w", "e" or "h" get an enabled detail button; any other prefix
        // disables it.
        detailBtn.EnableButton(goodsType.StartsWith("w") || goodsType.StartsWith("e") || goodsType.StartsWith("h"));
        mUIView.SetItemUseState(true);
    }

    protected override void OnRest()
    {
        base.OnRest();
        mUIView.SetItemUseState(false);
    }
}
