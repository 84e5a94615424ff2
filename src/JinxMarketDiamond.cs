/*
 * Fills the diamond shop grid from market diamond data. All grid children are hidden, then one
 * child per data entry is reset, named by index, shown and given a count and a localized price.
 * The layout is positional: the grid is the first child of the first child, an item's child 1
 * holds the count label, and the first child of its child 2 holds the price label. There must be
 * at least as many grid children as data entries, or GetChild throws.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JinxMarketDiamond : MonoBehaviour
{
    /// <summary>
    /// Set in Start from the same child path that InitItem walks.
    /// </summary>
    private Transform gridContainer;

    void Start()
    {
        gridContainer = gameObject.transform.GetChild(0).GetChild(0);
    }

    public void InitItem()
    {
        IList<JinxMarketDiamondData> diamondDataList = JinxServiceFactory.SharedJinxServiceFactory()
            .GetQuaviRiaDataService().GetAllMarketDiamondData();
        float diamondDataCount = diamondDataList.Count;

        for (int i = 0; i < gameObject.transform.GetChild(0).GetChild(0).childCount; i++)
        {
            gameObject.transform.GetChild(0).GetChild(0).GetChild(i).gameObject.SetActive(false);
        }

        for (int i = 0; i < diamondDataCount; i++)
        {
            GameObject item = gameObject.transform.GetChild(0).GetChild(0).GetChild(i).gameObject;
            item.transform.localEulerAngles = Vector3.zero;
            item.transform.localScale = Vector3.one;
            // Named by index, so the third item is "2" and int.Parse of the name gives back the
            // data index.
            item.name = i.ToString();
            item.gameObject.SetActive(true);
            item.transform.GetChild(1).GetComponent<UILabel>().text = diamondDataList[i].count;
            // Prefixes a dollar sign to the data price; GetLocalizedPiaoZIByPurIndex receives it
            // together with the item index.
            string price = "$" + diamondDataList[i].price;
            item.transform.GetChild(2).GetChild(0).GetComponent<UILabel>().text =
                JinxBillingService.SharedJinxBillingService.GetLocalizedPiaoZIByPurIndex(i, price);
        }
    }
}
