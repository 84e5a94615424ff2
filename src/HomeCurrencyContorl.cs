/*
 * Shows the diamond, coin and DianQuan counts; each setter writes one integer to its own label.
 */
using BrireRel;
using UnityEngine;

public class HomeCurrencyContorl : ViewBase
{
    [SerializeField]
    private UILabel LabDiamonCount;

    [SerializeField]
    private UILabel LabCoinCount;

    [SerializeField]
    private UILabel LabDianQuanCount;

    public void SetLabDiamonCount(int count)
    {
        LabDiamonCount.SetTextEx(count);
    }
    
    public void SetLabCoinCount(int count)
    {
        LabCoinCount.SetTextEx(count);
    }
    public  void SetLabDianQuanCount(int count)
    {
        LabDianQuanCount.SetTextEx(count);
    }
}
