/*
 * Shows ZuoLuoData items as a wrapping list of rows, with up to four items per row. InitList loads
 * a fixed number of row prefabs and fills them, and ResetSingleRow refills a row whenever the wrap
 * gives it a new index. Data comes from the service and is filtered by the static curChoosePinJie.
 * CueViewItems maps each unique id to its visible view model, and three side lists track items
 * showing a buy tag, an upgrade tag or SuoLong. The Refresh methods use these lists to update only
 * those cells.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using BrireRel;

public class ZuoLuoList : ZBListBase<int, ZuoLuoItemUIViewModel, ZuoLuoRow>
{
    private ZuoLuoManager dataService => JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService();
    /// <summary>
    /// Fetched again from the service on every access, including each loop test in ResetWeaponRow.
    /// </summary>
    private List<ZuoLuoData> AllDatas => dataService.GetZuoLuoDatas(curChoosePinJie);
    /// <summary>
    /// Static, so the chosen PinJie filter is shared by every instance of the list and persists
    /// between them.
    /// </summary>
    private static ItemPinJie? curChoosePinJie;

    public Func<ZuoLuoData, bool> CheckNeedShowBuyTagCallBack;
    public Func<ZuoLuoData, bool> CheckNeedShowUpgradeTagCallBack;
    private List<ZuoLuoItemUIViewModel> haveBuyTagItem = new List<ZuoLuoItemUIViewModel>();
    private List<ZuoLuoItemUIViewModel> haveUpgradeTagItem = new List<ZuoLuoItemUIViewModel>();
    private List<ZuoLuoItemUIViewModel> BrokenItem = new List<ZuoLuoItemUIViewModel>();

    /// <summary>
    /// Shared across instances and set back to 0 in OnDestroy.
    /// </summary>
    private static int s_IndexOffset = 0;
    private int indexOffset;

    /// <summary>
    /// Walks backwards so RemoveAt does not skip entries. With no callback set, every tag is hidden
    /// and every item is dropped from the list.
    /// </summary>
    public void RefreshHaveBuyTagItem()
    {
        for (var i = haveBuyTagItem.Count - 1; i >= 0; i--) {
            bool needShowBuyTag = false;
            if (CheckNeedShowBuyTagCallBack != null) {
                needShowBuyTag = CheckNeedShowBuyTagCallBack.Invoke(haveBuyTagItem[i].CurPart);
            }
            haveBuyTagItem[i].ShowBuyTag(needShowBuyTag);
            if (!needShowBuyTag) {
                haveBuyTagItem.RemoveAt(i);
            }
        }
    }

    public void RefreshHaveUpgradeTagItem()
    {
        for (var i = haveUpgradeTagItem.Count - 1; i >= 0; i--) {
            bool needShowUpgradeTag = false;
            if (CheckNeedShowUpgradeTagCallBack != null) {
                needShowUpgradeTag = CheckNeedShowUpgradeTagCallBack.Invoke(haveUpgradeTagItem[i].CurPart);
            }
            haveUpgradeTagItem[i].ShowUpgradeTag(needShowUpgradeTag);
            if (!needShowUpgradeTag) {
                haveUpgradeTagItem.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Only the level label is refreshed, since that is the part RefreshLevelLab derives from
    /// SuoLong.
    /// </summary>
    public void RefreshBrokenItem()
    {
        for (int i = 0; i < BrokenItem.Count; i++) {
            BrokenItem[i].RefreshLevelLab();
        }
    }

    /// <summary>
    /// Async void: rows are loaded one at a time in order, so rows keeps creation order, and
    /// base.InitList runs only after all 11 (open) or 7 (closed) rows exist. The list is then
    /// placed at local x 10000.
    /// </summary>
    public override async void InitList()
    {
        string prefabPath;
        if (isOpenList) {
            prefabPath = "UI/ZuoLuo/App/@@ZuoLuoItemZhanKai";
        } else {
            prefabPath = "UI/ZuoLuo/@@ZuoLuoItemTwins";
        }
        var loadCount = isOpenList ? 11 : 7;
        for (var i = 0; i < loadCount; i++) {
            var wearIem = await rowsParent.AddChildEx<ZuoLuoRow>(prefabPath);
            rows.Add(wearIem);
        }

        base.InitList();
        gameObject.SetActive(true);
        transform.localPosition = new Vector3(10000f, 0f, 0f);

        // The SpringPanel goes on the first child and is added only if none is assigned yet.
        if (springPanel == null) {
            springPanel = NGUITools.AddMissingComponent<SpringPanel>(transform.GetChild(0).gameObject);
        }
        for (int i = 0, imax = rows.Count; i < imax; ++i) {
            rows[i].RealIndex = i;
            ResetWeaponRow(i, rows[i], false);
        }

    }

    /// <summary>
    /// The wrap counts downward from 0. Example: 10 items gives targetPartCount 9 and minIndex -2.
    /// A closed list keeps -2 because 9 % 4 is 1, while an open list becomes -3. With 11 items, 10
    /// % 4 is 2, so a closed list also gets -3. MaxtargetPosY adds the height of those rows to the
    /// start height and subtracts the panel's clip height.
    /// </summary>
    public override void RefreshWrapIndex()
    {
        var targetPartCount = AllDatas.Count - 1;
        var minIndex = -(targetPartCount / 4);
        if (isOpenList) {
            minIndex--;
        } else if (targetPartCount % 4 > 1) {
            minIndex--;
        }

        listWrap.minIndex = minIndex;
        listWrap.maxIndex = 0;
        MaxtargetPosY = WeapListStartHeigh + listWrap.itemSize * -listWrap.minIndex - springPanel.transform.GetComponent<UIPanel>().baseClipRegion.w;
    }

    public void RefreshZuoLuoList()
    {
        for (int i = 0, imax = rows.Count; i < imax; ++i) {
            ResetWeaponRow(rows[i].RealIndex, rows[i], true);
        }
    }

    /// <summary>
    /// Example while showing: with rowsCount 7 and offset 2, index 10 sets the offset to 10 - 6 =
    /// 4. Index 1 sets it to 1, and any negative result is clamped to 0.
    /// </summary>
    public override void ResetSingleRow(int index, GameObject gobj)
    {
        if (IsShowing) {
            if (index < s_IndexOffset) {
                s_IndexOffset = index;
            } else {
                s_IndexOffset = index - (rowsCount - 1);
            }
            if (s_IndexOffset < 0) {
                s_IndexOffset = 0;
            }
            indexOffset = s_IndexOffset;
        }

        var wearItem = gobj.GetComponent<ZuoLuoRow>();
        wearItem.RealIndex = index;
        ResetWeaponRow(index, wearItem, true);
    }
    /// <summary>
    /// This row's old ids are removed from CueViewItems before the reset, so stale entries do not
    /// survive. Example: index 2 covers data 8 to 11, and the row stops early when it has no empty
    /// item or the data runs out.
    /// </summary>
    private void ResetWeaponRow(int index, ZuoLuoRow partItem, bool NeedRefreshModel)
    {
        foreach (var item in partItem.GetUseItems().Values) {
            if (item.CurPart != null) {
                CueViewItems.Remove(item.CurPart.UniqueIdInt);
            }
        }
        partItem.ResetItems();

        var startIndex = index * 4;
        ZuoLuoData curWearInfo;
        ZuoLuoItemUIViewModel wearItemBindingViewModel;
        var endIndex = startIndex + 3;
        for (var i = startIndex; i < AllDatas.Count; i++) {
            if (partItem.HaveEmptyItem()) {
                curWearInfo = AllDatas[i];

                wearItemBindingViewModel = partItem.GetPartItem(curWearInfo);
                wearItemBindingViewModel.SetClickItemCallBack(OnClickPartItem);
                CheckOnChoose(wearItemBindingViewModel);
                CheckOnEquiped(wearItemBindingViewModel);
                CheckNeedShowBuyTag(wearItemBindingViewModel);
                CheckNeedShowUpgradeTag(wearItemBindingViewModel);
                AddBrokenItem(wearItemBindingViewModel);
                if (NeedRefreshModel) {
                    wearItemBindingViewModel.RecycleItemModel();
                    wearItemBindingViewModel.LoadItemModel(LayerEnum.weaponclip);
                }

                // If this id is already shown by another cell, that old cell is recycled and
                // replaced, so each id maps to one visible view model.
                if (CueViewItems.TryGetValue(curWearInfo.UniqueIdInt, out ZuoLuoItemUIViewModel oldWearItemBindingViewModel)) {
                    oldWearItemBindingViewModel.RecycleItem();
                    CueViewItems[curWearInfo.UniqueIdInt] = wearItemBindingViewModel;
                } else {
                    CueViewItems.Add(curWearInfo.UniqueIdInt, wearItemBindingViewModel);
                }
            }
            // Breaks only after the fourth slot, endIndex, has been handled.
            if (i >= endIndex) {
                break;
            }
        }
    }

    public void AutoClickItem(int zuoLuoId)
    {
        if(CueViewItems.TryGetValue(zuoLuoId, out ZuoLuoItemUIViewModel wearItem)) {
            OnClickPartItem(wearItem);
        }
    }

    /// <summary>
    /// Keeps haveBuyTagItem in step with the tag just shown, so RefreshHaveBuyTagItem revisits only
    /// tagged items.
    /// </summary>
    private void CheckNeedShowBuyTag(ZuoLuoItemUIViewModel partItem)
    {
        bool needShowBuyTag = false;
        if (CheckNeedShowBuyTagCallBack != null) {
            needShowBuyTag = CheckNeedShowBuyTagCallBack.Invoke(partItem.CurPart);
        }
        partItem.ShowBuyTag(needShowBuyTag);
        if (needShowBuyTag) {
            haveBuyTagItem.Add(partItem);
        } else {
            haveBuyTagItem.Remove(partItem);
        }
    }
    private void CheckNeedShowUpgradeTag(ZuoLuoItemUIViewModel partItem)
    {
        bool needShowUpgradeTag = false;
        if (CheckNeedShowUpgradeTagCallBack != null) {
            needShowUpgradeTag = CheckNeedShowUpgradeTagCallBack.Invoke(partItem.CurPart);
        }
        partItem.ShowUpgradeTag(needShowUpgradeTag);
        if (needShowUpgradeTag) {
            haveUpgradeTagItem.Add(partItem);
        } else {
            haveUpgradeTagItem.Remove(partItem);
        }
    }
    /// <summary>
    /// Does nothing when the id is not in view; otherwise it refreshes the cell and then
    /// re-evaluates both tags.
    /// </summary>
    public void RefreshChooseItem(int OnChoose)
    {
        if (CueViewItems.TryGetValue(OnChoose, out ZuoLuoItemUIViewModel wearItem)) {
            wearItem.RefreshItem();
            CheckNeedShowBuyTag(wearItem);
            CheckNeedShowUpgradeTag(wearItem);
        }
    }

    public void AddBrokenItem(int zuoLuoId)
    {
        if (CueViewItems.TryGetValue(zuoLuoId, out ZuoLuoItemUIViewModel wearItem)) {
            AddBrokenItem(wearItem);
        }
    }
    /// <summary>
    /// The list holds exactly the visible cells whose data has SuoLong set, which RefreshBrokenItem
    /// then relabels.
    /// </summary>
    private void AddBrokenItem(ZuoLuoItemUIViewModel partItem)
    {
        if(partItem.CurPart.SuoLong) {
            BrokenItem.Add(partItem);
        } else {
            BrokenItem.Remove(partItem);
        }
    }

    /// <summary>
    /// Resets the shared static offset so the next list starts from row 0.
    /// </summary>
    private void OnDestroy()
    {
        s_IndexOffset = 0;
    }
}
