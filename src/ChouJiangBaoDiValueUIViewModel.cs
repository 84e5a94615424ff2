/*
 * Drives a value slider from data manager events and shows one guide step. OnInite hides the guide
 * and registers RefreshValue and OnGuideFinishCallback on HeiDongDataManager's static events.
 * OnDestroyEvent is hooked to HeiDongEventManager's destroy event and removes both handlers again.
 * Clicking the guide hides it and asks the data manager to move to the next guide step.
 */
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(ChouJiangBaoDiValueUIView))]
public class ChouJiangBaoDiValueUIViewModel : BaoDiValueUIViewModel<ChouJiangBaoDiValueUIView>
{
    protected override void OnInite()
    {
        base.OnInite();

        mUIView.ShowGobjGuide(false);
        HeiDongDataManager.RegisterHeiDongBaoDiValueEvent(RefreshValue, -1, true);
        HeiDongDataManager.RegisterOnGuideFinishEvent(OnGuideFinishCallback);
        HeiDongEventManager.RegisterOnDestroyEvent(OnDestroyEvent);
    }

    void OnDestroyEvent()
    {
        HeiDongDataManager.UnregisterHeiDongBaoDiValueEvent(RefreshValue);
        HeiDongDataManager.UnregisterOnGuideFinishEvent(OnGuideFinishCallback);
    }

    private void RefreshValue(int curUsed)
    {
        // Negative values are shown as 0. For example, 20 gives a slider value of 0.4 and the text
        // "20 / 50".
        if (curUsed < 0)
            curUsed = 0;
        mUIView.SetSlider((float)curUsed / (float)mMax);
        mUIView.SetLabJinDu(string.Format("{0} / {1}", curUsed, mMax));
    }

    void OnGuideFinishCallback(HeiDongGuideStep step)
    {
        if (step == HeiDongGuideStep.ChouJiangRetrunGuide)
        {
            mUIView.ShowGobjGuide(true);
        }
    }

    void OnClickGuide()
    {
        mUIView.ShowGobjGuide(false);
        dataManager.TrySetToNextGuide();
    }
}
