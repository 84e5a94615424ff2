/*
 * Fills an idle-income window. Refresh shows the decoded boss level with the income rate, the
 * decoded accumulated amount, the elapsed time, and a coin tier derived from the income ratio.
 * IniteClickGetReward stores the reward action and the object the coin animation flies toward. A
 * click starts that animation, flushes SunnyPlayerPrefs, then runs the action.
 */
using UnityEngine;
using BrireRel;

[RequireComponent(typeof(JXDGGuaJiShouYiWindowView))]
public class JXDGGuaJiShouYiWindowViewModel : ViewModeBase<JXDGGuaJiShouYiWindowView>
{
    private BindableProperty<bool> showGuide = new BindableProperty<bool>(true,false);
    private JXDGDataLoginManager curJXDGDataLoginManager{
        get{
            return JinxServiceFactory.SharedJinxServiceFactory().GetJXDGDataLoginManager();
        }
    }

    private System.Action _clickGetReward;
    private GameObject tweenTargetGobj;
    protected override void OnInite()
    {
        base.OnInite();
        showGuide.AddEvent(mUIView.ShowGobjGuideQuanQuan);
    }

    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        
        int BossLevel=FaLaoHuHang.JieFaLaoZheng( curJXDGDataLoginManager.GetCurBossConfigData().BossLevel);
        int coinLV = curJXDGDataLoginManager.GetGuaJiXiaoLV();
        mUIView.SetCurShouYiBaseInfo(BossLevel, coinLV);

        int leiJiCoin = FaLaoHuHang.JieFaLaoZheng(curJXDGDataLoginManager.GetCurGuaJiCount());
        // Decoded as a long, then reduced by integer division by 10000 before display; for
        // example, 25,000,000 becomes 2500.
        long leiJiTime = FaLaoHuHang.JieFaLaoChang(curJXDGDataLoginManager.GetLastGetGuaJiShouYiPassTime());
        leiJiTime /= 10000;
        
        mUIView .SetCurLeiJiShouYi(leiJiCoin);
        mUIView.SetCurLeiJiTimes(leiJiTime);

        // Unlike the chest display there is no None tier here, so a zero ratio shows Low.
        GJShouYiShuLiangType curCoinType;
        if (curJXDGDataLoginManager.GetShouYiBaiFenBi() >= 0.8f)
        {
            curCoinType = GJShouYiShuLiangType.Max;
        }
        else if (curJXDGDataLoginManager.GetShouYiBaiFenBi() >= 0.4f
            && curJXDGDataLoginManager.GetShouYiBaiFenBi() < 0.8f)
        {
            curCoinType = GJShouYiShuLiangType.Mid;
        }
        else
        {
            curCoinType = GJShouYiShuLiangType.Low;
        }


        mUIView.SetCurShouYiCoinModel(curCoinType);

    }

    /// <summary>
    /// Both values are read only in ClickGetReward; the target is passed to the view's coin
    /// animation as given.
    /// </summary>
    public void IniteClickGetReward(System.Action clickGetReward, GameObject targetGobj){
        _clickGetReward = clickGetReward;
        tweenTargetGobj = targetGobj;
    }

    public void ShowGobjGuideQuanQuan(bool show)
    {
        showGuide.Value = show;
    }
    private void ClickGetReward()
    {
        mUIView.GetCoinTweenCoinModel(tweenTargetGobj);
        // Runs after the animation starts and before the caller's action.
        PreviewLabs.SunnyPlayerPrefs.Flush();
        _clickGetReward?.Invoke();
    }
}
