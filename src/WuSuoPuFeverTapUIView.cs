/*
 * View for fever tap confirmation. It sets a diamond cost label and toggles the stop button, the
 * confirm button, and whichever of the x5 or normal confirm variants is visible.
 */
using BrireRel;
using UnityEngine;

public class WuSuoPuFeverTapUIView : ViewBase {
    [SerializeField]
    private UILabel labDiamonCost;
    [SerializeField]
    private GameObject stopBtn;
    [SerializeField]
    private GameObject comfirmBtn;
    [SerializeField]
    private GameObject comfirmBtn_x5;
    [SerializeField]
    private GameObject comfirmBtn_normal;

    public void SetLabDiamondCost(int cost) {
        UIViewEx.SetTextEx(labDiamonCost, cost);
    }

    public void ShowStopBtn(bool show) {
        stopBtn.SetActive(show);
    }

    public void ShowComfirmBtn(bool show) {
        comfirmBtn.SetActive(show);
    }

    /// <summary>
    /// Exactly one of the x5 and normal variants is active.
    /// </summary>
    public void SetIsX5Button(bool x5) {
        comfirmBtn_x5.SetActive(x5);
        comfirmBtn_normal.SetActive(!x5);
    }

}
