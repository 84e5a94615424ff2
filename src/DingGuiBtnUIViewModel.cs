/*
 * Binds the button view to data-manager events. Changes to the times value go straight to the
 * view's progress markers, and a cleared end time hides the view. Registrations made at init are
 * undone by the destroy event, and clicks are forwarded to a callback the owner sets.
 */
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(DingGuiBtnUIView))]
public class DingGuiBtnUIViewModel : ViewModeBase<DingGuiBtnUIView>
{
    System.Action mOnClickDingGuiItem;

    HeiDongDataManager dataManager { get { return JinxServiceFactory.SharedJinxServiceFactory().GetHeiDongDataManager(); } }

    protected override void OnInite()
    {
        HeiDongDataManager.RegisterDingGuiTargetEvent(OnChangeDingDuiTarget, -1, true);
        HeiDongDataManager.RegisterDingGuiTimesEvent(mUIView.SetLabDingDuiJinDu, -1, true);
        HeiDongDataManager.RegisterHeiDongGaiLvUpEndTimeEvent(OnChangeGaiLvUpEndTime, -1, true);
        // Unregistering on destroy stops the static data-manager events from calling back into
        // this view model after it is gone.
        HeiDongEventManager.RegisterOnDestroyEvent(OnDestroyEvent);
    }

    void OnDestroyEvent()
    {
        HeiDongDataManager.UnregisterDingGuiTargetEvent(OnChangeDingDuiTarget);
        // Method-group delegates compare equal by target and method, so this matches the delegate
        // that was registered at init.
        HeiDongDataManager.UnregisterDingGuiTimesEvent(mUIView.SetLabDingDuiJinDu);
        HeiDongDataManager.UnregisterHeiDongGaiLvUpEndTimeEvent(OnChangeGaiLvUpEndTime);
    }

    protected override void OnAfterShowView()
    {
        base.OnAfterShowView();
        // Covers the state already present when the view is shown, rather than relying only on
        // later change events.
        if (!dataManager.GetGaiLvUpEndTime().HasValue)
        {
            HideView();
        }
    }

    private void OnChangeGaiLvUpEndTime(System.DateTime? endTime)
    {
        if (!endTime.HasValue)
        {
            HideView();
        }
    }


    public void SetOnClickDingGuiItemCallback(System.Action onOnClickDingGuiItem)
    {
        mOnClickDingGuiItem = onOnClickDingGuiItem;
    }

    void OnClickDingGui()
    {
        // Does nothing when no callback has been set.
        mOnClickDingGuiItem?.Invoke();
    }

    private void OnChangeDingDuiTarget(HeiDongRandomRewardConfig config)
    {
    }
}
