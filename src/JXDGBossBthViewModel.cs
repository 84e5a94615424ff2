/*
 * Drives a boss-start button view. OnInite prepares the view's countdown and binds a guide flag to
 * the view's guide indicator. A caller supplies the start action through IniteBossBthViewModel.
 * StartDaoJiShi hands AutoRefreshData to the view as a callback, so the button state is recomputed
 * from the view's remaining times.
 */
using UnityEngine;
using BrireRel;

[RequireComponent(typeof(JXDGBossBthView))]
public class JXDGBossBthViewModel : ViewModeBase<JXDGBossBthView>
{
    private BindableProperty<bool> showGuide = new BindableProperty<bool>(true,false);

    private System.Action _clickStartBossBthDo;

    protected override void OnInite()
    {
        base.OnInite();
        mUIView.InitDaoJiShi();
        showGuide.AddEvent(mUIView.ShowGobjGuideQuanQuan);
    }

    public void IniteBossBthViewModel(System.Action clickStartBossBthDO){
        _clickStartBossBthDo = clickStartBossBthDO;
        mUIView.HideDaoJiShiView();
    }

    public override void AutoRefreshData()
    {
        base.AutoRefreshData();

        // Passes true once the view reports zero or fewer times left, and false otherwise.
        mUIView.SetBthState(mUIView.GetLeftTimes()<=0);
    }

    private void ClickBossStartDo(){
        // Does nothing if no start action was supplied.
        _clickStartBossBthDo?.Invoke();
    }

    private void clickBossLengQue(){
        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("BOSS_CD_TIPS"));
    }

    public void StartDaoJiShi()
    {
        mUIView.StartDaoJiShi(AutoRefreshData);
    }

    public void ShowGobjGuideQuanQuan(bool show)
    {
        showGuide.Value = show;
    }
}
