/*
 * Base view model that pushes a config's icon name, level and star count into its badge view.
 */
using BrireRel;

public abstract class AbsHuiZhangUIViewModel<T> : ViewModeBase<T> where T : HuiZhangUIView
{
    public virtual void RefreshHuiZhangUi(LeiLiConfigData config)
    {
        mUIView.SetSprHuiZhangIcon(config.IconName);
        mUIView.SetLabNumber(config.Level);
        mUIView.SetStarCount(config.StarCount);
    }
}
