/*
 * Preview panel view model that takes its role configuration from the current factory-event data
 * service. It shows or hides the panel through one entry point.
 */
using UnityEngine;

[RequireComponent(typeof(HuoDongYuLanUIView))]
public class GongChangYuLanUIViewModel : HuoDongYuLanUIViewModelBase<HuoDongYuLanUIView>
{
    protected override HuoDongRoleConfig HuoDongRoleConfig
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetCurGongChangHuodong().HuoDongRoleConfig;
        }
    }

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
