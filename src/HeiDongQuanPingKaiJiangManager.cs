/*
 * Plays the full-screen big-reward presentation. StartQuanPingKaiJiang resets its flags, shows the
 * window, fills reward slot 0 and plays the "DaJiang" clip. Update then polls every frame until
 * that clip is no longer playing and calls OnFinishDaJiangAnima. That method flips the flags so
 * the finish callback runs only once per start.
 */
using UnityEngine;

/// <summary>
/// 全平开奖管理器
/// </summary>
public class HeiDongQuanPingKaiJiangManager : HeiDongKaiJiangItemManagerBase<HeiDongQuanPingKaiJiangItemRewardUIViewModel>
{
    [SerializeField] GameObject gobjWindow;
    [SerializeField] Animation animaKaiJiang;
    System.Action mOnFinishDongHua;

    bool isPlayingAnima;

    bool isInvokeAnimaFinish;

    private void Update()
    {
        // Finish is detected by polling because the Animation component gives no end callback
        // here. isInvokeAnimaFinish stops repeat calls after the clip ends.
        if (animaKaiJiang.IsPlaying("DaJiang") == false && isPlayingAnima && !isInvokeAnimaFinish)
        {
            OnFinishDaJiangAnima();
        }
    }

    /// <summary>
    /// 开始全平开奖
    /// </summary>
    public void StartQuanPingKaiJiang(HeiDongKaiJiangRewardData data, System.Action onFinishDongHua)
    {
        // Both flags are reset before playing, so a new start can finish again.
        isPlayingAnima = false;
        isInvokeAnimaFinish = false;
        mOnFinishDongHua = onFinishDongHua;
        ShowWindow(true);
        // The full-screen view shows a single reward, always at index 0.
        RefreshJiangLi(0, data);
        PlayKaiJiang();

    }

    protected override void PlayKaiJiang()
    {
        animaKaiJiang.Play("DaJiang");
        isPlayingAnima = true;
    }


    /// <summary>
    /// 开大奖动画播放完毕
    /// </summary>
    void OnFinishDaJiangAnima()
    {
        isPlayingAnima = false;
        isInvokeAnimaFinish = true;
        mOnFinishDongHua?.Invoke();
    }

    public void RemoveRewardModel()
    {
        // Returns the pooled model of the single reward view model held by the base class.
        RewardUiVM.ReturnToPool();
    }

    public void ShowWindow(bool show)
    {
        gobjWindow.SetActive(show);
    }
}
