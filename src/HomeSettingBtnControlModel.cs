/*
 * Drives a home-screen button view: two bindable flags are wired to view methods, and static data
 * events feed avatar and YueKa state into the view. OnInite sets up these links and OnDestroy
 * removes the two event subscriptions, so the two must stay matched. Refresh methods recompute the
 * flags from services when called.
 */
using System;
using BrireRel;

public class HomeSettingBtnControlModel : ViewModeBase<HomeSettingBtnControl> {

	private BindableProperty<bool> IconNew = new BindableProperty<bool> (true, false);
	private BindableProperty<bool> ShowDingYueBtn = new BindableProperty<bool> (true, false);
	private Action mOnClickSettingBtn;

	private YueKaDataManager yueKaManager => JinxServiceFactory.SharedJinxServiceFactory ().GetYueKaDataManager ();

	protected override void OnInite () {
		base.OnInite ();
		IconNew.AddEvent (mUIView.ShowIconNewRedPoint, -1, true);
		ShowDingYueBtn.AddEvent (mUIView.ShowGobjSettingDingYue, -1, true);

		YueKaDataManager.RegisterOwnYueKaIdEvent (CheckOwnYueKaId, -1, true);
		UserIconDataManager.RegisterCurEquipedUserIconIdEvent (SetTouXiangIcon, -1, true);
	}

	/// <summary>
	/// Unsubscribes the same handlers registered in OnInite; a handler left registered would keep
	/// calling into this model and its view.
	/// </summary>
	private void OnDestroy () {
		UserIconDataManager.UnregisterCurEquipedUserIconIdEvent (SetTouXiangIcon);
		YueKaDataManager.UnregisterOwnYueKaIdEvent (CheckOwnYueKaId);
	}

	public void SetOnClickSettingBtn (Action callBack) {
		mOnClickSettingBtn = callBack;
	}

	private void SetTouXiangIcon (string picString) {
		UserIcon shouicon = JinxServiceFactory.SharedJinxServiceFactory ().GetUserIconDataService ()
			.GetUserIconBySpriteName (picString, true);
		mUIView.SetTouXiangIcon (shouicon);
	}

	/// <summary>
	/// The id and the configured key are joined and passed through QiaoGeNiuBi.BoJiBan to form the
	/// lookup; with no matching config the view gets YueKaState.None.
	/// </summary>
	private void CheckOwnYueKaId (string yueKaId) {
		string key = JinxServiceFactory.SharedJinxServiceFactory ().GetYueKaDataManager ().GetConfigMiYao ();
		YueKaConfig config = JinxServiceFactory.SharedJinxServiceFactory ().GetYueKaDataManager ()
			.GetYueKaConfig (QiaoGeNiuBi.BoJiBan (yueKaId + key));
		mUIView.SetYueKaStatus (config?.State ?? YueKaState.None);
	}

	/// <summary>
	/// The red point shows while GetEntryChangeUseIcon returns false.
	/// </summary>
	public void CheckIconNewRedPoint () {
		IconNew.Value = !JinxServiceFactory.SharedJinxServiceFactory ().GetUserIconDataService ()
			.GetEntryChangeUseIcon ();
	}

	public void RefreshDingYueBtn () {
		ShowDingYueBtn.Value = JinxServiceFactory.SharedJinxServiceFactory ().GetJinxRoleService ()
			.GetDefaultCharacter ().IsSubscription_Type0;
	}

	void HomeToShowShowChangeData () {
		JinxCommonPopup.jinxCommonPopupInstance.ShowNewGiveName (
			JinxServiceFactory.SharedJinxServiceFactory ().GetJinxSignInService ().CanSigUp ());
		GuidePanleSFX.StopALLNoise = true;
	}

	void HomeToSetting () {
		mOnClickSettingBtn?.Invoke ();
	}
}
