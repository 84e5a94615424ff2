/*
 * Keeps the coin label bound to the shop service's coin count, and registers the view's
 * SetDianQuanCount with QiaoYeBiManager.
 */
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(YuRenHuoBiUIView))]
public class YuRenHuoBiUIViewModel : ViewModeBase<YuRenHuoBiUIView>
{
    private BindableProperty<int> yuRenBiCount = new BindableProperty<int>();
    

    protected override void OnInite()
    {
        yuRenBiCount.AddEvent(mUIView.SetYuRenBiCount, -1, true);
        QiaoYeBiManager.RegisterUI2DianJuanCount(mUIView.SetDianQuanCount);
        yuRenBiCount.Value = SingleTon<YuRenShopService>.ShareSingleTon.GetYuRenCoinCount().JieFaLaoZheng();
    }

    private void OnDestroy()
    {
        // Removes the handler registered in OnInite, so the manager keeps no handler into this
        // destroyed view.
        QiaoYeBiManager.UnregisterUI2DianJuanCount(mUIView.SetDianQuanCount);
    }

    /// <summary>
    /// Animates the label to the current balance over 0.2 seconds and returns that balance.
    /// </summary>
    public int TweenYuRenBiCount()
    {
        var count = SingleTon<YuRenShopService>.ShareSingleTon.GetYuRenCoinCount().JieFaLaoZheng();
        yuRenBiCount.TweenValue(count, 0.2f);
        return count;
    }
}
