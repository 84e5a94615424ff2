/*
 * Two NGUI sliders tune the height and width screen-fit offsets. Each slider's value is scaled by
 * a fixed range and previewed on the assigned IpxShiPeiBase: the height range is 35, and the width
 * range is -50, or -0.06 applied as a UIRoot scale offset when
 * IpxConfigData.NeedShiPeiOffsetIsRootScale is set. Confirming stores the offsets in IpxConfigData
 * and applies them through IpxShiPeiBase's static setters. Closing runs the caller's callback and
 * destroys the window.
 */
using BrireRel;
using UnityEngine;

public class ShiPeiControlWindow : MonoBehaviour {
    float GaoDuShiPeiValue = 35;
    float KuanDuShiPeiValue = -50;
    float UIRootScaleValue = -0.06f;

    [SerializeField]
    IpxShiPeiBase ShiPeiBase;

    [SerializeField]
    UISlider SliderGaoDuShiPei;

    [SerializeField]
    UISlider SliderKuanDuShiPei;

    [SerializeField]
    UILabel KuanNow;

    [SerializeField]
    UILabel GaoNow;

    private float mGaoDuOffset;
    private float mKuanDuOffset;
    private float mKuanDuShiPeiValue {
        get {
            if (IpxConfigData.NeedShiPeiOffsetIsRootScale)
                return UIRootScaleValue;
            else
                return KuanDuShiPeiValue;
        }
    }
    private float mCurKuanDuShiPeiValue {
        get {
            if (IpxConfigData.NeedShiPeiOffsetIsRootScale)
                return IpxConfigData.GetShiPeiUIRootScaleOffset();
            else
                return IpxConfigData.GetShiPeiKuanDuOffset();
        }
    }
    private System.Action mOnCloseWindow;

    public void ShowShiPeiWindow(System.Action onCloseWindow) {
        mOnCloseWindow = onCloseWindow;
        // Sliders open at the saved offset divided by its range, so a saved height offset of 17.5
        // starts at 0.5.
        UIViewEx.SetValueEx(SliderGaoDuShiPei, IpxConfigData.GetShiPeiGaoDuOffset()/ GaoDuShiPeiValue);
        UIViewEx.SetValueEx(SliderKuanDuShiPei, mCurKuanDuShiPeiValue / mKuanDuShiPeiValue);
        AlneNorADManager.SetonClickAndBackBth(CloseWindow);
    }


    public void OnGaoDuSliderValueChange() {
        mGaoDuOffset = SliderGaoDuShiPei.value * GaoDuShiPeiValue;
        ShiPeiBase.SetGaoDuOffset(mGaoDuOffset);
        // The label shows the slider value times 10 with two decimals, not the offset itself.
        GaoNow.text = floatTool.ToStringEX(SliderGaoDuShiPei.value * 10, "f2");
    }

    public void OnKuanDuSliderValueChange() {
        mKuanDuOffset = SliderKuanDuShiPei.value * mKuanDuShiPeiValue;
        KuanNow.text = floatTool.ToStringEX(SliderKuanDuShiPei.value * 10, "f2");
        // In root-scale mode the width slider scales UIRoot instead of resizing the widgets.
        if (IpxConfigData.NeedShiPeiOffsetIsRootScale) {
            UIRoot.SetScaleOffset(mKuanDuOffset);
        } else {
            ShiPeiBase.SetKuanDuOffset(mKuanDuOffset);
        }
    }

    /// <summary>
    /// IpxConfigData is written only here. The slider handlers only set the member offsets and
    /// preview them.
    /// </summary>
    private void ComfirmShiPei() {
        IpxConfigData.SetShiPeiGaoDuOffset(mGaoDuOffset);
        IpxShiPeiBase.SetAllGaoDuOffset(mGaoDuOffset);
        if (IpxConfigData.NeedShiPeiOffsetIsRootScale) {
            IpxConfigData.SetShiPeiUIRootScaleOffset(mKuanDuOffset);
        } else {
            IpxConfigData.SetShiPeiKuanDuOffset(mKuanDuOffset);
            IpxShiPeiBase.SetAllKuanDuOffset(mKuanDuOffset);
        }
        CloseWindow();
    }

    private void RevertShiPei() {
        // A slider value of 0 means an offset of 0 for either range.
        UIViewEx.SetValueEx(SliderGaoDuShiPei, 0);
        UIViewEx.SetValueEx(SliderKuanDuShiPei, 0);
    }

    private void CloseWindow() {
        // The callback runs before the GameObject is destroyed.
        mOnCloseWindow?.Invoke();
        Destroy(gameObject);
    }
}
