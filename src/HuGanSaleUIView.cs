/*
 * Sale item view that adds a label showing two integers as "start / top".
 */
using BrireRel;
using UnityEngine;

public sealed class HuGanSaleUIView : SaleItemUIViewBase
{
    [SerializeField]
    private UILabel labAtk;

    public void SetLabAtk(int start, int top)
    {
        labAtk.SetTextEx($"{start} / {top}");
    }
}
