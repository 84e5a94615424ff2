/*
 * Drives a countdown view and adds a progress slider, keeping the starting total so each refresh
 * can show the fraction of time left.
 */
using UnityEngine;
using BrireRel;

public class JXDGBaoZouDaoJiShiViewModel : DaoJiShiBaseViewModel<JXDGBaoZouDaoJiShiView>
{
    private long MaxTimes = 0;

    public override void IniteDaoJiShi(long TotalTimes, System.Action PDaoJishiOverFun)
    {
        MaxTimes = TotalTimes;
        base.IniteDaoJiShi(TotalTimes, PDaoJishiOverFun);
    }

    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        // Multiplying by 1.0f forces float division; 2500 left of 5000 gives 0.5.
        float sliderValue = CurLeftHaoMiaoTimes * 1.0f / MaxTimes;
        mUIView.SetDaoJiShiSlider(sliderValue);

    }
}
