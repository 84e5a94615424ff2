/*
 * Binds one exchange reward entry. After the base config refresh it sets the exchanged flag, the
 * decoded cost and the details button. A click attempts the exchange through the data manager,
 * then either shows the reward or reports that currency is short.
 */
using System;
using System.Threading.Tasks;
using UnityEngine;

[RequireComponent(typeof(HeiDongDuiHuanRewardItemUIView))]
public class HeiDongDuiHuanRewardItemUIViewModel : HeiDongRewardItemUIViewModel<HeiDongDuiHuanRewardItemUIView, HeiDongExchangeData>
{
    [SerializeField] private BoxCollider detailBtn;
    private BindableProperty<bool> mIsExchanged = new BindableProperty<bool>(true, false);
    private Action mOnDuiHuanBiBuZu;
    protected override void OnInite()
    {
        base.OnInite();
        mIsExchanged.AddEvent(mUIView.SetExchangedState);
    }

    /// <summary>
    /// The base refresh is awaited first, so the exchanged state and cost apply to the new config.
    /// The details collider is enabled only for reward types starting with "w", "e" or "h".
    /// </summary>
    public override async Task RefreshRewardConfig(HeiDongExchangeData rewardConfig)
    {
        await base.RefreshRewardConfig(rewardConfig);

        RefreshIsExchanged();
        mUIView.SetLabExchangeCost(FaLaoHuHang.JieFaLaoZheng(rewardConfig.ExchangeCost));

        var type = rewardConfig.rewardType;
        detailBtn.enabled = (type.StartsWith("w") || type.StartsWith("e") || type.StartsWith("h"));
    }
    
    public void RefreshIsExchanged()
    {
        mIsExchanged.Value = dataManager.GetIsExchanged(curRewardConfig);
    }
    
    public void SetOnDuiHuanBiBuZuCallback(Action callback)
    {
        mOnDuiHuanBiBuZu = callback;
    }

    /// <summary>
    /// An already exchanged entry ignores clicks. A non-null result from ExchangeReward means
    /// success, so the reward popup is shown and the entry is marked exchanged and owned. A null
    /// result fires the currency-shortage callback.
    /// </summary>
    private void OnClickExchange()
    {
        if (dataManager.GetIsExchanged(curRewardConfig))
        {
            return;
        }
        
        var res = dataManager.ExchangeReward(curRewardConfig);
        if (res != null)
        {
            chestPlayingUIManager.chestPlayingUIManagerInstance.ShowRewardFromHeiDong(res, null);
            mIsExchanged.Value = true;
            mIsOwn.Value = true;
        }
        else//能否兑换
        {
            mOnDuiHuanBiBuZu?.Invoke();
        }
    }
}
