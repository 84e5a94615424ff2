/*
 * A base sale item view that adds a label for a currency amount.
 */
using BrireRel;
using UnityEngine;

public class HeiDongCuXiaoItemUIViewBase : HuoDongSaleWithRMBUIView
{
    [SerializeField] UILabel labHuoBiCount;

    public void SetLabHuoBiCount(int count)
    {
        labHuoBiCount.SetTextEx(count);
    }
}
