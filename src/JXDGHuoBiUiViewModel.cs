/*
 * Keeps two currency counters on screen in step with the login data manager. Each count sits in a
 * bindable property whose change event pushes the value into the view. A refresh reads the stored
 * count, decodes it with FaLaoHuHang.JieFaLaoZheng, and then either sets it at once or tweens it
 * over 0.2 seconds. A third count is hooked to the view through QiaoYeBiManager on init and
 * unhooked in OnDestroy.
 */
using UnityEngine;
using BrireRel;
using DG.Tweening;

public class JXDGHuoBiUiViewModel : ViewModeBase<JXDGHuoBiUiView>
{
    private BindableProperty<int> mHuoBiCount = new BindableProperty<int>(true, 0);
    private BindableProperty<int> mDuiHuanBiCount = new BindableProperty<int>(true, 0);

    private const float mTweenTime = 0.2f;

    private JXDGDataLoginManager curJXDGDataLoginManager => JinxServiceFactory.SharedJinxServiceFactory().GetJXDGDataLoginManager();

    protected override void OnInite()
    {
        base.OnInite();
        mHuoBiCount.AddEvent(mUIView.SetLabHuoBiCount);
        mDuiHuanBiCount.AddEvent(mUIView.SetLabDuiHuanBiCount);

        QiaoYeBiManager.RegisterUI2DianJuanCount(mUIView.SetDianQuanCount);

        RefreshHuoBiCount(false);
        RefreshDuiHuanBiCount(false);
    }
    private void OnDestroy()
    {
        QiaoYeBiManager.UnregisterUI2DianJuanCount(mUIView.SetDianQuanCount);
    }

    public void RefreshHuoBiCount(bool tween)
    {
        int oldValue = mHuoBiCount.Value;
        int newValue = FaLaoHuHang.JieFaLaoZheng(curJXDGDataLoginManager.GetSJBiCount());

        // A zero difference returns early, so no tween starts and no change event fires; for
        // example, old 100 and new 100 does nothing.
        if (newValue - oldValue == 0)
        {
            return;
        }
        else if (tween)
        {
            // The tween writes each interpolated integer through the property setter, so the label
            // counts step by step, e.g. from 100 up to 150, over 0.2 seconds.
            DOTween.To(() => mHuoBiCount.Value, x => mHuoBiCount.Value = x, newValue, mTweenTime);
        }
        else
        {
            mHuoBiCount.Value = newValue;
        }
       
    }

    public void RefreshDuiHuanBiCount(bool tween)
    {
        int oldValue = mDuiHuanBiCount.Value;
        int newValue = FaLaoHuHang.JieFaLaoZheng(curJXDGDataLoginManager.GetDuiHuanBiCount());
        if (newValue - oldValue == 0)
        {
            return;
        }
        else if (tween)
        {
            
            DOTween.To(() => mDuiHuanBiCount.Value, x => mDuiHuanBiCount.Value = x, newValue, mTweenTime);
        }
        else
        {
            mDuiHuanBiCount.Value = newValue;
        }
    }
}
