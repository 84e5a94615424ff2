/*
 * Backs a button that shows the decoded current boss level. Clicks are forwarded to an action the
 * caller registers with SetClickCheckBthCB. A bindable guide flag, wired in OnInite, drives the
 * view's guide indicator.
 */
using UnityEngine;
using BrireRel;

[RequireComponent(typeof(JXDGCheckShuXingBthView))]
public class JXDGCheckShuXingBthViewModel : ViewModeBase<JXDGCheckShuXingBthView>
{
    private BindableProperty<bool> showGuide = new BindableProperty<bool>(true,false);

    private JXDGDataLoginManager curJXDGDataLoginManager{
        get{
            return JinxServiceFactory.SharedJinxServiceFactory().GetJXDGDataLoginManager();
        }
    }

    private System.Action _clickCheckBthCB;

    protected override void OnInite()
    {
        base.OnInite();
        showGuide.AddEvent(mUIView.ShowGobjGuideQuanQuan);
    }

    public override void AutoRefreshData()
    {
        base.AutoRefreshData();

        int curBossLevel=FaLaoHuHang.JieFaLaoZheng(curJXDGDataLoginManager.GetCurBossConfigData().BossLevel);
        mUIView.SetBossLevel(curBossLevel);
    }

    public void SetClickCheckBthCB(System.Action clickCheckBthCB){
        _clickCheckBthCB = clickCheckBthCB;
    }

    /// <summary>
    /// Public, so other code can trigger the same action as the button; nothing happens until a
    /// callback is set.
    /// </summary>
    public void ClickCheckShuXingBth(){
        _clickCheckBthCB?.Invoke();
    }

    public void ShowGobjGuideQuanQuan(bool show)
    {
        showGuide.Value = show;
    }
}
