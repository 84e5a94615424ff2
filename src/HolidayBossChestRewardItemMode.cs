/*
 * Shows one reward entry of the boss chest reward window: the view holds a count label and an icon
 * sprite, and the mode keeps a pending count that is pushed into a bindable property on refresh,
 * which updates the label. Showing the entry plays two sound effects.
 */
using UnityEngine;
using BrireRel;

/// <summary>
/// 大boss宝箱奖励项
/// </summary>
public class HolidayBossChestRewardItem : ViewBase
{
    [SerializeField]
    private UILabel labCount;
    public UISprite sprIcon;
    public void SetLabCount(int count)
    {
        UIViewEx.SetTextEx(labCount, count);
    }
}
/// <summary>
/// 大boss宝箱奖励项
/// </summary>
public class HolidayBossChestRewardItemMode : ViewModeBase<HolidayBossChestRewardItem>
{
    //Service Factory
    private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
    //Manager
    private BindableProperty<int> mCount = new BindableProperty<int>(true, -1);

    private int mTemoCount = -1;
    
    public string IconSprName => mUIView.sprIcon.spriteName;

    public override void AutoRefreshData()
    {
        mCount.Value = mTemoCount;
    }

    protected override void OnInite()
    {
        mCount.AddEvent(mUIView.SetLabCount, -1, false);
    }

    protected override void OnRest()
    {

    }

    /// <summary>
    /// Only stores the count; the label changes when AutoRefreshData next runs.
    /// </summary>
    public void SetItemCount(int count)
    {
        mTemoCount = count;
    }

    protected override void OnAfterShowView()
    {
        mAudioService.PlayYinXiao("JokerBomb", 0.5f);
        mAudioService.PlayYinXiao("SFX_ICON_Unlock", 1);
    }
}
