/*
 * Activity preview view model that takes its role config from the data manager; SetShowView shows
 * it, optionally without refreshing the data, or hides it.
 */
using UnityEngine;

public class JXDGYuLanUIViewModel : HuoDongYuLanUIViewModelBase<HuoDongYuLanUIView>
{
    protected override HuoDongRoleConfig HuoDongRoleConfig { get => JinxServiceFactory.SharedJinxServiceFactory().GetJXDGDataLoginManager().HuoDongRoleConfig; }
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
