/*
 * Shows three currency counts in a title bar. Each count is either set at once or counted up or
 * down on its label by a DOTween tween lasting TweenLabTime. Each count keeps its last settled
 * value and its tween handle, so a request for the same value is skipped and a new request
 * replaces a running tween. When a tween ends, the auto-aligning table is repositioned because
 * label widths may have changed. The view also spawns pooled "+N" pop-ups under a parent
 * transform.
 */
using System;
using DG.Tweening;
using BrireRel;
using UnityEngine;

public class GongChangTitleView : ViewBase
{
    [SerializeField] private UILabel _labJiaSuCoinCount;
    [SerializeField] private UILabel _labBattleCoinCount;
    [SerializeField] private UILabel _labDuiHuanCount;
    [SerializeField] private ZiDongDuiqiUITable _ZiDongDuiqi;
    [SerializeField] private Transform FuLanQiShouHuoItemParent;
    /// <summary>
    /// The three counts start at -1, so the first set call is never skipped as unchanged, even when
    /// it sets 0.
    /// </summary>
    private int curDuiHuanCount = -1;
    private int curJiaSuCoinCount = -1;
    private int curBattleCoinCount = -1;
    private float TweenLabTime = 0.3f;
    private Tweener DuiHuanBiTween;
    private Tweener BattleCoinTween;
    private Tweener JiaSuCoinTween;
    /// <summary>
    /// Kill(false) stops the tweens without completing them. The stored counts keep their pre-tween
    /// values, so a later call with the same target still runs.
    /// </summary>
    public void OnCloseEventPage()
    {
        if (DuiHuanBiTween != null)
        {
            DuiHuanBiTween.Kill(false);
            DuiHuanBiTween = null;
        }

        if (BattleCoinTween != null)
        {
            BattleCoinTween.Kill(false);
            BattleCoinTween = null;
        }
        if (JiaSuCoinTween != null)
        {
            JiaSuCoinTween.Kill(false);
            JiaSuCoinTween = null;
        }

    }

    //设置兑换货币数量
    public void SetDuiHuanHuobiCountByTween(int Count, bool isNeedTween, Action onComplete = null)
    {
        // curDuiHuanCount changes only when a tween completes. During a tween from 10 to 20 it
        // still holds 10, so a second call with 20 is not skipped.
        if (curDuiHuanCount == Count)
        {
            return;
        }
        if (isNeedTween)
        {
            if (DuiHuanBiTween != null)
            {
                // Kill(true) completes the running tween first, so its OnComplete stores its
                // target in curDuiHuanCount before the new tween starts from that field.
                DuiHuanBiTween.Kill(true);
                DuiHuanBiTween = null;
            }

            // Tweens an int from the stored count to Count and writes each intermediate value to
            // the label. For example, 10 to 20 steps through the values in between over 0.3
            // seconds.
            DuiHuanBiTween = DOTween.To(() => { return curDuiHuanCount; }, (x) =>
            {
                _labDuiHuanCount.SetTextEx(x);
            }, Count, TweenLabTime)
            .OnComplete(() =>
            {
                _ZiDongDuiqi.ResetPosition();
                curDuiHuanCount = Count;
                onComplete?.Invoke();
                DuiHuanBiTween.Kill(true);
                DuiHuanBiTween = null;
            });
        }
        else
        {
            _labDuiHuanCount.SetTextEx(Count);
            curDuiHuanCount = Count;
        }

    }

    /// <summary>
    /// 设置战斗币数量
    /// </summary>
    /// <param name="Count"></param>
    /// <param name="isNeedTween"></param>
    public void SetBattleCoinCountByTween(int Count, bool isNeedTween, Action onComplete = null)
    {
        if (curBattleCoinCount == Count)
        {
            return;
        }
        if (isNeedTween)
        {
            if (BattleCoinTween != null)
            {
                BattleCoinTween.Kill(true);
                BattleCoinTween = null;
            }

            // Follows the same pattern as the exchange count, using the battle coin label and
            // fields.
            BattleCoinTween = DOTween.To(() => { return curBattleCoinCount; }, (x) =>
            {
                _labBattleCoinCount.SetTextEx(x);
            }, Count, TweenLabTime)
            .OnComplete(() =>
            {
                _ZiDongDuiqi.ResetPosition();
                curBattleCoinCount = Count;
                onComplete?.Invoke();
                BattleCoinTween.Kill(true);
                BattleCoinTween = null;
            });
        }
        else
        {
            _labBattleCoinCount.SetTextEx(Count);
            curBattleCoinCount = Count;
        }

    }
    /// <summary>
    /// 设置货币数量
    /// </summary>
    /// <param name="Count"></param>
    /// <param name="isNeedTween"></param>
    public void SetJiaSuCoinCountByTween(int Count, bool isNeedTween, Action onComplete = null)
    {
        if (curJiaSuCoinCount == Count)
        {
            return;
        }
        if (isNeedTween)
        {
            if (JiaSuCoinTween != null)
            {
                JiaSuCoinTween.Kill(true);
                JiaSuCoinTween = null;
            }

            JiaSuCoinTween = DOTween.To(() => { return curJiaSuCoinCount; }, (x) =>
            {
                _labJiaSuCoinCount.SetTextEx(x);
            }, Count, TweenLabTime)
            .OnComplete(() =>
            {
                _ZiDongDuiqi.ResetPosition();
                curJiaSuCoinCount = Count;
                JiaSuCoinTween.Kill(true);
                JiaSuCoinTween = null;
            });
        }
        else
        {
            _labJiaSuCoinCount.SetTextEx(Count);
            curJiaSuCoinCount = Count;
        }
    }
    /// <summary>
    /// 显示+1动画
    /// </summary>
    /// <param name="ShowJiCount"></param>
    /// <param name="onCmplete"></param>
    public void ShowJianDian(int ShowJiCount, Action<int> onCmplete)
    {
        // Fetches the pop-up from the default object pool through a callback. The setup below runs
        // in that callback and resets the local transform under FuLanQiShouHuoItemParent.
        ObjectPool.DefaultObjectPool.GetObjectFromPool("BigEvent/LvShui/&&FuLanQiShouHuo", (gameobj) =>
        {
            gameobj.transform.parent = FuLanQiShouHuoItemParent;
            gameobj.transform.localPosition = Vector3.zero;
            gameobj.transform.localScale = Vector3.one;
            var contral = gameobj.GetComponent<GongChangShouJiDongHuaViewModel>();
            // Formats the shown value with a plus sign, so 3 is displayed as "+3". onCmplete is
            // handed to the pop-up as its completion callback.
            contral.SetValue(ShowJiCount, (x) => { return $"+{x}"; });
            contral.SetOnCompleteCallBack(onCmplete);
            contral.ShowView(true);
        });
    }
}
