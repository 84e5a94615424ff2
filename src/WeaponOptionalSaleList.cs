/*
 * A wrapped scrolling list of weapon sale items read from the WeaponOptionalSaleManager singleton.
 * Each row shows a consecutive slice of that data. CueViewItems maps each shown item's int id to
 * its current view, so an item moving to another row recycles its previous view. Try-button clicks
 * are forwarded through OnClickTryButton.
 */
using System.Collections.Generic;
using UnityEngine;

public class WeaponOptionalSaleList : ZBListBase<int, WeaponOptionalSaleItemViewModel, WeaponOptionalSaleItemRow>
{
    public System.Action<ZuoLuoData> OnClickTryButton;

    List<ZuoLuoData> AllDatas => BrireRel.SingleTon<WeaponOptionalSaleManager>.ShareSingleTon.GetZuoLuoDatas();

    public override void InitList()
    {
        base.InitList();

        gameObject.SetActive(true);
        // Adds a SpringPanel to the first child if none is assigned, since RefreshWrapIndex reads
        // its UIPanel.
        if (springPanel == null)
        {
            springPanel = NGUITools.AddMissingComponent<SpringPanel>(transform.GetChild(0).gameObject);
        }

        RefreshList();
    }

    public void RefreshList()
    {
        for (int i = 0, count = rows.Count; i < count; i++)
        {
            rows[i].RealIndex = i;
            ResetWeaponRow(i, rows[i], true);
        }
    }

    public override void ResetSingleRow(int index, GameObject gobj)
    {
        WeaponOptionalSaleItemRow curItemRow = gobj.GetComponent<WeaponOptionalSaleItemRow>();
        curItemRow.RealIndex = index;
        ResetWeaponRow(index, curItemRow, true);
    }

    /// <summary>
    /// The row's old items are first removed from CueViewItems. With ItemCount 2 and index 3, the
    /// row covers data 6 to 7, and the loop stops at lastindex or at the end of the data.
    /// </summary>
    void ResetWeaponRow(int index, WeaponOptionalSaleItemRow row, bool NeedRefreshModel)
    {
        foreach (WeaponOptionalSaleItemViewModel itemModel in row.GetUseItems().Values)
        {
            if (itemModel.CurPart != null)
            {
                CueViewItems.Remove(itemModel.CurPart.UniqueIdInt);
            }
        }

        row.ResetItems();
        //设置状态
        int firstindex = index * row.ItemCount();
        int lastindex = firstindex + row.ItemCount() - 1;
        List<ZuoLuoData> curShowDatas = AllDatas;
        for (int i = firstindex, count = curShowDatas.Count; i < count; i++)
        {
            if (row.HaveEmptyItem())
            {
                ZuoLuoData curPartData = curShowDatas[i];
                WeaponOptionalSaleItemViewModel partItem = row.GetPartItem(curPartData);
                partItem.SetClickItemCallBack(OnClickPartItem);
                partItem.OnClickTryButton = OnTryButtonClicked;
                CheckOnChoose(partItem);
                CheckOnEquiped(partItem);
                if (NeedRefreshModel)
                {
                    partItem.RecycleItemModel();
                    partItem.LoadItemModel(LayerEnum.particle);
                }

                // If another view already shows this item, that view is recycled and the new one
                // takes its place.
                if (CueViewItems.TryGetValue(curPartData.UniqueIdInt, out WeaponOptionalSaleItemViewModel lastView))
                {
                    lastView.RecycleItem();
                    CueViewItems[curPartData.UniqueIdInt] = partItem;
                }
                else
                {
                    CueViewItems.Add(curPartData.UniqueIdInt, partItem);
                }
            }

            if (i >= lastindex)
            {
                break;
            }
        }
    }

    public override void RefreshWrapIndex()
    {
        // This assumes two items per row. With 7 items, minIndex is -3, giving rows 0 to -3, and
        // MaxtargetPosY becomes the start height plus 3 item sizes minus the panel's clip height.
        int maxNum = -((AllDatas.Count - 1) / 2);
        listWrap.minIndex = maxNum;
        listWrap.maxIndex = 0;
        MaxtargetPosY = WeapListStartHeigh + listWrap.itemSize * -listWrap.minIndex -
                        springPanel.transform.GetComponent<UIPanel>().baseClipRegion.w;
    }

    private void OnTryButtonClicked(ZuoLuoData zuoluo)
    {
        OnClickTryButton?.Invoke(zuoluo);
    }
}
