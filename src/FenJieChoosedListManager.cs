/*
 * Maps chosen material IDs onto a fixed pool of serialized item views. IniteListManager must run
 * first: it copies every view into the free list and stores the two outer callbacks. RefreshItem
 * either updates the view already bound to an ID or binds the first free view to it. When a view's
 * own reduce callback asks for a reset, that view goes back to the free list. The full callback
 * gets true when the last free view is taken, and false whenever a view is freed or the list is
 * reset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


///<summary>
///已经分解好，要制作神兵的材料
///</summary>
public class FenJieChoosedListManager : MonoBehaviour
{
    [SerializeField]
    private List<FenJieXinPianChooseItemViewModel> _listFJChooseItem;   //分解材料子条目

    private List<FenJieXinPianChooseItemViewModel> _freeChooseItem;
    private Dictionary<string,FenJieXinPianChooseItemViewModel> _dicFenJieYiChoose;


    /// <summary>
    /// 点击材料条目减少设置按钮
    /// </summary>
    private Action<string> _clickJianShaoButtonCallBack;

    /// <summary>
    /// 材料条目已满判断回调
    /// </summary>
    private Action<bool> _listItemISFullCallBack;


    public void IniteListManager(Action<string> clickJianShaoButtonCallBack,Action<bool> listItemISFullCallBack)
    {
        _freeChooseItem= new List<FenJieXinPianChooseItemViewModel>();
        _freeChooseItem = new List<FenJieXinPianChooseItemViewModel>(_listFJChooseItem);
        _dicFenJieYiChoose = new Dictionary<string, FenJieXinPianChooseItemViewModel>();

        _clickJianShaoButtonCallBack = clickJianShaoButtonCallBack;
        _listItemISFullCallBack= listItemISFullCallBack;
    }

    public void RefreshItem(string SXGoodID,int AddCount)
	{
		// An ID that is already shown keeps its slot and only its count is refreshed, so one ID
		// never takes two views.
		if(_dicFenJieYiChoose.TryGetValue(SXGoodID,out var temp))
		{
			temp.RefreshFenJieItemCount(AddCount);
			return;
		}
		FenJieItemShowData itemData = new FenJieItemShowData()
		{
			SXSuiPianGoodID = SXGoodID,
			ShowCount = AddCount,
			ItemState = FenJieItemState.IsChoose
        };

        IniteChooseItem(itemData);
    }

    private void IniteChooseItem(FenJieItemShowData SXSuiPianID)
	{
		// With no free view left, the ID is not shown and no callback fires.
		if(GetFreeItemByPool(out var freeitem))
		{
			freeitem.IniteItem(SXSuiPianID,ClickJianShaoButtonCallBack);
			_dicFenJieYiChoose[SXSuiPianID.SXSuiPianGoodID] = freeitem;

			_freeChooseItem.Remove(freeitem);
			if(_freeChooseItem.Count==0)
			{
				FullStateChangeDo(true);
			}
		}
	}

	/// <summary>
	/// The outer callback runs before the slot is freed, so it still sees the view bound to this
	/// ID.
	/// </summary>
	private void ClickJianShaoButtonCallBack(string CaiLiaoGoodsID, bool isNeedRestViewModel)
	{
		_clickJianShaoButtonCallBack?.Invoke( CaiLiaoGoodsID);

		if(isNeedRestViewModel)
		{
			ClearItem(CaiLiaoGoodsID);
		}
	}

    private void ClearItem(string CaiLiaoGoodsID)
	{
		if(_dicFenJieYiChoose.TryGetValue(CaiLiaoGoodsID,out var myItem))
		{
			_freeChooseItem.Add(myItem);
			FullStateChangeDo(false);
		}
		_dicFenJieYiChoose.Remove(CaiLiaoGoodsID);
	}

	private void FullStateChangeDo(bool isFull)
	{
		_listItemISFullCallBack?.Invoke(isFull);
    }

	
    /// <summary>
    /// 重置列表
    /// </summary>
    public void ClearList()
	{
		// Views are reset directly rather than through ClearItem, so no per-item callbacks fire;
		// the full callback fires once, with false, at the end.
		foreach(var item in _dicFenJieYiChoose)
		{
			item.Value.Reset(false);
		}
		_freeChooseItem.Clear();
		_freeChooseItem.AddRange(_listFJChooseItem);
		_dicFenJieYiChoose.Clear();
		FullStateChangeDo(false);
	}

    bool GetFreeItemByPool(out FenJieXinPianChooseItemViewModel temp2)
    {
        if (_freeChooseItem != null && _freeChooseItem.Count > 0)
        {
            temp2 = _freeChooseItem[0];
            return true;
        }
        temp2 = null;
        return false;
    }
}
