/*
 * Shows or hides the preview through the base class's ShowView and HideView; isRefreshData is
 * passed on only when showing.
 */
using UnityEngine;
using BrireRel;

[RequireComponent(typeof(HuoDongYuLanUIView))]
public class HuoDongYuLanUIViewModel : HuoDongYuLanUIViewModelBase<HuoDongYuLanUIView>
{
    protected override HuoDongRoleConfig HuoDongRoleConfig { get; }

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
