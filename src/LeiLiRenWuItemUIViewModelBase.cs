/*
 * Base for item view models that bind one config to a LeiLiRenWuItemUIView. SetRenWuConfig stores
 * the config and refreshes the item. RefreshRenWuUi reads progress from the data manager for the
 * subclass's renWuType and hands it to the view.
 */
using UnityEngine;
using BrireRel;
public abstract class LeiLiRenWuItemUIViewModelBase<T> : ViewModeBase<T>, ILeiLiRenWuItemUIViewModel where T : LeiLiRenWuItemUIView
{
    protected LeiLiRenWuConfigData CurConfig;
    protected LeiLiAllDataManager dataManager => JinxServiceFactory.SharedJinxServiceFactory().GetLeiLiDataManager();

    protected abstract LeiLiRenWuType renWuType { get; }
    public void SetRenWuConfig(LeiLiRenWuConfigData renWuConfig)
    {
        CurConfig = renWuConfig;
        RefreshRenWuUi();
    }

    /// <summary>
    /// Needs CurConfig to have been set by SetRenWuConfig, because it is read without a check.
    /// </summary>
    public virtual void RefreshRenWuUi()
    {
        // The progress and the target both pass through FaLaoHuHang.JieFaLaoZheng to get ints.
        int curJinDu = FaLaoHuHang.JieFaLaoZheng(dataManager.GetRenWuJinDu(CurConfig,renWuType));
        int target = FaLaoHuHang.JieFaLaoZheng(CurConfig.TargetCount);
        SetRenWuJinDu(curJinDu,target);
    }

    /// <summary>
    /// 刷新进度
    /// </summary>
    protected virtual void SetRenWuJinDu(int curJinDu, int target)
    {

        mUIView.SetlabRenWuJinDu(curJinDu,target);
        // CurConfig.Context is resolved through GetLanguage. The target, formatted by
        // IntTool.ToStringEX, goes in as the second argument of SetTextEx.
        string context = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(CurConfig.Context);

        mUIView.SetLabRenWuNeiRong(context, IntTool.ToStringEX(target));
    }
}
