/*
 * Drives one fish slot in the warehouse list. InitYuItem fills the view from the config and the
 * stored count, and YuPu skill levels unlock the slot. Clicking an unlocked slot converts its fish
 * through the data manager and reports the result to the owner. OnCloseEvent drops the data
 * manager subscriptions and stops the tweens.
 */
using DG.Tweening;
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(XunBaoCangKuItemUIView))]
public class XunBaoCangKuItemUIViewModel : XunBaoYuItemUIViewModel<XunBaoCangKuItemUIView>
{
    private int curPrice;

    /// <summary>
    /// Its handler receives both the old and the new value, and OnChangeYuCount needs both to
    /// report the change in value.
    /// </summary>
    private BindablePropertyUseOldValue<long> curYuCount = new BindablePropertyUseOldValue<long>();

    private System.Action<long> mOnYuCountChange;
    private System.Action<bool, long, long, float, bool> mOnClickMaiYu;
    private Tweener tweenYuCount;
    private Tweener tweenYuCountScale;

    [SerializeField]
    private AnimationCurve tweenCurve;

    protected override void OnInite()
    {
        base.OnInite();

        //初始化
        mUIView.ShowGuide(false);
        curYuCount.AddEvent(OnChangeYuCount, invokeOnAdded: true);
        dataManager.RegisterBeiBaoIsMaxEvent(mUIView.ShowMaxBeiBaoRedPoint, InvokeAfterRegisting: true);
    }

    public void OnCloseEvent()
    {
        KillTweener();
        dataManager.UnregisterJiNengLevelEvent(XunBaoJiNengType.YuPu, OnChangeYuPuLevel);
        dataManager.UnregisterBeiBaoIsMaxEvent(mUIView.ShowMaxBeiBaoRedPoint);
        dataManager.UnregisterOnGuideFinishEvent(OnGuideFinish);
    }

    public void SetTenState(bool isTen)
    {
        mUIView.SetTenState(isTen);
    }

    private void OnDisable()
    {
        KillTweener();
    }

    public void InitYuItem(XunBaoYuConfig config, System.Action<bool, long, long, float, bool> onClickMaiYu, System.Action<long> onYuCountChange)
    {
        curConfig = config;
        mOnClickMaiYu = onClickMaiYu;
        mOnYuCountChange = onYuCountChange;
        curPrice = FaLaoHuHang.JieFaLaoZheng(config.MaiJiaGe);
        mUIView.SetYuIcon(config.YuBiaoShi);
        mUIView.SetYuPrice(curPrice);
        mUIView.SetUnlockLevel(config.UnlockLevel);
        var yuCount = FaLaoHuHang.JieFaLaoZheng(dataManager.GetCangKuYuCount(config.YuId));
        SetYuCount(yuCount);

        // OnInitYuPuLevel only sets the flag, without any effect. OnChangeYuPuLevel is registered
        // without an immediate call, so only later level changes can play the unlock effect.
        dataManager.RegisterJiNengLevelEvent(XunBaoJiNengType.YuPu, OnInitYuPuLevel, 1, true);
        dataManager.RegisterJiNengLevelEvent(XunBaoJiNengType.YuPu, OnChangeYuPuLevel, InvokeAfterRegisting: false);
    }

    private void OnChangeYuCount(long beforeCount, long afterCount)
    {
        mUIView.SetYuCount("x" + NumberUtil.GetUnitString(afterCount, 2, 3));
        mUIView.SetBgState(afterCount > 0);

        // For example, going from 3 to 5 fish at price 20 reports 40, and a drop reports a
        // negative value.
        mOnYuCountChange?.Invoke((afterCount - beforeCount) * curPrice);
    }

    public void SetYuCount(long count)
    {
        // Kill(true) completes the running tweens before this value is set, so an unfinished count
        // tween cannot overwrite it afterwards.
        KillTweener();
        curYuCount.Value = count;
    }

    //QQQ 增加鱼数量特效
    public void TweenAddYuCount(long addCount)
    {
        KillTweener();
        tweenYuCount = curYuCount.TweenAddValue(addCount, 0.5f);
        // Drives the label scale from 1 toward 1.5 over one second, shaped by tweenCurve, so the
        // curve decides whether the scale ends back at 1.
        tweenYuCountScale = DOTween.To(() => 1, x => mUIView.SetLabCountScale(x), 1.5f, 1).SetEase(tweenCurve);
        mUIView.ShowGobjGetYuTeXiao();
    }

    //QQQ ==================== 更新鱼 ====================

    private void OnChangeYuPuLevel(XunBaoJiNengConfig config)
    {
        //已解锁
        if(isUnlcok.Value)
        {
            return;
        }
        var level = FaLaoHuHang.JieFaLaoZheng(config.NowLevelValue);
        // The effect plays only when the level equals the unlock level exactly. With unlock level
        // 3, reaching 3 plays it, but a jump from 2 to 4 unlocks silently.
        isUnlcok.Value = curConfig.UnlockLevel <= level;
        if (curConfig.UnlockLevel == level)
            mUIView.ShowGobjJieSuoTeXiao();
    }

    private void OnInitYuPuLevel(XunBaoJiNengConfig config)
    {
        var level = FaLaoHuHang.JieFaLaoZheng(config.NowLevelValue);
        isUnlcok.Value = curConfig.UnlockLevel <= level;
    }

    private void OnClickItem()
    {
        if(isUnlcok.Value)
        {
            // The data manager does the conversion, and the returned nowCount becomes the count
            // shown in this slot.
            dataManager.YuChange2DuiHuanBi(curConfig, out long addCount, out long totalPrice, out long nowCount, out float shangYeJiaCheng, out bool isTenMode);
            SetYuCount(nowCount);
            mOnClickMaiYu?.Invoke(true, addCount, totalPrice, shangYeJiaCheng, isTenMode);
            return;
        }
        else
        {
            // A locked slot reports false with zero values.
            mOnClickMaiYu?.Invoke(false, 0, 0, 0, false);
        }
    }

    private void KillTweener()
    {
        tweenYuCount?.Kill(true);
        tweenYuCountScale?.Kill(true);
    }

    public void RigisterGuideEvent()
    {
        dataManager.RegisterOnGuideFinishEvent(OnGuideFinish);
    }

    private void OnGuideFinish(XunBaoEventGuideState guideState)
    {
        if(guideState == XunBaoEventGuideState.GuideShangYeJiNeng)
        {
            mUIView.ShowGuide(true);
        }
    }

    private void OnClickGuide()
    {
        OnClickItem();
        mUIView.ShowGuide(false);
        // Unregistering here means a later guide finish will not show this slot's guide again.
        dataManager.UnregisterOnGuideFinishEvent(OnGuideFinish);
        dataManager.TrySetToNextGuide();
    }
}
