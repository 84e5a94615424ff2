/// <summary>
/// Preview page whose role config comes from the WuSuoPu data manager; SetShowView either shows it,
/// refreshing data by default, or hides it.
/// </summary>
public class WuSuoPuYuLanUIViewModel: HuoDongYuLanUIViewModelBase<HuoDongYuLanUIView>
{
    protected override HuoDongRoleConfig HuoDongRoleConfig => JinxServiceFactory.SharedJinxServiceFactory().GetWuSuoPuDataManager().HuoDongRoleConfig;

    public void SetShowView(bool show,bool isRefreshData = true)
    {
        if(show)
            ShowView(isRefreshData);
        else
            HideView();
    }
}
