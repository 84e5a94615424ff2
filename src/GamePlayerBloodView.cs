/*
 * Health bar view. It shows a text label, tweens its slider over 0.3 seconds on each change, shows
 * one of two segment-divider overlays, and toggles a guide text object.
 */
using BrireRel;
using UnityEngine;

public class GamePlayerBloodView : UISliderView {

    [SerializeField]
    protected UILabel LabText;

    [SerializeField]
    private GameObject _gobjGuideShouZhi;

    [SerializeField]
    private UITexture BloodTexture;

    [SerializeField]
    private GameObject _gobj6xueFenGeYangShi;

    [SerializeField]
    private GameObject _gobj7xueFenGeYangShi;

    #region 显示
    public virtual void SeLabValue(string lab)
    {
        UIViewEx.SetTextEx(LabText, lab);
    }
    public void SetBloodSlider(float SliderValue)
    {
        // A new value starts a 0.3-second tween instead of jumping straight to it.
        SetSliderValueByTween(SliderValue, 0.3f);
    }


    // 设置血量分割样式
    public void SetBloodFenGeYangShi(bool isSix ) {
        // Exactly one overlay is active at a time: the six-segment one when isSix is true, the
        // seven-segment one otherwise.
        _gobj6xueFenGeYangShi.SetActive(isSix);
        _gobj7xueFenGeYangShi.SetActive(!isSix);


    }
    #endregion

    #region 业务逻辑



    // 设置 守住守住文字 ui
    public void SetGuideShouZhiShow(bool isGuide) {
        _gobjGuideShouZhi.SetActive(isGuide);
    }
    #endregion

}
