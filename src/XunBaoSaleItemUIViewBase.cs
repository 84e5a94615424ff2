/*
 * Base for the sale item views that adds one count label on top of HuoDongSaleWithRMBUIView.
 */
using BrireRel;
using UnityEngine;

public class XunBaoSaleItemUIViewBase : HuoDongSaleWithRMBUIView
{
    [SerializeField]
    private UILabel labHuoBiCount;

    public void SetLabHuoBiCount(int count)
    {
        labHuoBiCount.SetTextEx(count);
    }
}
