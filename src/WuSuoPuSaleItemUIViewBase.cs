/*
 * Sale item view base whose serialized label displays the count its view model supplies.
 */
using UnityEngine;
using BrireRel;

public class WuSuoPuSaleItemUIViewBase : HuoDongSaleWithRMBUIView
{
    [SerializeField]
    private UILabel labHuoBiCount;

    public void SetLabHuoBiCount(int count)
    {
        labHuoBiCount.SetTextEx(count);
    }
}
