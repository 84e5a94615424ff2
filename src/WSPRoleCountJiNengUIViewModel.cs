/*
 * View model for the RoleCount skill item. It reacts to level changes by updating the max-level
 * flag, the cost, and the icon. Unlike the other items, its upgrade click opens the buy-role
 * callback.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(WSPRoleCountJiNengItemUIView))]
public class WSPRoleCountJiNengUIViewModel : WSPJiNengItemUIViewModelBase<WSPRoleCountJiNengItemUIView>
{
    private Action onClickBuyRole;
    protected override WuSuoPuJiNengType curJiNengType => WuSuoPuJiNengType.RoleCount;
    protected override void OnChangeJiNengLevel(WuSuoPuJiNengConfig config)
    {
        // A config of another skill type triggers ShowYouCHEATme and is ignored.
        if (config.JiNengType != curJiNengType)
        {
            GameGate.sharedInstance.ShowYouCHEATme("XiuJiNengConfig");
            return;
        }
        // At max level, cost and icon keep their previous values.
        if (config.NextLevelData == null)
        {
            isMaxLevel.Value = true;
            return;
        }
        isMaxLevel.Value = false;
        shengJiCost.Value2 = config.LevelUpCost.JieFaLaoZheng();
        int curLevel = config.NextLevelData.NowLevelValue.JieFaLaoZheng();
        // The icon index is the next level's value minus one. For example, a next value of 2 shows
        // icon 1.
        mUIView.ShowIcon(curLevel-1);
    }
    public void SetOnClickBuyRoleCallback(Action callback)
    {
        onClickBuyRole = callback;
    }
    protected override void ClickUpgrade()
    {
        onClickBuyRole?.Invoke();
    }

    protected override WuSuoPuEventGuideState mTargetFinishGuideState => WuSuoPuEventGuideState.GuideGaiLvJiNeng;

    /// <summary>
    /// Hides the guide, stops listening for guide finish, and advances the guide before it runs the
    /// buy-role click.
    /// </summary>
    protected override void OnClickGuide()
    {
        showGuide.Value = false;
        dataManager.UnregisterOnGuideFinishEvent(OnGuideFinish);
        dataManager.TrySetToNextGuide();
        ClickUpgrade();
    }
}
