/*
 * Backs a one-button window that shows the current boss level, read from the login data manager
 * and decoded with FaLaoHuHang.JieFaLaoZheng. IniteShiBaiChuangKou stores one action. The button
 * handler hides the window and then invokes that action if one is set. The guide flag reaches the
 * view's guide indicator only after OnInite has registered the listener.
 */
using UnityEngine;
using BrireRel;

[RequireComponent(typeof(JXDGBossShiBaiWindowView))]
public class JXDGBossShiBaiViewModel : ViewModeBase<JXDGBossShiBaiWindowView>
{
    private System.Action curClickDo;

    private BindableProperty<bool> showGuide = new BindableProperty<bool>(true, false);

    private JXDGDataLoginManager curJXDGDataLoginManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetJXDGDataLoginManager();
        }
    }
    protected override void OnInite()
    {
        base.OnInite();
        showGuide.AddEvent(mUIView.ShowGobjGuideQuanQuan);
    }

    public override void AutoRefreshData()
    {
        base.AutoRefreshData();

        mUIView.SetCurBossLevel(FaLaoHuHang.JieFaLaoZheng(curJXDGDataLoginManager.GetCurBossConfigData().BossLevel));
    }

    public void IniteShiBaiChuangKou(System.Action clickDo)
    {
        // Replaces any earlier action; with null, the click only hides the window.
        curClickDo= clickDo;
    }

    private void ClickShiBaiWindowDo()
    {
        HideView();
        curClickDo?.Invoke();
    }

    public void ShowGobjGuideQuanQuan(bool show)
    {
        showGuide.Value = show;
    }
}
