/*
 * Base for lists that show one item per config under listParent, with items built from
 * ItemModelPathName. RefreshRenWuList hides all cached items and shows or hides the whole list by
 * NeedHideList. It then creates only the missing items, lets the subclass's SetRenWuItem bind each
 * config and asks the UIGrid to lay out again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BrireRel;
public abstract class LeiLiRenWuLieBiaoBase<T> : ViewBase where T : MonoBehaviour, ILeiLiRenWuItemUIViewModel
{
    
    [SerializeField]
    protected Transform listParent;

    protected LeiLiAllDataManager dataManager => JinxServiceFactory.SharedJinxServiceFactory().GetLeiLiDataManager();

    public abstract bool NeedHideList { get; }
    /// <summary>
    /// Item count times the grid cell height, plus 20. For example, 3 items with cellHeight 100
    /// give 320, and no configs give 20. The value only holds after RefreshRenWuList has set
    /// renWuItemCount.
    /// </summary>
    public float ListHeight { get { return renWuItemCount * listParent.GetComponent<UIGrid>().cellHeight + 20f; } }
    protected int renWuItemCount;

    private List<T> itemList;
    protected abstract List<LeiLiRenWuConfigData> mConfigs { get; }
    protected abstract string ItemModelPathName { get; }
    protected abstract void SetRenWuItem(T item, LeiLiRenWuConfigData config);


    public virtual void RefreshRenWuList()
    {
        ClearAllRenWuItem();
        gameObject.SetActive(!NeedHideList);
        List<LeiLiRenWuConfigData> configs = mConfigs;

        if (configs != null)
        {

            if (itemList == null)
            {
                itemList = new List<T>();
            }
            renWuItemCount = configs.Count;
            // Asks only for the shortfall, so 2 cached items and 5 configs request 3 new ones.
            listParent.AddChildEx<T>(ItemModelPathName, renWuItemCount - itemList.Count, delegate (List<T> objs)
            {
                if (objs != null)
                {

                    itemList.AddRange(objs);

                }
                // Indexes itemList up to renWuItemCount, so itemList must hold at least that many
                // items.
                for (int i = 0; i < renWuItemCount; i++)
                {
                    SetRenWuItem(itemList[i], configs[i]);
                }
                RefreshListPosition();
            });
        }

    }

    public float GetPostionY()
    {
        return gameObject.transform.localPosition.y;
    }

    public void SetPositionY(float nextPos)
    {
       gameObject.transform.localPosition = new Vector3(0, nextPos, 0);
    }

    private void ClearAllRenWuItem()
    {
        // Set to 0 here so that ListHeight reflects an empty list when configs turn out null.
        renWuItemCount = 0;
        if (itemList != null)
        {
            for (int i = 0; i < itemList.Count; i++)
            {
                itemList[i].gameObject.SetActive(false);
            }
        }
    }

    protected void RefreshListPosition()
    {
        listParent.GetComponent<UIGrid>().repositionNow = true;
    }
}
