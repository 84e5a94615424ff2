/*
 * Base view for a sale item that writes the reward count and the already formatted price string
 * into its two labels through SetTextEx.
 */
using BrireRel;
using UnityEngine;
using UnityEngine.UI;

public class HuoWen_SaleItemUIBase : ViewBase
{
    [SerializeField]
    private UILabel labCount;
    [SerializeField]
    private UILabel labPrice;
    
    public void SetLabCount(string count)
    {
        labCount.SetTextEx(count);
    }

    public void SetLabPrice(string price)
    {
        labPrice.SetTextEx(price);
    }
}
