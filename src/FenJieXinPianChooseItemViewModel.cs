/*
 * View model for a slot that holds a chosen material. IniteItem fills it from show data, hides the
 * add hint and stores a callback. Each click removes one unit and reports the material ID and
 * whether the count has reached zero.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(FenJieXinPianChooseItemView))]
public class FenJieXinPianChooseItemViewModel : FenJieXinPianItemViewModelBase<FenJieXinPianChooseItemView>
{
    //点击减材料的回掉
    protected Action<string, bool> _clickCaiLiaoDO;

    public void IniteItem(FenJieItemShowData ShowData, Action<string,bool> clickCaiLiaoDO)
    {
        IniteItem(ShowData);
        mUIView.ShowTips(false);
        _clickCaiLiaoDO = clickCaiLiaoDO;
    }

    /// <summary>
    /// 点击减材料的和
    /// </summary>
    private void ClickJianShaoCaiLiaoItem()
    {
        CaiLiaoCount.Value--;
        // The callback runs before OnRest so that it still receives the ID; OnRest sets it to
        // null.
        _clickCaiLiaoDO?.Invoke(_equipCaiLiaoID, (CaiLiaoCount.Value <= 0));

        // With a count of 1, a click leaves 0, reports true and empties the slot.
        if (CaiLiaoCount.Value <= 0)
        {
            OnRest();
        }
    }

    /// <summary>
    /// 获取装备材料的ID
    /// </summary>
    /// <returns></returns>
	public string GetCurCaiLiaoGoodsID()
    {
        return _equipCaiLiaoID;
    }



    protected override void OnRest()
    {
        _equipCaiLiaoID = null;
        _clickCaiLiaoDO = null;
        mUIView.RestView();
        mUIView.ShowTips(true);
    }
}
