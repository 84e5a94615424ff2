/*
 * Shows the amount from GetCjBiShu on the owner view's label. OnInite registers the view's
 * SetUILabel on the bindable int, and AutoRefreshData fetches the amount string, converts it with
 * FaLaoHuHang.JieFaLaoZheng and assigns it to Value.
 */
using UnityEngine;

[RequireComponent(typeof(FenJieBiOwnerView))]
public class FenJieBiOwnerViewModel : BrireRel.ViewModeBase<FenJieBiOwnerView>
{
    private BindableProperty<int> _YouBitB = new BindableProperty<int>(true);

    protected override void OnInite()
    {
        _YouBitB.AddEvent(mUIView.SetUILabel);
    }

    protected override void OnRest()
    {

    }

    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        //刷新数据
        _YouBitB.Value = FaLaoHuHang.JieFaLaoZheng(JinxServiceFactory.SharedJinxServiceFactory().GetFenJieSJService().GetCjBiShu());
    }
}
