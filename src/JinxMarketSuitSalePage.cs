/*
 * Shows the suit gift banners in a grid, one child object per entry in the gift list. InitItem
 * stores the purchase callback and makes the grid match the list. Missing prefabs are loaded
 * asynchronously, and surplus children are hidden. RefreshBannerPos binds child i to entry i and
 * records each banner by SaleID. RefreshNextLimitSaleBannerInfo depends on that dictionary, so it
 * needs RefreshBannerPos to have run first.
 */
using System;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

public class JinxMarketSuitSalePage : MonoBehaviour
{
    [SerializeField]
    private Transform gridContainer;

    [SerializeField]
    private UIScrollView ZhuaYiHa;

    [SerializeField]
    private ZiDongDuiqiUITable ZiDongDuiQi;

    private Dictionary<string, GameObject> DicJinxMarketSuitSalePageGameObjects;

    private Action<string> mOnBuyLimitSaleSuccess;

    /// <summary>
    /// Each access fetches the list from the service again, so the loops below query it on every
    /// iteration.
    /// </summary>
    private IList<JinxMarketLiBaoData> TempSaleList => JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoService().GetOnSuitPageLiBaoDataList();

    public void InitItem(Action<string> onBuyLimitSaleSuccess)
    {
        mOnBuyLimitSaleSuccess = onBuyLimitSaleSuccess;
        IniteSuitSlaeList();
    }

    private void IniteSuitSlaeList()
    {
        if (gridContainer.childCount < TempSaleList.Count)
        {
            for (int i = gridContainer.childCount; i < TempSaleList.Count; i++)
            {
                // The load callback compares the grid's child count with the list.
                // RefreshBannerPos therefore runs only once the grid has a child for every entry,
                // not after each load.
                ResourceManager.LoadPrefab("UI/EN_CN/EN/" + TempSaleList[i].PerfeabName, delegate(GameObject NeedAddItem)
                {
                    NeedAddItem.transform.localScale = Vector3.one;
                    NeedAddItem.transform.localEulerAngles = Vector3.zero;
                    if (gridContainer.childCount >= TempSaleList.Count)
                    {
                        RefreshBannerPos();
                    }
                }, null);
            }
            return;
        }
        // The list is not longer than the grid here. With 5 children and 3 entries, children 3 and
        // 4 are hidden and 0 to 2 are rebound.
        for (int j = TempSaleList.Count; j < gridContainer.childCount; j++)
        {
            gridContainer.GetChild(j).gameObject.SetActive(false);
        }
        RefreshBannerPos();
    }

    private void SetSaleBanner(JinxMarketSaleItem banner, JinxMarketLiBaoData data)
    {
        banner.gameObject.name = data.SaleID;
        // A successful purchase goes to BuySuccCallBack; no failure callback is given.
        banner.IniteSaleItem(data, isWindow: false, BuySuccCallBack, null, isTanTan: false);
    }

    /// <summary>
    /// Each child's banner is reinitialised and its transform reset before the table is realigned.
    /// A repeated SaleID overwrites the earlier dictionary entry.
    /// </summary>
    private void RefreshBannerPos()
    {
        if (DicJinxMarketSuitSalePageGameObjects == null)
        {
            DicJinxMarketSuitSalePageGameObjects = new Dictionary<string, GameObject>();
        }
        for (int i = 0; i < TempSaleList.Count; i++)
        {
            SetSaleBanner(gridContainer.GetChild(i).GetComponent<JinxMarketSaleItem>(), TempSaleList[i]);
            SetBannerPos(gridContainer.GetChild(i).gameObject);
            DicJinxMarketSuitSalePageGameObjects[TempSaleList[i].SaleID] = gridContainer.GetChild(i).gameObject;
        }
        ZiDongDuiQi.ResetPosition();
    }

    private bool SaleIsGot(string saleID)
    {
        return JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetMarketSaleisOwn(saleID);
    }

    /// <summary>
    /// Passes on the ID currently shown on the home screen, taken from saved data, rather than the
    /// ID of the banner that was bought.
    /// </summary>
    private void BuySuccCallBack()
    {
        if (mOnBuyLimitSaleSuccess != null)
        {
            string currentXiana = JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoSaveDataService()
                .GetCurHomeShowXianShiID();
            mOnBuyLimitSaleSuccess(currentXiana);
        }
    }

    /// <summary>
    /// Returns false when no banner has that SaleID. The dictionary exists only after
    /// RefreshBannerPos has run.
    /// </summary>
    public bool RefreshNextLimitSaleBannerInfo(string SaleID)
    {
        if (DicJinxMarketSuitSalePageGameObjects.TryGetValue(SaleID, out var value))
        {
            value.GetComponent<JinxMarketSaleItem>().RefreshBannerInfo();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Indexes the list by grid child, so it assumes the grid has no more children than the list
    /// has entries.
    /// </summary>
    private void RefreshBannerButton()
    {
        for (int i = 0; i < gridContainer.childCount; i++)
        {
            if (JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetMarketSaleisOwn(TempSaleList[i].SaleID))
            {
                gridContainer.GetChild(i).gameObject.GetComponent<JinxMarketSaleItem>().BuySuccSetButtonGot();
            }
        }
    }

    private void SetBannerPos(GameObject ItemGobj)
    {
        ItemGobj.GetComponent<JinxMarketSaleItem>().GetBannerHight(0);
        _ = ItemGobj.GetComponent<JinxMarketSaleItem>().WinPosInShop;
        // Resets local position, rotation and scale so the table component decides the layout.
        ItemGobj.transform.localPosition = Vector3.zero;
        ItemGobj.transform.localEulerAngles = Vector3.zero;
        ItemGobj.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Realigns the table first, then resets the scroll view from a top-left pivot so the list
    /// starts at its top.
    /// </summary>
    public void RefreshListPosDuiQi()
    {
        ZiDongDuiQi.ResetPosition();
        ZhuaYiHa.contentPivot = UIWidget.Pivot.TopLeft;
        ZhuaYiHa.ResetPosition();
    }
}
