/*
 * Base view model for one skill item. On each level event it checks the skill type, fills the
 * level, current and next labels, stores the cost and sets the max flag. It plays the upgrade
 * effect on every event after the first. A failed upgrade click reports the currency shortage.
 */
using UnityEngine;

public abstract class WSPJiNengItemUIViewModel : WSPJiNengItemUIViewModelBase<WSPJiNengItemUIView>
{
    /// <summary>
    /// The first level event fills the labels without playing the upgrade effect.
    /// </summary>
    private bool isInit = true;
    protected override void OnChangeJiNengLevel(WuSuoPuJiNengConfig config)
    {
        // An event for a different skill type is reported through ShowYouCHEATme and leaves the
        // view untouched.
        if(config.JiNengType != curJiNengType)
        {
            GameGate.sharedInstance.ShowYouCHEATme("XiuJiNengConfig");
            return;
        }
        else
        {
            mUIView.SetLabLevel(config.Level.JieFaLaoZheng());
            SetCurValue(config);
            if (config.NextLevelData == null)
            {
                isMaxLevel.Value = true;
                // At max level the next label repeats the current config's value, and the price is
                // left as it was.
                SetNextValue(config);
            }
            else
            {
                isMaxLevel.Value = false;
                SetNextValue(config.NextLevelData);
                // The cost is stored in shengJiCost.Value2 before the price label is set from it.
                shengJiCost.Value2 = config.LevelUpCost.JieFaLaoZheng();
                mUIView.SetLabShengJiBtnPrice(shengJiCost.Value2);
            }

            //当等级变化时 并且不是初始化时 执行升级成功动画
            if (!isInit)
            {
                mUIView.PlayUpgradeTeXiao();
            }
            isInit = false;
        }
    }

    protected virtual void SetCurValue(WuSuoPuJiNengConfig config)
    {
        mUIView.SetLabCurValue(config.NowLevelValue.JieFaLaoZi());
    }

    protected virtual void SetNextValue(WuSuoPuJiNengConfig config)
    {
        mUIView.SetLabNextValue(config.NowLevelValue.JieFaLaoZi());
    }

    protected override void ClickUpgrade()
    {
        if (!dataManager.JiNengLevelUp(curJiNengType, "ClickUpgrade", "WuSuoPuJiNengItemUIViewModel"))
        {
            // The shortage callback is invoked with null.
            mClikcUpHuoBiBuZu?.Invoke(null);
        }
    }
}
