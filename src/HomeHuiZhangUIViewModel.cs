/*
 * Drives the home HuiZhang button: two bindable flags feed the view's red point and guide state, a
 * caller-supplied callback runs on click, and the red point is recomputed from unlock state and
 * LeiLi data.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(HomeHuiZhangUIView))]
public class HomeHuiZhangUIViewModel : AbsHuiZhangUIViewModel<HomeHuiZhangUIView>
{
    private BindableProperty<bool> haveRedPoint = new BindableProperty<bool>(true, false);
    private BindableProperty<bool> isInGuide = new BindableProperty<bool>(true, false);

    private Action mOnClickHuiZhangCallback;

    protected override void OnInite()
    {
        base.OnInite();
        // After binding, every Value write reaches the view directly.
        haveRedPoint.AddEvent(mUIView.ShowGobjRedPoint, -1, true);

        isInGuide.AddEvent(mUIView.SetIsGuide, -1, true);
    }

    public void SetIsInGuide(bool inGuide = true)
    {
        isInGuide.Value = inGuide;
    }
    public void SetClickCallback(Action callback)
    {
        mOnClickHuiZhangCallback = callback;
    }
    private void OnClickHuiZhang()
    {
        mOnClickHuiZhangCallback?.Invoke();
        SetIsInGuide(false);
    }


    /// <summary>
    /// 回章系统的红点
    /// </summary>
    public void RefreshHuiZhangRedPoint()
    {
        // Locked means no red point; otherwise it lights when server time has reached the reward
        // date, a task is completable, or a reward can be collected.
        if (!LeiLiAllDataManager.IsUnlockHuiZhang)
        {
            haveRedPoint.Value = false;
            return;
        }
        string keLingZhouJiangRiQi = JinxServiceFactory.SharedJinxServiceFactory().GetLeiLiDataManager().GetKeLingZhouJiangRiQi();
        long CurTime = FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime());
        long targetTime = FaLaoHuHang.JieFaLaoChang(keLingZhouJiangRiQi);
        // The checks short-circuit left to right, so HaveRewardCanGet runs only when the first two
        // are false.
        haveRedPoint.Value = targetTime <= CurTime || JinxServiceFactory.SharedJinxServiceFactory().GetLeiLiDataManager().HaveRenWuCanComplete() || JinxServiceFactory.SharedJinxServiceFactory().GetLeiLiDataManager().HaveRewardCanGet();

    }
}
