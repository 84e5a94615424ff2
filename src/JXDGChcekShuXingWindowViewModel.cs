/*
 * Fills an attribute-check window. Refresh reads the boss config and four decoded player attribute
 * values, hands each player/boss pair to a serialized row, then shows the reward count and boss
 * level. The close handler is registered with AlneNorADManager.SetonClickAndBackBth after each
 * show. On close, it reports CloseBossShuXingBtnGuide to the guide callback, runs the plain close
 * callback, then hides the window. Callers set both callbacks through the setters, and
 * ShowCloseGuide drives the close-guide indicator through a bindable flag.
 */
using UnityEngine;
using BrireRel;

[RequireComponent(typeof(JXDGChcekShuXingWindowView))]
public class JXDGChcekShuXingWindowViewModel : ViewModeBase<JXDGChcekShuXingWindowView>
{
    private BindableProperty<bool> showGuide = new BindableProperty<bool>(true,false);

    private JXDGDataLoginManager curJXDGDataLoginManager{
        get{
            return JinxServiceFactory.SharedJinxServiceFactory().GetJXDGDataLoginManager();
        }
    }

    /// <summary>
    /// Assigned in the Unity inspector. Each row compares one player attribute with one boss stat
    /// and marks the higher side.
    /// </summary>
    [SerializeField]
    private JXDGCheckShuXingItemUIViewModel AtkToBlood;

    [SerializeField]
    private JXDGCheckShuXingItemUIViewModel PoJiaToHuJia;

    [SerializeField]
    private JXDGCheckShuXingItemUIViewModel MZToSB;

    [SerializeField]
    private JXDGCheckShuXingItemUIViewModel XYToXY;

    private System.Action onClickCloseCallBack;

    private System.Action<JXDGGuideManager.GuideStepType> onClickCloseGuideCallBack;

    protected override void OnInite()
    {
        base.OnInite();
        showGuide.AddEvent(mUIView.ShowGobjCloseGuide);
    }

    public override void AutoRefreshData()
    {
        base.AutoRefreshData();

        JXDGBossData BossData = curJXDGDataLoginManager.GetCurBossConfigData();

        // Each key is the enum member name passed through FaLaoHuHang.JiaFaLao; the entry's
        // NowLevelValue is decoded to int.
        int KillMonsterAtk = FaLaoHuHang.JieFaLaoZheng(curJXDGDataLoginManager.GetCurShuXingLevelDataByType(FaLaoHuHang.JiaFaLao(ShuXingType.ATK.ToString())).NowLevelValue);
        int KillMonsterPoFang = FaLaoHuHang.JieFaLaoZheng(curJXDGDataLoginManager.GetCurShuXingLevelDataByType(FaLaoHuHang.JiaFaLao(ShuXingType.PoJia.ToString())).NowLevelValue);
        int KillMonsterMingZhong = FaLaoHuHang.JieFaLaoZheng(curJXDGDataLoginManager.GetCurShuXingLevelDataByType(FaLaoHuHang.JiaFaLao(ShuXingType.MinZhong.ToString())).NowLevelValue);
        int KillMonsterXingyun = FaLaoHuHang.JieFaLaoZheng(curJXDGDataLoginManager.GetCurShuXingLevelDataByType(FaLaoHuHang.JiaFaLao(ShuXingType.LuckyAttack.ToString())).NowLevelValue);

        // SetShuXing calls the row's own Inite first, so the rows need no setup before this
        // refresh.
        AtkToBlood.SetShuXing(KillMonsterAtk, FaLaoHuHang.JieFaLaoZheng(BossData.BossHp));
        PoJiaToHuJia.SetShuXing(KillMonsterPoFang, FaLaoHuHang.JieFaLaoZheng(BossData.BossHuJia));
        MZToSB.SetShuXing(KillMonsterMingZhong, FaLaoHuHang.JieFaLaoZheng(BossData.BossShanBi));
        XYToXY.SetShuXing(KillMonsterXingyun, FaLaoHuHang.JieFaLaoZheng(BossData.BossLucky));

        mUIView.SetBossRewardCount(FaLaoHuHang.JieFaLaoZheng(BossData.DuiHuanBiCount));

        mUIView.SetBossLevel(FaLaoHuHang.JieFaLaoZheng(BossData.BossLevel));
    }

    protected override void OnAfterShowView()
    {
        base.OnAfterShowView();
        // Registered again after every show, so the close handler is bound each time the window
        // opens.
        AlneNorADManager.SetonClickAndBackBth(ClickCloseCheckShuXingWindows);
    }

    private void ClickCloseCheckShuXingWindows(){
        // The guide callback runs before the close callback, and both run before the window hides;
        // either may be unset.
        onClickCloseGuideCallBack?.Invoke(JXDGGuideManager.GuideStepType.CloseBossShuXingBtnGuide);
        onClickCloseCallBack?.Invoke();
        HideView();
    }

    /// <summary>
    /// A later call replaces the earlier callback.
    /// </summary>
    public void SetCloseWindowCallBack(System.Action callback)
    {
        onClickCloseCallBack = callback;
    }

    public void SetClickCloseGuideCallBack(System.Action<JXDGGuideManager.GuideStepType> callback)
    {
        onClickCloseGuideCallBack = callback;
    }

    public void ShowCloseGuide(bool show)
    {
        showGuide.Value = show;
    }
}
