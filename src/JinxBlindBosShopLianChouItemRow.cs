/*
 * Holds a serialized set of slot models for one row of multi-draw results. It gives out the slots
 * by index, asks its grid to reposition, and hides the row together with its slots.
 */
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

/// <summary>
/// 余额宝下方连抽物品栏的一行
/// </summary>
public class JinxBlindBosShopLianChouItemRow : ViewBase
{
    [SerializeField] private List<JinxBlindBosShopLianChouItemModel> ItemModels = null;
    [SerializeField] private UIGrid grid = null;
    /// <summary>
    /// 获取物品
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public JinxBlindBosShopLianChouItemModel GetItem(int index)
    {
        // The index must fall within the serialized list, or a List indexer exception is thrown.
        return ItemModels[index];
    }

    /// <summary>
    /// 排序
    /// </summary>
    public void SortGrid()
    {
        // Only sets the grid's reposition flag and does not lay out the items immediately.
        grid.repositionNow = true;
    }

    public void HideRow()
    {
        // Each slot is hidden before the row itself.
        for (var index = 0; index < ItemModels.Count; index++)
        {
            ItemModels[index].HideView();
        }
        DoHide();
    }
}
