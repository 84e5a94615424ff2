/*
 * Keeps a skill item's view in step with the shared data manager: on init it links the max-level
 * and guide flags to view methods and subscribes to currency-count and skill-level changes.
 * Currency updates feed the first value of shengJiCost, whose change handler toggles the red point
 * and reports shortages. Guide-finish events are subscribed only through RigisterGuideEvent.
 * OnCloseEvent removes every subscription made here. Subclasses supply the skill type, the target
 * guide state, level handling and upgrading.
 */
using BrireRel;

public abstract class WSPJiNengItemUIViewModelBase<T> : ViewModeBase<T> where T : WSPJiNengItemUIViewBase
{
    protected BindableProperty<bool> isMaxLevel = new BindableProperty<bool>(true, false);
    protected BindablePropertyTwoValue<int, int> shengJiCost = new BindablePropertyTwoValue<int, int>(true, 0, 0);
    protected BindableProperty<bool> showGuide = new BindableProperty<bool>(true, false);

    private int OwerHuoBi;

    private System.Action mOnHuoBiBuZu;
    protected System.Action<System.Action> mClikcUpHuoBiBuZu;

    protected WuSuoPuDataManager dataManager => JinxServiceFactory.SharedJinxServiceFactory().GetWuSuoPuDataManager();
    protected abstract WuSuoPuJiNengType curJiNengType { get; }
    protected abstract WuSuoPuEventGuideState mTargetFinishGuideState { get; }

    protected override void OnInite()
    {
        base.OnInite();

        isMaxLevel.AddEvent(mUIView.SetMaxStatus, invokeOnAdded: false);
        showGuide.AddEvent(mUIView.ShowGobjGuideQuanQuan, invokeOnAdded: false);
        shengJiCost.AddEvent(OnChangeShengJiCost);
        dataManager.RegisterZhanChangBiCountEvent(OnChangeOwnZhanChangBi);
        dataManager.RegisterJiNengLevelEvent(curJiNengType, OnChangeJiNengLevel);
    }

    public void OnCloseEvent()
    {
        dataManager.UnregisterZhanChangBiCountEvent(OnChangeOwnZhanChangBi);
        dataManager.UnregisterJiNengLevelEvent(curJiNengType, OnChangeJiNengLevel);
        dataManager.UnregisterOnGuideFinishEvent(OnGuideFinish);
    }

    public void SetHuoBiBuZuCallback(System.Action callback)
    {
        mOnHuoBiBuZu = callback;
    }

    public void SetClickUpHuoBiBuZuCallback(System.Action<System.Action> callback)
    {
        mClikcUpHuoBiBuZu = callback;
    }

    private void OnChangeOwnZhanChangBi(int count)
    {
        // Only the owned amount is written here; the cost half is left as it is, and the change
        // reaches OnChangeShengJiCost.
        shengJiCost.Value1 = count;
    }

    private void OnChangeShengJiCost(int cur, int cost)
    {
        // With 30 owned and a cost of 25 the red point shows. With 20 owned it hides, and the
        // shortage callback runs if one was set.
        mUIView.ShowRedPoint(cur >= cost);
        if (cur < cost)
        {
            mOnHuoBiBuZu?.Invoke();
        }
    }

    public void RigisterGuideEvent()
    {
        dataManager.RegisterOnGuideFinishEvent(OnGuideFinish);
    }

    protected abstract void OnChangeJiNengLevel(WuSuoPuJiNengConfig config);
    protected void OnGuideFinish(WuSuoPuEventGuideState guideState)
    {
        // Only the subclass's target state turns the guide ring on, and other states are ignored.
        if (guideState == mTargetFinishGuideState)
        {
            showGuide.Value = true;
        }
    }
    protected virtual void OnClickGuide()
    {
        showGuide.Value = false;
        // Unsubscribing before advancing means a finish event raised while advancing does not show
        // the ring here again.
        dataManager.UnregisterOnGuideFinishEvent(OnGuideFinish);
        dataManager.TrySetToNextGuide();
    }
    protected abstract void ClickUpgrade();
}
