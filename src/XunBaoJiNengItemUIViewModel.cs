/*
 * Drives one row of a XunBao JiNeng panel. SetJiNengItem stores the row's type, binds three flags
 * to view methods and subscribes to ZhanChangBi-count and JiNeng-level events. Level events fill
 * the labels and price, count events store the balance, and both recompute canUpgrade. The guide
 * ring only reacts after RigisterGuideEvent, and OnCloseEvent drops every subscription.
 */
using System;
using BrireRel;

public abstract class XunBaoJiNengItemUIViewModel : ViewModeBase<XunBaoJiNengItemUIView> {
    private BindableProperty<bool> isMaxLevel = new BindableProperty<bool>(true, false);
    private BindableProperty<bool> canUpgrade = new BindableProperty<bool>(true, false);
    private BindableProperty<bool> showGuide = new BindableProperty<bool>(true, false);

    private XunBaoJiNengType curJiNengType;
    private int shengJiCost;
    private int OwerHuoBi;
    private Action<JXDGGuideManager.GuideStepType> onClickGuideQuanQuan;

    private XunBaoEventGuideState mTargetFinishGuideState;
    private Action mOnHuoBiBuZu;

    /// <summary>
    /// Fetched from the factory again on each access, not cached.
    /// </summary>
    XunBaoDataManager dataManager {
        get {
            return JinxServiceFactory.SharedJinxServiceFactory().GetXunBaoDataManager();
        }
    }

    public virtual void SetJiNengItem(XunBaoJiNengType _curJiNengType, XunBaoEventGuideState guideState, Action onHuoBiBuZu) {
        curJiNengType = _curJiNengType;
        mTargetFinishGuideState = guideState;
        mOnHuoBiBuZu = onHuoBiBuZu;

        isMaxLevel.AddEvent(mUIView.SetMaxStatus);
        canUpgrade.AddEvent(mUIView.ShowRedPoint);
        showGuide.AddEvent(mUIView.ShowGobjGuideQuanQuan);

        dataManager.RegisterZhanChangBiCountEvent(OnChangeOwnZhanChangBi);
        dataManager.RegisterJiNengLevelEvent(_curJiNengType, OnChangeJiNengLevel);
    }

    public void OnCloseEvent() {
        dataManager.UnregisterZhanChangBiCountEvent(OnChangeOwnZhanChangBi);
        dataManager.UnregisterJiNengLevelEvent(curJiNengType, OnChangeJiNengLevel);
        dataManager.UnregisterOnGuideFinishEvent(OnGuideFinish);
    }

    private void OnChangeJiNengLevel(XunBaoJiNengConfig config) {
        // Events for another type are reported through ShowYouCHEATme and change nothing.
        if (config.JiNengType != curJiNengType) {
            GameGate.sharedInstance.ShowYouCHEATme("XiuJiNengConfig");
            return;
        }
        mUIView.SetLabLevel(FaLaoHuHang.JieFaLaoZheng(config.Level));
        SetCurValue(config.NowLevelValue);

        // A null NextLevelData marks max level, so the next-value label repeats the current value
        // and the price stays untouched.
        if (config.NextLevelData == null) {
            isMaxLevel.Value = true;
            SetNextValue(config.NowLevelValue);
        }
        else {
            isMaxLevel.Value = false;
            SetNextValue(config.NextLevelData.NowLevelValue);
            shengJiCost = FaLaoHuHang.JieFaLaoZheng(config.LevelUpCost);
            mUIView.SetLabShengJiBtnPrice(shengJiCost);
        }

        // Runs after isMaxLevel is set, because the check reads it.
        RefreshUpgradeValue();
    }

    protected virtual void SetCurValue(string valueMi) {
        mUIView.SetLabCurValue(FaLaoHuHang.JieFaLaoZi(valueMi));
    }

    protected virtual void SetNextValue(string valueMi) {
        mUIView.SetLabNextValue(FaLaoHuHang.JieFaLaoZi(valueMi));
    }

    private void OnChangeOwnZhanChangBi(int count) {
        OwerHuoBi = count;
        RefreshUpgradeValue();
    }

    private void RefreshUpgradeValue() {
        // With shengJiCost 50, a balance of 30 gives false and 60 gives true; before any count
        // event the balance is 0.
        canUpgrade.Value = !isMaxLevel.Value && OwerHuoBi >= shengJiCost;
    }

    private void ClickUpgrade() {
        var jiNengType = FaLaoHuHang.JiaFaLao(curJiNengType.ToString());
        // A false result runs the optional mOnHuoBiBuZu callback.
        if (!dataManager.JiNengLevelUp(jiNengType, "ClickUpgrade", "XunBaoJiNengItemUIViewModel")) {
            mOnHuoBiBuZu?.Invoke();
        }
    }

    public void RigisterGuideEvent() {
        dataManager.RegisterOnGuideFinishEvent(OnGuideFinish);
    }

    private void OnGuideFinish(XunBaoEventGuideState guideState) {
        // Only the state given to SetJiNengItem shows the ring.
        if (guideState == mTargetFinishGuideState) {
            showGuide.Value = true;
        }
    }

    private void OnClickGuide() {
        showGuide.Value = false;
        // Unsubscribing here keeps later guide finishes from showing the ring again.
        dataManager.UnregisterOnGuideFinishEvent(OnGuideFinish);
        dataManager.TrySetToNextGuide();
    }
}
