/*
 * Shows how full the CangKu storage is as a slider and a "used / max" text, plus a full-storage
 * effect and floating gain, loss and overflow effects. OnInite subscribes to CangKu level changes
 * and storage value changes. Each value change updates mIsMax, whose handler toggles the full
 * effect and reports the flag to the data manager. OnActive resets the floating effects and stores
 * the upgrade callback, and OnCloseEvent drops every subscription, including the guide one added
 * by RigisterGuideEvent.
 */
using UnityEngine;
using System;
using BrireRel;

[RequireComponent(typeof(XunBaoBeiBaoUIView))]
public class XunBaoBeiBaoUIViewModel : ViewModeBase<XunBaoBeiBaoUIView> {
	XunBaoDataManager dataManager => JinxServiceFactory.SharedJinxServiceFactory().GetXunBaoDataManager();
	/// <summary>
	/// Starts true; RefreshValue overwrites it on each storage value event.
	/// </summary>
	private BindableProperty<bool> mIsMax = new BindableProperty<bool>(true);
	private Action<Transform> mOnUpgradeJiNengLevel;
	protected override void OnInite() {
		base.OnInite();
		mUIView.ShowGuide(false);
		mIsMax.AddEvent(OnBeiBaoIsMax,invokeOnAdded: true);
		dataManager.RegisterJiNengLevelEvent(XunBaoJiNengType.CangKu,OnBeiBaoJiNengLevelUp);
		dataManager.RegisterBeiBaoValueEvent(RefreshValue,isCallRightNow: true);
	}
	public void OnActive(Action<Transform> onUpgradeJiNengLevel) {
		mUIView.ShowBeiBaoYiChuTeXiao(false);
		mUIView.ShowBeiBaoUpValueTeXiao(false);
		mUIView.ShowBeiBaoDownValueTeXiao(false);
		mOnUpgradeJiNengLevel = onUpgradeJiNengLevel;
	}
	public void UnActive() {
		mOnUpgradeJiNengLevel = null;
	}
	private void OnBeiBaoIsMax(bool isMax) {
		mUIView.EnableMaxCangKuTeXiao(isMax);
		dataManager.SetBeiBaoIsMax(isMax);
	}
	public void OnCloseEvent() {
		dataManager.UnregisterJiNengLevelEvent(XunBaoJiNengType.CangKu,OnBeiBaoJiNengLevelUp);
		dataManager.UnregisterBeiBaoValueEvent(RefreshValue);
		dataManager.UnregisterOnGuideFinishEvent(OnGuideFinish);
	}
	private void OnBeiBaoJiNengLevelUp(XunBaoJiNengConfig config) {
		mOnUpgradeJiNengLevel?.Invoke(mUIView.GetUpgradeTeXiaoParent());
	}

	/// <summary>
	/// When nothing was stored, the overflow effect shows addCount - realAddCount; for example, 5
	/// offered and 0 stored shows an overflow of 5. A partial add, such as 5 offered and 3 stored,
	/// shows only +3.
	/// </summary>
	public void AddBeiBaoValue(int addCount, int realAddCount) {
		if (realAddCount > 0)
		{
			ShowBeiBaoChangeTeXiao(realAddCount);
		}
		else
		{
			ShowBeiBaoYiChuTeXiao(addCount - realAddCount);
		}
	}

	public void OnMaiChuYu(long maiChuCount)
	{
		// Selling passes a negative count, so ShowBeiBaoChangeTeXiao takes its down branch.
		ShowBeiBaoChangeTeXiao(-maiChuCount);
	}

	protected virtual void ShowBeiBaoChangeTeXiao(long addCount)
	{
		// A change of zero also takes the down branch. Hiding each effect before showing it means
		// a repeated change toggles it rather than leaving an already shown effect untouched.
		if (addCount > 0)
		{
			mUIView.SetBeiBaoUpValue(addCount);
			mUIView.ShowBeiBaoUpValueTeXiao(false);
			mUIView.ShowBeiBaoUpValueTeXiao(true);
		}
		else
		{
			mUIView.SetBeiBaoDownValue(addCount);
			mUIView.ShowBeiBaoDownValueTeXiao(false);
			mUIView.ShowBeiBaoDownValueTeXiao(true);
		}
	}

	private void ShowBeiBaoYiChuTeXiao(int yiChuCount)
	{
		mUIView.SetBeiBaoYiChuValue(yiChuCount);
		mUIView.ShowBeiBaoYiChuTeXiao(false);
		mUIView.ShowBeiBaoYiChuTeXiao(true);
	}

	private void RefreshValue(int curUsed, int curMax)
	{
		// The curMax > 0 check avoids dividing by zero. For example, 30 of 40 gives a slider of
		// 0.75, the text "30 / 40" and not full, while 45 of 40 gives 1.125 and full. A negative
		// used count is shown as 0, and a max of 0 or less shows an empty bar and blank text.
		if (curMax > 0)
		{
			if (curUsed < 0)
			{
				curUsed = 0;
			}
			mUIView.SetSlider((float)curUsed / (float)curMax);
			mUIView.SetCangKu($"{curUsed} / {curMax}");
			mIsMax.Value = curUsed >= curMax;
		}
		else
		{
			mUIView.SetSlider(0f);
			mUIView.SetCangKu("");
			mIsMax.Value = false;
		}
	}

	public void RigisterGuideEvent() {
		dataManager.RegisterOnGuideFinishEvent(OnGuideFinish);
	}
    private void OnGuideFinish(XunBaoEventGuideState guideState) {
        // Only GuideXinQingJiNeng shows the prompt; other states are ignored and the listener
        // stays subscribed.
        if(guideState == XunBaoEventGuideState.GuideXinQingJiNeng) {
			mUIView.ShowGuide(true);
		}
    }
    private void OnClickGuide() {
		mUIView.ShowGuide(false);
		// Unsubscribing before TrySetToNextGuide means later guide events no longer reach this
		// view.
		dataManager.UnregisterOnGuideFinishEvent(OnGuideFinish);
		dataManager.TrySetToNextGuide();
    }
}
