/*
 * Plays a drop display for one reward on its own object. SetDiaoLuoInfo stores a completion action
 * and starts the view's display. When the display finishes, it runs that action and then hands the
 * object back to the default object pool.
 */
using UnityEngine;
using BrireRel;

/// <summary>
/// 2022-8-10
/// 联系策划后，对掉落动画进行了修改，需要可以支持各种方向运动，所以用了左右
/// </summary>
[RequireComponent(typeof(JXDGBaoZouDiaoLuoView))]
public class JXDGBaoZouDiaoLuoViewModel : ViewModeBase<JXDGBaoZouDiaoLuoView>
{
    private System.Action animationDoneDo;

    /// <summary>
    /// 设置掉落表演后要做什么事件 并显示掉落展示
    /// </summary>
    /// <param name="CurBaoZouOneCeReward"></param>
    /// <param name="PAnimaitonFuc"></param>
    public void SetDiaoLuoInfo(int CurBaoZouOneCeReward, bool isLeft, System.Action PAnimaitonFuc)
    {
        animationDoneDo = PAnimaitonFuc;
        mUIView.ShowRewardCount(CurBaoZouOneCeReward, isLeft, AfterShowCoinDo);
    }

    /// <summary>
    /// 掉落动画表演完成 播放完，要销毁掉展示的 掉落动画表演，且通知颜色服务 或者boss服务要怎么做
    /// </summary>
    private void AfterShowCoinDo()
    {
        animationDoneDo?.Invoke();
        // Returning to the pool comes last, after the stored action has run.
        ObjectPool.DefaultObjectPool.returnObjectToPool(gameObject);
    }

    private void OnDisable()
    {
        // Disabling the object stops the view's animation.
        mUIView.StopAnima();
    }
}
