/*
 * Get-way button built on the HuiZhang UI. The view model runs the base refresh for the given
 * LeiLiConfigData, then sets the unlock-tips label to the localized text of the key
 * "HuoQuFangShi_HuiZhang".
 */
using BrireRel;
using UnityEngine;

public class ZBHuiZhangGetWayButtonUIView : HuiZhangUIView
{
    [SerializeField]
    private UILabel labBtnUnlockTips;

    public void SetBtnUnlockTips(string tips)
    {
        labBtnUnlockTips.SetTextEx(tips);
    }
}

[RequireComponent(typeof(ZBHuiZhangGetWayButtonUIView))]
public class ZBHuiZhangGetWayButtonUIViewModel : AbsHuiZhangUIViewModel<ZBHuiZhangGetWayButtonUIView>
{
    public override void RefreshHuiZhangUi(LeiLiConfigData config)
    {
        base.RefreshHuiZhangUi(config);
        mUIView.SetBtnUnlockTips(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("HuoQuFangShi_HuiZhang"));
    }

}
