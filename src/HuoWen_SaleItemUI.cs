/*
 * Adds a gobjX2 object to the sale item view; HuoWen_SaleItemUIModel shows it only while the item
 * is not bought out.
 */
using BrireRel;
using UnityEngine;
using UnityEngine.UI;

public class HuoWen_SaleItemUI : HuoWen_SaleItemUIBase
{
    [SerializeField] private GameObject gobjX2;
    public void ShowGobjX2(bool show)
    {
        UIViewEx.SetActiveEx(gobjX2, show);
    }
}
