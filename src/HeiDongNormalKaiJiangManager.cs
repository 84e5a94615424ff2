/*
 * Runs the normal opening flow for a batch of ten rewards or a single reward. Init wires both
 * JiangLi managers to the same finish and QuanPing handlers, and each to its own one-more handler.
 * It also subscribes to guide-finish events, unsubscribing when the destroy event fires. Each
 * StartShowKaiJiang hides the page UI and shows the loading indicator while the matching manager
 * refreshes. It then plays the opening animation, whose end shows that manager and the background.
 * A one-more click requests new random rewards; a null result shows the tips, otherwise the flow
 * starts again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BrireRel;

public class HeiDongNormalKaiJiangManager : MonoBehaviour
{
	[SerializeField]
	private HeiDongShowTenJiangLiManager TenJiangLiManager;

	[SerializeField]
	private HeiDongShowOneJiangLiManager OneJiangLiManager;

	[SerializeField]
	private GameObject BgGobj;

	[SerializeField]
	private GameObject gobjReturnBtn;

	[SerializeField]
	private GameObject gobjReturnBtnGuide;

	[SerializeField]
	private KaiJiangBaoDiValueUIViewModel BaoDiVM;

	[SerializeField]
	private DingGuiBtnUIViewModel dingGuiBtn;

	[SerializeField]
	private SkipDongHuaButtonUIViewModel skipDongHuaBtn;

	private Action mOnClickCloseBtn;

	private Action<HeiDongKaiJiangRewardData, Action> mStartQuanPingKaiJiang;

	private Action mOnConfirmDaJiang;

	private Action mShowHeiDongHuoBiBuZuTips;

	private HeiDongDataManager dataManager => JinxServiceFactory.SharedJinxServiceFactory().GetHeiDongDataManager();

	public void InitKaiJiangManager(Action onClickCloseBtn, Action<HeiDongKaiJiangRewardData, Action> startQuanPingKaiJiang, Action showHeiDongHuoBiBuZuTips, Action showDingGuiPage)
	{
		mOnClickCloseBtn = onClickCloseBtn;
		mStartQuanPingKaiJiang = startQuanPingKaiJiang;
		mShowHeiDongHuoBiBuZuTips = showHeiDongHuoBiBuZuTips;
		TenJiangLiManager.InitJiangLiManager(OnFinishOpenAllJiangLi, StartQuanPingKaiJiang, OnClickTenOneMore);
		OneJiangLiManager.InitJiangLiManager(OnFinishOpenAllJiangLi, StartQuanPingKaiJiang, OnClickOneMore);
		dingGuiBtn.SetOnClickDingGuiItemCallback(showDingGuiPage);
		dingGuiBtn.HideView();
		BaoDiVM.InitBaoDiValue();
		skipDongHuaBtn.ShowView();
		ShowGobjReturnBtnGuide(show: false);
		HeiDongDataManager.RegisterOnGuideFinishEvent(OnGuideFinishCallback);
		HeiDongEventManager.RegisterOnDestroyEvent(OnDestroyEvent);
	}

	private void OnDestroyEvent()
	{
		HeiDongDataManager.UnregisterOnGuideFinishEvent(OnGuideFinishCallback);
	}

	/// <summary>
	/// Declared async void, so callers cannot await it. onFinishInit runs after the refresh and
	/// before the opening animation starts.
	/// </summary>
	public async void StartShowKaiJiang(HeiDongRewardLevel maxLevel, List<HeiDongKaiJiangRewardData> configs, Action onFinishInit)
	{
		SetUiToKaiJiangStart();
		JinxCommonPopup.JuhuaShow();
		await TenJiangLiManager.RefreshJiangLi(configs);
		JinxCommonPopup.JuhuaHide();
		onFinishInit?.Invoke();
		HeiDongKaiJiangAnimaController.ShareKaiJiangAnimaManager.StartKaiJiangAnima(maxLevel, ShowTenJiangLiManager);
	}

	private void OnClickTenOneMore()
	{
		JinxCommonPopup.JuhuaShow();
		// The reward request runs as a coroutine on this component. On success, JuhuaHide is
		// passed in as onFinishInit.
		StartCoroutine(dataManager.RandomReward(HeiDongOpenType.Ten, isGuide: false, delegate(List<HeiDongKaiJiangRewardData> rewards, HeiDongRewardLevel maxPinJie)
		{
			if (rewards == null)
			{
				mShowHeiDongHuoBiBuZuTips?.Invoke();
			}
			else
			{
				// maxPinJie, the highest level in the batch, picks the opening animation.
				StartShowKaiJiang(maxPinJie, rewards, JinxCommonPopup.JuhuaHide);
			}
		}));
	}

	private void ShowTenJiangLiManager()
	{
		TenJiangLiManager.ShowJiangLiManager();
		BgGobj.SetActive(true);
	}

	public async void StartShowKaiJiang(HeiDongKaiJiangRewardData data, Action onFinishInit)
	{
		SetUiToKaiJiangStart();
		JinxCommonPopup.JuhuaShow();
		await OneJiangLiManager.RefreshJiangLi(data);
		JinxCommonPopup.JuhuaHide();
		onFinishInit?.Invoke();
		HeiDongKaiJiangAnimaController.ShareKaiJiangAnimaManager.StartKaiJiangAnima(data.Level, ShowOneJiangLiManager);
	}

	private void OnClickOneMore()
	{
		JinxCommonPopup.JuhuaShow();
		StartCoroutine(dataManager.RandomReward(HeiDongOpenType.One, isGuide: false, delegate(List<HeiDongKaiJiangRewardData> rewards, HeiDongRewardLevel _)
		{
			if (rewards == null)
			{
				mShowHeiDongHuoBiBuZuTips?.Invoke();
			}
			else
			{
				// A One request is taken to hold at least one reward, and only the first one is
				// shown.
				StartShowKaiJiang(rewards[0], JinxCommonPopup.JuhuaHide);
			}
		}));
	}

	private void ShowOneJiangLiManager()
	{
		OneJiangLiManager.ShowJiangLiManager();
		BgGobj.SetActive(true);
	}

	private void SetUiToKaiJiangStart()
	{
		gobjReturnBtn.SetActive(false);
		BaoDiVM.HideView();
		skipDongHuaBtn.HideView();
		// Both managers are hidden here, and only the matching one is shown again once the
		// animation ends.
		TenJiangLiManager.gameObject.SetActive(false);
		OneJiangLiManager.gameObject.SetActive(false);
		BgGobj.SetActive(false);
	}

	private void ClickCloseBtn()
	{
		mOnClickCloseBtn?.Invoke();
		// Item models are recycled after the outer close handler has run.
		TenJiangLiManager.RecycleItemModel();
		OneJiangLiManager.RecycleItemModel();
	}

	private void OnFinishOpenAllJiangLi(bool isInGuide)
	{
		gobjReturnBtn.SetActive(true);
		// During the guide only the return button appears, and BaoDi and the skip button stay
		// hidden.
		if (!isInGuide)
		{
			BaoDiVM.ShowView();
			BaoDiVM.TweenRefreshValue();
			skipDongHuaBtn.ShowView();
		}
	}

	private void StartQuanPingKaiJiang(HeiDongKaiJiangRewardData data, Action onComfirmDaJiang)
	{
		mOnConfirmDaJiang = onComfirmDaJiang;
		// The transform is shifted to x = 5000 rather than deactivated, which keeps this object
		// active during the QuanPing flow. OnComfirmDaJiang moves it back to 0.
		base.transform.SetLocalVector3_X(5000f);
		mStartQuanPingKaiJiang?.Invoke(data, OnComfirmDaJiang);
	}

	private void OnComfirmDaJiang()
	{
		base.transform.SetLocalVector3_X(0f);
		mOnConfirmDaJiang?.Invoke();
	}

	private void ShowGobjReturnBtnGuide(bool show)
	{
		gobjReturnBtnGuide.SetActive(show);
	}

	private void OnGuideFinishCallback(HeiDongGuideStep step)
	{
		// The return-button guide appears only after the HeiDongBiGuide step has finished.
		if (step == HeiDongGuideStep.HeiDongBiGuide)
		{
			ShowGobjReturnBtnGuide(show: true);
		}
	}

	private void OnClickGuide()
	{
		ShowGobjReturnBtnGuide(show: false);
		ClickCloseBtn();
	}
}
