/*
 * Supplies the XunBao HuoDongRoleConfig to the base view model and maps a bool to ShowView or
 * HideView.
 */
using UnityEngine;


// 这个类从 类型就可以知道 他是 view model
public class XunBaoYuLanUIViewModel : HuoDongYuLanUIViewModelBase<HuoDongYuLanUIView>
{
    protected override HuoDongRoleConfig HuoDongRoleConfig
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetXunBaoDataManager().HuoDongRoleConfig;
        }
    }

    /// <summary>
    /// isRefreshData matters only when show is true.
    /// </summary>
    public void SetShowView(bool show, bool isRefreshData = true)
    {
        if (show)
        {
            ShowView(isRefreshData);
        }
        else
        {
            HideView();
        }
    }
}
