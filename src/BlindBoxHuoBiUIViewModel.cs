/*
 * Shows two currency counts on labels: on init the view model hands the view's two setters to the
 * two currency sources, which then push new counts into the labels.
 */
using UnityEngine;
using BrireRel;

public class BlindBoxHuoBiUIView : BrireRel.ViewBase
{
    [SerializeField]
    UILabel labGameCoinCount;
    [SerializeField]
    UILabel labDianQuanCount;

    public void SetGameCoinCount(int count)
    {
        labGameCoinCount.SetTextEx(count);
    }
    public void SetDianQuanCount(int count)
    {
        labDianQuanCount.SetTextEx(count);
    }
}
[RequireComponent(typeof(BlindBoxHuoBiUIView))]
public class BlindBoxHuoBiUIViewModel : BrireRel.ViewModeBase<BlindBoxHuoBiUIView>
{
    protected override void OnInite()
    {
        QiaoYeBiManager.RegisterUI2DianJuanCount(mUIView.SetDianQuanCount);
        BlindBoxServiceImpl.RegisterGameCoinCountEvent(mUIView.SetGameCoinCount);
    }

    /// <summary>
    /// Unregisters the same method-group delegates passed in OnInite, so the sources stop calling
    /// into a destroyed view.
    /// </summary>
    private void OnDestroy()
    {
        QiaoYeBiManager.UnregisterUI2DianJuanCount(mUIView.SetDianQuanCount);
        BlindBoxServiceImpl.UnregisterGameCoinCountEvent(mUIView.SetGameCoinCount);
    }
}
