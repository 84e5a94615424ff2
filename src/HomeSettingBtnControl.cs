/*
 * Thin view that switches the red dot and GobjSettingDingYue on or off and forwards icon and YueKa
 * state updates to userIconUi.
 */
using UnityEngine;
using BrireRel;

public class HomeSettingBtnControl : ViewBase {

	[SerializeField] private GameObject IconNewRedPoint;
	[SerializeField] private UserIconUIViewModel userIconUi;
	[SerializeField] private GameObject GobjSettingDingYue;

	#region UI在红点，图标上

	public void ShowIconNewRedPoint (bool show) {
		IconNewRedPoint.SetActiveEx (show);
	}

	#endregion

	#region UI在高定上

	public void ShowGobjSettingDingYue (bool show) {
		GobjSettingDingYue.SetActiveEx (show);
	}

	#endregion

	#region UI在图标上

	public void SetTouXiangIcon (UserIcon icon) {
		// The icon is set on the Default layer, while the YueKa state below uses the NGUI layer.
		userIconUi.SetUserIcon (icon, false, LayerEnum.Default);
	}

	public void SetYueKaStatus (YueKaState state) {
		userIconUi.SetYueKaStatus (state, false, LayerEnum.NGUI);
	}

	#endregion
}
