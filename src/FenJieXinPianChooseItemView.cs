/*
 * Item view for a chosen slot that switches between an add hint and a chosen-material marker, with
 * exactly one of them active.
 */
using UnityEngine;

public class FenJieXinPianChooseItemView : FenJieXinPianItemView
{
    [SerializeField]
    private GameObject _gobjTianJiaTips;

    [SerializeField]
    private GameObject _gobjChooseCaiLiao;//选中材料的提示

    public void ShowTips(bool isNeedShowTips)
    {
        _gobjTianJiaTips.SetActive(isNeedShowTips);
        _gobjChooseCaiLiao.SetActive(!isNeedShowTips);
    }
}
