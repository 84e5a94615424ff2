/*
 * Keeps the limited sale countdown in step with the sale data, both on init and on each auto
 * refresh. If every limited sale is bought, the view hides at once. Otherwise the countdown runs
 * to the sale end time and hides the view when it finishes.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(BagSaleLimitUIView))]
public class BagSaleLimitUIViewModel : BrireRel.ViewModeBase<BagSaleLimitUIView>
{
    private PandaSaleDataManager dataManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetPandaSaleDataManager();
        }
    }

    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        RefreshDaoJiShi();
    }
    protected override void OnInite()
    {
        base.OnInite();
        RefreshDaoJiShi();
    }

    void RefreshDaoJiShi()
    {
        if (dataManager.AllLimitSaleIsBuy())
        {
            HideView();
            return;
        }
        mUIView.SetDaoJiShi(dataManager.GetLimitSaleEndTime(), HideView);
    }
}
