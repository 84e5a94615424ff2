/*
 * View model for one loot counter. It forwards count, icon and fever state to its
 * ZhanLiPinItemView and keeps the max flag in a bindable property.
 */
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(ZhanLiPinItemView))]
public class ZhanLiPinItemViewModel : ViewModeBase<ZhanLiPinItemView>
{
    public override void AutoRefreshData()
    {
    }

    protected override void OnInite()
    {
        // Starts hidden; the manager shows it the first time its loot gets a positive count.
        this.HideView();

        // Later changes to isMax go straight to the view's max tag.
        isMax.AddEvent(mUIView.ShowMaxTag);
    }

    protected override void OnRest()
    {
    }

    /// <summary>
    /// 设置图标显示数量
    /// </summary>
    /// <param name="Count"></param>

    public void SetRewardCount(int Count)
    {
        this.mUIView.SetRewardCount(Count);
    }
    
    /// <summary>
    /// Starts true; SetIsMax changes it, and the binding made in OnInite passes the change on.
    /// </summary>
    private BindableProperty<bool> isMax = new BindableProperty<bool>(true);

    public void SetIsMax(bool isMax)
    {
        this.isMax.Value = isMax;
    }
    
    

    /// <summary>
    /// 设置图标的ICON
    /// </summary>
    /// <param name="RewardICON"></param>

    public void SetRewardICON(string RewardICON)
    {
        this.mUIView.SetSprite(RewardICON);
    }

    public void SetRewardICON(string RewardICON, AtlasTypes temp)
    {
        this.mUIView.SetSprite(RewardICON, temp);
    }

    /// <summary>
    /// 设置UI状态
    /// </summary>
    /// <param name="isInFever"></param>
    public void SetUIState(bool isInFever)
    {
        
        this.mUIView.SetUIState(isInFever);
    }
}
