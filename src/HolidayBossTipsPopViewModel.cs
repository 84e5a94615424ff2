/*
 * View-model that holds the tip text and binds it to the view's label. When the view is shown, it
 * plays the window sound and starts the fade with HideView as the callback, so the popup hides
 * itself once the label fade ends.
 */
using UnityEngine;
using BrireRel;

/// <summary>
/// 节日Boss提示弹窗视图模型
/// </summary>
[RequireComponent(typeof(HolidayBossTipsPopView))]
public class HolidayBossTipsPopViewModel : BrireRel.ViewModeBase<HolidayBossTipsPopView>
{
	private readonly BindableProperty<string> TipsText=new BindableProperty<string>(false,default);
	
	private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();

	public void SetTipsText(string Text)
	{
		TipsText.Value = Text;
	}
	
	// 视图显示后调用
	protected override void OnAfterShowView()
	{
		mAudioService.PlayYinXiao("SFX_Window", 1f);
		// A time scale below 0.01 is set to 0.0001 before the fade starts; the view's tween
		// timings are multiplied by this scale.
		if (Time.timeScale < 0.01f)
		{
			Time.timeScale = 0.0001f;
		}
		mUIView.StartDoTweenWindow(HideView);
	}

	// 视图被隐藏时调用
	protected override void OnAfterHideView()
	{
		mUIView.KillWindowTween();
	}

	// 视图模型初始化时调用
	protected override void OnInite()
	{
		// Every later change to TipsText is pushed into the view's label.
		TipsText.AddEvent(mUIView.SetPopTips, -1, false);
	}

	public override void AutoRefreshData()
	{
		string tempData = TipsText.Value;
		TipsText.Value = tempData;
	}

	// 视图重置时调用
	protected override void OnRest()
	{
	}
}
