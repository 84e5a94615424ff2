/*
 * View model for an owned-material item. Each click adds one unit to the selection by calling the
 * stored callback and lowering the count of units still available to pick.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(FenJieXinPianItemView))]
public class FenJieXinPianItemViewModel : FenJieXinPianItemViewModelBase<FenJieXinPianItemView>
{
    //点击添加材料的回掉
    protected Action _clickCaiLiaoDO;

    public void IniteItem(FenJieItemShowData ShowData, Action clickCaiLiaoDO)
    {
        IniteItem(ShowData);
        _clickCaiLiaoDO = clickCaiLiaoDO;
    }

    /// <summary>
    /// 点击添加材料的和
    /// </summary>
    private void ClickAddCaiLiaoItem()
    {
        // When the selection is full, the click is rejected before any state or count changes.
        if (_itemState == FenJieItemState.ChooseIsFull)
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("已选满种类，先分解，再选吧");
            Debug.Log("为设置本地化KEY");
            return;
        }

        if (CaiLiaoCount.Value>0)
		{
            // Only the first pick moves the item from CanChoose to IsChoose; later picks keep the
            // IsChoose state.
            if (_itemState == FenJieItemState.CanChoose)
            {
                RefreshFenJieItemState(FenJieItemState.IsChoose);
            }

            _clickCaiLiaoDO?.Invoke();

            // The count drops after the callback runs. For example, a count of 2 allows two adds,
            // and a third click shows the all-chosen popup.
            CaiLiaoCount.Value--;
        }
        else
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("材料已全部选择");
            Debug.Log("为设置本地化KEY");
        }    
    }

}
