/*
 * Normal-mode state machine that keeps the normal and finish panels in step with the GuaJi state,
 * and shows a guide object while a guide is pending. Once RigisterGuideEvent has subscribed, a
 * GuideStart report from dataManager shows the guide. Clicking it hides the guide, drops the
 * subscription and asks dataManager for the next guide step.
 */
using UnityEngine;
using BrireRel;

public class MaoMaoNormalStateMachie : MaoMaoStateMachie
{
	[SerializeField]
	private GameObject normalZhuangTai;
	[SerializeField]
	private GameObject finishZhuangTai;
	[SerializeField]
	private GameObject gobjGuide;

    public override void InitMaoMaoStateMachie()
    {
        // Hidden before base init so the guide always starts closed.
        ShowGuide(false);
        base.InitMaoMaoStateMachie();
    }

    protected override void OnChangeGuaJiState(GuaJiState state)
    {
		// The two panels are exclusive: Finish shows only finishZhuangTai, and any other state
		// shows only normalZhuangTai.
		normalZhuangTai.SetActive(state != GuaJiState.Finish);
		finishZhuangTai.SetActive(state == GuaJiState.Finish);
        base.OnChangeGuaJiState(state);
    }

    public override void RigisterGuideEvent()
    {
        dataManager.RegisterOnGuideFinishEvent(OnGuideFinish);
    }

    private void OnGuideFinish(XunBaoEventGuideState guideState) {
        if(guideState == XunBaoEventGuideState.GuideStart) {
			ShowGuide(true);
		}
    }

    private void OnClickGuide() 
    {
        ShowGuide(false);
        // Unsubscribing first means later guide reports no longer reopen this guide.
        dataManager.UnregisterOnGuideFinishEvent(OnGuideFinish);
        dataManager.TrySetToNextGuide();
    }

    private void ShowGuide(bool show)
    {
        gobjGuide.SetActiveEx(show);
    }
}
