/*
 * Fading tip popup view that sets the label text and fades both label and background out on a
 * DOTween timer. The label tween carries the completion callback; the background tween only fades.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 节日Boss提示弹窗视图
/// </summary>
public class HolidayBossTipsPopView : BrireRel.ViewBase
{
    [SerializeField] private UILabel LabPopTips;
    [SerializeField] private UISprite SprPopBG;

    private Tween simplePopupTweenLabel;
    private Tween simplePopupTweenSprite;

    public void SetPopTips(string simpleMessage)
    {
        LabPopTips.text = simpleMessage;
    }

    /// <summary>
    /// 开启通用弹窗补间动画
    /// </summary>
    public void StartDoTweenWindow(System.Action ClickFun)
    {
        KillWindowTween();
        // Reset to visible values before each run, so a repeat call starts from full opacity.
        SprPopBG.alpha = 0.5f;
        LabPopTips.alpha = 1;
        
        // Durations scale with Time.timeScale: at a scale of 1, the label waits 2 seconds, then
        // fades from 1 to 0 over 1 second and invokes ClickFun.
        simplePopupTweenLabel = DOTween.To(() => LabPopTips.alpha, x => LabPopTips.alpha = x, 0, 1 * Time.timeScale)
            .SetEase(Ease.Linear)
            .SetDelay(2 * Time.timeScale)
            .OnComplete(() =>
            {
                ClickFun?.Invoke();
            });
        
        simplePopupTweenSprite = DOTween.To(() => SprPopBG.alpha, x => SprPopBG.alpha = x, 0, 1 * Time.timeScale)
            .SetEase(Ease.Linear)
            .SetDelay(2 * Time.timeScale);
    }

    /// <summary>
    /// 关闭通用弹窗补间动画
    /// </summary>
    public void KillWindowTween()
    {
        SprPopBG.alpha = 0;
        LabPopTips.alpha = 0;
        // Kill(true) completes each tween before killing it, so a pending label tween still runs
        // its OnComplete callback.
        simplePopupTweenLabel?.Kill(true);
        simplePopupTweenSprite?.Kill(true);
    }

    private void OnDestroy()
    {
        KillWindowTween();
    }
}
