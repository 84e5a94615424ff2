/*
 * Fills a fixed pool of makeup item views from a list of detail data, and tracks which item is
 * currently chosen and which is equipped. RefreshDetailList builds the pool on first use through
 * InitListItem, which creates the views asynchronously and runs the binding step once they exist.
 * It then sorts the data, binds one entry per slot and hides the slots left over. Clicks pass
 * through OnClickItem, which notifies the caller and then moves the chosen and equipped
 * highlights. CheckResetDetailItem and GetLuFeiSuccess let the owning skin list revert an unsaved
 * choice or record a newly obtained detail.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LuFeiDetaiListManager : MonoBehaviour
{
    [SerializeField]
    Transform listParent;

    List<LuFeiMakeupItemUIViewModel> mItemList;

    Action<LuFeiMakeupItemUIViewModel> mOnClickItem;

    RoleService roleService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService();
        }
    }

    public LuFeiMakeupItemUIViewModel CurChooseItem
    {
        get;
        private set;
    }

    public LuFeiMakeupItemUIViewModel CurEquipedItem
    {
        get;
        private set;
    }

    public void RefreshDetailList(List<ILuFeiDetailData> datas, ILuFeiDetailData curPreference, Action<LuFeiMakeupItemUIViewModel> onClickItem)
    {
        mOnClickItem=onClickItem;
        InitListItem(delegate
        {
            // Sorts the caller's list in place, so the slot order follows the comparer and the
            // caller sees the reordered list too.
            datas.Sort(new LuFeiDetailDataCompare());

            for (int i = 0; i < mItemList.Count; i++)
            {
                // Reset for every slot, so unused slots reach SetPartIsNew(false) below.
                bool haveNewDetail = false;
                LuFeiMakeupItemUIViewModel item = mItemList[i];
                item.ShowView(true);
                if (i < datas.Count)
                {
                    item.SetData(datas[i]);
                    item.SetOnUse(true);
                    bool isCurItem = false;
                    haveNewDetail = roleService.Get_DressUpIsNew(datas[i].GoodListID);
                    // curPreference must be non-null because Equals is called on it; if no entry
                    // matches, CurChooseItem and CurEquipedItem keep the values from the previous
                    // refresh.
                    if (curPreference.Equals(datas[i]))
                    {
                        isCurItem = true;

                        CurChooseItem = item;
                        CurEquipedItem = item;
                    }
                    item.SetClickItemCallBack(OnClickItem);
                    item.SetPartOnChoose(isCurItem);
                    item.SetPartOnEquiped(isCurItem);
                }
                else
                {
                    item.SetOnUse(false);
                }
                item.SetPartIsNew(haveNewDetail);
            }
        });
    }

    void InitListItem(Action onComplete)
    {
        // mItemList is set to an empty list before the creation request, so a second call while
        // creation is pending runs onComplete against zero items.
        if (mItemList==null)
        {
            mItemList=new List<LuFeiMakeupItemUIViewModel>();
            string name = "UI/LuFei/App/@@LuFeiMakeupItems";
            // Creates GetMaxDetialItemCount views from the prefab path; the callback swaps in the
            // created views and asks the UIGrid to reposition before binding runs.
            listParent.AddChildEx<LuFeiMakeupItemUIViewModel>(name, roleService.GetMaxDetialItemCount(), delegate (List<LuFeiMakeupItemUIViewModel> objs)
            {
                mItemList = objs;
                listParent.GetComponent<UIGrid>().repositionNow = true;
                onComplete?.Invoke();
            });
        }
        else
        {
            onComplete?.Invoke();
        }
    }

    void OnClickItem(LuFeiMakeupItemUIViewModel item)
    {
        // The caller's callback runs before the highlights move, so it still sees the previous
        // CurChooseItem.
        mOnClickItem?.Invoke(item);
        if (CurChooseItem!=null)
        {
            CurChooseItem.SetPartOnChoose(false);
        }
        CurChooseItem=item;
        CurChooseItem.SetPartOnChoose(true);
        CurChooseItem.SetPartIsNew(false);
        // The equipped highlight moves only to owned details; an unowned one is only previewed as
        // chosen.
        if (item.CurData.IsOwn)
        {
            if (CurEquipedItem!=null)
            {
                CurEquipedItem.SetPartOnEquiped(false);
            }
            CurEquipedItem=item;
            CurEquipedItem.SetPartOnEquiped(true);
        }
    }

    /// <summary>
    /// Requires CurChooseItem to be set. It returns true only when a choice differed from the
    /// equipped item and was moved back; the equipped highlight is not touched.
    /// </summary>
    public bool CheckResetDetailItem()
    {
        if (!CurChooseItem.Equals(CurEquipedItem))
        {
            CurChooseItem.SetPartOnChoose(false);
            CurChooseItem=CurEquipedItem;
            CurChooseItem.SetPartOnChoose(true);
            return true;
        }
        return false;
    }

    public void GetLuFeiSuccess(LuFeiMakeupItemUIViewModel detailItem, LuFeiItemUIViewModel item)
    {
        if (CurEquipedItem!=null)
        {
            CurEquipedItem.SetPartOnEquiped(false);
        }
        CurEquipedItem=detailItem;
        CurEquipedItem.SetPartOnEquiped(true);
        CurEquipedItem.SetPartIsNew(false);
        // The preference is stored against the parent skin's data passed in item, not against the
        // detail alone.
        roleService.SetDetailPreference(item.CurData, detailItem.CurData);
        roleService.Save_DressUpIsNew(item.CurData.GoodListID, false, true);
    }
}
