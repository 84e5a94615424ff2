/*
 * Shows the remaining TiLi against its maximum as a "remaining / max" text and a slider. It also
 * sets the FuMo button state, shows floating change effects and two guide prompts. InitTiLi must
 * be called first: it runs Inite, whose OnInite subscribes to the data manager, and stores the
 * FuMo click callback. The maximum comes from the ShiChang skill's NowLevelValue, and the
 * remaining value comes from TiLiLess events. Every update of either value ends in RefreshCurTiLi.
 */
using UnityEngine;
using System;
using BrireRel;

public class XunBaoTiLiUIViewModel : ViewModeBase<XunBaoTiLiUIView> {
	protected XunBaoDataManager dataManager => JinxServiceFactory.SharedJinxServiceFactory().GetXunBaoDataManager();

	/// <summary>
	/// Maximum from the ShiChang skill config and the latest remaining value; RefreshCurTiLi reads
	/// both.
	/// </summary>
	private int mMaxTiLi;
	private int mLessTiLi;
	private Action<Transform> mOnUpgradeJiNengLevel;
	private Action mOnClickFuMo;

	public void InitTiLi(Action onClickFuMo)
	{
		Inite();
		mOnClickFuMo = onClickFuMo;
	}

	protected override void OnInite() 
	{
		base.OnInite();
		mUIView.ShowTiLiGuide(false);
		mUIView.ShowFuMoGuide(false);
		// This is registered before the TiLiLess handlers, so if both calls fire at once, mMaxTiLi
		// is already set when the remaining value is first drawn.
		dataManager.RegisterJiNengLevelEvent(XunBaoJiNengType.ShiChang, OnTiLiLevelUp,isCallRightNow:true);
		// Two handlers share this event: InitLessTiLi only stores the value and redraws, while
		// SetLessTiLi also plays the change effect.
		dataManager.RegisterTiLiLessEvent(InitLessTiLi,1,isCallRightNow:true);
        dataManager.RegisterTiLiLessEvent(SetLessTiLi,-1,isCallRightNow:false);
	}

	public void OnActive(Action<Transform> onUpgradeJiNengLevel)
	{
		mOnUpgradeJiNengLevel = onUpgradeJiNengLevel;
		mUIView.ShowTiLiUpValueTeXiao(false);
    	mUIView.ShowTiLiDownValueTeXiao(false);
	}

	public void UnActive()
	{
		mOnUpgradeJiNengLevel = null;
	}

	public virtual void OnCloseEvent()
	{
		dataManager.UnregisterJiNengLevelEvent(XunBaoJiNengType.ShiChang, OnTiLiLevelUp);
		dataManager.UnregisterTiLiLessEvent(SetLessTiLi);
		dataManager.UnregisterOnGuideFinishEvent(OnTiLiGuideFinish);
		dataManager.UnregisterOnGuideFinishEvent(OnFuMoGuideFinish);
	}

	private void OnTiLiLevelUp(XunBaoJiNengConfig config)
	{
		mMaxTiLi = config.NowLevelValue.JieFaLaoZheng();
		RefreshCurTiLi();
		mOnUpgradeJiNengLevel?.Invoke(mUIView.GetUpgradeTeXiaoParent());
	}

	private void InitLessTiLi(int beforeValue,int afterValue)
	{
		mLessTiLi = afterValue;
		RefreshCurTiLi();
	}

	protected virtual void SetLessTiLi(int beforeValue, int afterValue) 
	{
		mLessTiLi = afterValue;
        RefreshCurTiLi();
        // For example, a change from 10 to 7 gives -3 and plays the down effect with -3.
        ShowTiLiChangeTeXiao(afterValue - beforeValue);
	}

    protected virtual void ShowTiLiChangeTeXiao(int off)
    {
        // A change of zero takes the down branch; each effect is hidden before it is shown again.
        if(off > 0)
        {
            mUIView.SetTiLiUpValue(off);
            mUIView.ShowTiLiUpValueTeXiao(false);
            mUIView.ShowTiLiUpValueTeXiao(true);
        }
        else
        {
            mUIView.SetTiLiDownValue(off);
            mUIView.ShowTiLiDownValueTeXiao(false);
            mUIView.ShowTiLiDownValueTeXiao(true);
        }
    }

	private void RefreshCurTiLi() {
		mUIView.SetLabTiLiZhi($"{mLessTiLi} / {mMaxTiLi}");
        // For example, 7 left of 20 gives a slider of 0.35.
        mUIView.SetSlider((float)mLessTiLi / (float)mMaxTiLi);
        // Passes true once nothing remains (0 or less).
        mUIView.ChangeFuMoBtnState(mLessTiLi <= 0);
	}

	private void OnClickFuMo()
    {
        // Forwards to the callback given to InitTiLi, and does nothing if none was given.
        mOnClickFuMo?.Invoke();
    }

    public void RigisterGuideEvent() {
		dataManager.RegisterOnGuideFinishEvent(OnTiLiGuideFinish);
		dataManager.RegisterOnGuideFinishEvent(OnFuMoGuideFinish);
	}

    private void OnTiLiGuideFinish(XunBaoEventGuideState guideState) {
        // Only GuideMiaoAJiNeng shows the TiLi prompt.
        if(guideState == XunBaoEventGuideState.GuideMiaoAJiNeng) {
			mUIView.ShowTiLiGuide(true);
		}
    }

    private void OnFuMoGuideFinish(XunBaoEventGuideState guideState) {
        // Only GuideXinQing shows the FuMo prompt.
        if(guideState == XunBaoEventGuideState.GuideXinQing) {
			mUIView.ShowFuMoGuide(true);
		}
    }

    private void OnClickTiLiGuide() 
    {
		mUIView.ShowTiLiGuide(false);
		dataManager.UnregisterOnGuideFinishEvent(OnTiLiGuideFinish);
		dataManager.TrySetToNextGuide();
    }

    private void OnClickFuMoGuide() 
    {
		// Clicking the FuMo prompt also performs the FuMo action before the guide moves on.
		OnClickFuMo();
		mUIView.ShowFuMoGuide(false);
		dataManager.UnregisterOnGuideFinishEvent(OnFuMoGuideFinish);
		dataManager.TrySetToNextGuide();
    }
}
