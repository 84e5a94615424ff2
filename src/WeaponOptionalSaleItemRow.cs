/*
 * Fills a pooled item view from a ZuoLuoData and registers it under its UniqueId.
 */
using UnityEngine;

public class WeaponOptionalSaleItemRow : ZBRowBase<WeaponOptionalSaleItemViewModel>
{
    public WeaponOptionalSaleItemViewModel GetPartItem(ZuoLuoData partData)
    {
        WeaponOptionalSaleItemViewModel partItem = GetPartItem();
        partItem.name = partData.UniqueId;
        partItem.Inite();
        partItem.SetData(partData);
        partItem.ShowView(true);
        // Dictionary Add throws if an item with the same UniqueId is already in this row.
        mTempCurViewPartItems.Add(partData.UniqueId, partItem);
        return partItem;
    }
}
