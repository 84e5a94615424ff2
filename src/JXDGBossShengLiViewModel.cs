/*
 * Backs a boss result window whose refresh reads the current boss config from the login data
 * manager. It shows the boss level and reward count, each decoded with FaLaoHuHang.JieFaLaoZheng.
 * A caller registers return and next-level actions with IniteBossShengLiViewModel. Each button
 * handler hides the window before invoking its action. A bindable guide flag forwards its changes
 * to the view's guide indicator.
 */
using UnityEngine;
using BrireRel;

[RequireComponent(typeof(JXDGBossShengLiWindowView))]
public class JXDGBossShengLiViewModel : ViewModeBase<JXDGBossShengLiWindowView>
{
    private BindableProperty<bool> showGuide = new BindableProperty<bool>(true,false);

    /// <summary>
    /// Looked up from the service factory on every access, not cached.
    /// </summary>
    private JXDGDataLoginManager curJXDGDataLoginManager{
        get{
            return JinxServiceFactory.SharedJinxServiceFactory().GetJXDGDataLoginManager();
        }
    }

    private System.Action _curReutrnCB;

    private System.Action _curNextLevelCB;
    protected override void OnInite()
    {
        base.OnInite();
        showGuide.AddEvent(mUIView.ShowGobjGuideQuanQuan);
    }

    public override void AutoRefreshData()
    {
        base.AutoRefreshData();

        JXDGBossData curData=curJXDGDataLoginManager.GetCurBossConfigData();
        mUIView.SetCurBossLevel(FaLaoHuHang.JieFaLaoZheng(curData.BossLevel));
        mUIView.SetCurKillBossGetReward(FaLaoHuHang.JieFaLaoZheng(curData.DuiHuanBiCount));
    }

    /// <summary>
    /// Either action may be null; the matching button then only hides the window.
    /// </summary>
    public void IniteBossShengLiViewModel(System.Action curReutrnCB,System.Action curNextLevelCB){
        _curReutrnCB =curReutrnCB;
        _curNextLevelCB = curNextLevelCB;
    }

    private void ClickReturnBth(){
        HideView();
        _curReutrnCB?.Invoke();
    }

    private void ClickNextBossBth(){
        HideView();
        _curNextLevelCB?.Invoke();
    }

    public void ShowGobjGuideQuanQuan(bool show)
    {
        showGuide.Value = show;
    }
}
