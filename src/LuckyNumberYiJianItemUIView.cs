/*
 * Displays the given cost on its serialized label through SetTextEx.
 */
using UnityEngine;
using BrireRel;

public class LuckyNumberYiJianItemUIView : ViewBase
{
    [SerializeField]
    private UILabel labDianQuanCost;

    public void SetDianQuanCost(int cost)
    {
        labDianQuanCost.SetTextEx(cost);
    }
}
